/*
 * Maps a print-ticket media type name to an inclusive weight range, returned through two out
 * parameters. The name is trimmed and then matched exactly and case-sensitively against a fixed
 * set of names. Several names share one range. A name that matches nothing leaves both bounds at 0
 * rather than throwing; only a blank or whitespace-only name raises an error.
 */
using System;

namespace PrintTicketLib.Device.PTHandler
{
    public class MediaTypeToMediaWeightConverter
    {
        public static void GetMinMaxWeight(string jobMediaType, out int weightRangeMin, out int weightRangeMax)
        {
            string option = jobMediaType;
            option = option.Trim();
            // A name that is empty after trimming throws FormatException, and the message is
            // formatted with the untrimmed argument. The out parameters are not assigned on this
            // path, which C# allows because the path ends in a throw.
            if (option.Length == 0)
            {
                throw new FormatException( string.Format( Messages.MessageMediaTypeNotFound, jobMediaType));
            }

            // An unrecognised name returns these zeros. For example, "MediaTypeTab " trims to a
            // match and gives 64 to 90, but "mediatypetab" matches no case and gives 0 and 0.
            weightRangeMin = 0;
            weightRangeMax = 0;

            switch (option)
            {
                case "MediaTypePlain" :
                {
                    weightRangeMin = 50;
                    weightRangeMax = 59;
                }
                break;
                case "MediaTypeRecycled" :
                {
                    weightRangeMin = 60;
                    weightRangeMax = 63;
                }
                break;
                // Eight media type names share the single 64 to 90 range.
                case "MediaTypeThick1" :
                case "MediaTypeLetterhead":
                case "MediaTypeGloss":
                case "MediaTypeSpecial":
                case "MediaTypeSingleSidedOnly":
                case "MediaTypePreprinted":
                case "MediaTypePrepunched":
                case "MediaTypeTab":
                    {
                    weightRangeMin = 64;
                    weightRangeMax = 90;
                }
                break;
                case "MediaTypeThick2":
                {
                    weightRangeMin = 91;
                    weightRangeMax = 120;
                }
                break;
                case "MediaTypeLabel":
                {
                    weightRangeMin = 121;
                    weightRangeMax = 157;
                }
                break;
                case "MediaTypeTransparency":
                {
                    weightRangeMin = 158;
                    weightRangeMax = 209;
                }
                break;
                // Envelope gets the same 91 to 120 range as MediaTypeThick2.
                case "MediaTypeEnvelope":
                {
                    weightRangeMin = 91;
                    weightRangeMax = 120;
                }
                break;
                case "MediaTypePostcard":
                {
                    weightRangeMin = 210;
                    weightRangeMax = 220;
                }
                break;
                // Both spellings give 64 to 80, which lies inside the 64 to 90 range of the Thick1
                // group.
                case "MediaTypeAny":
                case "ANY":
                {
                    weightRangeMin = 64;
                    weightRangeMax = 80;
                }
                break;
            }
        }
    }
}
