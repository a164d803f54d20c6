/*
 * Picks the string whose language best fits HKQB.A() from a language-keyed dictionary. Each
 * GetBestMatch first tries a direct lookup and returns that hit; otherwise it scores every key
 * with GetMatchValue (2, 1 or 0) and keeps the highest. The two overloads differ only in key type:
 * CultureInfo keys are turned into XmlLanguage values before scoring.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Markup;

namespace A
{
    internal static class LocalizedStringHelper
    {
        /// <summary>
        /// Ties go to the entry met first, since a later entry replaces the pick only with a
        /// strictly higher score.
        /// </summary>
        public static string GetBestMatch(System.Windows.Media.LanguageSpecificStringDictionary dictionary)
        {
            XmlLanguage currentLanguage = OOQB.A(POQB.A(HKQB.A()));
            string exactMatch = null;
            if (NOQB.A(dictionary, currentLanguage, ref exactMatch))
            {
                return exactMatch;
            }
            // Starting at -1 makes the first entry win even with score 0; an empty dictionary
            // returns string.Empty. Example: scores 0, 2, 2 give the second entry, and the third
            // is skipped as not higher.
            var maxMatchValue = -1;
            var matchString = string.Empty;
            using (IEnumerator<KeyValuePair<XmlLanguage, string>> IEnumerator = MOQB.A(dictionary))
            {
                while (PNPB.A(IEnumerator))
                {
                    var keyValuePair = LOQB.A(IEnumerator);
                    var currentMatchValue = GetMatchValue(KOQB.A(ref keyValuePair), currentLanguage);
                    if (currentMatchValue <= maxMatchValue)
                    {
                        continue;
                    }

                    maxMatchValue = currentMatchValue;
                    matchString = JOQB.A(ref keyValuePair);
                }
            }

            return matchString;
        }

        public static string GetBestMatch(IDictionary<CultureInfo, string> dictionary)
        {
            string foundStr = null;
            // The direct lookup here uses HKQB.A() itself as the key, not the XmlLanguage form
            // used in the other overload.
            if (UOQB.A(dictionary, HKQB.A(), ref foundStr))
            {
                return foundStr;
            }

            int maxMatchValue = -1;
            string matchString = string.Empty;
            XmlLanguage currentLanguage = OOQB.A(POQB.A(HKQB.A()));
            using (IEnumerator<KeyValuePair<CultureInfo, string>> iEnumerator = TOQB.A(dictionary))
            {
                while (PNPB.A(iEnumerator))
                {
                    KeyValuePair<CultureInfo, string> keyValuePair = SOQB.A(iEnumerator);
                    // Each CultureInfo key goes through the same POQB.A and OOQB.A steps as the
                    // current language, so both sides of GetMatchValue have the same type.
                    XmlLanguage xmlLanguage = OOQB.A(POQB.A(ROQB.A(ref keyValuePair)));
                    int currentMatchValue = GetMatchValue(xmlLanguage, currentLanguage);
                    if (currentMatchValue > maxMatchValue)
                    {
                        maxMatchValue = currentMatchValue;
                        matchString = QOQB.A(ref keyValuePair);
                    }
                }
            }

            return matchString;
        }

        /// <summary>
        /// The score-2 test runs first, so a key passing both tests gets 2; any ArgumentException
        /// thrown in the try block gives 0.
        /// </summary>
        private static int GetMatchValue(XmlLanguage language, XmlLanguage currentLanguage)
        {
            try
            {
                CultureInfo parentCulture = YOQB.A(WOQB.A(language));
                CultureInfo currentCulture = YOQB.A(WOQB.A(currentLanguage));

                // When XOQB.A is false for the current culture, it is replaced by VOQB.A of itself
                // before either comparison.
                if (!XOQB.A(currentCulture))
                {
                    currentCulture = VOQB.A(currentCulture);
                }

                if (IsPrefixOf(WOQB.A(language), WOQB.A(currentLanguage)) || YUPB.A(currentCulture, parentCulture))
                {
                    return 2;
                }

                // The second test here applies VOQB.A to parentCulture, one step further than the
                // YUPB.A test for score 2.
                if (IsPrefixOf(GetPrimaryTag(WOQB.A(currentLanguage)), WOQB.A(language)) || YUPB.A(currentCulture, VOQB.A(parentCulture)))
                {
                    return 1;
                }
            }
            catch (ArgumentException)
            {
            }

            return 0;
        }

        private static string GetPrimaryTag(string tag)
        {
            // A result of zero or less for '-' returns the tag whole; otherwise IQPB.A over the
            // tag from 0 with num is returned.
            int num = ZOQB.A(tag, '-');
            if (num <= 0)
            {
                return tag;
            }

            return IQPB.A(tag, 0, num);
        }

        private static bool IsPrefixOf(string prefix, string tag)
        {
            // Gives true only when the prefix's RPPB.A value is strictly below the tag's, the tag
            // has '-' at that index, and APQB.A then yields 0; equal values always give false.
            if (RPPB.A(prefix) < RPPB.A(tag) && BPQB.A(tag, RPPB.A(prefix)) == '-')
            {
                return APQB.A(prefix, 0, tag, 0, RPPB.A(prefix)) == 0;
            }

            return false;
        }
    }
}
