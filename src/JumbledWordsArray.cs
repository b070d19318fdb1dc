/*
 * Builds rows of word buttons on a JumbledWords form and checks clicks against the expected word
 * order. AddNewButton places each button using static layout counters shared by every instance,
 * five buttons per row starting 390 pixels from the left. Each button is tagged with its 1-based
 * position in the collection. ClickHandler compares a clicked button's text with the next word of
 * JumbledWords.wordArraySequenced and toggles its highlight on a match. It then publishes the tag
 * as the selection and resets the layout counters.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace galnerel
{
	public class JumbledWordsArray : System.Collections.CollectionBase 
	{
		public static int column = 0;
		public static int row = 0;
		public static int total = 0;	//Number of buttons
		public static int maxPos = 50;  //Max length (in pixels) of earch row filled with buttons
		public static int currentPos = 390; // Current horizontal position in pixels of the next button
		private readonly Form HostForm;
		private string parentText;
		private int controlCount;
		private JumbledWords parentForm;
		private enum modeClass {BOOKS, CHAPTERS, VERSES}

		public static int selection;

		public JumbledWordsArray(Form host)
		{
			HostForm = host;
			// Records how many controls the form had before any button was added, so
			// answerComplete recolours only controls added afterwards.
			controlCount = HostForm.Controls.Count;
			parentForm = (JumbledWords) host;
			parentText = parentForm.Text;
		}
		public Button AddNewButton(string word)
		{
			total ++;
			Button Control  = new Button();
			Control.BackColor = Color.LightGray;
			this.List.Add(Control);
			HostForm.Controls.Add(Control);
			if(column > 4)		// Number of buttons in a row
			{
				row ++;
				column = 0;
				currentPos = 390;
			}
			// Width grows by 14 pixels per character: "LOVE" gives 56, so the button is 70 pixels
			// wide and currentPos moves from 390 to 462.
			int intLength = 14 * (word.Length);
			// Reads the font family and style of the form's active control, so a control must be
			// focused when this runs.
			Control.Font =  new System.Drawing.Font(HostForm.ActiveControl.Font.FontFamily, 12, HostForm.ActiveControl.Font.Style);
            // Rows are 56 pixels apart, twice the button height.
            Control.Top = 50 + 2 * (row * 28);
            Control.Left = currentPos;
            Control.Height = 28; // Height of each button
            Control.Width = 14 + intLength;
			// Count already includes this button, so the first button gets tag 1.
			Control.Tag = Count;
			Control.Text = word;
            Control.Click += new System.EventHandler(this.ClickHandler);
			column ++;
			currentPos += (16 + intLength);
			if(currentPos > maxPos)
			{
				maxPos = currentPos;
			}
			return Control; 
		}

		/// <summary>
		/// Provides access to Button in collection by index.
		/// </summary>
		public Button this[int Index]
		{
			get 
			{  
				return (Button) this.List[Index];
			}
			
		}
		public void Remove()
		{
			if(this.Count>0)
			{
				HostForm.Controls.Remove(this[this.Count-1]);
				this.List.RemoveAt(this.Count-1); 
			}
		}
		public void enableAll()
		{
			if(Count>0)
			{
				for(int i = 0; i < HostForm.Controls.Count; i++)
				{
					HostForm.Controls[i].Enabled = true;
				} 
			}  
		}
		public void disableAll()
		{
			if(Count>0)
			{
				for(int i = 0; i < HostForm.Controls.Count; i++)
				{
					HostForm.Controls[i].Enabled = false;
				} 
			}  
		}
		public void answerComplete()
		{
			if(Count>0)
			{
				for(int i = controlCount; i < HostForm.Controls.Count; i++)
				{
					HostForm.Controls[i].BackColor = Color.GreenYellow;
				}   
			}  
		}

		public void ClickHandler(Object sender, System.EventArgs e)
		{
			if(JumbledWords.answerComplete)
				return;
			string word = ((Button) sender).Text;
			string strTag = ((Button) sender).Tag.ToString();
			bool ok = false;

			if ((JumbledWords.wordSoFar + 1) >= JumbledWords.wordArraySequenced.Count)
				return;
			String expectedWord = JumbledWords.wordArraySequenced[JumbledWords.wordSoFar + 1].ToString().ToUpper();
			if (expectedWord == word)
			{
				ok = true;
			}
			
			// The inner if/else runs only when the words match, flipping the button between yellow
			// and mint cream.
			if(ok)
			if(((Button) sender).BackColor == Color.Yellow)
			{
				((Button) sender).BackColor = Color.MintCream;
			}
			else
			{
				((Button) sender).BackColor = Color.Yellow;
			}
	
			selection = Convert.ToInt32(strTag);
			GetScrip.selection = selection;
			// Resets the shared layout so the next AddNewButton call starts a new grid at the
			// first row and left position.
			column = 0;
			row = 0;
			total = 0;
			currentPos = 390;
			parentForm.tbSelection.Text = strTag;    
		}
	} //class
}//namespace
