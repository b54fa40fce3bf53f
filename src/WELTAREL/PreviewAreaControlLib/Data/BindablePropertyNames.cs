namespace WELTAREL.PreviewAreaControlLib.Data
{
    /// <summary>
    /// Names of the navigation properties a model raises when the left or right page of its spread
    /// changes. Listeners of an INavigable (the preview area) re-read the properties by these
    /// names, so each value equals the name of the property it stands for.
    /// </summary>
    public static class BindablePropertyNames
    {
        /// <summary>
        /// The pages shown changed: Current (SheetNavigationModel.CurrentPropertyName).
        /// </summary>
        public const string CurrentIndexLeft = "Current";

        /// <summary>
        /// The location of the pages shown changed: LocationIndex
        /// (SheetNavigationModel.LocationIndexPropertyName).
        /// </summary>
        public const string CurrentIndexRight = "LocationIndex";
    }
}
