/*
 * Holds a single enabled flag, which stays false until the IsEnabled setter changes it.
 */
namespace PageEditorSharedDataLib
{
    public class ChapterSettings
    {
        private bool m_IsEnabled;

        public ChapterSettings()
        {
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }
    }
}
