namespace DevModeStructs
{
	internal partial class PrinterHandle
	{
		/// <summary>
		/// DocumentProperties reports an error with a negative value; zero and positive values
		/// (a size, IDOK or IDCANCEL) mean the call succeeded.
		/// </summary>
		/// <param name="result">Value returned by DocumentProperties.</param>
		/// <returns><C>true</C> if the call succeeded; <C>false</C> otherwise.</returns>
		private static bool IsOk(int result)
		{
			return result >= 0;
		}
	}
}
