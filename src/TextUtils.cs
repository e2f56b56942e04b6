/*
 * String helpers for clock-style time text, sentence-based chunking up to a length limit, hex
 * output, scrambling letter groups inside words, and plain placeholder substitution. ShuffleString
 * builds on SplitString and passes each word's pieces to Utils.Shuffle.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class TextUtils
{
		/// <summary>
		/// The "00" format pads to two digits, so 5 becomes "05", while 123 stays "123".
		/// </summary>
		public static string FormatTime(int h, int m, int s)
        {
            return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }

        public static string FormatTime(int m, int s)
        {
            return m.ToString("00") + ":" + s.ToString("00");
        }

        public static List<string> SplitOnSentences(string text, int maxLen)
        {
            // The split happens after '.', '!' or '?' when whitespace follows, and the whitespace
            // itself is dropped.
            string[] sentences = Regex.Split(text, @"(?<=[\.!\?])\s+");
            int index = 0;
            string currentBlock = string.Empty;
            List<string> result = new List<string>();
            while (index < sentences.Length)
            {
                // Each appended sentence carries a leading space, so every block starts with " ".
                // For example, with maxLen 10, "Hi. Yo there." yields " Hi." and then " Yo
                // there.".
                if (!string.IsNullOrEmpty(currentBlock))
                {
                    if ((currentBlock + sentences[index]).Length < maxLen)
                    {
                        currentBlock += " " + sentences[index];
                        index++;
                    }
                    else if ((currentBlock + sentences[index]).Length > maxLen)
                    {
                        result.Add(currentBlock);
                        currentBlock = string.Empty;
                    }
                    else if ((currentBlock + sentences[index]).Length == maxLen)
                    {
                        currentBlock += " " + sentences[index];
                        result.Add(currentBlock);
                        currentBlock = string.Empty;
                        index++;
                    }
                }
                else
                {
                    // A new block always takes the next sentence, even one of maxLen or longer, so
                    // oversized sentences become their own block.
                    if ((currentBlock + sentences[index]).Length < maxLen)
                    {
                        currentBlock += " " + sentences[index];
                        index++;
                    }
                    else
                    {
                        currentBlock += " " + sentences[index];
                        result.Add(currentBlock);
                        currentBlock = string.Empty;
                        index++;
                    }
                }
            }
            if (!string.IsNullOrEmpty(currentBlock))
            {
                result.Add(currentBlock);
            }
            return result;
        }

        /// <summary>
        /// Uppercase hex with no padding, so 255 gives "FF". A negative value prints as 16
        /// two's-complement digits.
        /// </summary>
        public static string GetHexString(long v)
        {
            return string.Format("{0:X}", v);
        }


		public static List<List<string>> SplitString(string source, int numChars) 
		{
			List<List<string>> result = new List<List<string>>();

			// Splits on single spaces only, with empty entries removed, so runs of spaces do not
			// create empty words.
			string[] words = source.Split(System.Convert.ToChar(" "), System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < words.Length; i++) 
			{
				List<string> symbols = new List<string>();
				int index = 0;
				// Each word is cut into numChars-long pieces, and the last piece may be shorter:
				// "abcde" with 2 gives "ab", "cd", "e".
				while (index < words[i].Length)
				{
					if (index < words[i].Length)
					{
						if (index+numChars <= words[i].Length)
						{
							symbols.Add(words[i].Substring(index, numChars));
							index += numChars;
						}
						else
						{
							symbols.Add(words[i].Substring(index));
							index = words[i].Length;
						}
					}
				}
				result.Add(symbols);	
			} 
			
			return result;
		}

		public static string ShuffleString(string source, int numChars)
		{
			string shuffledString = string.Empty;
			List<List<string>> splittedString = SplitString(source, numChars);
			List<List<string>> shuffledStrings = new List<List<string>>();
			for(int i = 0; i < splittedString.Count; i++) 
			{
				// Pieces are reordered within each word only, and the word order is kept.
				shuffledStrings.Add(Utils.Shuffle(splittedString[i])); 
			}
			for(int i = 0; i < shuffledStrings.Count; i++) 
			{
				for(int j = 0; j < shuffledStrings[i].Count; j++) 
				{
					shuffledString += shuffledStrings[i][j];
				}
				// Words are rejoined with single spaces, and Trim removes the trailing one.
				shuffledString += " ";
			}
		
			return shuffledString.Trim();
		}

		public static string ReplaceVars(string source, string[] vars, string[] values) 
		{
			// Replacements run in order, so later ones also act on text inserted by earlier ones.
			for (int i = 0; i < vars.Length; i++)
				source = source.Replace(vars[i], values[i]);
			return source;
		}
		
		public static string ReplaceVar(this string source, string variable, string val) 
		{
			return ReplaceVars(source, new string[] { variable }, new string[] { val });
		}
}
