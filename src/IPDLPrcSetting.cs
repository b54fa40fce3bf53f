/*
 * Declares PDL-processing inputs: character size, page stream, and three check flags.
 */
using System;
using System.IO;

public interface IPDLPrcSetting
{
    uint uiCharSize { get; set; }
    Stream fixedpagestream { get; set; }
    Boolean bBlankPage { get; set; }
    Boolean bOverflow { get; set; }
    Boolean bSmallChar { get; set; }
}
