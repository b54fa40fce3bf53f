/*
 * Duplex setting evaluator whose page duplex data is set to two-sided in the constructor, giving a
 * default for the base class to evaluate.
 */
using PrintTicketLib.TalbeDex;
using static PrintTicketLib.TalbeDex.Schema.PageDuplexSchema;

namespace PrintDefaults
{
    // default duplex setting: two sided printing.
    internal class DuplexDefaultSettings : PrintSettingDuplexEvaluator
    {
        public DuplexDefaultSettings()
            : base(new KMPageDuplexData())
        {
            duplexData.Duplex = EDuplexOption.Duplex;
        }
    }
}
