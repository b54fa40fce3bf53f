/*
 * Default N-in-1 evaluator that starts from a fresh NIn1Data, then enables it with type NUp2In1
 * after the base constructor runs.
 */
using System;

using PrintTicketLib.TalbeDex;
using static PrintTicketLib.TalbeDex.Schema.NIn1DataSchema;
using PrintDefaults;

namespace WELTAREL.PrintSettings.Defaults
{
    class NIn1DefaultPrintSettings : PrintSettingNIn1Evaluator
    {
        #region Constructors
        /// <summary>
        /// Enables N-in-1 with the no-split type
        /// </summary>
        public NIn1DefaultPrintSettings()
            : base(new NIn1Data())
        {
            nIn1Data.Enabled = true;
            nIn1Data.Type = ENIn1TypeOption.NUp2In1;
        }
        #endregion
    }
}
