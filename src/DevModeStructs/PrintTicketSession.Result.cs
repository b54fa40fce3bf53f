namespace DevModeStructs
{
    internal partial class PrintTicketSession
    {
        /// <summary>
        /// The print ticket and COM calls return an HRESULT, which signals failure with a
        /// negative value.
        /// </summary>
        /// <param name="result">HRESULT of the call.</param>
        /// <returns>true if the call succeeded.</returns>
        private bool CheckResult(int result)
        {
            return result >= 0;
        }
    }
}
