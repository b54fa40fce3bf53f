/*
 * Setting that wraps the duplex type chosen at construction and only returns that value.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class DuplexTypeSetting : ISetting
    {
        private DuplexTypeEnum _duplexType;

        public DuplexTypeSetting(DuplexTypeEnum duplexType)
        {
            _duplexType = duplexType;
        }

        public DuplexTypeEnum DuplexType
        {
            get { return _duplexType; }
        }
    }
}
