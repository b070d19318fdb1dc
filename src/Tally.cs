/*
 * A window that lists scripture references beside their text in a two-column list view. Rows are
 * striped beige and white, sorted by clicking a column header, and saved to a text file. Size,
 * position and the Text column width live in static fields, so they outlast any one instance.
 * Move, SizeChanged and FormClosing write those fields, and the constructor, Load and Shown read
 * them back. Resizing shifts the controls by the change since the last size rather than using
 * anchors. The checkbox and Form1.keepTally mirror each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace galnerel {
    public class Tally : Form {
        /// <summary>
        /// Static, so a newly created Tally reopens with the last recorded placement and column
        /// width.
        /// </summary>
        public static FormWindowState currentState;
        public static int formTop = 14;
        public static int formLeft = 28;
        public static int formHeight = 379;
        public static int formWidth = 533;
        public static int column1Width = 390;
        public static bool formMax = false;
        public static bool formMin = false;

        /// <summary>
        /// Baseline size that repositionControls subtracts from the current size to get the resize
        /// delta.
        /// </summary>
        int currentFormHeight = 379;
        int currentFormWidth = 533;
        ListViewColumnSorterGeneral lvwColumnSorter;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.ListView lvScrips;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox cbShow;
        private System.Windows.Forms.Button btnSave;

        public Tally() {
            InitializeComponent();
            this.Top = formTop;
            this.Width = formWidth;
            this.Left = formLeft;
            this.Height = formHeight;
            lvwColumnSorter = new ListViewColumnSorterGeneral();
            lvScrips.ListViewItemSorter = lvwColumnSorter;
        }

        /// <summary>
        /// Appends a row, then restripes every row from the top. Even indexes get beige, so a third
        /// item at index 2 is beige.
        /// </summary>
        public void addScripTally(string scrip, string text) {
            ListViewItem item = lvScrips.Items.Add(scrip);
            item.SubItems.Add(text);                               
            if (lvScrips.Items.Count > 0) {
                for (int x = 0; x < lvScrips.Items.Count; x++) {
                    if (x % 2 == 0) {
                        lvScrips.Items[x].BackColor = Color.Beige;                        
                    } else {
                        lvScrips.Items[x].BackColor = Color.White;
                    }
                }
            }
        }                     

        private void btnClose_Click(object sender, EventArgs e) {
            this.Hide();
        }

        private void btnClear_Click(object sender, EventArgs e) {
            lvScrips.Items.Clear();
        }

        private void Tally_Load(object sender, EventArgs e) {
            // Caps the stored top at 700. Zero or negative stored values are skipped, leaving the
            // position set by the constructor.
            if (formTop > 700) {
                formTop = 700;
            }
            if (formTop > 0) {
                this.Top = formTop;
            }      
            if (formLeft > 0) {
                this.Left = formLeft;
            }
            if (formHeight > 0) {
                this.Height = formHeight;
            }
            if (formWidth > 0) {
                this.Width = formWidth;
            }
            lvScrips.Columns[1].Width = column1Width;
        }

        /// <summary>
        /// Grows the list and the Text column by the size delta. For example, widening from 533 to
        /// 633 adds 100 to both and moves Close 100 right. Save, the checkbox and Clear only move
        /// down, because they stay left-aligned.
        /// </summary>
        private void repositionControls() {
            // A zero baseline is reset to the current size, so that call produces a delta of zero.
            if (currentFormHeight == 0 || currentFormWidth == 0) {
                currentFormHeight = this.Height;
                currentFormWidth = this.Width;
            }

            int heightChange = this.Height - currentFormHeight;
            int widthChange = this.Width - currentFormWidth;

            lvScrips.Height += heightChange;
            lvScrips.Width += widthChange;
            lvScrips.Refresh();
            lvScrips.Columns[1].Width += widthChange;

            btnClose.Top += heightChange;
            btnClose.Left += widthChange;

            btnSave.Top += heightChange;
            cbShow.Top += heightChange;
            btnClear.Top += heightChange;
                                             
            // Updating the baseline here keeps the next resize from applying the same delta twice.
            currentFormHeight = this.Height;
            currentFormWidth = this.Width;
            column1Width = lvScrips.Columns[1].Width;
            currentState = this.WindowState;

            if (currentState == FormWindowState.Maximized) {
                formMax = true;
            } else {
                formMax = false;
            }
            if (currentState == FormWindowState.Minimized) {
                formMin = true;
            } else {
                formMin = false;
            }
            // Returning to normal also clears the maximized and minimized flags of the other
            // forms.
            if (currentState == FormWindowState.Normal) {
                WordSearch.formMax = false;
                EditDifficulty.formMax = false;
                GetScrip.formMax = false;
                Stats.formMax = false;
                MissingWords.formMax = false;
                formMax = false;

                WordSearch.formMin = false;
                EditDifficulty.formMin = false;
                GetScrip.formMin = false;
                Stats.formMin = false;
                MissingWords.formMin = false;
                formMin = false;
            }
        }

        private void Tally_SizeChanged(object sender, EventArgs e) {
            repositionControls();
        }

        /// <summary>
        /// Records window state and size at closing. Position is already tracked by Tally_Move.
        /// </summary>
        private void Tally_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.WindowState == FormWindowState.Maximized) {
                formMax = true;
            } else {
                formMax = false;
            }
            if (this.WindowState == FormWindowState.Minimized) {
                formMin = true;
            } else {
                formMin = false;
            }            
            formWidth = this.Width;
            formHeight = this.Height;
            this.Visible = false;
        }   
           
        /// <summary>
        /// Clicking the sorted column again flips its order, and a different column starts
        /// ascending.
        /// </summary>
        private void lvScrips_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (e.Column == lvwColumnSorter.SortColumn) {
                if (lvwColumnSorter.Order == SortOrder.Ascending) {
                    lvwColumnSorter.Order = SortOrder.Descending;
                } else {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            } else {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            this.lvScrips.Sort();
            // Stripes follow the rows' new order.
            for (int x = 0; x < lvScrips.Items.Count; x++) {
                lvScrips.Items[x].BackColor = (x % 2 == 0) ? Color.Beige : Color.White;
            }
        }

        /// <summary>
        /// Reapplies the stored size once the form is on screen. Any change raises SizeChanged,
        /// which runs repositionControls against the baseline.
        /// </summary>
        private void Tally_Shown(object sender, EventArgs e) {
            this.Width = formWidth;
            this.Height = formHeight;
        }

        private void Tally_Move(object sender, EventArgs e) {
            // Only positive coordinates are stored. A window dragged past the top or left edge, or
            // minimized to negative coordinates, keeps its previous saved position.
            if (this.Top > 0) {
                formTop = this.Top;
            }
            if (this.Left > 0) {
                formLeft = this.Left;
            }
        }

        /// <summary>
        /// Lets the checkbox set whether Form1 keeps the tally.
        /// </summary>
        private void cbShow_CheckedChanged(object sender, EventArgs e) {
            if (cbShow.Checked) {
                Form1.keepTally = true;
            } else {
                Form1.keepTally = false;
            }
        }

        /// <summary>
        /// Syncs the checkbox from Form1.keepTally each time the window is activated, so it
        /// reflects changes made elsewhere.
        /// </summary>
        private void Tally_Activated(object sender, EventArgs e) {
            if (Form1.keepTally) {
                cbShow.Checked = true;
            } else {
                cbShow.Checked = false;
            }
        }

        /// <summary>
        /// Right-pads to 19 characters so the text column lines up. For example, "John 3:16" (9
        /// chars) gains 10 spaces. Strings of 19 or more characters come back unchanged.
        /// </summary>
        private string padSpaces(string line) {
            int lineCount = line.Length;
            if (lineCount>19) {
                return line;
            }
            lineCount = 19 - lineCount;
            for(int x=0;x<lineCount;x++) {
                line = line + ' ';
            }
            return line;
        }

        private void btnSave_Click(object sender, EventArgs e) {
            string line = "";
            // Saves to a per-user file in the root of drive C.
            string sFileName = "C:\\" + Form1.userName + "-Tally.Txt";

            // An empty list writes no file and shows no message.
            if (lvScrips.Items.Count == 0) {
                return;
            }
                        
            StreamWriter sw = null;
            Application.UseWaitCursor = true;

            try {
                // Passing false overwrites any earlier tally file.
                sw = new StreamWriter(sFileName, false);
                foreach (ListViewItem lvi in lvScrips.Items) {
                    line = lvi.SubItems[0].Text;                    
                    line = padSpaces(line);
                    // Each line is the padded reference, a tab and a space, then the text.
                    line = line + "\t " + lvi.SubItems[1].Text;
                    sw.WriteLine(line);
                }                
                sw.Close();
            }
            catch (Exception) {
                // On any failure, the writer is closed if it was opened and the cursor is
                // restored. Only the warning is shown, not the success message.
                if (sw != null) {
                    sw.Close();
                }
                Application.UseWaitCursor = false;
                MessageBox.Show("Unable to save the scripture tally to \r\n"+sFileName, "Verses", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show("Scripture tally successfully saved to \r\n"+sFileName, "Verses");
            // MessageBox.Show is modal, so the wait cursor stays on until the success box is
            // dismissed.
            Application.UseWaitCursor = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The event hookups at the end are what connect every handler above to
        /// the form.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tally));
            this.lvScrips = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.cbShow = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvScrips
            // 
            this.lvScrips.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvScrips.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvScrips.Location = new System.Drawing.Point(13, 13);
            this.lvScrips.Name = "lvScrips";
            this.lvScrips.Size = new System.Drawing.Size(500, 281);
            this.lvScrips.TabIndex = 0;
            this.lvScrips.UseCompatibleStateImageBehavior = false;
            this.lvScrips.View = System.Windows.Forms.View.Details;
            this.lvScrips.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvScrips_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Scripture";
            this.columnHeader1.Width = 176;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Text";
            this.columnHeader2.Width = 390;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(438, 310);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(13, 310);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "&Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // cbShow
            // 
            this.cbShow.AutoSize = true;
            this.cbShow.Location = new System.Drawing.Point(205, 314);
            this.cbShow.Name = "cbShow";
            this.cbShow.Size = new System.Drawing.Size(115, 17);
            this.cbShow.TabIndex = 3;
            this.cbShow.Text = "&Show Tally Screen";
            this.cbShow.UseVisualStyleBackColor = true;
            this.cbShow.CheckedChanged += new System.EventHandler(this.cbShow_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(95, 310);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // Tally
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 345);
            this.ControlBox = false;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cbShow);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvScrips);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Tally";
            this.ShowInTaskbar = false;
            this.Text = "Tally";
            this.Load += new System.EventHandler(this.Tally_Load);
            this.SizeChanged += new System.EventHandler(this.Tally_SizeChanged);
            this.Shown += new System.EventHandler(this.Tally_Shown);
            this.Activated += new System.EventHandler(this.Tally_Activated);
            this.Move += new System.EventHandler(this.Tally_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tally_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
