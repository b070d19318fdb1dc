/*
 * Sets six verses, the first three and the last three, to level 7 through EditDifficulty and
 * checks the level lists and Stats. It then saves them, puts the old levels back in memory and
 * reads the user file back. The finally block restores the levels and rebuilds every list, so
 * later tests see the loaded data unchanged.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace galnerel.Tests
{
    /// <summary>
    /// Classes in the "program" collection share one fixture and never run in parallel.
    /// </summary>
    [Collection("program")]
    public class DifficultyTests
    {
        [Fact]
        public void LevelsSetAndSavedAreReadBackAndCounted()
        {
            string userFile = Form1.applicationPath + "userMod-" + Form1.userName + ".midx";
            int[] verses = { 1, 2, 3, 31100, 31101, 31102 };
            byte[] levels = verses.Select(verse => biblos.bStruct[verse].difficulty).ToArray();
            EditDifficulty edit = new EditDifficulty();
            edit.Show();
            try
            {
                foreach (int verse in verses)
                {
                    edit.showVerse(verse);
                    // The combo box's index is the level minus one.
                    Assert.Equal(biblos.bStruct[verse].difficulty - 1, edit.cbLevel.SelectedIndex);
                    // Index 6 is level 7.
                    edit.cbLevel.SelectedIndex = 6;
                    edit.btnSet.PerformClick();
                }
                // Level 7 must hold exactly these six verses, so it must be empty beforehand, as
                // the last assertion confirms after the restore.
                Assert.Equal(verses, Form1.difficultyList[7].Cast<int>().OrderBy(v => v));
                Assert.DoesNotContain(1, Form1.difficultyList[levels[0]].Cast<int>());
                Assert.Contains("Difficulty Level 7: 6 verses", new Stats().lblStats.Text);

                edit.btnSave.PerformClick();
                // The saved file's length equals the verse count, 31102.
                Assert.Equal(31102, new FileInfo(userFile).Length);
                // Levels are reset in memory first, so the 7s checked below can only come from the
                // file.
                for (int i = 0; i < verses.Length; i++)
                    biblos.bStruct[verses[i]].difficulty = levels[i];
                biblos.readUserMods();
                Assert.All(verses, verse => Assert.Equal(7, biblos.bStruct[verse].difficulty));
            }
            finally
            {
                edit.Close();
                File.Delete(userFile);
                for (int i = 0; i < verses.Length; i++)
                    biblos.bStruct[verses[i]].difficulty = levels[i];
                for (int level = 1; level < 10; level++)
                    Form1.newDifficultyList(level);
            }
            Assert.Contains("Total verses: 31102", new Stats().lblStats.Text);
            Assert.Contains("Difficulty Level 7: 0 verses", new Stats().lblStats.Text);
        }
    }
}
