/*
 * Immutable setting holding one whole-number rotation angle; the constructor accepts any int,
 * including negatives and values beyond a full turn.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public class RotationSetting : ISetting
	{
        #region Private Members
        private int rotationAngle;
        #endregion

        #region Public Members
        public RotationSetting(int rotationAngle)
        {
            this.rotationAngle = rotationAngle;
        }
        #endregion

        #region Properties

        public int RotationAngle
        {
            get
            {
                return rotationAngle;
            }
        }

        #endregion
    }
}
