using System;
using System.Collections.Generic;
using System.Text;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Lists the members of an enum with a display text, the member's name split into words
    /// (HydraulicRadius gives "Hydraulic Radius"), for combo boxes bound with ValueMember "Key"
    /// and DisplayMember "Value".
    /// </summary>
    public class TLocalizedEnumConverter<T> where T : struct, Enum
    {
        /// <summary>
        /// Every member of T, in declaration order.
        /// </summary>
        public List<KeyValuePair<T, string>> EnumList
        {
            get { return GetEnumList((T[])Enum.GetValues(typeof(T))); }
        }

        /// <summary>
        /// The given members, in the given order.
        /// </summary>
        public List<KeyValuePair<T, string>> GetEnumList(T[] subset)
        {
            List<KeyValuePair<T, string>> list = new List<KeyValuePair<T, string>>();
            foreach (T value in subset)
                list.Add(new KeyValuePair<T, string>(value, SplitWords(value.ToString())));
            return list;
        }

        /// <summary>
        /// A space before each capital that follows a small letter or digit, before the last
        /// capital of a run followed by a small letter, and before a digit after a letter:
        /// StricklerKN gives "Strickler KN", HighLowFlowVersion2 "High Low Flow Version 2".
        /// </summary>
        private static string SplitWords(string name)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (i > 0)
                {
                    char prev = name[i - 1];
                    bool nextLower = i + 1 < name.Length && char.IsLower(name[i + 1]);
                    if ((char.IsUpper(c) && (char.IsLower(prev) || char.IsDigit(prev) || (char.IsUpper(prev) && nextLower)))
                        || (char.IsDigit(c) && char.IsLetter(prev)))
                        sb.Append(' ');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
