/*
 * Counts verses by difficulty when the form is built and shows the counts with the total. The text
 * is fixed at that point, so a new Stats is needed to see later level changes.
 */
using System;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// Shows the number of verses loaded and how many verses each difficulty level holds.
    /// </summary>
    public class Stats : Form
    {
        public static bool formMax = false;
        public static bool formMin = false;

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label lblStats;
        private System.Windows.Forms.Button btnClose;

        public Stats()
        {
            InitializeComponent();
            // Indexed directly by a verse's difficulty, so only levels 0 to 9 fit; level 0 is
            // counted but never shown.
            int[] levelCount = new int[10];
            // Starts at 1 because verses are numbered from 1; bStruct[1] is the first verse.
            for (int i = 1; i < biblos.bStruct.Length; i++)
                levelCount[biblos.bStruct[i].difficulty]++;
            string text = "Total verses: " + biblos.totalVerses + "\r\n";
            for (int level = 1; level < 10; level++)
                text += "\r\nDifficulty Level " + level + ": " + levelCount[level] + " verses";
            lblStats.Text = text;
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
            this.lblStats = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStats
            // 
            this.lblStats.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.lblStats.Location = new System.Drawing.Point(12, 12);
            this.lblStats.Name = "lblStats";
            this.lblStats.Size = new System.Drawing.Size(260, 230);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(197, 250);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Stats
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 285);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStats);
            this.Name = "Stats";
            this.Text = "Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
