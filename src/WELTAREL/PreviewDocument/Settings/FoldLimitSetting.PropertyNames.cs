namespace WELTAREL.PreviewDocument.Settings
{
    public partial class FoldLimitSetting
    {
        /// <summary>
        /// The name PropertyChanged gives when the limit flag (IsLimitExceeded) is set.
        /// </summary>
        public static string IsLimitExceededPropertyName = "IsLimitExceeded";
    }
}
