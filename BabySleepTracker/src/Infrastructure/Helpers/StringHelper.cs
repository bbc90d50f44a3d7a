/*
 * Holds string utilities: initials from a name, comparison that tolerates null, and first-letter
 * extraction.
 */
using System;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Takes the first letter of each of the first two space-separated words and uppercases the
        /// result, so "anna maria lee" gives "AM". A word with no letters adds nothing, and blank
        /// input gives an empty string.
        /// </summary>
        public static string GetFullNameAbbreviation(string input)
        {
            var result = string.Empty;
            if (!string.IsNullOrWhiteSpace(input))
            {
                var words = input.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 1)
                {
                    result = GetFirstLetter(words[0]);
                }
                else if (words.Length > 1)
                {
                    result = GetFirstLetter(words[0]) + GetFirstLetter(words[1]);
                }

                result = result.ToUpper();
            }

            return result;
        }

        /// <summary>
        /// Treats null as empty, so null equals "" under any comparison type.
        /// </summary>
        public static bool Equals(string? s1, string? s2,
            StringComparison comparisonType = StringComparison.CurrentCulture)
        {
            if (s1 == null)
            {
                s1 = string.Empty;
            }

            if (s2 == null)
            {
                s2 = string.Empty;
            }
            
            return string.Equals(s1, s2, comparisonType);
        }

        /// <summary>
        /// Skips characters that are not letters, so "(ann" gives "a"; returns an empty string when
        /// the input has no letter.
        /// </summary>
        public static string GetFirstLetter(string input)
        {
            var result = string.Empty;
            for (var i = 0; i < input.Length; ++i)
            {
                var ch = input[i];
                if (char.IsLetter(ch))
                {
                    result = ch.ToString();
                    break;
                }
            }

            return result;
        }
    }
}
