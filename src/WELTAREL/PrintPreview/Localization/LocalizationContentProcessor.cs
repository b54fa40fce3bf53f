/*
 * Rewrites localized strings into the form needed for display. ConvertAccessKey handles the
 * ampersand that marks an access key, and ConvertParameteredText renumbers placeholders. Both then
 * apply fixed string replacements, including one that becomes Environment.NewLine, and both return
 * null or empty input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;

namespace WELTAREL.PrintPreview.Localization
{
    public class LocalizationContentProcessor
    {
        /// <summary>
        /// Convert Symbol Ampersand based text to target format.
        /// </summary>
        public static string ConvertAccessKey(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                int idx;

                // Only the first run of ampersands is examined. A lone '&', or one at index 0, is
                // replaced. Inside a run, pairs are skipped and the first unpaired '&' is
                // replaced. Example: in "a&&&b" the count goes 1, 2, 3 and the '&' at index 3 is
                // replaced, leaving "&&". "a&&b" is left as is, and a trailing '&' after other
                // text is not replaced.
                if ((idx = text.IndexOf('&')) != -1)
                {
                    if ((idx == 0) || ((idx != (text.Length - 1)) && ((text[idx - 1] != '&') && (text[idx + 1] != '&'))))
                    {
                        text = text.Remove(idx, 1);
                        text = text.Insert(idx, FoldProcessing.StringTable.ό());
                    }
                    else if (idx != (text.Length - 1))
                    {
                        int newidx = 0;
                        while ((idx + newidx < text.Length) && text[idx + newidx] == '&')
                        {
                            newidx++;
                            if ((idx + newidx < text.Length) && text[idx + newidx] == '&')
                                newidx++;
                            else
                            {
                                text = text.Remove((idx + newidx) - 1, 1);
                                text = text.Insert((idx + newidx) - 1, FoldProcessing.StringTable.ό());
                                break;
                            }
                        }
                    }
                }

                text = text.Replace(FoldProcessing.StringTable.ύ(), FoldProcessing.StringTable.ΐ());
                text = text.Replace(FoldProcessing.StringTable.ϋ(), Environment.NewLine);
            }

            return text;
        }

        /// <summary>
        /// Convert number-based parameterized text to target format.
        /// </summary>
        public static string ConvertParameteredText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Match m;
                // Each match is replaced by its text after the first character, parsed as an
                // integer and lowered by one, set between two fixed strings; Int32.Parse throws if
                // that text is not a number. After each replacement the whole string is searched
                // again, until nothing matches.
                while ((m = Regex.Match(text, FoldProcessing.StringTable.φ())).Success)
                {
                    text = text.Substring(0, m.Index) + FoldProcessing.StringTable.χ() + (System.Int32.Parse(m.Captures[0].ToString().Substring(1)) - 1).ToString() + FoldProcessing.StringTable.ψ() + text.Substring(m.Index + m.Captures[0].Length);
                }

                text = text.Replace(FoldProcessing.StringTable.ω(), FoldProcessing.StringTable.ϊ());
                text = text.Replace(FoldProcessing.StringTable.ϋ(), Environment.NewLine);
            }

            return text;
        }
    }
}
