/*
 * Keeps a grid of numbered buttons on a GetScrip form and writes the clicked number into that
 * form's book, chapter or verse box. AddNewButton lays buttons out ten per row from x 360, y 50,
 * using static counters shared by every instance. ClickHandler resets those counters so the next
 * batch starts a fresh grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace galnerel
{ 
    public class ButtonArray : CollectionBase
    {
        /// <summary>
        /// These layout counters are static, so every ButtonArray shares and advances the same grid
        /// position.
        /// </summary>
        public static int column = 0;
        public static int row = 0;
        public static int total = 0;
        public static int currentTop;
        public static int maxPos = 50;
        public static int currentPos = 360;
        private readonly Form HostForm;
        private string parentText;
        private GetScrip parentForm;
        private int mode;
        public static int selection;
        private enum modeClass { BOOKS = 0, CHAPTERS = 1, VERSES = 2 };

        public ButtonArray(Form host)
        {
            HostForm = host;
            // The host must be a GetScrip; any other Form throws InvalidCastException here.
            parentForm = (GetScrip)host;
            parentText = parentForm.Text;
        }

        public Button AddNewButton()
        {
            total++;
            Button btn = new Button();
            List.Add(btn);
            HostForm.Controls.Add(btn);
            // The wrap is checked before placing, so the eleventh button (column 10) lands at row
            // 1, x 360.
            if (column > 9)
            {
                row++;
                column = 0;
                currentPos = 360;
            }
            // Needs HostForm.ActiveControl to be non-null, since its font is copied.
            btn.Font = new Font(HostForm.ActiveControl.Font.FontFamily, 11, HostForm.ActiveControl.Font.Style);
            // Example: row 2 gives top 50 + 48 = 98.
            currentTop = 50 + row * 24;
            btn.Top = currentTop;
            btn.Left = currentPos;
            btn.Height = 24;
            btn.Width = 46;
            // Tag holds the 1-based position within this collection, while Text counts buttons
            // added since the last click reset.
            btn.Tag = Count;
            btn.Text = total.ToString();
            btn.Click += ClickHandler;
            column++;
            // Example: after the fourth button, column is 4, giving 360 + 184 = 544.
            currentPos = 360 + column * 46;
            if (currentPos > maxPos)
            {
                maxPos = currentPos;
            }
            return btn;
        }
        public Button this[int Index]
        {
            get { return (Button)List[Index]; }
        }
        public void Remove()
        {
            if (Count > 0)
            {
                HostForm.Controls.Remove(this[Count - 1]);
                List.RemoveAt(Count - 1);
            }
        }

        public void RemoveAll()
        {
            if (Count > 0)
            { 
                while (Count > 0)
                {
                    HostForm.Controls.Remove(this[Count - 1]);
                    List.RemoveAt(Count - 1);
                }
            }
        }

        public void enableAll()
        {
            if (Count > 0)
            {
                // Enables every control on the form, not just these buttons, but only when this
                // collection is non-empty.
                for (int i = 0; i < HostForm.Controls.Count; i++)
                {
                    HostForm.Controls[i].Enabled = true;                    
                }
            }
        }

        public void disableAll()
        {
            if (Count > 0)
            {
                for (int i = 0; i < HostForm.Controls.Count; i++)
                {
                    HostForm.Controls[i].Enabled = false;
                }
            }
        }

        public void ClickHandler(Object sender, EventArgs e)
        {            
            string tag = ((Button)sender).Tag.ToString();
            selection = Convert.ToInt32(tag);
            GetScrip.selection = selection;
            column = 0;
            row = 0;
            total = 0;
            currentPos = 360;
            // Mode 1 uses the tag as an index into biblos.bookList; other values besides 1 to 3
            // leave every box unchanged.
            if (GetScrip.mode == 1)
            {
                parentForm.tbBook.Text = biblos.bookList[selection].bookName;
            }
            else if (GetScrip.mode == 2)
            {
                parentForm.tbChapter.Text = selection.ToString();
            }
            else if (GetScrip.mode == 3)
            {
                parentForm.tbVerse.Text = selection.ToString();
            }            
        }
    }
}
