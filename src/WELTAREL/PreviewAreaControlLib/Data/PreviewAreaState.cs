/*
 * Records the display state of a preview area: the document shown, zoom mode and value, rotation,
 * scroll offset, display mode, page position, tooltip model and an optional logical side to keep
 * visible. Zoom mode, zoom value, rotation and display mode are fixed at construction and can only
 * be read. The document, offset, page position, tooltip model and logical side number have
 * setters. The two-argument constructor chains to the full one with fit-page zoom, zoom value
 * 1000, no rotation, a zero offset, one-page-or-spread view, page position 0 and logical side
 * number -1.
 */
using System.Windows;
namespace WELTAREL.PreviewAreaControlLib.Data
{
    /// <summary>
    /// プレビュー エリア状態クラスです。
    /// </summary>
    public class PreviewAreaState : IPreviewAreaState
    {
        #region フィールド

        /// <summary>
        /// Preview document
        /// </summary>
        private WELTAREL.PreviewDocument.IPreviewDocument _document;

        /// <summary>
        /// 倍率表示モード
        /// </summary>
        private EZoomType _zoomMode;

        /// <summary>
        /// 倍率値
        /// </summary>
        private uint _zoomValue;

        /// <summary>
        /// 回転モード
        /// </summary>
        private ERotationType _rotateMode;

        /// <summary>
        /// 座標(px)値
        /// </summary>
        private Point _offset;

        /// <summary>
        /// 表示方法
        /// </summary>
        private EPreviewType _displayMode;

        /// <summary>
        /// ページ位置
        /// </summary>
        private int _locationIndex;

        /// <summary>
        /// Tooltip state model passed in by the caller; this class only stores it and returns it.
        /// </summary>
        private PreviewAreaControlLib.Model.IToolTipStateModel _ToolTipState;

        /// <summary>
        /// Filled from the constructor's locationIndexToShowWhenAvailable parameter. The short
        /// constructor passes -1, which is negative, so under the property's own summary no side is
        /// requested.
        /// </summary>
        private int _logicalSideNumberToShowWhenAvailable;

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets the preview document.
        /// </summary>
        public WELTAREL.PreviewDocument.IPreviewDocument PreviewDocument
        {
            get
            {
                return _document;
            }
            set
            {
                // Replaces the document reference without any other change; the zoom, rotation and
                // position values are left as they were.
                _document = value;
            }
        }
        /// <summary>
        /// 倍率表示モードを取得する
        /// </summary>
        public EZoomType ZoomMode
        {
            get
            {
                return _zoomMode;
            }
        }
        /// <summary>
        /// 倍率値を取得する
        /// </summary>
        public uint ZoomValue
        {
            get
            {
                return _zoomValue;
            }
        }
        /// <summary>
        /// 回転モードを取得する
        /// </summary>
        public ERotationType RotateMode
        {
            get
            {
                return _rotateMode;
            }
        }
        /// <summary>
        /// 座標(px)値を返します。(X:横(右方向がプラス)、Y:縦(下方向がプラス))
        /// </summary>
        public Point Offset
        {
            get
            {
                return _offset;
            }
            // Point is a struct, so callers cannot change X or Y through this property; they must
            // assign a whole new Point.
            set
            {
                _offset = value;
            }
        }
        /// <summary>
        /// 表示方法を返します。
        /// </summary>
        public EPreviewType DisplayMode
        {
            get
            {
                return _displayMode;
            }
        }
        /// <summary>
        /// ページ位置を返します。
        /// </summary>
        public int LocationIndex
        {
            get
            {
                return _locationIndex;
            }
            // Any int is accepted, including negative values; this class does not compare the
            // index with the document's pages.
            set
            {
                _locationIndex = value;
            }
        }

        /// <summary>
        /// ツールチップモデル。
        /// </summary>
        public WELTAREL.PreviewAreaControlLib.Model.IToolTipStateModel ToolTipState
        {
            get
            {
                return _ToolTipState;
            }
            set
            {
                _ToolTipState = value;
            }
        }

        /// <summary>
        /// この値が非負ならば、この値を決してはみ出さないように（できるだけ）表示位置を調整して表示する
        /// このmemberを追加した背景は、PageEditorAppから、スプレッド表示で面付け編集結果を表示したいという要求である。
        /// その場合、アプリケーションから要求するのは、上のLocationIndexではなく、ここでの値になる
        /// </summary>
        public int LogicalSideNumberToShowWhenAvailable
        {
            get
            {
                return _logicalSideNumberToShowWhenAvailable;
            }
            set
            {
                _logicalSideNumberToShowWhenAvailable = value;
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewAreaState"/> class.
        /// </summary>
        /// <param name="previewDocument">プレビュードキュメント</param>
        /// <param name="tooltipStateModel"></param>
        public PreviewAreaState(WELTAREL.PreviewDocument.IPreviewDocument previewDocument, WELTAREL.PreviewAreaControlLib.Model.IToolTipStateModel tooltipStateModel)
            : this(previewDocument, EZoomType.FitPage, 1000,
            ERotationType.Rotate0, new Point(), EPreviewType.OnePageOrSpreadView, 0, -1, tooltipStateModel)// Default value
        {
        }

        /// <summary>
        /// GuiPreviewDocumentを用いた新しいpreview document stateを構築します。
        /// </summary>
        public PreviewAreaState(WELTAREL.PreviewDocument.IPreviewDocument previewDocument,
                                EZoomType zoomMode,
                                uint zoomValue,
                                ERotationType rotateMode,
                                Point offset,
                                EPreviewType displayMode,
                                int locationIndex,
                                int locationIndexToShowWhenAvailable,
                                WELTAREL.PreviewAreaControlLib.Model.IToolTipStateModel toolTipState)
        {
            // Each argument is assigned as given, with no validation; zoomValue is unsigned, so a
            // negative zoom value cannot reach this field.
            _document = previewDocument;
            _zoomMode = zoomMode;
            _zoomValue = zoomValue;
            _rotateMode = rotateMode;
            _offset = offset;
            _displayMode = displayMode;
            _locationIndex = locationIndex;
            _logicalSideNumberToShowWhenAvailable = locationIndexToShowWhenAvailable;
            _ToolTipState = toolTipState;
        }

        #endregion
    }
}
