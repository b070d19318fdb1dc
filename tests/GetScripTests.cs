/*
 * Works through GetScrip's button grid from book to chapter to verse, checking the grid's size
 * after each step and the verse that is finally chosen. It also checks that the 176-button grid of
 * a long chapter starts at its first place and fits without overlap.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace galnerel.Tests
{
    [Collection("program")]
    public class GetScripTests
    {
        static void click(GetScrip getScrip, int number)
        {
            // Buttons are found by their number, and First fails the test if no button has that
            // number.
            getScrip.buttons.Cast<Button>().First(b => b.Text == number.ToString()).PerformClick();
        }

        [Fact]
        public void BookChapterAndVerseGridsFindTheVerse()
        {
            GetScrip getScrip = new GetScrip();
            getScrip.Show();
            // There is one button for each of the 66 books, then 22 for Revelation's chapters,
            // then 21 for the verses of chapter 22.
            Assert.Equal(66, getScrip.buttons.Count);
            click(getScrip, 66);
            Assert.Equal("Revelation", getScrip.tbBook.Text);
            Assert.Equal(22, getScrip.buttons.Count);
            click(getScrip, 22);
            Assert.Equal("22", getScrip.tbChapter.Text);
            Assert.Equal(21, getScrip.buttons.Count);
            click(getScrip, 21);
            Assert.Equal("21", getScrip.tbVerse.Text);
            // Revelation 22:21 is verse 31102, the last verse.
            Assert.Equal(31102, getScrip.scripture);
            Assert.Equal("Revelation 22:21", getScrip.lblScripture.Text);
            Assert.Equal(biblos.bStruct[31102].text, getScrip.tbText.Text);
            getScrip.Close();
        }

        [Fact]
        public void ANewGridStartsAtTheFirstPlaceWithoutOverlap()
        {
            GetScrip getScrip = new GetScrip();
            getScrip.Show();
            // Book 19, chapter 119 has 176 verses, the largest grid.
            click(getScrip, 19);
            click(getScrip, 119);
            Assert.Equal(176, getScrip.buttons.Count);
            Button first = getScrip.buttons[0];
            Assert.Equal(360, first.Left);
            Assert.Equal(50, first.Top);
            // Each of the 176 buttons has its own location, and all of them lie inside the client
            // area.
            Assert.Equal(176, getScrip.buttons.Cast<Button>().Select(b => b.Location).Distinct().Count());
            Assert.True(getScrip.buttons.Cast<Button>().All(b => b.Right <= getScrip.ClientSize.Width && b.Bottom <= getScrip.ClientSize.Height));
            getScrip.Close();
        }
    }
}
