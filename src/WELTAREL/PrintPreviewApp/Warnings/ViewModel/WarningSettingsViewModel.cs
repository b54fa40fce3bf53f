/*
 * Holds editable warning options for a settings view, copied from a WarningSettings object at
 * construction. These are enable flags for finishing warnings, page warnings and the blank,
 * overflow and small-text checks, plus two tolerances. Each setter stores a changed value and
 * raises PropertyChanged for binding. Both tolerances are clamped into fixed ranges, blank page 1
 * to 100 and small text 1 to 30, both when loaded and when set. The same bounds are exposed as
 * properties and as localized range strings. No shown member writes values back to
 * WarningSettings.
 */
using System;
using System.Printing;

using System.ComponentModel;

using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview;

using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.Warnings;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class WarningSettingsViewModel : INotifyPropertyChanged
    {
        #region Constants
        private const string OptionBlankPageWarningsToleranceIndex = "BlankPageWarningsTolerance";
        private const string OptionSmallTextWarningsToleranceIndex = "SmallTextWarningsTolerance";
        private const string OptionIsEnableFinishingWarningsIndex = "IsEnableFinishingWarnings";
        private const string OptionIsEnablePageWarningsIndex = "IsEnablePageWarnings";
        private const string OptionIsEnableBlankPageWarningsIndex = "IsEnableBlankPageWarnings";
        private const string OptionIsEnableOverflowPageWarningsIndex = "IsEnableOverflowPageWarnings";
        private const string OptionIsEnableSmallTextWarningsIndex = "IsEnableSmallTextWarnings";

        /// <summary>
        /// Inclusive bounds for the blank page tolerance, used by the clamping, by the Minimum and
        /// Maximum properties and by the range text.
        /// </summary>
        private const int DefaultBlankPageMinimum = 1;
        private const int DefaultBlankPageMaximum = 100;

        private const int DefaultSmallTextWarningMinimum = 1;
        private const int DefaultSmallTextWarningMaximum = 30;
        #endregion

        #region Fields
        /// <summary>
        /// Localized composite formats loaded in the constructor; String.Format passes the minimum
        /// as argument 0 and the maximum as argument 1.
        /// </summary>
        private string blankPageWarningsToleranceRangeFormat;
        private string smallTextWarningsToleranceRangeFormat;

        /// <summary>
        /// Held within the matching bounds after construction and after any set.
        /// </summary>
        private uint blankPageWarningsTolerance;
        private uint smallTextWarningsTolerance;

        private bool isEnableFinishingWarnings;
        private bool isEnablePageWarnings;

        private bool isEnableBlankPageWarnings;
        private bool isEnableOverflowPageWarnings;
        private bool isEnableSmallTextWarnings;
        #endregion


        #region Public Properties

        public string BlankPageWarningsToleranceRange {
            get {
                // With the current constants the arguments are 1 and 100.
                return String.Format(blankPageWarningsToleranceRangeFormat, DefaultBlankPageMinimum, DefaultBlankPageMaximum);
            }
        }

        public string SmallTextWarningsToleranceRange {
            get {
                return String.Format(smallTextWarningsToleranceRangeFormat, DefaultSmallTextWarningMinimum, DefaultSmallTextWarningMaximum);
            }

        }

        /// <summary>
        /// Exposes the same bounds the setter clamps to, so a bound control's limits agree with the
        /// stored value.
        /// </summary>
        public int BlankPageMinimum {
            get {
                return DefaultBlankPageMinimum;
            }
        }

        public int BlankPageMaximum {
            get {
                return DefaultBlankPageMaximum;
            }
        }

        public int SmallTextMinimum {
            get {
                return DefaultSmallTextWarningMinimum;
            }
        }

        public int SmallTextMaximum {
            get {
                return DefaultSmallTextWarningMaximum;
            }
        }

        public bool IsEnableFinishingWarnings {
            get {
                return isEnableFinishingWarnings;
            }
            set {
                // Only a real change stores the value and notifies, so writing the same value
                // again raises nothing.
                if (isEnableFinishingWarnings != value) {
                    isEnableFinishingWarnings = value;
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_33E597B);
                }
            }
        }

        public bool IsEnablePageWarnings {
            get {
                return isEnablePageWarnings;
            }
            set {
                if (isEnablePageWarnings != value) {
                    isEnablePageWarnings = value;
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_6571C4F);
                }
            }
        }

        public bool IsEnableBlankPageWarnings {
            get {
                return isEnableBlankPageWarnings;
            }
            set {
                if (isEnableBlankPageWarnings != value) {
                    isEnableBlankPageWarnings = value;
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_78585C0);
                }
            }
        }

        public bool IsEnableOverflowPageWarnings {
            get {
                return isEnableOverflowPageWarnings;
            }
            set {
                if (isEnableOverflowPageWarnings != value) {
                    isEnableOverflowPageWarnings = value;
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_76582ED);
                }
            }
        }

        public bool IsEnableSmallTextWarnings {
            get {
                return isEnableSmallTextWarnings;
            }
            set {
                if (isEnableSmallTextWarnings != value) {
                    isEnableSmallTextWarnings = value;
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_17FFFDF);
                }
            }
        }

        public uint BlankPageWarningsTolerance {
            get {
                return blankPageWarningsTolerance;
            }
            set {
                // The change test compares the unclamped input: with 100 stored, setting 250
                // passes the test, is clamped back to 100 and still raises the notification.
                if (blankPageWarningsTolerance != value) {
                    blankPageWarningsTolerance = value;
                    // Upper bound first, then lower: 250 becomes min(100, 250) = 100, while 0
                    // stays 0 after the min and becomes max(1, 0) = 1.
                    blankPageWarningsTolerance = Math.Min(DefaultBlankPageMaximum, blankPageWarningsTolerance);
                    blankPageWarningsTolerance = Math.Max(DefaultBlankPageMinimum, blankPageWarningsTolerance);
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_16583B7);
                }
            }
        }

        public uint SmallTextWarningsTolerance {
            get {
                return smallTextWarningsTolerance;
            }
            set {
                if (smallTextWarningsTolerance != value) {
                    smallTextWarningsTolerance = value;
                    // Same two-step clamp with bounds 1 and 30: 45 becomes 30, 0 becomes 1, and 12
                    // stays 12.
                    smallTextWarningsTolerance = Math.Min(DefaultSmallTextWarningMaximum, smallTextWarningsTolerance);
                    smallTextWarningsTolerance = Math.Max(DefaultSmallTextWarningMinimum, smallTextWarningsTolerance);
                    OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_235463C);
                }
            }
        }
        #endregion

        public WarningSettingsViewModel(WarningSettings settings)
        {
            // Flags go through the property setters, but no handler can be attached yet, so
            // OnPropertyChanged finds the event null and raises nothing.
            this.IsEnableFinishingWarnings = settings.DeviceWarnings.IsEnabled;
            this.IsEnablePageWarnings = settings.PageWarnings.IsEnabled;

            this.IsEnableBlankPageWarnings = settings.PageWarnings.IsDetectBlankPage;
            this.IsEnableOverflowPageWarnings = settings.PageWarnings.IsDetectOverflowPage;
            this.IsEnableSmallTextWarnings = settings.PageWarnings.IsDetectSmallTextPage;

            // Tolerances are written straight to the fields and clamped in the same min-then-max
            // order as the setters, so out-of-range stored settings are pulled into range without
            // notification.
            this.blankPageWarningsTolerance = settings.PageWarnings.BlankPageTolerance;
            this.blankPageWarningsTolerance = Math.Min(DefaultBlankPageMaximum, blankPageWarningsTolerance);
            this.blankPageWarningsTolerance = Math.Max(DefaultBlankPageMinimum, blankPageWarningsTolerance);

            this.smallTextWarningsTolerance = settings.PageWarnings.SmallTextTolerance;
            this.smallTextWarningsTolerance = Math.Min(DefaultSmallTextWarningMaximum, smallTextWarningsTolerance);
            this.smallTextWarningsTolerance = Math.Max(DefaultSmallTextWarningMinimum, smallTextWarningsTolerance);

            // The format strings for the two Range properties come from the localization lookup by
            // MergedValue key.
            this.blankPageWarningsToleranceRangeFormat = LocalizationData.Query(MergedValue.V_564498E);
            this.smallTextWarningsToleranceRangeFormat = LocalizationData.Query(MergedValue.V_5646ACF);

        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

    }
}
