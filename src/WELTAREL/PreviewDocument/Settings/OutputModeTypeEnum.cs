namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// This enum represents different types of page/output ordering for the paper
    /// </summary>
	public enum OutputModeTypeEnum
	{
		/// <summary>
		/// Explicit values fix each integer; FaceDown_1_to_N is 0 and is the default.
		/// </summary>
		FaceDown_1_to_N = 0,
        FaceDown_N_to_1 = 1,
        FaceUp_N_to_1 = 2,
        FaceUp_1_to_N = 3
	}
}
