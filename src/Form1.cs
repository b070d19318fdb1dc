/*
 * Runs the reference quiz: it shows a verse from the chosen level and asks which of six references
 * it comes from. The constructor creates the per-user folder, loads the data through biblos,
 * applies the user's saved levels, and creates the shared Tally. On Load, selecting the saved
 * level raises SelectedIndexChanged, which calls askQuestion. askQuestion gets the verse from
 * biblos.getCorrectAnswer and five others from biblos.randomScrips, then shuffles the six
 * references onto the buttons. A click compares the button's text with the right reference and
 * disables the buttons until Next is pressed. The statics newDifficultyList, shuffle and scripRef
 * are also called by the other windows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// The main window: the reference quiz, the level selector and the menus that open every other
    /// window. Its statics hold the paths, the per-level verse lists and the tally that the other
    /// windows share.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// bible.mb, bible.midx and the user's userMod file live in the exe's folder; the
        /// temporary t$$ file lives in the per-user folder. Both end in a separator.
        /// </summary>
        public static string applicationPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Path.Combine adds no trailing separator, so one is appended here, as it is for
        /// applicationPath.
        /// </summary>
        public static string userDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "galnerel") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Becomes part of the userMod file name, so each Windows account keeps its own levels.
        /// </summary>
        public static string userName = Environment.UserName;

        /// <summary>
        /// One shuffled list of verse indexes per level 1 to 9, built when first asked for, and the
        /// position of the next verse in each.
        /// </summary>
        public static ArrayList[] difficultyList = new ArrayList[10];
        /// <summary>
        /// Both arrays have ten slots, so levels 1 to 9 index them directly and slot 0 is left
        /// aside.
        /// </summary>
        public static int[] difficultyPlaceholder = new int[10];
        /// <summary>
        /// While this is false, tallyVerse returns at once and the tally is neither added to nor
        /// shown.
        /// </summary>
        public static bool keepTally = false;
        public static Tally tally;
        /// <summary>
        /// A single shared generator means shuffles made in quick succession don't start from the
        /// same time-based seed.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// bStruct index of the verse being asked, or 0 when the current level gave no verse.
        /// </summary>
        internal int correctAnswer;
        /// <summary>
        /// The field initializer runs before the constructor body, so the array exists when
        /// InitializeComponent fills it with six buttons.
        /// </summary>
        internal Button[] btnChoices = new Button[6];

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenu;
        private System.Windows.Forms.ToolStripMenuItem quizMenu;
        private System.Windows.Forms.ToolStripMenuItem jumbledWordsMenu;
        private System.Windows.Forms.ToolStripMenuItem missingWordsMenu;
        private System.Windows.Forms.ToolStripMenuItem lookUpMenu;
        private System.Windows.Forms.ToolStripMenuItem searchMenu;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem editDifficultyMenu;
        private System.Windows.Forms.ToolStripMenuItem statisticsMenu;
        private System.Windows.Forms.ToolStripMenuItem tallyMenu;
        private System.Windows.Forms.Label lblLevel;
        internal System.Windows.Forms.ComboBox cbLevel;
        internal System.Windows.Forms.TextBox tbVerse;
        internal System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.PictureBox pbResult;
        internal System.Windows.Forms.Button btnNext;

        public Form1()
        {
            InitializeComponent();
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(userDataPath);
            // The instance is thrown away; the call runs only for its effect on biblos' static
            // fields, such as critical, which are read below.
            new biblos();
            // When loading sets critical, the constructor stops here: no saved levels are read and
            // no tally is created.
            if (biblos.critical)
                return;
            // readUserMods reads the file's length first, so it is called only when the file is there.
            if (File.Exists(applicationPath + "userMod-" + userName + ".midx"))
                biblos.readUserMods();
            tally = new Tally();
        }

        /// <summary>
        /// Builds the list of verses at this level in random order and starts it from the first.
        /// </summary>
        public static void newDifficultyList(int level)
        {
            ArrayList verses = new ArrayList();
            // Index 0 is skipped because verses are numbered from 1 in bStruct.
            for (int i = 1; i < biblos.bStruct.Length; i++)
            {
                if (biblos.bStruct[i].difficulty == level)
                    verses.Add(i);
            }
            // If verses 5, 9 and 12 are at level 2, the list might become [12, 5, 9], with the
            // next verse taken from position 0.
            difficultyList[level] = shuffle(verses);
            difficultyPlaceholder[level] = 0;
        }

        /// <summary>
        /// Returns a new list with the same entries in random order.
        /// </summary>
        public static ArrayList shuffle(ArrayList list)
        {
            // The shuffle works on a copy, so the caller's list keeps its order.
            ArrayList shuffled = new ArrayList(list);
            // Fisher–Yates: each place i, from last down to 1, swaps with a random place from 0 to
            // i. For 3 entries, i = 2 picks j from {0, 1, 2} and i = 1 picks from {0, 1}, so all 6
            // orders are equally likely.
            for (int i = shuffled.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                object swap = shuffled[i];
                shuffled[i] = shuffled[j];
                shuffled[j] = swap;
            }
            return shuffled;
        }

        /// <summary>
        /// The reference of a verse, such as "John 3:16".
        /// </summary>
        public static string scripRef(int verse)
        {
            // The book name comes from bookList through the verse's bookNum; chapter and verse
            // numbers come from the verse itself.
            return biblos.bookList[biblos.bStruct[verse].bookNum].bookName + " " + biblos.bStruct[verse].chapterNum + ":" + biblos.bStruct[verse].verseNum;
        }

        /// <summary>
        /// While the tally is kept, adds the verse to it and shows it.
        /// </summary>
        public static void tallyVerse(int verse)
        {
            if (!keepTally)
                return;
            tally.addScripTally(scripRef(verse), biblos.bStruct[verse].text);
            tally.Show();
        }

        /// <summary>
        /// Shows a verse of the current level and six references: the right one and five others
        /// in random order. A level with too few verses leaves no question.
        /// </summary>
        private void askQuestion()
        {
            lblResult.Text = "";
            pbResult.Image = null;
            tbVerse.Text = "";
            // Clearing everything first means a level with no verse leaves an empty screen rather
            // than the previous question.
            correctAnswer = biblos.getCorrectAnswer(biblos.difficulty);
            // The buttons are disabled before the possible early return, so an empty level leaves
            // nothing to click.
            for (int i = 0; i < btnChoices.Length; i++)
                btnChoices[i].Enabled = false;
            if (correctAnswer == 0)
                return;
            int[] wrongAnswers = new int[5];
            // wrongAnswers is passed by ref for randomScrips to fill, with the correct answer
            // passed alongside; each entry is then used as a bStruct index.
            biblos.randomScrips(ref wrongAnswers, correctAnswer);
            ArrayList choices = new ArrayList();
            choices.Add(scripRef(correctAnswer));
            foreach (int verse in wrongAnswers)
                choices.Add(scripRef(verse));
            // Without this shuffle, the right reference would always sit on the first button.
            choices = shuffle(choices);
            for (int i = 0; i < btnChoices.Length; i++)
            {
                btnChoices[i].Text = (string)choices[i];
                btnChoices[i].Enabled = true;
            }
            tbVerse.Text = biblos.bStruct[correctAnswer].text;
        }

        private void btnChoice_Click(object sender, EventArgs e)
        {
            // The answer is matched by the reference text on the button, not by the button's
            // position.
            if (((Button)sender).Text == scripRef(correctAnswer))
            {
                lblResult.Text = "Correct!";
                pbResult.Image = Properties.Resources.correct;
            }
            else
            {
                lblResult.Text = "Wrong. The answer is " + scripRef(correctAnswer) + ".";
                pbResult.Image = Properties.Resources.wrong;
            }
            // Disabling the buttons lets each question be answered only once; Next asks the next
            // one.
            for (int i = 0; i < btnChoices.Length; i++)
                btnChoices[i].Enabled = false;
            // The verse is tallied whether the answer was right or wrong.
            tallyVerse(correctAnswer);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            askQuestion();
        }

        private void cbLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // List index 0 to 8 becomes level 1 to 9, and the new level takes effect with the
            // question asked at once.
            biblos.difficulty = cbLevel.SelectedIndex + 1;
            askQuestion();
        }

        /// <summary>
        /// The list starts with no selection (index -1), so setting any level from 1 to 9 changes
        /// the index and raises the event.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Selecting the level asks the first question.
            cbLevel.SelectedIndex = biblos.difficulty - 1;
        }

        private void exitMenu_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void jumbledWordsMenu_Click(object sender, EventArgs e)
        {
            // Each menu click opens a new modeless window, so several can be open at once.
            new JumbledWords().Show();
        }

        private void missingWordsMenu_Click(object sender, EventArgs e)
        {
            new MissingWords().Show();
        }

        private void lookUpMenu_Click(object sender, EventArgs e)
        {
            // Opened modeless from here; its scripture field is not read, so the window only
            // displays the verse.
            new GetScrip().Show();
        }

        private void searchMenu_Click(object sender, EventArgs e)
        {
            new WordSearch().Show();
        }

        private void editDifficultyMenu_Click(object sender, EventArgs e)
        {
            new EditDifficulty().Show();
        }

        private void statisticsMenu_Click(object sender, EventArgs e)
        {
            new Stats().Show();
        }

        private void tallyMenu_Click(object sender, EventArgs e)
        {
            // Shows the single shared Tally rather than creating a new one.
            tally.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Choice button i goes in column i % 2 and row i / 2; button 3, for example, sits at (347,
        /// 233), and buttons 0 to 5 fill three rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quizMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.jumbledWordsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.missingWordsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.lookUpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.searchMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editDifficultyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tallyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.lblLevel = new System.Windows.Forms.Label();
            this.cbLevel = new System.Windows.Forms.ComboBox();
            this.tbVerse = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.pbResult = new System.Windows.Forms.PictureBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.quizMenu,
            this.lookUpMenu,
            this.searchMenu,
            this.editMenu,
            this.statisticsMenu,
            this.tallyMenu});
            this.menuStrip.Name = "menuStrip";
            this.fileMenu.DropDownItems.Add(this.exitMenu);
            this.fileMenu.Text = "&File";
            this.exitMenu.Text = "E&xit";
            this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
            this.quizMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jumbledWordsMenu,
            this.missingWordsMenu});
            this.quizMenu.Text = "&Quiz";
            this.jumbledWordsMenu.Text = "&Jumbled Words";
            this.jumbledWordsMenu.Click += new System.EventHandler(this.jumbledWordsMenu_Click);
            this.missingWordsMenu.Text = "&Missing Words";
            this.missingWordsMenu.Click += new System.EventHandler(this.missingWordsMenu_Click);
            this.lookUpMenu.Text = "&Look Up";
            this.lookUpMenu.Click += new System.EventHandler(this.lookUpMenu_Click);
            this.searchMenu.Text = "&Search";
            this.searchMenu.Click += new System.EventHandler(this.searchMenu_Click);
            this.editMenu.DropDownItems.Add(this.editDifficultyMenu);
            this.editMenu.Text = "&Edit";
            this.editDifficultyMenu.Text = "Edit &Difficulty Levels";
            this.editDifficultyMenu.Click += new System.EventHandler(this.editDifficultyMenu_Click);
            this.statisticsMenu.Text = "S&tatistics";
            this.statisticsMenu.Click += new System.EventHandler(this.statisticsMenu_Click);
            this.tallyMenu.Text = "T&ally";
            this.tallyMenu.Click += new System.EventHandler(this.tallyMenu_Click);
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(12, 37);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Text = "Difficulty &Level:";
            // 
            // cbLevel
            // 
            this.cbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLevel.Items.AddRange(new object[] {
            "1 Easy",
            "2 Moderate",
            "3 Hard",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cbLevel.Location = new System.Drawing.Point(110, 34);
            this.cbLevel.Name = "cbLevel";
            this.cbLevel.Size = new System.Drawing.Size(121, 21);
            this.cbLevel.TabIndex = 0;
            this.cbLevel.SelectedIndexChanged += new System.EventHandler(this.cbLevel_SelectedIndexChanged);
            // 
            // tbVerse
            // 
            this.tbVerse.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbVerse.Location = new System.Drawing.Point(12, 65);
            this.tbVerse.Multiline = true;
            this.tbVerse.Name = "tbVerse";
            this.tbVerse.ReadOnly = true;
            this.tbVerse.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbVerse.Size = new System.Drawing.Size(660, 120);
            this.tbVerse.TabStop = false;
            // 
            // btnChoices: two columns of three
            // 
            for (int i = 0; i < btnChoices.Length; i++)
            {
                this.btnChoices[i] = new System.Windows.Forms.Button();
                this.btnChoices[i].Font = new System.Drawing.Font("Verdana", 9.75F);
                this.btnChoices[i].Location = new System.Drawing.Point(12 + (i % 2) * 335, 195 + (i / 2) * 38);
                this.btnChoices[i].Size = new System.Drawing.Size(325, 32);
                this.btnChoices[i].TabIndex = 1 + i;
                this.btnChoices[i].UseVisualStyleBackColor = true;
                this.btnChoices[i].Click += new System.EventHandler(this.btnChoice_Click);
                this.Controls.Add(this.btnChoices[i]);
            }
            // 
            // pbResult
            // 
            this.pbResult.Location = new System.Drawing.Point(12, 315);
            this.pbResult.Name = "pbResult";
            this.pbResult.Size = new System.Drawing.Size(32, 32);
            this.pbResult.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblResult
            // 
            this.lblResult.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblResult.Location = new System.Drawing.Point(50, 323);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(500, 20);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(597, 318);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 26);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "&Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 360);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.pbResult);
            this.Controls.Add(this.tbVerse);
            this.Controls.Add(this.cbLevel);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "Verses";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
