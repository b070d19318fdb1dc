using System;
using System.Collections.Generic;
using System.IO;

namespace galnerel
{
    /// <summary>
    /// Makes bible.mb and bible.midx in the folder named by the first argument from the text that
    /// Debian's bible-kjv prints on standard input (bible -l 100000 gen1:1-rev22:21): a line
    /// "Genesis 1" heads each chapter, then one line a verse, "  1 In the beginning ...". Both
    /// files are written in the record formats that biblos.readIn and biblos.readIdx read, then
    /// encrypted with the key string that biblos passes.
    /// </summary>
    static class MakeData
    {
        static void Main(string[] args)
        {
            string key = "ENCRYPTION_KEY_PLACEHOLDER";
            string folder = args[0];
            string tempFile = Path.GetTempFileName();
            SortedDictionary<string, List<int>> index = new SortedDictionary<string, List<int>>(StringComparer.Ordinal);
            Dictionary<string, int> occurrences = new Dictionary<string, int>();
            string bookName = "";
            int book = 0, chapter = 0, record = 0;
            string line;

            Directory.CreateDirectory(folder);
            using (BinaryWriter writer = new BinaryWriter(File.Create(tempFile)))
            {
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    int space = line.LastIndexOf(' ');
                    if (line[0] != ' ')
                    {
                        // A chapter heading: the book's name, then the chapter number.
                        if (line.Substring(0, space) != bookName)
                        {
                            bookName = line.Substring(0, space);
                            book++;
                        }
                        chapter = int.Parse(line.Substring(space + 1));
                        continue;
                    }
                    line = line.Trim();
                    space = line.IndexOf(' ');
                    // A few verses hold a double or trailing space: the words are joined by one.
                    string[] words = line.Substring(space + 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string text = string.Join(" ", words);
                    record++;
                    writer.Write((byte)book);
                    writer.Write((byte)chapter);
                    writer.Write(byte.Parse(line.Substring(0, space)));
                    // Difficulty: under 20 words Easy (1), under 30 Moderate (2), else Hard (3).
                    writer.Write((byte)(words.Length < 20 ? 1 : words.Length < 30 ? 2 : 3));
                    writer.Write((byte)0);
                    writer.Write((byte)0);
                    writer.Write(text);
                    foreach (string word in words)
                    {
                        string letters = lettersOf(word);
                        if (letters.Length == 0)
                            continue;
                        if (!index.ContainsKey(letters))
                        {
                            index[letters] = new List<int>();
                            occurrences[letters] = 0;
                        }
                        occurrences[letters]++;
                        if (index[letters].Count == 0 || index[letters][index[letters].Count - 1] != record)
                            index[letters].Add(record);
                    }
                }
            }
            CryptoScript.EncryptFile(tempFile, Path.Combine(folder, "bible.mb"), key);

            // One record a word: the word, its number of occurrences (read and discarded), the
            // number of verses, then the verses in order.
            using (BinaryWriter writer = new BinaryWriter(File.Create(tempFile)))
            {
                foreach (KeyValuePair<string, List<int>> entry in index)
                {
                    writer.Write(entry.Key);
                    writer.Write(occurrences[entry.Key]);
                    writer.Write(entry.Value.Count);
                    foreach (int verse in entry.Value)
                        writer.Write(verse);
                }
            }
            CryptoScript.EncryptFile(tempFile, Path.Combine(folder, "bible.midx"), key);
            File.Delete(tempFile);
            Console.WriteLine(record + " verses, " + index.Count + " words");
        }

        /// <summary>
        /// Keeps only the ASCII letters, lowercased, as biblos.mulchWord does.
        /// </summary>
        static string lettersOf(string word)
        {
            string letters = "";
            foreach (char c in word)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                    letters += char.ToLower(c);
            }
            return letters;
        }
    }
}
