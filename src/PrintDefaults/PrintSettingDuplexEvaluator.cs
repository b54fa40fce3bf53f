/*
 * Holds duplex settings, either given directly or read from a print ticket XML document. Apply
 * writes them into a ticket. IsApplied reads a ticket again and compares only the duplex type.
 * This evaluator always reports itself as enabled.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex;
using PrintSettingLibrary;

namespace PrintDefaults
{
    internal class PrintSettingDuplexEvaluator : IPrintSettingEvaluator, IPrintSettingSetterEvaluator, IPrintSettingComparer, IPrintSettingApplicator
    {
        protected KMPageDuplexData duplexData;

        public PrintSettingDuplexEvaluator(KMPageDuplexData data)
        {
            // Null data is rejected with a localized exception message.
            if (null != data)
            {
                duplexData = data;
            }
            else
            {
                throw new Exception(Locale.CRSET_ID_15.Localize());
            }
        }

        /// <summary>
        /// Snapshots the ticket's duplex settings at construction; later edits to pt do not affect
        /// this evaluator.
        /// </summary>
        public PrintSettingDuplexEvaluator(XmlDocument pt)
        {
            KMPageDuplexData d = new KMPageDuplexData();
            d.RetrieveFrom(pt);
            duplexData = d;
        }

        public void Apply(ref XmlDocument pt)
        {
            duplexData.ApplyTo(pt);
        }

        public bool IsApplied(XmlDocument pt)
        {
            KMPageDuplexData duplexType = new KMPageDuplexData();
            duplexType.RetrieveFrom(pt);

            // Only the duplex type is compared, so two tickets that differ in other duplex fields
            // still count as applied.
            return duplexData.IsSameDuplexType(ref duplexType);
        }

        public bool IsEnabled()
        {
            return true;
        }
    }
}
