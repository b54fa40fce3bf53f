namespace CSUACSelfElevation
{
    /// <summary>
    /// Defines the security impersonation levels.
    /// </summary>
    public enum SECURITY_IMPERSONATION_LEVEL
    {
        /// <summary>
        /// These values match the Windows SECURITY_IMPERSONATION_LEVEL enumeration, so they can be
        /// passed to native calls unchanged.
        /// </summary>
        SecurityAnonymous = 0,
        SecurityIdentification = 1,
        SecurityImpersonation = 2,
        SecurityDelegation = 3
    }
}
