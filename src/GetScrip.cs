/*
 * Finds a verse by narrowing from book to chapter to verse, each step on a grid of numbered
 * buttons built by ButtonArray. Load calls btnBooks_Click, which resets ButtonArray's static
 * layout and shows 66 book buttons. Every later click runs grid_Click, which uses mode to decide
 * whether to show the chosen book's chapters, the chosen chapter's verses, or to look the verse up
 * in bStruct. mode and selection are static, so every open GetScrip window shares them.
 */
using System;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// Looks up a scripture through three grids of numbered buttons: books, then the book's
    /// chapters, then the chapter's verses. The verse found stays in scripture for the caller.
    /// </summary>
    public class GetScrip : Form
    {
        /// <summary>
        /// The number on the grid button clicked last; it is static and shared by every open
        /// GetScrip window.
        /// </summary>
        public static int selection;
        /// <summary>
        /// The grid on show: 1 books, 2 chapters, 3 verses. ButtonArray's ClickHandler reads it.
        /// </summary>
        public static int mode = 1;
        public static bool formMax = false;
        public static bool formMin = false;

        /// <summary>
        /// The bStruct index of the verse found, 0 until one is.
        /// </summary>
        public int scripture = 0;
        /// <summary>
        /// Book and chapter chosen on the earlier grids, used as indexes into bookList and into the
        /// book's numVerses.
        /// </summary>
        int book;
        int chapter;
        internal ButtonArray buttons;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblBook;
        private System.Windows.Forms.Label lblChapter;
        private System.Windows.Forms.Label lblVerse;
        public System.Windows.Forms.TextBox tbBook;
        public System.Windows.Forms.TextBox tbChapter;
        public System.Windows.Forms.TextBox tbVerse;
        internal System.Windows.Forms.Label lblScripture;
        internal System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.Button btnBooks;
        private System.Windows.Forms.Button btnClose;

        public GetScrip()
        {
            InitializeComponent();
            buttons = new ButtonArray(this);
        }

        /// <summary>
        /// Replaces the grid on show with a grid of count buttons. The buttons copy the font of
        /// the active control, so the Books button is given focus first.
        /// </summary>
        private void showGrid(int gridMode, int count)
        {
            mode = gridMode;
            // The old grid is removed first, so switching grids never leaves buttons from the
            // previous one.
            buttons.RemoveAll();
            this.ActiveControl = btnBooks;
            for (int i = 0; i < count; i++)
                buttons.AddNewButton().Click += new EventHandler(grid_Click);
        }

        /// <summary>
        /// Runs after ButtonArray's ClickHandler has put the choice into selection and the text box.
        /// </summary>
        private void grid_Click(object sender, EventArgs e)
        {
            if (mode == 1)
            {
                book = selection;
                // Clearing the later boxes keeps a new book from showing the chapter and verse of
                // the old one.
                tbChapter.Text = "";
                tbVerse.Text = "";
                showGrid(2, biblos.bookList[book].numChapters);
            }
            else if (mode == 2)
            {
                chapter = selection;
                tbVerse.Text = "";
                // numVerses[chapter] gives the number of verse buttons, so the chapter number
                // indexes that array directly.
                showGrid(3, biblos.bookList[book].numVerses[chapter]);
            }
            else
            {
                // A linear scan for the first entry matching book, chapter and verse; if none
                // matches, scripture keeps its earlier value.
                for (int i = 1; i < biblos.bStruct.Length; i++)
                {
                    if (biblos.bStruct[i].bookNum == book && biblos.bStruct[i].chapterNum == chapter && biblos.bStruct[i].verseNum == selection)
                    {
                        scripture = i;
                        break;
                    }
                }
                lblScripture.Text = Form1.scripRef(scripture);
                tbText.Text = biblos.bStruct[scripture].text;
            }
        }

        /// <summary>
        /// Starts again from the book grid, numbered from 1 at the grid's first place.
        /// </summary>
        private void btnBooks_Click(object sender, EventArgs e)
        {
            // ButtonArray keeps its layout in statics, so they are reset here before the 66 book
            // buttons are added.
            ButtonArray.column = 0;
            ButtonArray.row = 0;
            ButtonArray.total = 0;
            ButtonArray.currentPos = 360;
            tbBook.Text = "";
            tbChapter.Text = "";
            tbVerse.Text = "";
            showGrid(1, 66);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // When the window is shown as a dialog by EditDifficulty, that caller reads scripture
            // after this Close.
            Close();
        }

        private void GetScrip_Load(object sender, EventArgs e)
        {
            // Opening the window goes straight to the book grid.
            btnBooks_Click(sender, e);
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
            this.lblBook = new System.Windows.Forms.Label();
            this.lblChapter = new System.Windows.Forms.Label();
            this.lblVerse = new System.Windows.Forms.Label();
            this.tbBook = new System.Windows.Forms.TextBox();
            this.tbChapter = new System.Windows.Forms.TextBox();
            this.tbVerse = new System.Windows.Forms.TextBox();
            this.lblScripture = new System.Windows.Forms.Label();
            this.tbText = new System.Windows.Forms.TextBox();
            this.btnBooks = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBook, lblChapter, lblVerse
            // 
            this.lblBook.AutoSize = true;
            this.lblBook.Location = new System.Drawing.Point(12, 53);
            this.lblBook.Text = "Book:";
            this.lblChapter.AutoSize = true;
            this.lblChapter.Location = new System.Drawing.Point(12, 81);
            this.lblChapter.Text = "Chapter:";
            this.lblVerse.AutoSize = true;
            this.lblVerse.Location = new System.Drawing.Point(12, 109);
            this.lblVerse.Text = "Verse:";
            // 
            // tbBook, tbChapter, tbVerse
            // 
            this.tbBook.Location = new System.Drawing.Point(70, 50);
            this.tbBook.Name = "tbBook";
            this.tbBook.ReadOnly = true;
            this.tbBook.Size = new System.Drawing.Size(160, 20);
            this.tbChapter.Location = new System.Drawing.Point(70, 78);
            this.tbChapter.Name = "tbChapter";
            this.tbChapter.ReadOnly = true;
            this.tbChapter.Size = new System.Drawing.Size(60, 20);
            this.tbVerse.Location = new System.Drawing.Point(70, 106);
            this.tbVerse.Name = "tbVerse";
            this.tbVerse.ReadOnly = true;
            this.tbVerse.Size = new System.Drawing.Size(60, 20);
            // 
            // lblScripture
            // 
            this.lblScripture.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblScripture.Location = new System.Drawing.Point(12, 140);
            this.lblScripture.Name = "lblScripture";
            this.lblScripture.Size = new System.Drawing.Size(330, 20);
            // 
            // tbText
            // 
            this.tbText.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tbText.Location = new System.Drawing.Point(12, 165);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ReadOnly = true;
            this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(330, 200);
            // 
            // btnBooks
            // 
            this.btnBooks.Location = new System.Drawing.Point(12, 12);
            this.btnBooks.Name = "btnBooks";
            this.btnBooks.Size = new System.Drawing.Size(75, 23);
            this.btnBooks.TabIndex = 0;
            this.btnBooks.Text = "&Books";
            this.btnBooks.UseVisualStyleBackColor = true;
            this.btnBooks.Click += new System.EventHandler(this.btnBooks_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(12, 380);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // GetScrip: not scaled, as ButtonArray places its grid in pixels; wide and tall enough
            // for 18 rows of ten buttons from (360, 50)
            // 
            this.ClientSize = new System.Drawing.Size(835, 500);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnBooks);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.lblScripture);
            this.Controls.Add(this.tbVerse);
            this.Controls.Add(this.tbChapter);
            this.Controls.Add(this.tbBook);
            this.Controls.Add(this.lblVerse);
            this.Controls.Add(this.lblChapter);
            this.Controls.Add(this.lblBook);
            this.Name = "GetScrip";
            this.Text = "Look Up a Scripture";
            this.Load += new System.EventHandler(this.GetScrip_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
