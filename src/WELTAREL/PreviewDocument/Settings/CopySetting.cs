/*
 * Setting that carries the copy count passed to the constructor, stored as given without range
 * checks.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class CopySetting : ISetting
    {
        private int _copies;

        public CopySetting(int copies)
        {
            _copies = copies;
        }

        public int Copies
        {
            get { return _copies; }
        }
    }
}
