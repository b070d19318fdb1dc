/*
 * Plays both word quizzes to the end through their buttons. In the jumbled quiz a wrong word
 * clears the answer so far, and the right order completes the verse. In the missing-words quiz a
 * decoy turns red and leaves the verse unchanged, and the gap buttons fill it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace galnerel.Tests
{
    [Collection("program")]
    public class WordQuizTests
    {
        [Fact]
        public void AJumbledVerseIsPutInOrder()
        {
            JumbledWords jumbled = new JumbledWords();
            jumbled.Show();
            Assert.Contains(jumbled.verse, biblos.usedAnswers.Cast<int>());
            Button[] buttons = jumbled.words.Cast<Button>().ToArray();
            Assert.Equal(JumbledWords.wordArraySequenced.Count, buttons.Length);

            // Buttons show words in upper case, so the expected word is compared in upper case.
            string next = JumbledWords.wordArraySequenced[0].ToString().ToUpper();
            Button wrong = buttons.FirstOrDefault(b => b.Text != next);
            // A wrong button exists only if some button shows a different word.
            if (wrong != null)
            {
                wrong.PerformClick();
                // A wrong click sets wordSoFar back to -1 and clears the text.
                Assert.Equal(-1, JumbledWords.wordSoFar);
                Assert.Equal("", jumbled.tbSoFar.Text);
            }
            // The words are copied to an array before any button is clicked.
            foreach (string word in JumbledWords.wordArraySequenced.Cast<string>().ToArray())
                buttons.First(b => b.Enabled && b.Text == word.ToUpper()).PerformClick();
            Assert.True(JumbledWords.answerComplete);
            Assert.Equal(biblos.bStruct[jumbled.verse].text, jumbled.tbSoFar.Text.Trim());
            Assert.All(buttons, b => Assert.Equal(Color.GreenYellow, b.BackColor));
            jumbled.Close();
        }

        [Fact]
        public void MissingWordsFillTheGapsAndADecoyFillsNone()
        {
            MissingWords missing = new MissingWords();
            missing.Show();
            Assert.Contains(missing.verse, biblos.usedAnswers.Cast<int>());
            Button[] buttons = missing.words.Cast<Button>().ToArray();
            Assert.Contains("________", missing.tbVerse.Text);

            // There may be no decoy, since each decoy that matches a verse word is dropped.
            Button decoy = buttons.FirstOrDefault(b => MissingWords.wordArray[(int)b.Tag - 1].missing == -1);
            if (decoy != null)
            {
                string before = missing.tbVerse.Text;
                decoy.PerformClick();
                Assert.Equal(Color.Red, decoy.BackColor);
                Assert.Equal(before, missing.tbVerse.Text);
            }
            // Clicking every gap button fills all the gaps in any order.
            foreach (Button gap in buttons.Where(b => MissingWords.wordArray[(int)b.Tag - 1].missing >= 0))
                gap.PerformClick();
            Assert.Equal("Complete!", missing.lblResult.Text);
            // Once every gap is filled, the rejoined words equal the verse text exactly.
            Assert.Equal(biblos.bStruct[missing.verse].text, missing.tbVerse.Text);
            missing.Close();
        }
    }
}
