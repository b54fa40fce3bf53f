/*
 * Fills in the Reason, Result and ErrorSummary texts of a staple device warning from the violation
 * and argument carried by a staple exception. The public method runs three private lookups, and
 * each lookup picks localized text by the warning's Setting, which is either Staple or
 * CenterStaple, and, for reason and result, by the violation kind. The warning object is changed
 * in place. For any other setting, or for a violation kind that is not listed, the fields are set
 * to null. The handler keeps no state, so one instance can serve any number of calls.
 */
using System.Linq;
using WELTAREL.PreviewDocument.Settings;
using PT = PrintTicketLib.Device.PrintTicketSchema;
using WELTAREL.PrintPreview.Localization;
using System.Windows;
using WELTAREL.PrinterLib;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /*This class used for solve limit which violated by XPS*/
    public class DeviceStapleExceptionHandler
    {
        /// <summary>
        /// The constructor holds no fields and sets nothing up, so each call on the handler depends
        /// only on its arguments.
        /// </summary>
        public DeviceStapleExceptionHandler()
        {
        }


        //Update deviceWarning from stapleException.
        public void GetUpdateStapleDeviceWarning(StapleException stapleException, ref StapleDeviceWarning deviceWarning)
        {
            // A null warning is left alone and nothing is looked up, but when the warning is not
            // null the exception must not be null, or reading its members throws a
            // NullReferenceException.
            if (deviceWarning != null)
            {
                // Each of the three lookups reads only the warning's Setting, which none of them
                // writes, so their results do not depend on each other. For example, with Staple,
                // MaxSheetCountExceeded and an argument of "50", Reason gets the formatted
                // sheet-count text with "50", Result gets the single-location staple result and
                // ErrorSummary gets the single-location summary.
                deviceWarning.Reason = GetDeviceWarningReason(stapleException.LimitViolation, stapleException.LimitArgument, deviceWarning);

                deviceWarning.Result = GetDeviceWarningResult(stapleException.LimitViolation, deviceWarning);

                // For a setting other than Staple or CenterStaple, this line overwrites any
                // existing summary with null, just as the two lines before it do for Reason and
                // Result.
                deviceWarning.ErrorSummary = GetDeviceWarningErrorSummary(deviceWarning);
            }
        }


        //get DeviceWarningErrorSummary from DeviceWarning.
        private string GetDeviceWarningErrorSummary(StapleDeviceWarning deviceWarning)    
        {
            // The summary depends on the setting alone, not on the violation, so every violation
            // for a given setting shares one summary line.
            EDeviceSimulation settingName = deviceWarning.Setting;

            if (settingName == EDeviceSimulation.Staple)
            {
                return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationSummary);
            }
            else if (settingName == EDeviceSimulation.CenterStaple)
            {
                return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersTwoLocationSummary);
            }
            //Other device warning don't use this method Get ErrorSummary.
            return null;
        }


        //get DeviceWarningReason from StapleException
        private string GetDeviceWarningReason(StapleException.EStapleOptionWarning limitViolation, string limitArgument, StapleDeviceWarning deviceWarning)
        {
            // The setting is checked first, and the violation picks the text inside that setting's
            // switch. A setting that matches neither branch falls through to the null at the end.
            if (deviceWarning.Setting == EDeviceSimulation.Staple)
            {
                // Cases that call string.Format put limitArgument into the localized template. A
                // null argument is formatted as an empty string, and only FinisherNotAvailable
                // checks for it first.
                switch (limitViolation)
                {
                    case StapleException.EStapleOptionWarning.FinisherNotAvailable:
                        // A null or empty argument gives the generic default reason instead of a
                        // formatted text with a blank.
                        if (string.IsNullOrEmpty(limitArgument))
                        {
                            return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonDefault);
                        }
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonFinisherNotAvailable), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaSize:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaSize), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaType:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaWeight:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType), limitArgument);
                    case StapleException.EStapleOptionWarning.MaxSheetCountExceeded:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMaxSheetCountExceeded), limitArgument);
                    case StapleException.EStapleOptionWarning.MediaWidthNotMatched:
                        // These three violations use fixed text, so limitArgument is ignored even
                        // when it is set.
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaWidthNotMatched);
                    case StapleException.EStapleOptionWarning.MediaSizeNotMatched:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaSizeNotMatched);
                    case StapleException.EStapleOptionWarning.CannotStapleOneSheet:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasoncannotStapleOneSheet);
                    // A violation not listed here sets Reason to null, even though the setting is
                    // known.
                    default:
                        return null;
                }
            }
            else if (deviceWarning.Setting == EDeviceSimulation.CenterStaple)
            {
                // This branch has the same cases as the Staple branch, and each case chooses its
                // own resource text.
                switch (limitViolation)
                {
                    case StapleException.EStapleOptionWarning.FinisherNotAvailable:
                        // When the argument is null or empty, this branch returns its own default
                        // reason text rather than the one from the Staple branch.
                        if (string.IsNullOrEmpty(limitArgument))
                        {
                            return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersTwoLocationReasonDefault);
                        }
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonFinisherNotAvailable), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaSize:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaSize), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaType:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType), limitArgument);
                    case StapleException.EStapleOptionWarning.UnsupportedMediaWeight:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType), limitArgument);
                    case StapleException.EStapleOptionWarning.MaxSheetCountExceeded:
                        return string.Format(LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMaxSheetCountExceeded), limitArgument);
                    case StapleException.EStapleOptionWarning.MediaWidthNotMatched:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaWidthNotMatched);
                    case StapleException.EStapleOptionWarning.MediaSizeNotMatched:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaSizeNotMatched);
                    case StapleException.EStapleOptionWarning.CannotStapleOneSheet:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationReasoncannotStapleOneSheet);
                    default:
                        return null;
                }
            }
            //Other device warning don't use this method Get reason.
            return null;
        }


        /// <summary>
        /// Every listed violation gives the same result text for a setting. Only the setting
        /// decides which text is used.
        /// </summary>
        private string GetDeviceWarningResult(StapleException.EStapleOptionWarning limitViolation, StapleDeviceWarning deviceWarning)
        {
            // Since every listed violation returns the same text, any new violation kind must be
            // added to these case lists. If it is not, it falls into default and Result becomes
            // null.
            if (deviceWarning.Setting == EDeviceSimulation.Staple)
            {
                switch (limitViolation)
                {
                    case StapleException.EStapleOptionWarning.MaxSheetCountExceeded:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaSize:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaType:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaWeight:
                    case StapleException.EStapleOptionWarning.MediaWidthNotMatched:
                    case StapleException.EStapleOptionWarning.MediaSizeNotMatched:
                    case StapleException.EStapleOptionWarning.FinisherNotAvailable:
                    case StapleException.EStapleOptionWarning.CannotStapleOneSheet:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersOneLocationResultStaple);
                    // A violation kind that is not listed gives a null Result, while Reason and
                    // ErrorSummary are still filled from their own lookups.
                    default:
                        return null;
                }
            }
            else if (deviceWarning.Setting == EDeviceSimulation.CenterStaple)
            {
                // The case list here matches the Staple branch, so both settings cover the same
                // violation kinds and differ only in the text they return.
                switch (limitViolation)
                {
                    case StapleException.EStapleOptionWarning.MaxSheetCountExceeded:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaSize:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaType:
                    case StapleException.EStapleOptionWarning.UnsupportedMediaWeight:
                    case StapleException.EStapleOptionWarning.MediaWidthNotMatched:
                    case StapleException.EStapleOptionWarning.MediaSizeNotMatched:
                    case StapleException.EStapleOptionWarning.FinisherNotAvailable:
                    case StapleException.EStapleOptionWarning.CannotStapleOneSheet:
                        return LocalizationData.Query(Properties.Resources.FieldReferenceNameInfeasibleStapleParametersTwoLocationResultCenterStaple);
                    default:
                        return null;
                }
            }
            //Other device warning don't use this method Get result.
            return null;
        }
    }
}
