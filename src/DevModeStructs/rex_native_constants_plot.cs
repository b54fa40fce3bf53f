namespace DevModeStructs
{
    using System;

    /// <summary>
    /// ENUM for the orientation value
    /// </summary>
    internal enum Orientation
    {
        /// <summary>
        /// Min and Max act as exclusive bounds, so valid values are greater than Min and less than
        /// Max.
        /// </summary>
        OrientUnknown = -1,
        OrientMin = -1,
        OrientPort = 0,
        OrientLand = 1,
        OrientMax = 2
    }

    /// <summary>
    /// Enum for the mediaweight value
    /// </summary>
    internal enum MediaWeightKind
    {
        MediaWeightUnknown  = -1,       /* Illegal value */
        MediaWeightMin      = -1,		/* Lowest value */
        MediaWeightNoSetting                    = 0,
        MediaWeight40_49                        = 1,
        MediaWeight50_61                        = 2,
        MediaWeight62_71                        = 3,
        MediaWeight72_91                        = 4,
        MediaWeight72_80                        = 5,
        MediaWeight81_91                        = 6,
        MediaWeight92_130                       = 7,
        MediaWeight131_161                      = 8,
        MediaWeight162_209                      = 9,
        MediaWeight210_244                      = 10,
        MediaWeight245_300                      = 11,
        MediaWeight301_350                      = 12,
        /// <summary>
        /// Takes the next value after 12, which is 13, so adding a range shifts Max.
        /// </summary>
        MediaWeightMax		// Maximum value
    }

    /// <summary>
    /// Enum for the mediacolor value
    /// </summary>
    internal enum MediaColorKind
    {
        MediaColorUnknown   = -1,	   /* Illegal value */
        MediaColorMin       = -1,      /* Lowest value */
        MediaColorNoSet     = 0,
        MediaColorWhite     = 1,
        MediaColorClear     = 2,
        MediaColorYellow    = 3,
        MediaColorPink      = 4,
        MediaColorBlue      = 5,
        MediaColorGreen     = 6,
        /// <summary>
        /// Takes the next value after 6, which is 7; valid colors run from 0 to 6.
        /// </summary>
        MediaColorMax       // Maximum value
    }

    /// <summary>
    /// Enum for the prepunch value
    /// </summary>
    internal enum PrePunchedKind
    {
        MediaPrePunchedUnknown = -1,
        MediaPrePunchedPunchMin = -1,
        MediaPrePunchedPunchOFF = 0,
        MediaPrePunchedPunchON = 1,
        MediaPrePunchedPunchMax = 2
    }
}

namespace Diagnostics
{
    /// <summary>
    /// Values rise with severity, so a threshold check can compare the numbers.
    /// </summary>
    internal enum LogSeverity
    {
        INFO = 0,
        DEBUG = 1,
        WARNING = 2,
        ERROR = 3,
    }
}
