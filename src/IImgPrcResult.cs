/*
 * Declares mutable image-processing outcomes: blank-page flag and rate, and outside flag.
 */
using System;

public interface IImgPrcResult
{
    Boolean bBLANKPAGE { get; set; }
    double dbBlankRate { get; set; }
    Boolean bOUTSIDE { get; set; }
}
