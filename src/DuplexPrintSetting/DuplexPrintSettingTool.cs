/*
 * Creates a print setting tool for the duplex type by passing the caller's apply, is-applied and
 * remove delegates, together with PageDuplexSchema.EDuplexOption.Simplex, to the PrintSettingTool2
 * base. It adds no behaviour of its own.
 */
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib.TalbeDex.Schema;

namespace DuplexPrintSetting
{
    internal class DuplexPrintSettingTool : PrintSettingTool2
    {
        public DuplexPrintSettingTool(PrintSettingId id, PrintTicketLevel ptLevel, IPrintSettingToolApplyDelegate duplexTypeApply, IPrintSettingToolIsAppliedDelegate duplexTypeIsApplied, IPrintSettingToolRemoveDelegate duplexTypeRemove) : base(id, ptLevel, PageDuplexSchema.EDuplexOption.Simplex, duplexTypeApply, duplexTypeIsApplied, duplexTypeRemove)
        {
        }
    }
}
