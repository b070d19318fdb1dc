/*
 * Checks the data loaded by the fixture: no critical flag, 31102 verses, the first verse's text
 * and the chapter and verse counts of Genesis, Psalms and Revelation. It also checks that every
 * word of John 3:16 after mulchSentence is in the word index with that verse listed.
 */
using System.Linq;
using Xunit;

namespace galnerel.Tests
{
    [Collection("program")]
    public class StartTests
    {
        [Fact]
        public void TextAndIndexLoadAsTheProgramStarts()
        {
            Assert.False(biblos.critical);
            Assert.Equal(31102, biblos.totalVerses);
            Assert.Equal("In the beginning God created the heaven and the earth.", biblos.bStruct[1].text);
            Assert.Equal(66, biblos.bStruct[31102].bookNum);
            Assert.Equal(50, biblos.bookList[1].numChapters);
            Assert.Equal(150, biblos.bookList[19].numChapters);
            Assert.Equal(176, biblos.bookList[19].numVerses[119]);
            Assert.Equal(22, biblos.bookList[66].numChapters);
            Assert.Equal(21, biblos.bookList[66].numVerses[22]);
            // The verse counts of all 66 books add up to the total.
            Assert.Equal(31102, Enumerable.Range(1, 66).Sum(book => biblos.bookList[book].numVerses.Sum()));

            int john316 = ProgramFixture.verseAt(43, 3, 16);
            foreach (string word in biblos.mulchSentence(biblos.bStruct[john316].text).Split(' '))
            {
                // First fails the test if the word is not in the index.
                biblos.WordArray entry = biblos.wordArray.First(w => w.word == word);
                Assert.Contains(john316, entry.recordNumList.Cast<int>());
            }
        }
    }
}
