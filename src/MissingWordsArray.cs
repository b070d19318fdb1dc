using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


namespace galnerel
{


    //define our array class to hold the word buttons


    public class MissingWordsArray : System.Collections.CollectionBase
    {
        /// <summary>
        /// These are static, so layout position and the selection are shared by every instance.
        /// </summary>
        public  static int
             column =0, row=0, total=0, maxPos=50, currentPos=(390);
        private readonly System.Windows.Forms.Form HostForm;
        private string parentText;

        MissingWords parentForm;
        public static int selection;

        private enum modeClass
        {
            BOOKS = 0,
            CHAPTERS = 1,
            VERSES = 2,
        }

        public MissingWordsArray(System.Windows.Forms.Form host)
        {

            HostForm = host;
            // The host must be a MissingWords form, or this cast throws.
            parentForm = (MissingWords) host;
            parentText = parentForm.Text;


            //tell the array class which form it is being hosted on

        }// end constructor



        public System.Windows.Forms.Button AddNewButton(string word)
        {
            // create a new button
            total += 1;
            int intLength = 0;

            System.Windows.Forms.Button MissingBtn = new System.Windows.Forms.Button();
            List.Add(MissingBtn);
            HostForm.Controls.Add(MissingBtn);
            // Three buttons fit per row; the fourth wraps to a new row starting again at x = 390.
            if (column > 2)
            {
                row += 1;
                column = 0;
                currentPos = 390;

            }
            // A 5-letter word gives intLength = 70, a width of 94, and moves the next button right by 96,
            // leaving a 2-pixel gap.
            intLength = word.Length * 14;



            // The host form needs an active control here to copy its font family and style.
            MissingBtn.Font =  new Font(HostForm.ActiveControl.Font.FontFamily, 12.0f, HostForm.ActiveControl.Font.Style);

            // Rows are 56 pixels apart: row 2 sits at 50 + 112 = 162.
            MissingBtn.Top = 50 + (2 * (row * 28));
            MissingBtn.Left = currentPos;
            MissingBtn.Height = 28;
            MissingBtn.Width = 24 + intLength;
            // Count is read after List.Add, so tags are 1-based: the first button gets 1.
            // ClickHandler subtracts one to index wordArray.
            MissingBtn.Tag = Count;
            MissingBtn.Text = word;
            MissingBtn.Click += new EventHandler(ClickHandler);
            column += 1;
            currentPos += 26 + intLength;
            if (currentPos > maxPos)
            {
                maxPos = currentPos;
            }


            // return the reference to client
            return MissingBtn;

        }// end add method



        //define the indexer



        public System.Windows.Forms.Button this[int Index]
        {
            get { return (System.Windows.Forms.Button)List[Index]; }
        }

        //define a method to enable all controls on the form
        public void enableAll()
        {
            if (Count > 0)
            {
                for (int i = 0; i < HostForm.Controls.Count; i++)
                {
                    HostForm.Controls[i].Enabled = true;
                }
            }
        }

        //define a method to disable all controls on the form
        public void disableAll()
        {
            if (Count > 0)
            {
                for (int i = 0; i < HostForm.Controls.Count; i++)
                {
                    HostForm.Controls[i].Enabled = false;
                }
            }
        }//end function

        //define a method to remove a control
        public void Remove()
        {

            if (Count > 0)
            {

                //first remove the actual control from the form, otherwise it will remain visible on the form
                HostForm.Controls.Remove(this[Count - 1]);
                List.RemoveAt(Count - 1);
            }

        }//end function



        public void ClickHandler(object sender, EventArgs e)
        {
            bool enable = false;
            string num = ((Button)sender).Tag.ToString();
            selection = Convert.ToInt32(num);
            // A missing value of -1 marks a word that fills no gap, so enable stays false and the
            // button turns red. The scan stops at the first verse entry with a null word.
            if (MissingWords.wordArray[selection-1].missing != (-1))

                for (int i = 0; i < MissingWords.verseText.Length; i++)
                {
                    if (MissingWords.verseText[i].word == null)
                        break;
                    if (MissingWords.verseText[i].missing == MissingWords.wordArray[selection-1].missing)
                        enable = true;
                  }
            
            
            if (enable)
            {
                // A repeat click on a matching word switches between yellow and moccasin.
                if (((Button)sender).BackColor == Color.Yellow)
                {
                    ((Button)sender).BackColor = Color.Moccasin;
                }
                else ((Button)sender).BackColor = Color.Yellow;
            }
            else ((Button)sender).BackColor = Color.Red;
            selection = Convert.ToInt32(num);
            // selection is a variable which tells GetScrip which 
            // references to get.  

            GetScrip.selection = selection;
            // Column, row and position go back to the start so the next set of buttons is laid out
            // from the top row's left end.
            column = 0;
            row = 0;
            total = 0;
            currentPos = 390;
             parentForm.tbSelection.Text = num;
            

        }

    }


}
