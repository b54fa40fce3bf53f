/*
 * Maps print setting group ids to the objects that handle them: evaluators, setters, removers and
 * the ticket level at which a setting applies. The switches work on the id's implicit string
 * conversion, so a null id throws NullReferenceException. Unknown ids return null from
 * GetEvaluator, GetRemover and the XML overload of GetSetterEvaluator, and Job from
 * GetPrintSettingLevel. The GetSetterEvaluator overload that takes a sub group id returns default
 * settings objects instead and throws NotImplementedException for any pair it does not list. Both
 * XML methods build a fresh object from the given ticket on each call.
 */
using System;
using System.Xml;
using PrintSettingLibrary;
using PrintDefaults;
using WELTAREL.PrintSettings.Defaults;

namespace PrintSettingLibrary
{
    public class PrintSettingLibraryFactory : IPrintSettingLibraryFactory
    {
        /// <summary>
        /// 获得特定の印象设置评价器. 
        /// </summary>
        /// <param name="groupId">一组印象设置の名称. </param>
        /// <param name="pt">印象设置数据. </param>
        /// <returns></returns>
        public IPrintSettingEvaluator GetEvaluator(PrintSettingIdType groupId, System.Xml.XmlDocument pt)
        {
            // A null ticket returns null before the group id is looked at.
            if (null != pt)
            {
                // The id is converted to string through its implicit operator so that it can match
                // the constant cases.
                switch (groupId)
                {
                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.NI_ID:
                        return new PrintSettingNIn1Evaluator(pt);

                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PU_ID: 
                        return new ForceFrontSideSettingHandler(pt);

                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID:
                        return new PrintSettingDuplexEvaluator(pt);

                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// 获得印象设置设置工具. 
        /// </summary>
        /// <param name="groupId">一组印象设置の名称. </param>
        public IPrintSettingSetterEvaluator GetSetterEvaluator(PrintSettingIdType groupId, PrintSettingIdType subGroupId)
        {
            // The checks run in order and the first match wins. N-in-1 is handled only together
            // with the BO sub id.
            if (groupId.ToString() == PageEditorSharedDataLib.PrintSettingGroupIdConstants.NI_ID && subGroupId.ToString() == PageEditorSharedDataLib.PrintSettingGroupIdConstants.BO_SUB_ID)
            {
                return new NIn1DefaultPrintSettings();
            }

            // Uses the id-to-string == operator, which compares the same text as the ToString
            // comparisons above.
            if (groupId == PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID && subGroupId == PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_DEFAULT_SUB_ID)
            {
                return new DefaultDuplexSettings();
            }

            // Duplex has two sub ids, each mapped to its own defaults class; any other duplex sub
            // id falls through to the exception.
            if (groupId == PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID && subGroupId == PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_SETTING_SUB_ID)
            {
                return new DuplexDefaultSettings();
            }

            // The PU group matches whatever sub group id is given.
            if (groupId.ToString() == PageEditorSharedDataLib.PrintSettingGroupIdConstants.PU_ID)
            {
                return new ForceFrontSidePrintDefaults();
            }

            // Every group and sub id pair not listed above ends here, including an N-in-1 group
            // with a sub id other than BO.
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获得印象设置除去器. 
        /// </summary>
        /// <param name="groupId">一组印象设置の名称. </param>
        /// <returns></returns>
        public IPrintSettingRemover GetRemover(PrintSettingIdType groupId)
        {
            // An unknown group id returns null, so callers must check the result before using it.
            switch (groupId)
            {
                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.NI_ID:
                    return new DefaultRemover();

                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PU_ID:
                    return new PageForceFrontSideRemover();

                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID:
                    return new DuplexSettingRemover();

                default:
                    break;
            }
            return null;
        }

        public PrintTicketLevel GetPrintSettingLevel(PrintSettingIdType groupId)
        {
            // N-in-1 settings live at job level, and the PU, page-setting and duplex groups at
            // page level.
            switch (groupId)
            {
                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.NI_ID:
                    return PrintTicketLevel.Job;

                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PU_ID:
                    return PrintTicketLevel.Page;

                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PAGE_SETTING_ID:
                    return PrintTicketLevel.Page;

                case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID:
                    return PrintTicketLevel.Page;

                default:
                    break;
            }
            // Any unlisted group id is treated as a job-level setting.
            return PrintTicketLevel.Job;
        }

        /// <summary>
        /// 获得特定の印象设置设置工具. 
        /// </summary>
        /// <param name="groupId">一组印象设置の名称. </param>
        /// <param name="pt">印象设置数据. </param>
        /// <returns></returns>
        public IPrintSettingApplicator GetSetterEvaluator(PrintSettingIdType groupId, System.Xml.XmlDocument pt)
        {
            // The same mapping as GetEvaluator, returned as applicators: a null ticket or an
            // unknown id gives null.
            if (null != pt)
            {
                switch (groupId)
                {
                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.NI_ID:
                        return new PrintSettingNIn1Evaluator(pt);

                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PU_ID:
                        return new ForceFrontSideSettingHandler(pt);

                    case PageEditorSharedDataLib.PrintSettingGroupIdConstants.PD_ID:
                        return new PrintSettingDuplexEvaluator(pt);

                    default:
                        break;
                }
            }
            return null;
        }
    }
}
