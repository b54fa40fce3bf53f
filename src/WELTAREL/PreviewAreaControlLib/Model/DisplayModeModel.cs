using System.Windows;
using WELTAREL.PreviewAreaControlLib.Data;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Poverview Mode Entity
    /// </summary>
    public class DisplayModeModel : BaseModel
    {
        /// <summary>
        /// Holds the preview layout mode and raises a change notification only when the value
        /// actually differs.
        /// </summary>
        public const string DisplayModePropertyName = "DisplayMode";

        /// <summary>
        /// Poverview Mode
        /// </summary>
        EPreviewType displayMode;
        public EPreviewType DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                if (displayMode != value)
                {
                    displayMode = value;
                    // Raised only after the field is updated, so handlers read the new value.
                    RaisePropertyChanged(Locale.CRSET_ID_830.Localize());
                }
            }
        }

        /// <summary>
        /// Default Construction for DisplayModeModel
        /// </summary>
        public DisplayModeModel() : this(EPreviewType.OnePageOrSpreadView)
        {
        }

        /// <summary>
        /// Construction for DisplayModeModel
        /// </summary>
        /// <param name="displayMode">Poverview Mode</param>
        public DisplayModeModel(EPreviewType displayMode)
        {
            this.displayMode = displayMode;
        }
    }
}
