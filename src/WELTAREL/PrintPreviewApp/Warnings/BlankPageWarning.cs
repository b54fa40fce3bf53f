/*
 * Page warning for a page with a blank rate. It keeps the page number and the rate, and formats a
 * localized message with the rate rounded down to a whole number. It also reports whether the
 * warning applies under given settings. IsVisited is a plain flag that starts false and is left
 * for callers to set.
 */
using System;

using Localization;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class BlankPageWarning : IPageWarning
    {
        #region Fields(Readonly)
        private readonly string messageFormat =
            LocalizationData.Query(AppResources.StringResources.я());
        #endregion

        #region Fields(Private)
        private int pageNumber;
        private double blankRate;
        private bool isVisited;
        #endregion

        #region Constructor
        public BlankPageWarning(int pageNum, double blankRate)
        {
            pageNumber = pageNum;
            this.blankRate = blankRate;

            isVisited = false;
        }
        #endregion

        #region Properties(Public)
        public int PageNumber
        {
            get { return pageNumber; }
        }

        public string WarningMessage
        {
            get
            {
                // The rate is floored before conversion, so 87.9 shows as 87. A rate below zero
                // floors to a negative number, which Convert.ToUInt32 rejects with
                // OverflowException.
                return string.Format(messageFormat, Convert.ToUInt32(Math.Floor(blankRate)));
            }
        }

        public bool IsVisited
        {
            get
            {
                return isVisited;
            }
            set
            {
                isVisited = value;
            }
        }
        #endregion

        #region methods
        public bool IsWarningExist(PageWarningSettings settings)
        {
            // Applies only when warnings and blank-page detection are both enabled and the rate
            // reaches the tolerance. A rate equal to the tolerance counts, so tolerance 90 with
            // rate 90 gives true.
            if (settings.IsEnabled && settings.IsDetectBlankPage && (settings.BlankPageTolerance <= blankRate))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
