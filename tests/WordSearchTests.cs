/*
 * Exercises verse search through the WordSearch window and directly through
 * biblos.searchScriptures, covering any-word, all-words, quoted-phrase and empty queries. The
 * shared "program" collection keeps these tests from running in parallel with others in it.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace galnerel.Tests
{
    [Collection("program")]
    public class WordSearchTests
    {
        /// <summary>
        /// Discards the occurrence count returned by reference and casts the result collection to
        /// an array of int verse indexes.
        /// </summary>
        static int[] search(string words, int limit, bool includeAll)
        {
            int occurrences = 0;
            return biblos.searchScriptures(words, limit, ref occurrences, includeAll).Cast<int>().ToArray();
        }

        [Fact]
        public void TheWindowListsTheVersesFoundInOneBook()
        {
            WordSearch wordSearch = new WordSearch();
            wordSearch.Show();
            wordSearch.tbWords.Text = "shepherd";
            // The assertions below expect this book selection to return only Psalms verses.
            wordSearch.cbBook.SelectedIndex = 19;
            wordSearch.btnSearch.PerformClick();
            ListViewItem[] items = wordSearch.lvResults.Items.Cast<ListViewItem>().ToArray();
            Assert.Contains(items, item => item.Text == "Psalms 23:1" && item.SubItems[1].Text.StartsWith("The LORD is my shepherd"));
            Assert.All(items, item => Assert.StartsWith("Psalms ", item.Text));
            // Equal verse and occurrence counts require each listed verse to contain the word
            // exactly once.
            Assert.Equal(items.Length + " verses, " + items.Length + " occurrences", wordSearch.lblFound.Text);
            wordSearch.Close();
        }

        [Fact]
        public void AnyWordAllWordsAndAQuotedPhrase()
        {
            int[] any = search("faith hope", 0, false);
            int[] all = search("faith hope", 0, true);
            // The all-words results must be a subset of the any-word results, and strictly
            // smaller.
            Assert.Subset(any.ToHashSet(), all.ToHashSet());
            Assert.True(all.Length < any.Length);
            Assert.All(all, verse => Assert.Contains("hope", biblos.bStruct[verse].text));
            Assert.Contains(ProgramFixture.verseAt(46, 13, 13), all);
            Assert.Contains(ProgramFixture.verseAt(58, 11, 1), any.Except(all));

            Assert.Equal(new[] { ProgramFixture.verseAt(62, 4, 8), ProgramFixture.verseAt(62, 4, 16) }, search("\"God is love\"", 0, false));
            Assert.Empty(search("", 0, false));
            // An unknown word is ignored in any-word mode, yet inside a quoted phrase it makes the
            // search match nothing.
            Assert.Equal(new[] { ProgramFixture.verseAt(23, 8, 1), ProgramFixture.verseAt(23, 8, 3), ProgramFixture.verseAt(27, 5, 25), ProgramFixture.verseAt(27, 5, 27) },
                search("tekel xyzzy mahershalalhashbaz", 0, false));
            Assert.Empty(search("\"mene xyzzy\"", 0, false));
        }
    }
}
