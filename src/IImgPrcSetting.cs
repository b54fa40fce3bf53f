/*
 * Declares mutable image-processing options: area sizes, blank-page check and rate, overflow
 * margins.
 */
using System;

public interface IImgPrcSetting
{
    int iAreaSize { get; set; }
    int iAreaSizeOverflow { get; set; }
    Boolean bBlankPage { get; set; }
    int iBlankRate { get; set; }
    Boolean bOverflow { get; set; }
    int[] iOverflow_Margin { get; set; }
}
