/*
 * Lets the user pick a verse, see its text and difficulty level, move it to another level, and
 * save every verse's level to a per-user file. btnChoose opens GetScrip as a modal dialog and
 * reads its scripture field once the dialog closes. showVerse then loads that verse into the
 * controls and enables Set. btnSet changes the level in biblos.bStruct and rebuilds Form1's
 * shuffled lists for both the old and the new level, so the quiz draws from the new lists at once.
 * Changes stay in memory until Save writes them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace galnerel
{
    /// <summary>
    /// Sets the difficulty level of verses chosen through GetScrip and saves every verse's level
    /// to the user's file, which Form1 reads back through biblos.readUserMods at the next start.
    /// </summary>
    public class EditDifficulty : Form
    {
        public static bool formMax = false;
        public static bool formMin = false;

        /// <summary>
        /// bStruct index of the verse on show; it stays 0 until showVerse runs, and Set is disabled
        /// until then.
        /// </summary>
        internal int verse = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnChoose;
        internal System.Windows.Forms.Label lblScripture;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.Label lblLevel;
        internal System.Windows.Forms.ComboBox cbLevel;
        internal System.Windows.Forms.Button btnSet;
        internal System.Windows.Forms.Button btnSave;
        internal System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;

        public EditDifficulty()
        {
            InitializeComponent();
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            GetScrip getScrip = new GetScrip();
            getScrip.ShowDialog(this);
            // scripture stays 0 when the dialog is closed before a verse is reached, so the verse
            // already shown is kept.
            if (getScrip.scripture > 0)
                showVerse(getScrip.scripture);
        }

        internal void showVerse(int scripture)
        {
            verse = scripture;
            lblScripture.Text = Form1.scripRef(verse);
            tbText.Text = biblos.bStruct[verse].text;
            // Levels 1 to 9 map to list indexes 0 to 8; level 3, for example, selects "3 Hard" at
            // index 2.
            cbLevel.SelectedIndex = biblos.bStruct[verse].difficulty - 1;
            btnSet.Enabled = true;
            lblStatus.Text = "";
        }

        /// <summary>
        /// Moves the verse to the chosen level and rebuilds the lists of its old and new levels.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            int oldLevel = biblos.bStruct[verse].difficulty;
            int newLevel = cbLevel.SelectedIndex + 1;
            biblos.bStruct[verse].difficulty = (byte)newLevel;
            // newDifficultyList also resets each level's position to 0, so both rebuilt lists
            // start again from their first verse.
            Form1.newDifficultyList(oldLevel);
            Form1.newDifficultyList(newLevel);
            lblStatus.Text = Form1.scripRef(verse) + " is now at level " + newLevel + ".";
        }

        /// <summary>
        /// Writes the level of verses 1 to 31102, one byte each, in order, as readUserMods reads it.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string fileName = Form1.applicationPath + "userMod-" + Form1.userName + ".midx";
            // File.Create replaces any earlier file of the same name, so each save holds the
            // complete current set of levels.
            using (FileStream file = File.Create(fileName))
            {
                // The loop starts at 1, so bStruct[0] is never written; byte n of the file holds
                // the level of verse n + 1.
                for (int i = 1; i < biblos.bStruct.Length; i++)
                    file.WriteByte(biblos.bStruct[i].difficulty);
            }
            lblStatus.Text = "Difficulty levels saved to " + fileName;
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
            this.btnChoose = new System.Windows.Forms.Button();
            this.lblScripture = new System.Windows.Forms.Label();
            this.tbText = new System.Windows.Forms.TextBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.cbLevel = new System.Windows.Forms.ComboBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnChoose
            // 
            this.btnChoose.Location = new System.Drawing.Point(12, 12);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(120, 23);
            this.btnChoose.TabIndex = 0;
            this.btnChoose.Text = "&Choose Verse...";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // lblScripture
            // 
            this.lblScripture.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblScripture.Location = new System.Drawing.Point(12, 45);
            this.lblScripture.Name = "lblScripture";
            this.lblScripture.Size = new System.Drawing.Size(400, 20);
            // 
            // tbText
            // 
            this.tbText.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tbText.Location = new System.Drawing.Point(12, 70);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ReadOnly = true;
            this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(460, 120);
            this.tbText.TabStop = false;
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(12, 204);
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
            this.cbLevel.Location = new System.Drawing.Point(110, 201);
            this.cbLevel.Name = "cbLevel";
            this.cbLevel.Size = new System.Drawing.Size(121, 21);
            this.cbLevel.TabIndex = 1;
            // 
            // btnSet
            // 
            this.btnSet.Enabled = false;
            this.btnSet.Location = new System.Drawing.Point(240, 200);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 2;
            this.btnSet.Text = "S&et Level";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 235);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(460, 30);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(12, 275);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(397, 275);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "C&lose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // EditDifficulty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 310);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.cbLevel);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.lblScripture);
            this.Controls.Add(this.btnChoose);
            this.Name = "EditDifficulty";
            this.Text = "Edit Difficulty Levels";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
