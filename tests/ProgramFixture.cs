using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace galnerel.Tests
{
    /// <summary>
    /// Starts the main window once, as Program.Main does, so the text and index load once.
    /// </summary>
    public class ProgramFixture
    {
        public Form1 form;

        public ProgramFixture()
        {
            form = new Form1();
            form.Show();
        }

        /// <summary>
        /// The bStruct index of a verse, 0 when there is none.
        /// </summary>
        public static int verseAt(int book, int chapter, int verse)
        {
            for (int i = 1; i < 31103; i++)
            {
                if (biblos.bStruct[i].bookNum == book && biblos.bStruct[i].chapterNum == chapter && biblos.bStruct[i].verseNum == verse)
                    return i;
            }
            return 0;
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
