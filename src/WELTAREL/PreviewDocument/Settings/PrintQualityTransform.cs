namespace WELTAREL.PreviewDocument.Settings
{
	public enum PrintQualityTransform 
	{
        /// <summary>
        /// Explicit values; Normal is 0 and is the default.
        /// </summary>
        Normal = 0,
        TonerSave = 1,
        /// <summary>
        /// The dark-screen quality simulation of the views.
        /// </summary>
        FastDarkScreen = 2
    }
}
