namespace ProcessTokens
{
    using System;

    /// <summary>
    /// Defines the elevation types of a process token.
    /// </summary>
    internal enum TokenElevationType
    {
        /// <summary>
        /// Numbering starts at 1 to match the Windows TOKEN_ELEVATION_TYPE values. Zero, the
        /// default for a field, is not a member.
        /// </summary>
        TokenElevationTypeDefault = 1,
        TokenElevationTypeFull = 2,
        TokenElevationTypeLimited = 3
    }

    /// <summary>
    /// A security identifier with its attributes.
    /// </summary>
    internal struct SidAndAttributes
    {
        public IntPtr Sid;

        public int Attributes;
    }

    /// <summary>
    /// Indicates whether a token is elevated.
    /// </summary>
    internal struct TokenElevationInfo
    {
        /// <summary>
        /// This is an int rather than a bool, to match the native layout. Nonzero means elevated.
        /// </summary>
        public int TokenIsElevated;
    }

    /// <summary>
    /// The integrity label of a token.
    /// </summary>
    internal struct TokenUserLabel
    {
        public SidAndAttributes Label;
    }
}
