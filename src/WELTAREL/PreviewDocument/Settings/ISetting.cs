namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// A setting of the preview document, held by name in a settings level (IWritableSettings);
    /// callers cast it to the setting class that the name stands for.
    /// </summary>
    public interface ISetting
    {
    }
}
