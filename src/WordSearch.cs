/*
 * Passes the typed text, the selected book's index and the All words box to
 * biblos.searchScriptures. That call returns the verse numbers found and reports an occurrence
 * count through its ref argument. Each verse becomes a row with its reference and its text. A
 * click on a column header re-sorts the rows with the shared column sorter.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// Searches the word index for any or all of the words typed, or a phrase in double quotes,
    /// in one book or in all, and lists the verses found.
    /// </summary>
    public class WordSearch : Form
    {
        public static bool formMax = false;
        public static bool formMin = false;

        ListViewColumnSorterGeneral lvwColumnSorter;

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.TextBox tbWords;
        internal System.Windows.Forms.ComboBox cbBook;
        internal System.Windows.Forms.CheckBox cbAll;
        internal System.Windows.Forms.Button btnSearch;
        internal System.Windows.Forms.ListView lvResults;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        internal System.Windows.Forms.Label lblFound;
        private System.Windows.Forms.Button btnClose;

        public WordSearch()
        {
            InitializeComponent();
            // Entry n of the list is book n, and entry 0, "[Select book]", means every book.
            for (int i = 0; i < biblos.bookList.Length; i++)
                cbBook.Items.Add(biblos.bookList[i].bookName);
            // Index 0 starts the search across every book.
            cbBook.SelectedIndex = 0;
            lvwColumnSorter = new ListViewColumnSorterGeneral();
            lvResults.ListViewItemSorter = lvwColumnSorter;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Starts at zero and is filled by the search through ref.
            int occurrences = 0;
            ArrayList found = biblos.searchScriptures(tbWords.Text, cbBook.SelectedIndex, ref occurrences, cbAll.Checked);
            // BeginUpdate and EndUpdate hold back redrawing while the old rows are cleared and the
            // new ones added.
            lvResults.BeginUpdate();
            lvResults.Items.Clear();
            foreach (int verse in found)
                lvResults.Items.Add(Form1.scripRef(verse)).SubItems.Add(biblos.bStruct[verse].text);
            lvResults.EndUpdate();
            // For example, this reads "12 verses, 15 occurrences".
            lblFound.Text = found.Count + " verses, " + occurrences + " occurrences";
        }

        private void lvResults_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The same column again reverses the order; another column starts ascending.
            if (e.Column == lvwColumnSorter.SortColumn && lvwColumnSorter.Order == SortOrder.Ascending)
                lvwColumnSorter.Order = SortOrder.Descending;
            else
                lvwColumnSorter.Order = SortOrder.Ascending;
            // The column is set after the test above, so the test compares against the column
            // clicked before. A second click on an ascending column 1 sorts it descending, and a
            // click on column 0 then sorts ascending.
            lvwColumnSorter.SortColumn = e.Column;
            lvResults.Sort();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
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
            this.tbWords = new System.Windows.Forms.TextBox();
            this.cbBook = new System.Windows.Forms.ComboBox();
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lvResults = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lblFound = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbWords
            // 
            this.tbWords.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tbWords.Location = new System.Drawing.Point(12, 12);
            this.tbWords.Name = "tbWords";
            this.tbWords.Size = new System.Drawing.Size(300, 23);
            this.tbWords.TabIndex = 0;
            // 
            // cbBook
            // 
            this.cbBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBook.Location = new System.Drawing.Point(320, 13);
            this.cbBook.MaxDropDownItems = 20;
            this.cbBook.Name = "cbBook";
            this.cbBook.Size = new System.Drawing.Size(140, 21);
            this.cbBook.TabIndex = 1;
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.Location = new System.Drawing.Point(470, 15);
            this.cbAll.Name = "cbAll";
            this.cbAll.TabIndex = 2;
            this.cbAll.Text = "&All words";
            this.cbAll.UseVisualStyleBackColor = true;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(570, 11);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lvResults
            // 
            this.lvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvResults.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lvResults.FullRowSelect = true;
            this.lvResults.Location = new System.Drawing.Point(12, 45);
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(760, 370);
            this.lvResults.TabIndex = 4;
            this.lvResults.UseCompatibleStateImageBehavior = false;
            this.lvResults.View = System.Windows.Forms.View.Details;
            this.lvResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvResults_ColumnClick);
            this.columnHeader1.Text = "Scripture";
            this.columnHeader1.Width = 150;
            this.columnHeader2.Text = "Text";
            this.columnHeader2.Width = 1500;
            // 
            // lblFound
            // 
            this.lblFound.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFound.Location = new System.Drawing.Point(12, 428);
            this.lblFound.Name = "lblFound";
            this.lblFound.Size = new System.Drawing.Size(400, 20);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(697, 425);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // WordSearch
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 460);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblFound);
            this.Controls.Add(this.lvResults);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cbAll);
            this.Controls.Add(this.cbBook);
            this.Controls.Add(this.tbWords);
            this.Name = "WordSearch";
            this.Text = "Search";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
