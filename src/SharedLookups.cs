using System.Collections.Generic;

/// <summary>
/// Holds lookup tables shared across the library.
/// </summary>
internal class SharedLookups
{
    /// <summary>
    /// Static and not initialised here, so it stays null until some code assigns it.
    /// </summary>
    internal static Dictionary<string, int> NameToIndexMap;
}
