/*
 * Runs a fill-in-the-gaps quiz: newVerse picks a verse of the current level, blanks up to three of
 * its words and builds a button for each blank plus decoys from other verses. verseText holds
 * every word of the verse in order, and wordArray holds the buttons' entries in the order the
 * buttons are made. A gap word is the same object in both arrays, so its gap number can be reached
 * from either array. word_Click goes from a button, through its Tag and wordArray, to its gap,
 * sets that gap's flag in filled and counts gapsLeft down; showVerse redraws the text from
 * verseText and filled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// The Missing Words quiz: a few of a verse's words are blanked out, and the user fills the
    /// gaps from word buttons, some of which are decoys from other verses.
    /// </summary>
    public class MissingWords : Form
    {
        public class WordArray
        {
            public string word;
            /// <summary>
            /// The number of the gap that the word fills. A decoy button holds -1, and a verse word
            /// that is not a gap holds -2, which matches no gap.
            /// </summary>
            public int missing;
        }

        /// <summary>
        /// One entry a word button, in the buttons' order.
        /// </summary>
        public static WordArray[] wordArray = new WordArray[0];
        /// <summary>
        /// The verse's words in order.
        /// </summary>
        public static WordArray[] verseText = new WordArray[0];
        public static bool formMax = false;
        public static bool formMin = false;

        /// <summary>
        /// Index into biblos.bStruct of the verse on show, which is tallied when its last gap is
        /// filled.
        /// </summary>
        internal int verse;
        /// <summary>
        /// One flag per gap, indexed by a gap's number; it is reset to all false for each new
        /// verse.
        /// </summary>
        bool[] filled;
        /// <summary>
        /// Starts at the number of gaps and drops by one for each correct button. If a verse has no
        /// word that can be blanked, it starts at zero, and "Complete!" is never shown for that
        /// verse.
        /// </summary>
        int gapsLeft;
        internal MissingWordsArray words;

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label lblScripture;
        internal System.Windows.Forms.TextBox tbVerse;
        internal System.Windows.Forms.Label lblResult;
        public System.Windows.Forms.TextBox tbSelection;
        internal System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnClose;

        public MissingWords()
        {
            InitializeComponent();
            // The Load handler calls newVerse, which runs after this constructor, so words already
            // exists when the buttons are added.
            words = new MissingWordsArray(this);
        }

        /// <summary>
        /// Draws an unused verse of the current level, blanks up to three of its words, and lays
        /// out those words with a decoy from each of three other verses, in random order.
        /// </summary>
        private void newVerse()
        {
            verse = biblos.correctScrip(biblos.difficulty);
            biblos.usedAnswers.Add(verse);
            // Splitting on single spaces keeps punctuation attached to each word, so joining the
            // words again with single spaces gives back the verse text once every gap is filled.
            string[] text = biblos.bStruct[verse].text.Split(' ');
            ArrayList candidates = new ArrayList();
            verseText = new WordArray[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                verseText[i] = new WordArray();
                verseText[i].word = text[i];
                verseText[i].missing = -2;
                // A word that mulchSentence reduces to an empty string can never be a gap.
                if (biblos.mulchSentence(text[i]).Length > 0)
                    candidates.Add(i);
            }
            ArrayList buttonWords = new ArrayList();
            candidates = Form1.shuffle(candidates);
            // For example, 10 candidates give 3 gaps, 2 give 2, and none gives 0.
            gapsLeft = Math.Min(3, candidates.Count);
            filled = new bool[gapsLeft];
            for (int gap = 0; gap < gapsLeft; gap++)
            {
                // Gap numbers run from 0 to gapsLeft - 1 and index filled.
                verseText[(int)candidates[gap]].missing = gap;
                // The verse's own entry is added to the buttons, not a copy, so its missing value
                // is the same in both arrays.
                buttonWords.Add(verseText[(int)candidates[gap]]);
            }
            int[] others = new int[3];
            biblos.randomScrips(ref others, verse);
            Random random = new Random();
            foreach (int other in others)
            {
                string[] otherText = biblos.bStruct[other].text.Split(' ');
                WordArray decoy = new WordArray();
                // Each decoy is one word chosen at random from another verse.
                decoy.word = otherText[random.Next(otherText.Length)];
                decoy.missing = -1;
                // A decoy is dropped if the same token, with the same case and punctuation, is in
                // this verse. A verse with 3 gaps therefore gets 3 to 6 buttons.
                if (Array.IndexOf(text, decoy.word) < 0)
                    buttonWords.Add(decoy);
            }
            // word_Click reads entry Tag - 1, so this order must match the order in which
            // AddNewButton is called below.
            wordArray = (WordArray[])Form1.shuffle(buttonWords).ToArray(typeof(WordArray));

            while (words.Count > 0)
                words.Remove();
            // These shared counters are reset so that the new grid starts from its first place
            // rather than after the last verse's buttons.
            MissingWordsArray.column = 0;
            MissingWordsArray.row = 0;
            MissingWordsArray.total = 0;
            MissingWordsArray.currentPos = 390;
            this.ActiveControl = btnNext;
            foreach (WordArray entry in wordArray)
                words.AddNewButton(entry.word).Click += new EventHandler(word_Click);
            lblScripture.Text = Form1.scripRef(verse);
            lblResult.Text = "";
            showVerse();
        }

        private void showVerse()
        {
            string text = "";
            foreach (WordArray entry in verseText)
                text += (entry.missing >= 0 && !filled[entry.missing] ? "________" : entry.word) + " ";
            tbVerse.Text = text.Trim();
        }

        /// <summary>
        /// Runs after the array's ClickHandler, which turns a gap's word yellow and a decoy red.
        /// A placed button is disabled, so its gap is filled once.
        /// </summary>
        private void word_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // A decoy turns red here and leaves both the verse and gapsLeft unchanged.
            if (button.BackColor != Color.Yellow)
                return;
            button.Enabled = false;
            // Tag - 1 gives the button's entry, and the entry's missing value gives the gap whose
            // flag is set.
            filled[wordArray[(int)button.Tag - 1].missing] = true;
            gapsLeft--;
            showVerse();
            // Every gap button is disabled once it is placed, so this point is reached, and the
            // verse tallied, only once per verse.
            if (gapsLeft == 0)
            {
                lblResult.Text = "Complete!";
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

        private void MissingWords_Load(object sender, EventArgs e)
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
            this.tbVerse = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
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
            // tbVerse
            // 
            this.tbVerse.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tbVerse.Location = new System.Drawing.Point(12, 80);
            this.tbVerse.Multiline = true;
            this.tbVerse.Name = "tbVerse";
            this.tbVerse.ReadOnly = true;
            this.tbVerse.Size = new System.Drawing.Size(360, 220);
            this.tbVerse.TabStop = false;
            // 
            // lblResult
            // 
            this.lblResult.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblResult.Location = new System.Drawing.Point(12, 310);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(360, 20);
            // 
            // tbSelection
            // 
            this.tbSelection.Location = new System.Drawing.Point(12, 340);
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
            // MissingWords: not scaled, as the array places its buttons in pixels
            // 
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1000, 380);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbSelection);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.tbVerse);
            this.Controls.Add(this.lblScripture);
            this.Name = "MissingWords";
            this.Text = "Missing Words";
            this.Load += new System.EventHandler(this.MissingWords_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
