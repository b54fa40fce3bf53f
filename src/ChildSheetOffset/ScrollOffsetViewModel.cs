/*
 * Holds a fixed pair of scroll offsets for binding. The constructor sets both values and the
 * properties only read them, so this class never calls OnPropertyChanged.
 */
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace ChildSheetOffset
{
    internal class ScrollOffsetViewModel : BaseViewModel
    {
        #region Fields

        private double horizontalOffset;
        private double verticalOffset;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Any double is accepted without range checks. To carry a different offset, create a new
        /// instance.
        /// </summary>
        public ScrollOffsetViewModel(double horizontalOffset, double verticalOffset)
        {
            this.horizontalOffset = horizontalOffset;
            this.verticalOffset = verticalOffset;
        }

        #endregion // Constructor

        #region Properties

        #region HorizontalOffset

        public double HorizontalOffset
        {
            get
            {
                return horizontalOffset;
            }
        }

        #endregion // HorizontalOffset

        #region VerticalOffset

        public double VerticalOffset
        {
            get
            {
                return verticalOffset;
            }
        }

        #endregion // VerticalOffset

        #endregion // Properties

    }
}
