/*
 * Drives the main quiz through the shared Form1: it changes the level, gives a wrong answer and
 * then the right one, checks the tally row and saves the tally. It also checks how
 * getCorrectAnswer walks a level's list and rebuilds the list at its end.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace galnerel.Tests
{
    [Collection("program")]
    public class QuizTests
    {
        Form1 form;

        /// <summary>
        /// The fixture is supplied through the "program" collection, so every test uses the same
        /// Form1.
        /// </summary>
        public QuizTests(ProgramFixture fixture)
        {
            form = fixture.form;
        }

        [Fact]
        public void AQuestionOfTheChosenLevelIsAnsweredAndTallied()
        {
            // Index 1 is level 2.
            form.cbLevel.SelectedIndex = 1;
            Assert.Equal(2, biblos.difficulty);
            Assert.Equal(2, biblos.bStruct[form.correctAnswer].difficulty);
            Assert.Equal(biblos.bStruct[form.correctAnswer].text, form.tbVerse.Text);
            string answer = Form1.scripRef(form.correctAnswer);
            // Exactly one choice shows the correct reference.
            Assert.Single(form.btnChoices, b => b.Text == answer);

            form.btnChoices.First(b => b.Text != answer).PerformClick();
            Assert.Equal("Wrong. The answer is " + answer + ".", form.lblResult.Text);

            // Tallying is on only for the correct answer, so that answer is the first row after
            // the clear.
            Form1.keepTally = true;
            Form1.tally.lvScrips.Items.Clear();
            form.btnNext.PerformClick();
            answer = Form1.scripRef(form.correctAnswer);
            form.btnChoices.First(b => b.Text == answer).PerformClick();
            Form1.keepTally = false;
            Assert.Equal("Correct!", form.lblResult.Text);
            Assert.Equal(answer, Form1.tally.lvScrips.Items[0].Text);
            Assert.Equal(biblos.bStruct[form.correctAnswer].text, Form1.tally.lvScrips.Items[0].SubItems[1].Text);
            form.cbLevel.SelectedIndex = 0;

            string saved = "C:\\" + Form1.userName + "-Tally.Txt";
            File.Delete(saved);
            // A directory at the save path makes the file write fail, and a message titled
            // "Verses" is shown both when the write fails and when it succeeds.
            Directory.CreateDirectory(saved);
            Assert.Equal("Verses", pressSave());
            Directory.Delete(saved);
            Assert.Equal("Verses", pressSave());
            // Each saved line ends with a tab, a space and the verse text.
            Assert.EndsWith("\t " + Form1.tally.lvScrips.Items[0].SubItems[1].Text, File.ReadAllText(saved).TrimEnd());
            File.Delete(saved);
        }

        /// <summary>
        /// Presses the tally's Save and closes the message it shows, whose title is returned.
        /// </summary>
        static string pressSave()
        {
            string shown = null;
            // The timer ticks on the UI thread while the message's modal loop runs, because
            // PerformClick does not return until the message is closed.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The message is taken to be the first open form that is modal.
                Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (message != null)
                {
                    shown = message.Text;
                    message.Close();
                }
            };
            timer.Start();
            Form1.tally.Controls.OfType<Button>().First(b => b.Text == "&Save").PerformClick();
            timer.Stop();
            return shown;
        }

        [Fact]
        public void ALevelListHoldsItsVersesAndIsRebuiltAtItsEnd()
        {
            // After a rebuild the list's place starts at 0, as the next calls show.
            Form1.newDifficultyList(3);
            ArrayList list = Form1.difficultyList[3];
            Assert.Equal(Enumerable.Range(1, 31102).Count(i => biblos.bStruct[i].difficulty == 3), list.Count);
            Assert.All(list.Cast<int>(), verse => Assert.Equal(3, biblos.bStruct[verse].difficulty));

            // getCorrectAnswer returns the entry at the place and advances it, here from 0 to 1.
            Assert.Equal(list[0], biblos.getCorrectAnswer(3));
            Assert.Equal(1, Form1.difficultyPlaceholder[3]);
            Form1.difficultyPlaceholder[3] = list.Count - 1;
            // From the last place the call returns the last entry, sets the place back to 0 and
            // builds a new list of the same size.
            Assert.Equal(list[list.Count - 1], biblos.getCorrectAnswer(3));
            Assert.Equal(0, Form1.difficultyPlaceholder[3]);
            Assert.NotSame(list, Form1.difficultyList[3]);
            Assert.Equal(list.Count, Form1.difficultyList[3].Count);
            // A place equal to the count also gives the new list's first entry.
            Form1.difficultyPlaceholder[3] = list.Count;
            Assert.Equal(Form1.difficultyList[3][0], biblos.getCorrectAnswer(3));
        }
    }
}
