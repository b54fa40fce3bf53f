/*
 * Reads and writes one binding-position feature of a print ticket XML document, translating
 * between the printer's option strings and a pair of values: a side (Auto, Left, Right, Top,
 * Bottom) and an edge (NoEdge, LongEdge, ShortEdge). The feature name given at construction is
 * used by every method, so one instance handles one feature. GetData looks up the ticket's current
 * option string and decodes it into the caller's DocumentBindingPositionData. SetData does the
 * reverse: it removes the existing feature and appends a newly built one to the print ticket
 * element, while DeleteData only removes it. Both directions index
 * BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS with EMFPPrinterBindingPositionOption values,
 * so that table and enum must stay in the same order.
 */
using System;
using PrintTicketLib.TalbeDex.Schema;
using System.Xml;

namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    /// <summary>
    /// 製本位置印刷情報取得/設定ハンドラ
    /// </summary>
    public class BriroRoPthndlr : PTHandler
    {
        /// <summary>
        /// Name of the ticket feature that every read, write and delete in this handler targets; it
        /// is set once in the constructor and never changed.
        /// </summary>
        private String mFeatureName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printTicket">編集対象印刷情報</param>
        public BriroRoPthndlr(XmlDocument printTicket, String featurename) : base(ref printTicket)
        {
            // Stored as given, without a check; each later call passes it straight to the base
            // class lookup, create and delete methods.
            mFeatureName = featurename;
        }

        /// <summary>
        /// 製本位置情報取得
        /// </summary>
        /// <param name="pBindingData"></param>
        public void GetData( DocumentBindingPositionData pBindingData)
        {
            // With a null argument nothing is read, but the debug call at the end still runs and
            // receives null.
            if (pBindingData != null)
            {
                String feature;
                // Any return value is ignored; only the out string is used, and the comparison in
                // the loop below is what filters out unknown or missing values.
                GetFeatureOptionValue(mFeatureName, out feature);
                // Scans every option from BindPosAuto up to, but not including,
                // EMFPPrinterBindingPositionOptionMax, so each enum value must equal its index in
                // MFP_PRINTER_BINDING_POSITION_OPTIONS. If no entry matches the ticket's value,
                // pBindingData is left as the caller passed it. The loop keeps going after a
                // match, so if two entries held the same name, the later one would win.
                for (TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption wp = TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto;
                     wp < TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.EMFPPrinterBindingPositionOptionMax;
                     wp++)
                {
                    if (feature == TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)wp])
                    {
                        // Both locals are assigned on every path because each switch below has a
                        // default branch, which the compiler needs before they are written to
                        // pBindingData.
                        TalbeDex.Schema.BriroRoSchema.EBindingPositionOption bindpos;
                        TalbeDex.Schema.BriroRoSchema.EBindingEdgeOption bindedge;
                        // The first switch picks the side from the option alone, ignoring the
                        // edge: BindPosLeft, BindPosLongedgeLeft and BindPosShortedgeLeft all give
                        // Left. The default branch folds any option not listed here into Auto.
                        switch (wp)
                        {
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto:
                            default:
                                bindpos = BriroRoSchema.EBindingPositionOption.Auto;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLeft:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeLeft:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeLeft:
                                bindpos = BriroRoSchema.EBindingPositionOption.Left;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosRight:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeRight:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeRight:
                                bindpos = BriroRoSchema.EBindingPositionOption.Right;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosTop:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeTop:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeTop:
                                bindpos = BriroRoSchema.EBindingPositionOption.Top;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosBottom:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeBottom:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeBottom:
                                bindpos = BriroRoSchema.EBindingPositionOption.Bottom;
                                break;
                        }
                        // The second switch picks the edge: Auto and the four plain sides give
                        // NoEdge, the Longedge options give LongEdge and the Shortedge options
                        // give ShortEdge. For example, BindPosShortedgeTop decodes to side Top
                        // with edge ShortEdge.
                        switch (wp)
                        {
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLeft:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosRight:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosTop:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosBottom:
                            default:
                                bindedge = BriroRoSchema.EBindingEdgeOption.NoEdge;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeLeft:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeRight:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeTop:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeBottom:
                                bindedge = BriroRoSchema.EBindingEdgeOption.LongEdge;
                                break;
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeLeft:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeRight:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeTop:
                            case BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeBottom:
                                bindedge = BriroRoSchema.EBindingEdgeOption.ShortEdge;
                                break;
                        }
                        // Both fields are written together inside the match, so the pair always
                        // comes from a single table entry and is never half updated.
                        pBindingData.bindingEdge = bindedge;
                        pBindingData.bindingPosition = bindpos;
                    }
                }

            }

            // The call is made whether or not a match was found; DebugPrintData has an empty body,
            // so it produces no output.
            DebugPrintData(pBindingData);
        }

        /// <summary>
		/// 製本位置情報設定
		/// </summary>
		/// <param name="pBindingData">位置情報</param>
		public void SetData(DocumentBindingPositionData pBindingData)
        {
            //データの削除
            DeletePskFeature(mFeatureName);

            // Out targets for CreatePskNamedFeature; only cFeature is used afterwards, and cOption
            // is not read.
            XmlElement cFeature = null;
            XmlElement cOption = null;

            // Starts as the Auto option string, which is what gets written when bindingEdge or
            // bindingPosition holds a value none of the switches below lists.
            String etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto];
            // pBindingData must not be null: it is read here without a check, and by this point
            // the old feature has already been removed from the ticket.
            switch (pBindingData.bindingEdge)
            {
                // Each edge selects its own group of option strings. In every group, an Auto side
                // maps to BindPosAuto and the edge is dropped, so LongEdge with Auto is written as
                // plain Auto and GetData reads it back as Auto with NoEdge.
                case TalbeDex.Schema.BriroRoSchema.EBindingEdgeOption.NoEdge:
                    switch (pBindingData.bindingPosition)
                    {
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Left:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLeft];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Right:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosRight];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Top:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosTop];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Bottom:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosBottom];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Auto:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto];
                            break;
                    }
                    break;
                // Example: LongEdge with Right writes the BindPosLongedgeRight entry, which
                // GetData decodes back to Right with LongEdge.
                case TalbeDex.Schema.BriroRoSchema.EBindingEdgeOption.LongEdge:
                    switch (pBindingData.bindingPosition)
                    {
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Left:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeLeft];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Right:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeRight];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Top:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeTop];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Bottom:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosLongedgeBottom];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Auto:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto];
                            break;
                    }
                    break;
                // ShortEdge mirrors the LongEdge group, using the Shortedge entries for the four
                // sides.
                case TalbeDex.Schema.BriroRoSchema.EBindingEdgeOption.ShortEdge:
                    switch (pBindingData.bindingPosition)
                    {
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Left:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeLeft];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Right:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeRight];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Top:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeTop];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Bottom:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosShortedgeBottom];
                            break;
                        case TalbeDex.Schema.BriroRoSchema.EBindingPositionOption.Auto:
                            etbindposr = TalbeDex.Schema.BriroRoSchema.MFP_PRINTER_BINDING_POSITION_OPTIONS[(int)TalbeDex.Schema.BriroRoSchema.EMFPPrinterBindingPositionOption.BindPosAuto];
                            break;
                    }
                    break;
            }

            // Builds a feature element named mFeatureName carrying the chosen option string. The
            // created elements are only returned through the out parameters here, and the next
            // line attaches the feature.
            CreatePskNamedFeature(mFeatureName, etbindposr, out cFeature, out cOption);
            // Adds the new feature under the element named by
            // ElteVikTicketSchema.PRINTTICKET_NAME. Since the old feature was deleted at the start
            // of SetData, the ticket ends up holding the newly written value for this feature
            // name.
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, cFeature);
        }

        /// <summary>
        /// 製本位置情報削除
        /// </summary>
        public void DeleteData()
        {
            // Uses DeleteFeature on the stored name, whereas SetData clears the old entry with
            // DeletePskFeature before writing the new one.
            DeleteFeature(mFeatureName);
        }
        /// <summary>
        /// デバッグ情報出力
        /// </summary>
        /// <param name="bindingData"></param>
        public void DebugPrintData(DocumentBindingPositionData bindingData)
        {
        }
    }
}
