// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace FoldProcessing
{
    /// <summary>
    /// Each member is a static method with no parameters that returns a fixed literal, so callers
    /// invoke it with parentheses, and every call returns the same interned string instance.
    /// </summary>
    internal static class StringTable
    {
        internal static string DecodeLongEdgeMediaSizeName() { return "DecodeLongEdgeMediaSizeName"; }
        internal static string DecodeTextAt1908Len10() { return "DecodeTextAt1908Len10"; }
        internal static string DecodeTextAt346Len36() { return "DecodeTextAt346Len36"; }
        internal static string DecodeTextAt382Len110() { return "DecodeTextAt382Len110"; }
        internal static string DecodeTextAt4054Len10() { return "DecodeTextAt4054Len10"; }
        internal static string DecodeTextAt4700Len114() { return "DecodeTextAt4700Len114"; }
        internal static string DecodeTextAt828Len38() { return "DecodeTextAt828Len38"; }
        /// <summary>
        /// Each limit-message accessor returns its own literal, so changing one of these texts
        /// leaves the others unchanged.
        /// </summary>
        internal static string GetFoldOperator2LimitMessage() { return "GetFoldOperator2LimitMessage"; }
        internal static string GetFoldOperator3LimitMessage() { return "GetFoldOperator3LimitMessage"; }
        internal static string GetFoldPipelineLimitMessage() { return "GetFoldPipelineLimitMessage"; }
        internal static string GetFoldValidatorLimitMessage() { return "GetFoldValidatorLimitMessage"; }
        /// <summary>
        /// These members take no arguments and have no side effects, so a call can be moved or
        /// repeated without changing what it returns.
        /// </summary>
        internal static string ΐ() { return "ΐ"; }
        internal static string μ() { return "μ"; }
        internal static string ν() { return "ν"; }
        internal static string ξ() { return "ξ"; }
        internal static string ο() { return "ο"; }
        internal static string π() { return "π"; }
        internal static string ρ() { return "ρ"; }
        internal static string ς() { return "ς"; }
        internal static string σ() { return "σ"; }
        internal static string τ() { return "τ"; }
        internal static string φ() { return "φ"; }
        internal static string χ() { return "χ"; }
        internal static string ψ() { return "ψ"; }
        internal static string ω() { return "ω"; }
        internal static string ϊ() { return "ϊ"; }
        internal static string ϋ() { return "ϋ"; }
        internal static string ό() { return "ό"; }
        internal static string ύ() { return "ύ"; }
    }
}
