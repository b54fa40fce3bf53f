// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    /// <summary>
    /// Returns one fixed string per read-only static property, each equal to the property's own
    /// name, so S134 gives "S134"; the members run in ordinal string order rather than numeric
    /// order, which is why S20647 sits between S134 and S213.
    /// </summary>
    internal static class TicketNo
    {
        internal static string S134 { get { return "S134"; } }
        /// <summary>
        /// Compared as text, "S20647" sorts before "S213" because '0' is less than '1' at the third
        /// character, though 20647 is the larger number.
        /// </summary>
        internal static string S20647 { get { return "S20647"; } }
        internal static string S213 { get { return "S213"; } }
        internal static string S37379 { get { return "S37379"; } }
        internal static string S37775 { get { return "S37775"; } }
        /// <summary>
        /// S38201 to S38203 differ only in their last character, a digit, so their texts stay
        /// distinct under both case-sensitive and case-insensitive comparison.
        /// </summary>
        internal static string S38201 { get { return "S38201"; } }
        internal static string S38202 { get { return "S38202"; } }
        internal static string S38203 { get { return "S38203"; } }
        internal static string S38216 { get { return "S38216"; } }
        internal static string S38217 { get { return "S38217"; } }
        internal static string S38219 { get { return "S38219"; } }
        internal static string S38226 { get { return "S38226"; } }
        internal static string S38227 { get { return "S38227"; } }
        internal static string S38229 { get { return "S38229"; } }
        internal static string S38231 { get { return "S38231"; } }
        internal static string S38233 { get { return "S38233"; } }
        internal static string S38234 { get { return "S38234"; } }
        internal static string S38239 { get { return "S38239"; } }
        internal static string S38242 { get { return "S38242"; } }
        internal static string S38244 { get { return "S38244"; } }
        internal static string S38248 { get { return "S38248"; } }
        internal static string S38249 { get { return "S38249"; } }
        internal static string S38250 { get { return "S38250"; } }
        internal static string S38251 { get { return "S38251"; } }
        internal static string S38256 { get { return "S38256"; } }
        internal static string S38313 { get { return "S38313"; } }
        internal static string S38315 { get { return "S38315"; } }
    }
}
