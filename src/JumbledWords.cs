using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// The Jumbled Words quiz: a verse's words come as buttons in random order, and the user
    /// clicks them in the verse's order.
    /// </summary>
    public class JumbledWords : Form
    {
        public static bool answerComplete = false;
        /// <summary>
        /// The index of the last word placed, -1 before the first.
        /// </summary>
        public static int wordSoFar = -1;
        /// <summary>
        /// The verse's words in order.
        /// </summary>
        public static ArrayList wordArraySequenced = new ArrayList();

        internal int verse;
        internal JumbledWordsArray words;

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label lblScripture;
        internal System.Windows.Forms.TextBox tbSoFar;
        public System.Windows.Forms.TextBox tbSelection;
        internal System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnClose;

        public JumbledWords()
        {
            InitializeComponent();
            // Made after the form's own controls, so answerComplete colours only the word buttons.
            words = new JumbledWordsArray(this);
        }

        /// <summary>
        /// Draws an unused verse of the current level and lays its words out from the array's
        /// first place.
        /// </summary>
        private void newVerse()
        {
            verse = biblos.correctScrip(biblos.difficulty);
            biblos.usedAnswers.Add(verse);
            while (words.Count > 0)
                words.Remove();
            JumbledWordsArray.column = 0;
            JumbledWordsArray.row = 0;
            JumbledWordsArray.total = 0;
            JumbledWordsArray.currentPos = 390;
            wordArraySequenced = new ArrayList(biblos.bStruct[verse].text.Split(' '));
            wordSoFar = -1;
            answerComplete = false;
            lblScripture.Text = Form1.scripRef(verse);
            tbSoFar.Text = "";
            this.ActiveControl = btnNext;
            foreach (string word in Form1.shuffle(wordArraySequenced))
                words.AddNewButton(word.ToUpper()).Click += new EventHandler(word_Click);
        }

        /// <summary>
        /// Runs after the array's ClickHandler, which turns the button yellow when it is the next
        /// word. A placed button is disabled, so a repeated word cannot be placed twice.
        /// </summary>
        private void word_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if (answerComplete || button.BackColor != Color.Yellow)
                return;
            button.Enabled = false;
            wordSoFar++;
            tbSoFar.Text += wordArraySequenced[wordSoFar] + " ";
            if (wordSoFar == wordArraySequenced.Count - 1)
            {
                answerComplete = true;
                words.answerComplete();
                Form1.tallyVerse(verse);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            newVerse();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void JumbledWords_Load(object sender, EventArgs e)
        {
            newVerse();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblScripture = new System.Windows.Forms.Label();
            this.tbSoFar = new System.Windows.Forms.TextBox();
            this.tbSelection = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblScripture
            // 
            this.lblScripture.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblScripture.Location = new System.Drawing.Point(12, 50);
            this.lblScripture.Name = "lblScripture";
            this.lblScripture.Size = new System.Drawing.Size(360, 24);
            // 
            // tbSoFar
            // 
            this.tbSoFar.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tbSoFar.Location = new System.Drawing.Point(12, 80);
            this.tbSoFar.Multiline = true;
            this.tbSoFar.Name = "tbSoFar";
            this.tbSoFar.ReadOnly = true;
            this.tbSoFar.Size = new System.Drawing.Size(360, 220);
            this.tbSoFar.TabStop = false;
            // 
            // tbSelection
            // 
            this.tbSelection.Location = new System.Drawing.Point(12, 310);
            this.tbSelection.Name = "tbSelection";
            this.tbSelection.Visible = false;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(12, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "&Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(93, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // JumbledWords: not scaled, as the array places its buttons in pixels
            // 
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1000, 420);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbSelection);
            this.Controls.Add(this.tbSoFar);
            this.Controls.Add(this.lblScripture);
            this.Name = "JumbledWords";
            this.Text = "Jumbled Words";
            this.Load += new System.EventHandler(this.JumbledWords_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
