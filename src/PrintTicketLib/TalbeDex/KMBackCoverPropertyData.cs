/*
 * Binds the base property data to the back-cover property key.
 */
namespace PrintTicketLib.TalbeDex
{
    public class KMBackCoverPropertyData : KMPropertyData
    {
        public KMBackCoverPropertyData() : base(KMBackCoverPropertySchema.KEY_BackCover) { }
    }
}
