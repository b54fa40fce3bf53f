using System.Windows;
using System.Collections.Generic;

namespace WELTAREL.PreviewDocument
{
	public interface IPreviewDocumentSheetSide
	{
        /// <summary>
        /// Keyed by page instance; the point gives where that page sits on the side.
        /// </summary>
        Dictionary<IPreviewPage, Point> PageCollection { get; }
    
        EDocumentSheetSideType SheetSideType { get; }

        /// <summary>
        /// Side-level settings; a miss here falls through to the sheet level.
        /// </summary>
        WELTAREL.PreviewDocument.Settings.ISettingHandler Settings { get; }

    }

    public enum EDocumentSheetSideType
    { 
        Normal,
        PICover,
        CoverPrint,
        CoverBlank,
        OHP,
        Blank,
        /// <summary>
        /// Front and back covers, post-inserter covers on the front or back, insert sheets,
        /// sides that take the media type of their pages, and data-only sides, for the finishing
        /// operators that tell them apart.
        /// </summary>
        FrontCover,
        BackCover,
        PICoverFront,
        PICoverBack,
        InsertSheet,
        FrontBackSameMediaType,
        Data
    }
}
