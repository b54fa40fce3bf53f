/*
 * Read-only view of a print job. It exposes the sheets, a running sheet count, a completion flag,
 * a map from logical page to sheet, and settings, and it raises events when the job completes and
 * when the count changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// Represents print job information
    /// </summary>
	public interface IPreviewDocument
	{
        ObservableCollection<IPreviewDocumentSheet> SheetCollection { get; }

        /// <summary>
        /// In PreviewDocumentModel, each added sheet counts once, plus once for every sheet in its
        /// child chain.
        /// </summary>
        int TotalSheetCount { get; }

        Boolean IsDocumentCompleted { get; }

        /// <summary>
        /// Sheet number and mapping
        /// </summary>
        Dictionary<Int32,Int32> LogicalSidePreviewDocSheetMap { get; }

        ISettingHandler Settings { get; }

        event EventHandler DocumentCompleted;

        event EventHandler PageCountChanged;
    }
}
