/*
 * Picks one of three word forms for a number: one for numbers ending in 1, one for those ending in
 * 2 to 4, and one for the rest. Within each hundred, 5 to 19 always take the last form. Both
 * overloads apply this rule, and the first also formats the number and the word into a pattern.
 */
using System;
using System.Globalization;
using System.Linq;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class TextPluralHelper
    {
        /// <summary>
        /// The format receives the number as {0} and the chosen word as {1}, formatted with the
        /// given culture.
        /// </summary>
        public static string GetPluralForm(CultureInfo culture, string format, long number, params string[] words)
        {
            return string.Format(culture, format, number, GetPluralForm(number, words));
        }

        public static string GetPluralForm(long number, params string[] words)
        {
            if (number < 0)
            {
                number = 0;
            }

            string form = string.Empty;

            long numberTen = number % 100;
            // 1, 21 and 101 give index 0; 2, 22 and 34 give 1; 0, 11, 25 and 111 give 2. Negative
            // numbers were clamped to 0 above, so they also give 2.
            int pluralCase = (numberTen > 4) && (numberTen < 20) ? 2 : PluralCases[Math.Min(number % 10, 5)];

            // A null array, or one with too few words for the index, gives an empty string.
            if ((words != null) && (words.Length > pluralCase))
            {
                form = words[pluralCase];
            }

            return form;
        }

        public static string GetPluralForm(long number, string word1, string word2, string word5)
        {
            if (number < 0)
            {
                number = 0;
            }

            string form = string.Empty;
            long numberTen = number % 100;
            int pluralCase = (numberTen > 4) && (numberTen < 20) ? 2 : PluralCases[Math.Min(number % 10, 5)];

            form = pluralCase switch
            {
                0 => word1,
                1 => word2,
                _ => word5
            };

            return form;
        }

        #region Private

        /// <summary>
        /// The index is the last digit, with 5 to 9 capped at 5. So 0 and 5 map to the last form, 1
        /// to the first, and 2 to 4 to the middle one.
        /// </summary>
        private static readonly int[] PluralCases = { 2, 0, 1, 1, 1, 2 };
        #endregion
    }
}
