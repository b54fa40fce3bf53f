/*
 * Separator page setting made of an enabled flag, the separator page type and four TextInfo values
 * for the title, user name, copy and printer name texts. Everything is assigned once in the
 * constructor and exposed only through getters.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class SeparatorPageSetting : ISetting
    {
        private bool _enabled;
        private SeparatorPageTypeEnum _separatorPageType;
        private TextInfo _titleText;
        private TextInfo _usernameText;
        private TextInfo _copyText;
        private TextInfo _printerNameText;
        
        /// <summary>
        /// Arguments are stored in the order given. The four TextInfo parameters share one type, so
        /// the compiler does not catch two of them being swapped at a call site.
        /// </summary>
        public SeparatorPageSetting(bool enabled, SeparatorPageTypeEnum separatorPageType, 
            TextInfo titleText, TextInfo usernameText, TextInfo copyText, TextInfo printerNameText)
        {
            _enabled = enabled;
            _separatorPageType = separatorPageType;
            _titleText = titleText;
            _usernameText = usernameText;
            _copyText = copyText;
            _printerNameText = printerNameText;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public SeparatorPageTypeEnum SeparatorPageType
        {
            get { return _separatorPageType; }
        }

        public TextInfo TitleText
        {
            get { return _titleText; }
        }

        public TextInfo UsernameText
        {
            get { return _usernameText; }
        }

        public TextInfo CopyText
        {
            get { return _copyText; }
        }

        public TextInfo PrinterNameText
        {
            get { return _printerNameText; }
        }
    }
}
