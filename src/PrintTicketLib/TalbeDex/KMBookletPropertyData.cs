/*
 * Adds no members of its own and only passes BookletSchema.REF_PROPERTY to the KMPropertyData base
 * constructor.
 */
using PrintTicketLib;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex
{
    public class KMBookletPropertyData : KMPropertyData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public KMBookletPropertyData()
            : base(BookletSchema.REF_PROPERTY)
        {
        }
    }
}
