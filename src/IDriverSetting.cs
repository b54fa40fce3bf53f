/*
 * Declares read-write driver print settings: input, output, half, first and last paper sizes,
 * margins, resolution, zoom, and the N-in-1, poster, booklet, binding-shift and front/back cover
 * options. Most options pair a Boolean switch with an int type code, and every member has a
 * setter.
 */
using System;
using System.Windows;

public interface IDriverSetting
{
    int iOrientation { get; set; }
    Size szInputPaper { get; set; }
    Size szOutputPaper { get; set; }
    Size szHalfPaper { get; set; }
    Size szFirstPaper { get; set; }
    Size szLastPaper { get; set; }
    Double[] dbMargin { get; set; }
    int iResolution { get; set; }
    int iZoomType { get; set; }
    int iZoomValue { get; set; }
    Boolean bNin1 { get; set; }
    int iNin1Type { get; set; }
    Boolean bPoster { get; set; }
    int iPosterType { get; set; }
    Boolean bBooklet { get; set; }
    int iBookletType { get; set; }
    Boolean bBindShift { get; set; }
    int iBindShiftType { get; set; }
    int iBindPosition { get; set; }
    int iFrontShiftValue { get; set; }
    int iBackShiftValue { get; set; }
    Boolean bFCover { get; set; }
    int iFCoverType { get; set; }
    Boolean bFCoverPage { get; set; }
    Boolean bBCover { get; set; }
    int iBCoverType { get; set; }
    Boolean bBCoverPage { get; set; }
    Boolean bFrontSide { get; set; }
}
