/*
 * Holds the name of the media type feature, the names of its options, and an enum whose values
 * index into the option array.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
    public class KMMediaTypeSchema
    {
        public KMMediaTypeSchema()
        {
        }
                
        public static string MEDIA_TYPE_FEATURE = "MediaType";
        
        /// <summary>
        /// Order matters here: entry i is the name for the EMediaTypeOption whose value is i, so
        /// index 4 is "MediaTypeThick2". There are 16 names.
        /// </summary>
        public static string[] MEDIA_TYPE_OPTIONS
                = {
                    "MediaTypeAny",
                "MediaTypePlain",
                "MediaTypeRecycled",
                "MediaTypeThick1",
                "MediaTypeThick2",
                "MediaTypeLabel",
                "MediaTypeTransparency",
                "MediaTypeEnvelope",
                "MediaTypePostcard",
                "MediaTypeLetterhead",
                "MediaTypeGloss",
                "MediaTypeSpecial",
                "MediaTypeSingleSidedOnly",
                "MediaTypePreprinted",
                "MediaTypePrepunched",
                "MediaTypeTab"
                    };
        
        /// <summary>
        /// EMediaTypeOptionMin shares the value 0 with MediaTypeAny. EMediaTypeOptionMax comes out
        /// as 16, the array length, so it serves as an exclusive loop bound.
        /// </summary>
        public enum EMediaTypeOption
        {
            MediaTypeAny = 0,
            EMediaTypeOptionMin = 0,
            MediaTypePlain,
            MediaTypeRecycled,
            MediaTypeThick1,
            MediaTypeThick2,
            MediaTypeLabel,
            MediaTypeTransparency,
            MediaTypeEnvelope,
            MediaTypePostcard,
            MediaTypeLetterhead,
            MediaTypeGloss,
            MediaTypeSpecial,
            MediaTypeSingleSidedOnly,
            MediaTypePreprinted,
            MediaTypePrepunched,
            MediaTypeTab,
            EMediaTypeOptionMax,
        }
    }
}
