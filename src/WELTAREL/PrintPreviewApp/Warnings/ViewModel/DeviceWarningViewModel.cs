/*
 * Wraps one device warning and the position number it was given, and turns them into display
 * strings for a warning list. Nothing is cached: every property read looks up its localized format
 * string again and reads the current values from the warning. Setting first maps the warning's
 * setting to a label and then puts that label into a format string, while Summary, Condition and
 * Result insert warning fields directly.
 */
using WELTAREL.DeviceSimulation;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class DeviceWarningViewModel
    {
        private IDeviceWarning warning;
        /// <summary>
        /// The index is shown exactly as passed, with nothing added, so the caller decides whether
        /// numbering starts at zero or one.
        /// </summary>
        private int index;

        public string Summary
        {
            get
            {
                // The numeric keys select localized format strings, and each one is formatted with
                // the matching field.
                return string.Format(WELTAREL.PrintPreview.Localization.LocalizationData.Query("10290"), index, warning.ErrorSummary);
            }
        }

        public string Setting
        {
            get
            {
                string settingStr;

                // Every branch, the default included, assigns settingStr exactly once, so it is
                // always set before the final format call.
                switch (warning.Setting)
                {
                    case EDeviceSimulation.AdfAvailable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10291");
                            break;
                        }
                    case EDeviceSimulation.AdfUnavailable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10292");
                            break;
                        }
                    case EDeviceSimulation.AdfUnable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10293");
                            break;
                        }
                    case EDeviceSimulation.FinAvailable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10294");
                            break;
                        }
                    case EDeviceSimulation.FinUnavailable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10295");
                            break;
                        }
                    case EDeviceSimulation.FinUnable:
                        {
                            settingStr = WELTAREL.PrintPreview.Localization.LocalizationData.Query("10296");
                            break;
                        }
                    // An arbitrary setting shows the free text carried by the warning instead of a
                    // localized label.
                    case EDeviceSimulation.Unknown:
                        {
                            settingStr = warning.SettingString;
                            break;
                        }
                    default:
                        {
                            // Enum values with no label of their own fall back to the enum name.
                            settingStr = warning.Setting.ToString();
                            break;
                        }
                }


                // Whichever branch chose the label, it is wrapped in one more localized format
                // string, so a label from the warning's free text is framed the same way as a
                // localized one.
                return string.Format(WELTAREL.PrintPreview.Localization.LocalizationData.Query("10299"), settingStr);
            }
        }

        public string Condition
        {
            get
            {
                return string.Format(WELTAREL.PrintPreview.Localization.LocalizationData.Query("10288"), warning.Reason);
            }
        }

        public string Result
        {
            get
            {
                return string.Format(WELTAREL.PrintPreview.Localization.LocalizationData.Query("10287"), warning.Result);
            }
        }

        /// <summary>
        /// A null warning is accepted here, and each property then throws NullReferenceException
        /// when it is first read.
        /// </summary>
        public DeviceWarningViewModel(IDeviceWarning warning, int index)
        {
            this.warning = warning;
            this.index = index;
        }
    }
}
