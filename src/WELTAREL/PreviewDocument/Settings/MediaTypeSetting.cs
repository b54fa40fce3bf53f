/*
 * Setting that wraps print ticket media type data and exposes its media type name, its namespace
 * and whether it is pre-punched. Each property reads the wrapped data when accessed instead of
 * storing its own copy.
 */
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PreviewDocument.Settings
{
    public class MediaTypeSetting : ISetting
    {
        private PageMediaTypeData _mediaType;

        public MediaTypeSetting(PageMediaTypeData mediaType)
        {
            _mediaType = mediaType;
        }

        public string MediaType
        {
            get { return _mediaType.PageMediaType; }
        }

        public string MediaTypeNamespace
        {
            get { return _mediaType.Namespace; }
        }
        
        public bool IsPrePunched
        {
            get { return _mediaType.IsPrePunched(); }
        }
    }
}
