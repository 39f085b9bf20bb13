/*
 * Greedily packs space-separated words into lines of at most width characters. A null or empty
 * text is returned unchanged.
 */
using System;
using System.Text;

namespace Gardadex
{
    static class WordWrap
    {
        /// <summary>
        /// Breaks text into lines of at most width characters at spaces; longer words stay whole.
        /// </summary>
        public static string Wrap(string text, int width)
        {
            if (string.IsNullOrEmpty(text)) return text;
            StringBuilder sb = new StringBuilder();
            int lineLength = 0;
            foreach (string word in text.Split(' '))
            {
                // With width 10, "aa bbb cccc dd" becomes "aa bbb" (6 characters), because adding
                // " cccc" would make 11. The rest becomes "cccc dd" (7 characters).
                if (lineLength > 0 && lineLength + 1 + word.Length > width)
                {
                    sb.Append('\n');
                    lineLength = 0;
                }
                else if (lineLength > 0)
                {
                    sb.Append(' ');
                    lineLength++;
                }
                sb.Append(word);
                int newline = word.LastIndexOf('\n');
                // A word that contains a newline restarts the count from the characters after its
                // last newline, so text that was already broken keeps its line lengths.
                lineLength = newline < 0 ? lineLength + word.Length : word.Length - newline - 1;
            }
            return sb.ToString();
        }
    }
}
