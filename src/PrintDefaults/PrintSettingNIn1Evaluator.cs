/*
 * Holds N-in-1 layout settings, either given directly or read from a print ticket XML document.
 * Apply writes them into a ticket. IsApplied reads the ticket's current settings and compares a
 * fixed set of fields. IsEnabled reports the stored Enabled flag, so an evaluator built from a
 * ticket with N-in-1 turned off reports disabled.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex;
using PrintSettingLibrary;

namespace PrintDefaults
{
    internal class PrintSettingNIn1Evaluator : IPrintSettingEvaluator, IPrintSettingSetterEvaluator, IPrintSettingComparer, IPrintSettingApplicator
    {
        protected NIn1Data nIn1Data;

        public PrintSettingNIn1Evaluator(NIn1Data data)
        {
            // Null data is rejected with a localized exception message.
            if (null != data)
            {
                nIn1Data = data;
            }
            else
            {
                throw new Exception(Locale.CRSET_ID_19.Localize());
            }
        }

        /// <summary>
        /// Snapshots the ticket's N-in-1 settings at construction; later edits to pt do not affect
        /// this evaluator.
        /// </summary>
        public PrintSettingNIn1Evaluator(XmlDocument pt)
        {
            NIn1Data d =  new NIn1Data();
            d.RetrieveFrom(pt);
            nIn1Data = d;
        }

        public void Apply(ref XmlDocument pt)
        {
            nIn1Data.ApplyTo(pt);
        }

        public bool IsApplied(XmlDocument pt)
        {
            NIn1Data d = new NIn1Data();
            d.RetrieveFrom(pt);

            // The setting counts as applied only when all eight listed fields match. Any other
            // NIn1Data field does not affect the result.
            return (nIn1Data.BookletBindingType == d.BookletBindingType
                    && nIn1Data.BookletBorderEnabled == d.BookletBorderEnabled
                    && nIn1Data.Enabled == d.Enabled
                    && nIn1Data.NupBorderEnabled == d.NupBorderEnabled
                    && nIn1Data.NupBorderType == d.NupBorderType
                    && nIn1Data.OrderType == d.OrderType
                    && nIn1Data.PosterMarginEnabled == d.PosterMarginEnabled
                    && nIn1Data.Type == d.Type);
        }

        public bool IsEnabled()
        {
            return nIn1Data.Enabled;
        }
    }
}
