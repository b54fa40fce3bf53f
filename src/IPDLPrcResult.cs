/*
 * Declares PDL-processing outcomes: small-character flag, font size, and an unclipped page stream.
 */
using System;
using System.IO;

public interface IPDLPrcResult
{
    Boolean bSmallChar { get; set; }
    int iFontSize { get; set; }
    Stream fixedpagestreamNoClip { get; set; }
}
