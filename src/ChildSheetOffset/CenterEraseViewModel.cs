/*
 * Exposes a centering-erase rectangle, scaled by the preview zoom, as bindable size, margin and
 * tooltip values for a device simulation view. The constructor takes a snapshot of the setting's
 * erase area and subscribes to the scale's PropertyChanged. Every scale change then re-raises
 * change notifications for Width, Height and CenterErasePosition, so bound views recompute them.
 * Dispose removes that subscription, after which the scale no longer calls back into this object.
 */
using System.Windows;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;

namespace ChildSheetOffset
{
    /// <summary>
    /// DeviceSimulationのCenterErase情報を保持するカスタムユーザコントロールのViewModelクラスです。
    /// </summary>
    internal partial class CenterEraseViewModel : BaseViewModel, System.IDisposable
    {
        #region フィールド
        /// <summary>
        /// センタリング消去設定
        /// </summary>
        private CenterEraseSetting _centerErase = null;

        /// <summary>
        /// 用紙サイズに対しての消去領域
        /// </summary>
        private Rect _eraseArea = new Rect();

        /// <summary>
        /// プレビューの拡大率
        /// </summary>
        private PreviewScale _previewScale = null;

        /// <summary>
        /// device simulationViewModel
        /// </summary>
        private SimulationInfoCollection _childSimulations = null;

        /// <summary>
        /// Set by the first Dispose call, so later calls do not try to unsubscribe again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// センタリング消去位置プロパティの名称
        /// </summary>
        public static string CenterErasePositiontPropertyName = "CenterErasePosition";

        /// <summary>
        /// 幅を設定を変更するプロパティの名前
        /// </summary>
        public static string WidthPropertyName = "Width";
        /// <summary>
        /// 高さを設定を変更するプロパティの名前
        /// </summary>
        public static string HeightPropertyName = "Height";

        /// <summary>
        /// コントロールに表示するメッセージの共通部分
        /// </summary>
        private static string _toolTipfmt = "CenterErase";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// デフォルトのViewModelを構築します。
        /// </summary>
        public CenterEraseViewModel(CenterEraseSetting centerErase, PreviewScale scale, SimulationInfoCollection childSimulations)
        {
            // Both centerErase and scale are dereferenced during construction, so neither may be
            // null.
            _centerErase = centerErase;
            // Rect is a struct, so this is a copy taken now; Width, Height and CenterErasePosition
            // read this copy, not the setting object.
            _eraseArea = centerErase.EraseArea;
            _previewScale = scale;
            _previewScale.PropertyChanged += _previewScale_PropertyChanged;
            _childSimulations = childSimulations;
        }
        #endregion

        #region プロパティ
        public SimulationInfoCollection ChildSimulations
        {
            get
            {
                return _childSimulations;
            }
        }
        /// <summary>
        /// 各ViewのWidthの設定
        /// </summary>
        public double Width
        {
            // Example of the scaled size: an erase area 50 wide and 30 high at scale 2 gives Width
            // 100 and Height 60.
            get
            {
                // 用紙サイズに対してセンタリング消去の割合で計算する
                return _eraseArea.Width * _previewScale.Scale;
            }
        }
        /// <summary>
        /// 各ViewのHeightの設定
        /// </summary>
        public double Height
        {
            get
            {
                // 用紙サイズに対してセンタリング消去の割合で計算する
                return _eraseArea.Height * _previewScale.Scale;
            }
        }
        /// <summary>
        /// 各ViewのX位置の設定
        /// </summary>
        public Thickness CenterErasePosition
        {
            get
            {
                // Returned as a margin with only left and top set, which places the area's
                // top-left corner; X 10 and Y 20 at scale 2 give Thickness(20, 40, 0, 0).
                return new Thickness(_eraseArea.X * _previewScale.Scale,
                                    _eraseArea.Y * _previewScale.Scale,
                                    0, 0);
            }
        }
        #endregion
        /// <summary>
        /// ツールチップ
        /// </summary>
        public string ToolTip
        {
            get
            {
                // Always the same fixed text; it does not change with the setting or the scale.
                return _toolTipfmt;
            }
        }

        #region メソッド

        #region IDisposable メンバ

        /// <summary>
        /// IDisposableを継承したDisposeメソッド
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Work happens only on the disposing path and only once; a false argument or a
            // repeated call changes nothing.
            if (disposing && !_isDisposed)
            {
                _previewScale.PropertyChanged -= _previewScale_PropertyChanged;
                _isDisposed = true;
            }
        }
        #endregion

        /// <summary>
        /// A new scale changes the size and position of the erase area.
        /// </summary>
        private void _previewScale_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The event's property name is not checked, so any property change on the scale raises
            // all three notifications and bindings read the scaled values again.
            OnPropertyChanged(WidthPropertyName);
            OnPropertyChanged(HeightPropertyName);
            OnPropertyChanged(CenterErasePositiontPropertyName);
        }

        #endregion
    }
}
