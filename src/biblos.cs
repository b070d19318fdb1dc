/*
 * Loads the scripture verse records and a word index from encrypted files into static arrays,
 * builds per-book chapter and verse counts, and serves word search and quiz verse picks from that
 * data. The constructor must run before anything else: it calls readIn to fill bStruct, decrypts
 * the index to a temp file and reads it into wordArray with readIdx, and sets critical on any
 * failure. After loading, it names the 66 books and calls countChapters and then countVerses,
 * which both walk bStruct in record order. searchScriptures matches normalized query words against
 * wordArray and returns bStruct indexes. correctScrip, getCorrectAnswer and randomScrips pick
 * verse indexes for quizzes from the same arrays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Collections;

namespace galnerel
{
    /// <summary>
    /// All data is held in static fields, so constructing an instance is what loads it, and every
    /// static method then reads those shared arrays.
    /// </summary>
    class biblos
    {
        /// <summary>
        /// Sum of the per-chapter verse counts for books 1 to 66, added up by countVerses without
        /// clearing it first.
        /// </summary>
        public static int totalVerses;

        /// <summary>
        /// Per-book data. Slot 0 of bookList is not a book, and slots 1 to 66 match the bookNum
        /// values stored in bStruct.
        /// </summary>
        public class BookList
        {
            public int bookNum;
            public string bookName;
            public string shortName;
            /// <summary>
            /// Set by countChapters from the highest chapter seen before the book changes.
            /// </summary>
            public int numChapters;
            /// <summary>
            /// Indexed by chapter number and sized numChapters + 1, so slot 0 is unused and chapter
            /// 1 is at index 1.
            /// </summary>
            public int[] numVerses;
        }
        /// <summary>
        /// Size 31103 is the 31102 verse records plus the unused slot 0. The loops over the verses
        /// run i from 1 to below bStruct.Length.
        /// </summary>
        public static biblos.BStruct[] bStruct = new biblos.BStruct[31103];
        /// <summary>
        /// One verse record as read by readIn. The numeric fields are bytes, so none of them can
        /// hold a value above 255.
        /// </summary>
        public class BStruct
        {
            public byte bookNum;
            public byte chapterNum;
            public byte verseNum;
            /// <summary>
            /// Compared with the requested level in correctScrip. readUserMods can overwrite it
            /// from a per-user file after loading.
            /// </summary>
            public byte difficulty;
            public byte sectionNum;
            public byte sectionTot;
            /// <summary>
            /// randomScrips rejects verses whose trimmed text is "--", and getCorrectAnswer passes
            /// over texts shorter than 10 characters.
            /// </summary>
            public string text;
        }

        /// <summary>
        /// Filled from slot 0 in file order by readIdx. searchScriptures stops at the first null
        /// slot, so the entries must be contiguous. An index with more than 14992 entries makes
        /// readIdx fail.
        /// </summary>
        public static biblos.WordArray[] wordArray = new biblos.WordArray[14992];
        public class WordArray
        {
            public string word;

            /// <summary>
            /// bStruct indexes of the verses containing the word, stored as boxed ints in file
            /// order.
            /// </summary>
            public System.Collections.ArrayList recordNumList;
        }

        /// <summary>
        /// 67 slots: the placeholder at 0 plus one per book.
        /// </summary>
        public static BookList[] bookList = new BookList[67];

        /// <summary>
        /// correctScrip skips any index found here and clears the list after 2000 unsuccessful
        /// draws. It never adds to it.
        /// </summary>
        public static ArrayList usedAnswers = new ArrayList();
        /// <summary>
        /// Inside correctScrip, the parameter of the same name hides this field.
        /// </summary>
        public static int difficulty = 1;
        /// <summary>
        /// Set when loading fails. The constructor then returns early, so bookList is left unbuilt
        /// and the counts are not computed.
        /// </summary>
        public static bool critical = false;
        
        public biblos()
        {
            string sourceFile;
            string tempFile;
            string k = "ENCRYPTION_KEY_PLACEHOLDER"; // encryption key
            
            try
            {
                // readIn decrypts and deletes its own temp file, so the same t$$ path can be
                // reused for the index just below.
                if (!readIn()) 
                {
                    critical = true;
                    return;
                }
                sourceFile = Form1.applicationPath + "bible.midx"; 
                // readIdx reads from this same path, so the decryption must finish before readIdx
                // is called.
                tempFile = Form1.userDataPath + "t$$";
                CryptoScript.DecryptFile(sourceFile, tempFile, k);
                if (!readIdx())
                {
                    critical = true;
                    return;
                }
                // Reached only when readIdx succeeds. An early return on failure leaves the temp
                // file in place.
                File.Delete(tempFile);
            }
            catch (System.Exception e)
            {
                // Any exception from decryption or reading lands here, including one thrown by
                // CryptoScript.DecryptFile inside readIn, because readIn does not wrap that call.
                MessageBox.Show ("File operations are not possible. A critical application error has occurred.\r\nYou will need to reinstall the application.\r\n\r\n" + e.Message, "Verses");
                critical = true;
                return;
            }
            // readIn fills only slots 1 onward, so slot 0 gets an empty record here.
            bStruct[0] = new BStruct();
            // All 67 entries are created before any name is assigned, and empty strings stand in
            // until then.
            for (int i = 0; i < bookList.Length; i++) 
            {
                bookList[i] = new BookList();
                bookList[i].bookNum = i;
                bookList[i].bookName = "";
                bookList[i].shortName = "";
            }

            // Slot 0 carries a prompt text as its name and keeps an empty short name.
            bookList[0].bookName = "[Select book]";
            bookList[1].bookName = "Genesis";
            bookList[2].bookName = "Exodus";
            bookList[3].bookName = "Leviticus";
            bookList[4].bookName = "Numbers";
            bookList[5].bookName = "Deuteronomy";
            bookList[6].bookName = "Joshua";
            bookList[7].bookName = "Judges";
            bookList[8].bookName = "Ruth";
            bookList[9].bookName = "1 Samuel";
            bookList[10].bookName = "2 Samuel";
            bookList[11].bookName = "1 Kings";
            bookList[12].bookName = "2 Kings";
            bookList[13].bookName = "1 Chronicles";
            bookList[14].bookName = "2 Chronicles";
            bookList[15].bookName = "Ezra";
            bookList[16].bookName = "Nehemiah";
            bookList[17].bookName = "Esther";
            bookList[18].bookName = "Job";
            bookList[19].bookName = "Psalms";
            bookList[20].bookName = "Proverbs";
            bookList[21].bookName = "Ecclesiastes";
            bookList[22].bookName = "Song of Solomon";
            bookList[23].bookName = "Isaiah";
            bookList[24].bookName = "Jeremiah";
            bookList[25].bookName = "Lamentations";
            bookList[26].bookName = "Ezekiel";
            bookList[27].bookName = "Daniel";
            bookList[28].bookName = "Hosea";
            bookList[29].bookName = "Joel";
            bookList[30].bookName = "Amos";
            bookList[31].bookName = "Obadiah";
            bookList[32].bookName = "Jonah";
            bookList[33].bookName = "Micah";
            bookList[34].bookName = "Nahum";
            bookList[35].bookName = "Habakkuk";
            bookList[36].bookName = "Zephaniah";
            bookList[37].bookName = "Haggai";
            bookList[38].bookName = "Zechariah";
            bookList[39].bookName = "Malachi";
            bookList[40].bookName = "Matthew";
            bookList[41].bookName = "Mark";
            bookList[42].bookName = "Luke";
            bookList[43].bookName = "John";
            bookList[44].bookName = "Acts";
            bookList[45].bookName = "Romans";
            bookList[46].bookName = "1 Corinthians";
            bookList[47].bookName = "2 Corinthians";
            bookList[48].bookName = "Galatians";
            bookList[49].bookName = "Ephesians";
            bookList[50].bookName = "Philippians";
            bookList[51].bookName = "Colossians";
            bookList[52].bookName = "1 Thessalonians";
            bookList[53].bookName = "2 Thessalonians";
            bookList[54].bookName = "1 Timothy";
            bookList[55].bookName = "2 Timothy";
            bookList[56].bookName = "Titus";
            bookList[57].bookName = "Philemon";
            bookList[58].bookName = "Hebrews";
            bookList[59].bookName = "James";
            bookList[60].bookName = "1 Peter";
            bookList[61].bookName = "2 Peter";
            bookList[62].bookName = "1 John";
            bookList[63].bookName = "2 John";
            bookList[64].bookName = "3 John";
            bookList[65].bookName = "Jude";
            bookList[66].bookName = "Revelation";

            // The short names are kept in the same slot order as the long names, indexed by book
            // number.
            bookList[0].shortName = "";
            bookList[1].shortName = "Ge";
            bookList[2].shortName = "Ex";
            bookList[3].shortName = "Le";
            bookList[4].shortName = "Nu";
            bookList[5].shortName = "De";
            bookList[6].shortName = "Jos";
            bookList[7].shortName = "Jg";
            bookList[8].shortName = "Ru";
            bookList[9].shortName = "1Sa";
            bookList[10].shortName = "2Sa";
            bookList[11].shortName = "1Ki";
            bookList[12].shortName = "2Ki";
            bookList[13].shortName = "1Ch";
            bookList[14].shortName = "2Ch";
            bookList[15].shortName = "Ezr";
            bookList[16].shortName = "Ne";
            bookList[17].shortName = "Es";
            bookList[18].shortName = "Job";
            bookList[19].shortName = "Ps";
            bookList[20].shortName = "Pr";
            bookList[21].shortName = "Ec";
            bookList[22].shortName = "Ca";
            bookList[23].shortName = "Isa";
            bookList[24].shortName = "Jer";
            bookList[25].shortName = "La";
            bookList[26].shortName = "Eze";
            bookList[27].shortName = "Da";
            bookList[28].shortName = "Ho";
            bookList[29].shortName = "Joe";
            bookList[30].shortName = "Am";
            bookList[31].shortName = "Ob";
            bookList[32].shortName = "Jon";
            bookList[33].shortName = "Mic";
            bookList[34].shortName = "Na";
            bookList[35].shortName = "Hab";
            bookList[36].shortName = "Zep";
            bookList[37].shortName = "Hag";
            bookList[38].shortName = "Zec";
            bookList[39].shortName = "Mal";
            bookList[40].shortName = "Mt";
            bookList[41].shortName = "Mr";
            bookList[42].shortName = "Lu";
            bookList[43].shortName = "Joh";
            bookList[44].shortName = "Ac";
            bookList[45].shortName = "Ro";
            bookList[46].shortName = "1Co";
            bookList[47].shortName = "2Co";
            bookList[48].shortName = "Ga";
            bookList[49].shortName = "Eph";
            bookList[50].shortName = "Php";
            bookList[51].shortName = "Col";
            bookList[52].shortName = "1Th";
            bookList[53].shortName = "2Th";
            bookList[54].shortName = "1Ti";
            bookList[55].shortName = "2Ti";
            bookList[56].shortName = "Tit";
            bookList[57].shortName = "Phm";
            bookList[58].shortName = "Heb";
            bookList[59].shortName = "Jas";
            bookList[60].shortName = "1Pe";
            bookList[61].shortName = "2Pe";
            bookList[62].shortName = "1Jo";
            bookList[63].shortName = "2Jo";
            bookList[64].shortName = "3Jo";
            bookList[65].shortName = "Jude";
            bookList[66].shortName = "Re";

            // countVerses sizes each numVerses array from numChapters, so countChapters has to run
            // first.
            countChapters();
            countVerses();
        }

        /// <summary>
        /// Returns the sorted bStruct indexes of verses that match the words in searchList. With
        /// includeAll false, a verse matching any word is returned. With includeAll true, a verse
        /// must match every word. A positive limit keeps only verses whose bookNum equals limit. A
        /// quoted phrase further keeps only verses whose text contains it. occurrences is added to,
        /// not reset, once for each matched verse reference.
        /// </summary>
        public static ArrayList searchScriptures (string searchList, int limit, ref int occurrences, bool includeAll)
        {
            char[] delim = { ' ', ',' };
            string[] searchListArray;
            string[] sladTemp;
            string tempWordA = "";
            string tempWordB = "";
            bool skip = false;
            bool tooManyHits = false;
            int n = 0;
            int wordIndex = -1;
            // One hit list per query word, indexed by the word's position in the query. A word
            // with no matches leaves its slot null.
            ArrayList[] searchHits = new ArrayList[100];
            bool limitByBook = false;
            bool quotes = false;
            string quoteText = "";
            ArrayList usedList = new ArrayList ();

            int isQuote;
            int isQuoteEnd;
            
            // The phrase is the text between the first double quote and the next one. The quoted
            // words are also searched as ordinary words, since mulchWord later strips the quote
            // characters.
            isQuote = searchList.IndexOf("\"");
            if (isQuote > -1 && searchList.Length > (isQuote + 1))
            {
                isQuoteEnd = searchList.IndexOf("\"", isQuote+1);
                // A result of -1 means there is no closing quote, and then no phrase filter is
                // applied.
                if (isQuoteEnd > 1)
                {
                    quotes = true;
                    quoteText = searchList.Substring(isQuote+1, isQuoteEnd-isQuote-1);
                    // Empty quotes turn the phrase filter off.
                    if (quoteText.Length == 0)
                        quotes = false;
                }
            }
            if (limit > 0)
                limitByBook = true;

            // Runs of spaces are collapsed, the query is split on spaces and commas, and the
            // non-empty pieces are rejoined. For example, "fear,  the lord" becomes "fear, the
            // lord", which splits into fear, an empty piece, the, lord, and then becomes the words
            // fear, the, lord.
            tempWordA = trimWhiteSpace(searchList.Trim()); 
            sladTemp = tempWordA.Trim().Split(delim);

            tempWordA = "";
            foreach (string tempWordC in sladTemp)
            {
                if (tempWordC.Trim().Length > 0)
                    tempWordA += tempWordC + " ";
            }

            searchListArray = tempWordA.Trim().Split(delim);

            // The wait cursor stays until the cursor is reset just before the return.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            for (int i=0; i<searchListArray.Length; i++)
            {
                // wordIndex is the slot in searchHits for the current search word. It ends as the
                // index of the last word searched.
                wordIndex += 1;
                if (searchListArray[i] == null || wordIndex > 100 || tooManyHits)
                    break;
                n = 0;
                // Each query word is compared with every index entry up to the first empty slot.
                for (int j=0; j <wordArray.Length; j++)
                {
                    tempWordB = "";
                    skip = false;
                    if (wordArray[j] == null || wordArray[j].word == null || tooManyHits)
                        break;
                    // mulchWord keeps only ASCII letters and lowercases them. For example,
                    // "LORD's" becomes "lords", which matches an index word "Lords" through its
                    // mulched form.
                    tempWordA = mulchWord(searchListArray[i]);
                    tempWordB = mulchWord(wordArray[j].word);
                    // A match is either the normalized query word equal to the raw index word, or
                    // both words equal after normalization.
                    if (tempWordA == wordArray[j].word || tempWordA == tempWordB)
                    {
                        for (int k = 0; k < wordArray[j].recordNumList.Count; k++)
                        {
                            if (tooManyHits)
                                break;
                            int hit = (int) wordArray[j].recordNumList[k];
                            skip = false;
                            if (n > 89999)
                                tooManyHits = true;
                            // In book-limited mode, references outside book limit are neither
                            // counted nor stored.
                            if (limitByBook)
                            {
                                if (bStruct [hit].bookNum == limit)
                                {
                                    // occurrences is added to before the duplicate check, so a
                                    // verse reached through two matching index words is counted
                                    // twice but stored once.
                                    occurrences += 1;
                                    // A verse listed under two index words that normalize alike is
                                    // kept only once in this word's list. Contains is a linear
                                    // scan.
                                    if (searchHits[wordIndex] != null && searchHits[wordIndex].Contains(hit))
                                        skip = true;
                                    if (!skip && bStruct [hit].bookNum == limit)
                                    {
                                        if (searchHits[wordIndex] == null)
                                            searchHits[wordIndex] = new ArrayList();
                                        searchHits[wordIndex].Add(hit);
                                    }
                                }
                            }
                            else
                            {
                                occurrences += 1;
                                if (searchHits[wordIndex] != null && searchHits[wordIndex].Contains(hit))
                                    skip = true;
                                if (!skip)
                                {
                                    if (searchHits[wordIndex] == null)
                                        searchHits[wordIndex] = new ArrayList();
                                    searchHits[wordIndex].Add(hit);
                                }
                            }
                        }
                    }
                }
            }
            // Any-word mode: the union of all hit lists in first-seen order. The final sort puts
            // it in index order.
            if (!includeAll)
            {
                for (int h = 0; h <= wordIndex; h++)
                {
                    if (searchHits[h] != null)
                    {
                        foreach (int verse in searchHits[h])
                        {
                            if (!usedList.Contains(verse))
                                usedList.Add(verse);
                        }
                    }
                }
            }
            else
            {
                // All-words mode with two or more query words.
                if (wordIndex > 0)
                {
                    for (int b = 0; b <= wordIndex; b++)
                    {
                        if (searchHits[b] != null)
                            searchHits[b].Sort();
                    }
                    // A verse from list l is kept when lists l+1, l+2 and onward up to the last
                    // word (at most l+5) all contain it. Slots past the last word are null, so
                    // with up to six words only l = 0 adds verses. For example, with "fear lord",
                    // a verse is kept only if it is in both hits[0] and hits[1].
                    for (int l = 0; l <= wordIndex; l++)
                    {
                        if (searchHits[l] != null)
                        {
                            foreach (int verse in searchHits[l])
                            {
                                if (searchHits[l + 1] != null && searchHits[l + 1].Contains(verse))
                                {
                                    if (wordIndex > 1)
                                    {
                                        if (searchHits[l + 2] != null && searchHits[l + 2].Contains(verse))
                                        {
                                            if (wordIndex > 2)
                                            {
                                                if (searchHits[l + 3] != null && searchHits[l + 3].Contains(verse))
                                                {
                                                    if (wordIndex > 3)
                                                    {
                                                        if (searchHits[l + 4] != null && searchHits[l + 4].Contains(verse))
                                                        {
                                                            if (wordIndex > 4)
                                                            {
                                                                if (searchHits[l + 5] != null && searchHits[l + 5].Contains(verse))
                                                                    usedList.Add(verse);
                                                            }
                                                            else
                                                                usedList.Add(verse);
                                                        }
                                                    }
                                                    else
                                                        usedList.Add(verse);
                                                }
                                            }
                                            else
                                                usedList.Add(verse);
                                        }
                                    }
                                    else
                                        usedList.Add(verse);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // All-words mode with one word: that word's hits are copied as they are.
                    for (int h = 0; h <= wordIndex; h++)
                    {
                        for (int n1 = 0; n1 <= wordIndex; n1++)
                        {
                            if (searchHits[n1] != null)
                                searchHits[n1].Sort();
                        }
                        if (searchHits[h] != null)
                        {
                            foreach (int verse in searchHits[h])
                            {
                                usedList.Add(verse);
                            }
                        }
                    }
                }
            }
            // Verses are gathered in tempList and removed afterwards, because removing from
            // usedList while a foreach is enumerating it would throw an InvalidOperationException.
            if (quotes)
            {
                ArrayList tempList = new ArrayList();
                foreach (int quotVerse in usedList)
                {
                    // The phrase may match either the mulched text or the lowercased raw text. For
                    // example, "light and" matches the mulched "let there be light and", and
                    // "light: and" matches the raw "Let there be light: and".
                    tempWordA = mulchSentence(bStruct [quotVerse].text);
                    if (!tempWordA.Contains(quoteText.ToLower()) && !bStruct [quotVerse].text.ToLower().Contains(quoteText.ToLower()))
                        tempList.Add(quotVerse);
                }
                foreach (int verseToRemove in tempList)
                {
                    usedList.Remove(verseToRemove);
                }
            }
            

            // This counts the searchHits slots that have entries. A word with no hits leaves its
            // slot null, and the words after it are still counted.
            int wordsWithHits = 0;
            for (int d = 0; d < searchHits.Length; d++)
            {
                if (searchHits[d] == null)
                    continue;
                if (searchHits[d].Count > 0)
                    wordsWithHits += 1;
            }
            // When only the first word had hits in any-word mode and no phrase was given, the result
            // is that word's own hit list. This list is already free of duplicates, and the caller
            // receives the same list object.
            if (wordsWithHits == 1 && !includeAll && !quotes && searchHits[0] != null && searchHits[0].Count > 0)
                usedList = searchHits[0];
            // The result is in ascending bStruct index, which is the order of the records in the
            // file.
            usedList.Sort();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return usedList;
        }
        
        /// <summary>
        /// Decrypts the text file to the temp file t$$ in the user data folder. It then reads up to
        /// 31102 records into bStruct[1..] and deletes the temp file. Each record is six bytes
        /// (book, chapter, verse, difficulty, section, section total) followed by a length-prefixed
        /// string. A read error shows a warning and returns false.
        /// </summary>
        public static bool readIn()
        {
            int i = 1;
            System.IO.BinaryReader reader = null;
            string k = "ENCRYPTION_KEY_PLACEHOLDER";

            string sourceFile = Form1.applicationPath + "bible.mb";
            string tempFile = Form1.userDataPath + "t$$";
            // The path is rebuilt just below to open the decrypted copy. An exception thrown by
            // the decryption is not caught here and reaches the caller.
            CryptoScript.DecryptFile(sourceFile, tempFile, k);
            sourceFile = Form1.userDataPath + "t$$";

            try
            {
                // FileMode.Open throws when the decrypted file is missing, and this method then
                // reports failure.
                reader = new System.IO.BinaryReader(System.IO.File.Open(sourceFile, System.IO.FileMode.Open));
            }
            catch
            {
                MessageBox.Show("A file critical to the operation of Verses is missing, Bible.mb. This should reside in\r\n" + Form1.applicationPath + "\r\nUnfortunately you will need to reinstall the application.", "Verses");
                return false;
            }
            

            try
            {
                // i is the bStruct slot and record only bounds the loop. Both move in step from 1,
                // and the break stops the loop after slot 31102.
                for (int record = 1; record < bStruct.Length; record++)
                {
                    bStruct[i] = new BStruct();
                    bStruct[i].bookNum = reader.ReadByte();
                    bStruct[i].chapterNum = reader.ReadByte();
                    bStruct[i].verseNum = reader.ReadByte();
                    bStruct[i].difficulty = reader.ReadByte();
                    bStruct[i].sectionNum = reader.ReadByte();
                    bStruct[i].sectionTot = reader.ReadByte();
                    /// <summary>
                    /// ReadString reads a 7-bit encoded length prefix followed by that many UTF-8
                    /// bytes, which is BinaryReader's default string format.
                    /// </summary>
                    bStruct[i].text = reader.ReadString();
                    i += 1;
                    if (i > 31102)
                        break;
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to read from file \r\n" + sourceFile + "\r\nPlease reinstall this application.", "Verses", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }

            // The reader is closed before the delete, because Windows will not delete a file that
            // is still open.
            reader.Close();
            System.IO.File.Delete(sourceFile);

            // i has passed slot 31102 only when every record was read.
            return i > 31102;
        }

        /// <summary>
        /// Overwrites the difficulty of each verse in bStruct[1..31102] with one byte per verse
        /// from the per-user file in the application folder. readIn must have created the records
        /// first. A file shorter than 31102 bytes leaves the difficulties unchanged. If the file
        /// does not exist, FileInfo.Length throws, and the exception reaches the caller.
        /// </summary>
        public static void readUserMods()
        {
            int i = 1;
            System.IO.BinaryReader reader = null;
            bool doLoop = true;
            int dif = 0;
            string sourceFile = Form1.applicationPath + "userMod-"+Form1.userName+".midx";
            
            System.IO.FileInfo fInfo = new System.IO.FileInfo(sourceFile);
            if (fInfo.Length < 31102)
                return;
            // Opening is tried up to 61 times with a 250 ms pause after each failure, about 15
            // seconds in all. After that, the method returns without a message.
            while (doLoop)
            {
                dif++;
                try 
                { 
                    reader = new System.IO.BinaryReader(System.IO.File.Open(sourceFile, System.IO.FileMode.Open));
                } 
                catch 
                {
                    if (dif > 60)
                        return;
                    System.Threading.Thread.Sleep(250); 
                    continue; 
                } 
                break; 
            }
            dif = 0;
            // If a read pass fails, the file is reopened and read again from slot 1. Bytes written
            // by the failed pass stay in place until they are overwritten.
            while (doLoop)
            {
                dif++;
                try
                {
                    // A retry reads the reopened file from its first byte, so i starts again at 1.
                    i = 1;
                    for (int record = 1; record < bStruct.Length; record++)
                    {
                        bStruct[i].difficulty = reader.ReadByte();
                        i += 1;
                    }
                }
                catch (System.Exception e)
                {
                    reader.Close();
                    try
                    {
                        reader = new System.IO.BinaryReader(System.IO.File.Open(sourceFile, System.IO.FileMode.Open));
                        // Reading is retried up to 60 times, as opening is.
                        if (dif <= 60)
                            continue;
                    }
                    catch {}
                    // Reached after more than 60 failed passes, or when reopening fails.
                    System.Windows.Forms.MessageBox.Show("Unable to read from file \r\n" + sourceFile + "\r\nPlease reinstall this application.", "Verses", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
                break;
            }


            reader.Close();
            return;
        }

        /// <summary>
        /// Draws random verse indexes until one has the wanted difficulty and is not in
        /// usedAnswers. Next(1, bStruct.Length) gives 1 to 31102. After 2000 draws, usedAnswers is cleared
        /// and the last drawn index is returned, whatever its difficulty.
        /// </summary>
        public static int correctScrip(int difficulty)
        {
            // The pause lets the tick count change between calls, so each call seeds Random
            // differently. The cast to int keeps the low 32 bits of the tick count, and Random
            // accepts negative seeds.
            System.Threading.Thread.Sleep(50);
            bool drawAgain = true;
            int k = 0;
            int c = 0;
            int tim = (int) DateTime.Now.Ticks;
            Random r = new Random(tim);

            while (drawAgain)
            {
                drawAgain = false;
                c += 1;
                if (c > 2000)
                {
                    usedAnswers.Clear ();
                    r = new Random(tim);
                    c = 1900;
                    break;
                }
                k = r.Next(1, bStruct.Length);
                // A draw is rejected first on difficulty and then on usedAnswers. This method
                // never adds the chosen index to usedAnswers.
                if (bStruct[k].difficulty != difficulty)
                {
                    drawAgain = true;
                    continue;
                }
                if (usedAnswers.Contains(k))
                {
                    drawAgain = true;
                    continue;
                }
            }

            return k;
        }

        /// <summary>
        /// Returns the next verse index from Form1.difficultyList for the level, at the position
        /// saved in Form1.difficultyPlaceholder, and moves that position on. At least 6 entries are
        /// required. With fewer, a message is shown and 0 is returned, which is the empty slot of
        /// bStruct and not a verse.
        /// </summary>
        public static int getCorrectAnswer (int difficultyLevel)
        {
            if (Form1.difficultyList[difficultyLevel] == null)
                Form1.newDifficultyList(difficultyLevel);

            if (Form1.difficultyList[difficultyLevel].Count < 6)
            {
                MessageBox.Show("There are insufficient verses set at Difficulty Level " + difficultyLevel + ".\r\n"+
                    "You need to select at least 6 Bible verses for this Difficulty Level for the \r\nquizzes to be able to work.\r\n"+
                    "Go to the Edit menu, select 'Edit Difficulty Levels' and change more verses to this Difficulty Level\r\n"+
                    "or set the Difficulty Level to either 1=Easy, 2=Moderate, or 3=Hard.", "Verses");
                return 0;                    
            }
            // The saved position is reset if the list has shrunk to it or below it.
            if (Form1.difficultyPlaceholder[difficultyLevel] >= Form1.difficultyList[difficultyLevel].Count)
                Form1.difficultyPlaceholder[difficultyLevel] = 0;
            int xInt;
            do
            {
                // When the current entry is the last one, level 9 reshuffles its list and restarts
                // at position 0, and other levels call Form1.newDifficultyList. For example, with
                // 8 entries and position 7, entry 7 is taken and the list is then renewed.
                xInt = (int)Form1.difficultyList[difficultyLevel][Form1.difficultyPlaceholder[difficultyLevel]];
                if (Form1.difficultyPlaceholder[difficultyLevel] >= Form1.difficultyList[difficultyLevel].Count - 1)
                {
                    if (difficultyLevel == 9)
                    {
                        Form1.difficultyList[difficultyLevel] = Form1.shuffle(Form1.difficultyList[difficultyLevel]);
                        Form1.difficultyPlaceholder[difficultyLevel] = 0;
                    }
                    else
                        Form1.newDifficultyList(difficultyLevel);
                }
                else
                    Form1.difficultyPlaceholder[difficultyLevel]++;
            }
            while (bStruct[xInt].text.Length < 10);
            return xInt;
        }

        /// <summary>
        /// Fills every slot with random indexes from 1 to 31102. If any slot equals avoidThis or
        /// holds a "--" verse, the whole array is drawn again. Two slots may hold the same index.
        /// </summary>
        public static void randomScrips(ref int[] intArray, int avoidThis)
        {
            // The short pause changes the tick-based seed between calls that follow each other
            // quickly.
            System.Threading.Thread.Sleep (5);
            bool failed = true;
            int tim = (int) DateTime.Now.Ticks;
            Random r = new Random(tim); // seed program with current time
            while (failed)
            {
                failed = false;
                for (int i = 0; i < intArray.Length; i++)
                {
                    intArray [i] = r.Next(1, bStruct.Length);
                }
                // One bad slot redraws the whole array, not just that slot.
                for (int x = 0; x < intArray.Length; x++)
                {
                    if (intArray [x] == avoidThis)
                        failed = true;

                    if (bStruct [intArray [x]].text.Trim() == "--")
                        failed = true;
                }
            }
        }

        /// <summary>
        /// Reads the decrypted word index from the temp file into wordArray until the end of the
        /// stream. Each entry is a length-prefixed word, an Int32 that is skipped, a verse count,
        /// and then that many Int32 bStruct indexes. It returns false on a read error, and the
        /// caller handles the temp file.
        /// </summary>
        private bool readIdx()
        {
            int verseCount;
            int ccount = 0;
            int verse;
            System.IO.BinaryReader reader = null; 
            string sourceFile = Form1.userDataPath + "t$$";

            try 
            { 
                reader = new System.IO.BinaryReader(System.IO.File.Open(sourceFile, System.IO.FileMode.Open));
            } 
            catch 
            {
                MessageBox.Show("A file critical to the operation of Verses is missing, Bible.mb. This should reside in\r\n" + Form1.applicationPath + "\r\nUnfortunately you will need to reinstall the application, or manually copy this file\r\nto this location.", "Verses");
                // false is returned here only when the temp file does not exist.
                if (!File.Exists(sourceFile)) 
                {
                    return false;
                }
            }
            
            try
            {
                while (reader.PeekChar() != -1)
                {
                    wordArray[ccount] = new WordArray();
                    wordArray[ccount].word = reader.ReadString();
                    // This Int32 is read only to move past it. Its value is not kept.
                    reader.ReadInt32();
                    verseCount = reader.ReadInt32();
                    for (int c = 0; c < verseCount; c++)
                    {
                        verse = reader.ReadInt32();
                        if (wordArray[ccount].recordNumList == null)
                            wordArray[ccount].recordNumList = new ArrayList();
                        wordArray[ccount].recordNumList.Add(verse);
                    }
                    // ccount counts the entries loaded. Going past wordArray's 14992 slots throws,
                    // and the catch below returns false.
                    ccount += 1;
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Unable to read from file \r\n" + sourceFile + "\r\nPlease reinstall this application.", "Verses", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                reader.Close();
                return false;
            }

            reader.Close();
            return true;
        }

        /// <summary>
        /// Collapses each run of spaces to a single space. For example, "a  b" becomes "a b": the
        /// first space is added and the second is skipped because lastWasSpace is true. Only the '
        /// ' character is treated this way, so tabs are kept.
        /// </summary>
        static string trimWhiteSpace (string line)
        {
            bool lastWasSpace = false;
            string output = "";
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == ' ' && !lastWasSpace)
                {
                    output += line[i];
                    lastWasSpace = true;
                }
                if (line[i] != ' ' || !lastWasSpace)
                {
                    output += line[i];
                    lastWasSpace = false;
                }
            }
            return output;
        }

        /// <summary>
        /// Normalizes verse text for phrase matching. It drops apostrophes, turns "--" into a
        /// space, keeps single hyphens and spaces, keeps ASCII letters, drops everything else, and
        /// then trims and lowercases the result. For example, "God's--light, O" becomes "gods light
        /// o". A null or empty input is returned unchanged.
        /// </summary>
        public static string mulchSentence (string sentence)
        {
            int mul;
            string output = ""; 
            if (sentence == null || sentence.Length == 0)
                return sentence;
            for (int i = 0; i < sentence.Length; i++)
            {
                if (sentence[i] != '\'')
                {
                    if (i < sentence.Length - 1 && sentence[i] == '-' && sentence[i+1]=='-') // convert '--' to space
                    {
                        output += ' ';
                        i += 1;
                    }
                    else if (sentence[i] == '-' || sentence[i] == ' ')
                        output += sentence[i];
                    else
                    {
                        mul = Convert.ToInt32(sentence[i]);
                        // 65 to 90 are the ASCII codes of A to Z, and 97 to 122 are those of a to
                        // z.
                        if ((mul > 96 && mul < 123) || (mul > 64 && mul < 91))
                        {
                            output += sentence[i];
                        }
                    }
                }
            }
            return output.Trim().ToLower();
        }

        /// <summary>
        /// Like mulchSentence, but it keeps only ASCII letters, so hyphens and spaces are dropped
        /// too. For example, "Beth-el" becomes "bethel". A null or empty input is returned
        /// unchanged.
        /// </summary>
        static string mulchWord (string word)
        {
            int mul;
            string output = ""; 
            if (word == null || word.Length == 0)
                return word;
            for (int i = 0; i < word.Length; i++)
            {
                if (word[i] != '\'')
                {
                    mul = Convert.ToInt32(word[i]);
                    if ((mul > 96 && mul < 123) || (mul > 64 && mul < 91))
                    {
                        output += word[i];
                    }
                }
            }
            return output.Trim().ToLower();
        }

        /// <summary>
        /// Walks bStruct in record order and relies on the records being grouped by book from 1 to
        /// 66 with chapters ascending. When a record's book differs from the expected book z, the
        /// chapter of the previous record becomes z's chapter count. For example, the first Exodus
        /// record stores Genesis's last chapter, 50, and then z moves to 2. For the last book, the
        /// value stored at i == 31102 is the chapter of the record before the final one.
        /// </summary>
        void countChapters ()
        {
            int testBookNum = 0;
            int z = 1;
            int chapHigh = 0;

            for (int i = 1; i < bStruct.Length; i++)
            {
                testBookNum = bStruct[i].bookNum;
                if (testBookNum != z || i == 31102)
                {
                    bookList[z].numChapters = chapHigh;
                    z += 1;
                }
                chapHigh = bStruct[i].chapterNum;
            }
        }
        void countVerses()
        {
            int lastBook = 0;
            int x = 1;
            
            int lastChapt = 1;
            int lastChaptNum = 0;
            int lastVerNum = 0;

            for (int i = 1; i < bStruct.Length; i++)
            {
                // A book change stores the previous record's verse number as the count of the last
                // chapter of the previous book. For example, the first Exodus record stores the
                // last Genesis verse number under Genesis chapter 50. lastChapt then restarts at 1
                // for the new book.
                if (bStruct[i].bookNum != x || i == 31102)
                {
                    if (bookList[lastBook].numVerses == null)
                        bookList[lastBook].numVerses = new int[bookList[lastBook].numChapters + 1];
                    bookList[lastBook].numVerses[lastChapt] = lastVerNum;
                    lastChapt = 1;
                    x = x + 1;
                }
                int chapterNum = bStruct[i].chapterNum;
                if (chapterNum != lastChapt && x == bookList.Length) // not a new book, but finished last book, i.e., Rev
                {
                    if (bookList[66].numVerses == null)
                        bookList[66].numVerses = new int[bookList[66].numChapters + 1];
                    // At the final record, lastVerNum still holds the verse before it, so 1 is
                    // added to count the final record itself. For example, if the last record is
                    // chapter 22 verse 21, then 20 + 1 = 21 is stored under chapter 22, replacing
                    // the 20 written by the book-change branch.
                    bookList[66].numVerses[lastChaptNum] = lastVerNum + 1;
                    break;
                }
                else if (chapterNum != lastChapt && x < bookList.Length) // not a new book, finished chap
                {
                    if (bookList[x].numVerses == null)
                        bookList[x].numVerses = new int[bookList[x].numChapters + 1];
                    bookList[x].numVerses[lastChapt] = lastVerNum;
                    lastChapt = chapterNum;
                }
                lastBook = bStruct[i].bookNum;
                lastChaptNum = bStruct[i].chapterNum;
                lastVerNum = bStruct[i].verseNum; // where last verse before new chap/book belongs to old chap/book
            }
            // Chapters that were never assigned a count stay 0 in numVerses, so they add nothing
            // to the total.
            for (int i = 1; i < bookList.Length; i++)
            {
                for (int ii = 1; ii <= bookList[i].numChapters; ii++)
                    totalVerses += bookList[i].numVerses[ii];
            }
        }
    }
}
