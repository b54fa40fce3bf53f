using System.Collections.Generic;
using System.Collections.ObjectModel;

using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PageEditorViewModelViewLib.PrintSettingViewModel.PageLevelSetting;
using WELTAREL.PrintPreview.Localization;
using PageEditorPrintSettingLib.PageLevelPrintSettingHandlers;
using PrintSettingBadges;
using DuplexPrintSetting;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.ElteVikSchema;

namespace PageEditorPrintSettingLib
{
    /// <summary>
    ///  Class for create PrintSettingTool, PrintSettingBadge and get all PrintSetting groupid exist in the PrintTicket
    /// </summary>
    public class PrintSettingsFactory : IPrintSettingsFactory, IPaginationSettings
    {
        #region Private Member

        /// <summary>
        /// Contain all PrintSettingId 
        /// </summary>
        private PrintSettingInfoLookup _printSettingsLookup;

        /// <summary>
        /// Factory for create  PrintSettingLibrary, include evaluators and PrintSettingLevel
        /// </summary>
        private IPrintSettingLibraryFactory _printSettingLibraryFactory;
        
        /// <summary>
        /// Contain all page-level setting
        /// </summary>
        private Dictionary<string, PrintSettingId> _pgPrintSettings;

        #endregion

        #region Constructor
        /// <summary>
        /// contain commom setting , when new a setting , the code can be reused.
        /// </summary>
        public PrintSettingsFactory()
        {
            _printSettingsLookup = new PrintSettingInfoLookup();
            _printSettingLibraryFactory = new PrintSettingLibraryFactory();

            _pgPrintSettings = new Dictionary<string, PrintSettingId>();
            // Chapter is keyed by its own id but maps to the Pagination group with an empty sub
            // group. GetPrintSettingTool tests only the group for it.
            _pgPrintSettings.Add(PrintSettingGroupId.Chapter, new PrintSettingId(PrintSettingGroupId.Pagination, ""));
            _pgPrintSettings.Add(PrintSettingSubGroupId.Divider, new PrintSettingId(PrintSettingGroupId.Sheet, PrintSettingSubGroupId.Divider));
            _pgPrintSettings.Add(PrintSettingSubGroupId.Margin, new PrintSettingId(PrintSettingGroupId.Sheet, PrintSettingSubGroupId.Margin));
        }
        #endregion

        #region Method
        /// <summary>
        /// Get all page-level settings, for creating page-level setting badges
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,  PrintSettingLibrary.PrintSettingId> GetPageLevelSettingIds()
        {
            // Returns the internal dictionary itself, so any change a caller makes alters later
            // lookups.
            return _pgPrintSettings;
        }

        /// <summary>
        /// Get the printSetting tool base on PrintSettingId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IPrintSettingTool GetPrintSettingTool(PrintSettingLibrary.PrintSettingId id)
        {
            IPrintSettingTool printSettingTool = null;

            #region Chapter
            // Compares through the string form, so a Pagination id takes this branch whatever its
            // sub group.
            if (id.GroupId.ToString() == PrintSettingGroupId.Pagination)
            {
                //Chapter don't have subgroup
                PrintSettingIdType subGroupId = new PrintSettingIdType(PrintSettingGroupId.Pagination);

                // Get all applied setting pair contain id and label
                PrintTicketSettingsRemover pcRelatedSettingsLookup = new PrintTicketSettingsRemover(_printSettingLibraryFactory, subGroupId);

                // Get the eval class used to determine if the print ticket contain the XSECTION page-level setting
                IPrintSettingSetterEvaluator evaluator = _printSettingLibraryFactory.GetSetterEvaluator(subGroupId, subGroupId);

                // Get the PrintSetting Applicator base on PrintTicket level
                PrintTicketApplicator setApplyToPt = new PrintTicketApplicator(evaluator);

                // Get the PrintSetting comparer base on PrintTicket level
                PrintSettingChecker setApplyForCompareToPt = new PrintSettingChecker(evaluator);

                // Get PrintTicket ppLevel for main pt or subMap
                PrintTicketLevel pt = _printSettingLibraryFactory.GetPrintSettingLevel(subGroupId);

                ChapterPrintSettingHandler chapterPrintSettingHandler = new ChapterPrintSettingHandler(
                    id,
                    pt
                    , new IPrintSettingToolApplyDelegate(setApplyToPt.Apply)
                    , new IPrintSettingToolIsAppliedDelegate(setApplyForCompareToPt.IsApplied)
                    , new IPrintSettingToolRemoveDelegate(pcRelatedSettingsLookup.Remove)
                );
                printSettingTool = chapterPrintSettingHandler;
            }
            #endregion
            #region Sheet
            else if (id.GroupId == PrintSettingGroupId.Sheet)
            {
                // Get all applied setting pair contain id and label
                PrintTicketSettingsRemover pcRelatedSettingsLookup = new PrintTicketSettingsRemover(_printSettingLibraryFactory, id.GroupId);

                // Get the eval class used to determine if the print ticket contain the  SheetDividerData,SheetMarginData
                IPrintSettingSetterEvaluator evaluator = _printSettingLibraryFactory.GetSetterEvaluator(id.GroupId, id.SubGroupId);

                // Get the PrintSetting Applicator base on PrintTicket level
                PrintTicketApplicator setApplyToPt = new PrintTicketApplicator(evaluator);

                // Get the PrintSetting comparer base on PrintTicket level
                PrintSettingChecker setApplyForCompareToPt = new PrintSettingChecker(evaluator);

                // Get PrintTicket ppLevel for main pt or subMap
                PrintTicketLevel pt = _printSettingLibraryFactory.GetPrintSettingLevel(id.GroupId);

                // A Sheet id whose sub group is neither Divider nor Margin matches no branch, and
                // the method returns null.
                if (id.SubGroupId == PrintSettingSubGroupId.Divider)
                {
                    DuplexPrintSettingTool dividerTool = new DuplexPrintSettingTool(
                        id
                        , pt
                        , new IPrintSettingToolApplyDelegate(setApplyToPt.Apply)
                        , new IPrintSettingToolIsAppliedDelegate(setApplyForCompareToPt.IsApplied)
                        , new IPrintSettingToolRemoveDelegate(pcRelatedSettingsLookup.Remove)
                    );
                    printSettingTool = dividerTool;
                }
                else if (id.SubGroupId == PrintSettingSubGroupId.Margin)
                {
                    DuplexPrintSettingTool2 marginTool = new DuplexPrintSettingTool2(
                        id
                        , pt
                        , new IPrintSettingToolApplyDelegate(setApplyToPt.Apply)
                        , new IPrintSettingToolIsAppliedDelegate(setApplyForCompareToPt.IsApplied)
                        , new IPrintSettingToolRemoveDelegate(pcRelatedSettingsLookup.Remove)
                    );
                    printSettingTool = marginTool;
                }
            }
            #endregion
            #region Other
            else
            {
                // Get all applied setting pair contain id and label
                PrintTicketSettingsRemover pcRelatedSettingsLookup = new PrintTicketSettingsRemover(_printSettingLibraryFactory, id.GroupId);

                // Get the eval class used to determine if the print ticket contain the id group setting
                IPrintSettingSetterEvaluator evaluator = _printSettingLibraryFactory.GetSetterEvaluator(id.GroupId, id.SubGroupId);

                // Get the PrintSetting Applicator base on PrintTicket level
                PrintTicketApplicator setApplyToPt = new PrintTicketApplicator(evaluator);

                // Get the PrintSetting comparer base on PrintTicket level
                PrintSettingChecker setApplyForCompareToPt = new PrintSettingChecker(evaluator);

                // Get PrintTicket ppLevel for main pt or subMap
                PrintTicketLevel pt = _printSettingLibraryFactory.GetPrintSettingLevel(id.GroupId);


                // Every group except Pagination and Sheet gets the generic tool built from its own
                // group and sub group.
                PrintSettingTool basePrintSettingTool = new PrintSettingTool(
                    id
                    , pt
                    , new IPrintSettingToolApplyDelegate(setApplyToPt.Apply)
                    , new IPrintSettingToolIsAppliedDelegate(setApplyForCompareToPt.IsApplied)
                    , new IPrintSettingToolRemoveDelegate(pcRelatedSettingsLookup.Remove)
                );
                printSettingTool = basePrintSettingTool;
            }
            #endregion

            return printSettingTool;
        }

        /// <summary>
        /// Create print setting badge for print setting tool
        /// </summary>
        /// <param name="tool"></param>
        /// <returns></returns>
        public IPrintSettingBadge GetPrintSettingBadge(IPrintSettingTool tool)
        {
            // Create badge for specified tool
            PrintSettingBadge badge = new PrintSettingBadge(
                tool.Remove
                , tool.Id
                , tool.PtLevel
                );

            return badge;
        }

        /// <summary>
        /// Create print setting badge for applied PrintSetting
        /// </summary>
        /// <param name="appliedSettings"></param>
        /// <returns></returns>
        public Collection<IPrintSettingBadge> GetPrintSettingBadges(Collection<IPrintSettingAppliedSetting> appliedSettings)
        {
            Collection<IPrintSettingBadge> printSettingBadges = new Collection<IPrintSettingBadge>();

            // Create badge for each applied settings
            foreach (IPrintSettingAppliedSetting setting in appliedSettings)
            {
                PrintSettingBadge badge = new PrintSettingBadge(
                          setting.Remove
                        , setting.Id
                        , setting.PtLevel
                    );

                printSettingBadges.Add(badge);
            }
            return printSettingBadges;
        }

        /// <summary>
        /// Contain all applied PrintSetting, this lookup can be get by _printSettingsLookup.GetAllAppliedSettingGroupIds()
        /// </summary>
        /// <param name="pt">PrintTicket for setting</param>
        /// <returns>Return the applied PrintSetting list</returns>
        public Collection<IPrintSettingAppliedSetting> GetAppliedSettings(IKmPrintTicket pt)
        {
            Collection<IPrintSettingAppliedSetting> appliedSettings = new Collection<IPrintSettingAppliedSetting>();

            Collection<PrintSettingIdType> groupIdStrings = _printSettingsLookup.GetAllAppliedSettingGroupIds();

            foreach (PrintSettingIdType groupIdString in groupIdStrings)
            {
                IPrintSettingAppliedSetting appliedSetting = GetIPrintSettingAppliedSetting(groupIdString, pt);
                if (appliedSetting != null)
                {
                    appliedSettings.Add(appliedSetting);
                }
            }

            return appliedSettings;
        }
        #region GetAppliedSetting Method
        
        /// <summary>
        /// Contain all related method to get Applied Setting
        /// </summary>
        /// <param name="groupIdString">groupId</param>
        /// <param name="pt">KMPrintTicket</param>
        /// <returns></returns>
        private IPrintSettingAppliedSetting GetIPrintSettingAppliedSetting(PrintSettingIdType groupIdString, IKmPrintTicket pt)
        {
            // Only Pagination gets its own handling. Every other group id, Sheet included, goes to
            // GetSheetAppliedSetting.
            switch (groupIdString.ToString())
            {
                // Pagination group
                case PrintSettingGroupId.Pagination:
                    {
                        return GetPgAppliedSetting(groupIdString, pt);
                    }

                // Other groups
                default:
                    {
                        return GetSheetAppliedSetting(groupIdString, pt);
                    }
            }
        }

        /// <summary>
        /// Get applied page level setting 
        /// </summary>
        /// <param name="groupIdString">Page-Level</param>
        /// <param name="pt">PrintTicket</param>
        /// <returns>Return IPrintSettingAppliedSetting</returns>
        private IPrintSettingAppliedSetting GetPgAppliedSetting(PrintSettingIdType groupIdString, IKmPrintTicket pt)
        {
            // it can be reused, because page-level setting is equal to chapter setting
            PrintSettingIdType tempSubGroupId = new PrintSettingIdType(PrintSettingGroupId.Pagination); 

            #region Get XSECTION PrintSetting
            PrintTicketSettingsRemover idPrintSettingRemover = new PrintTicketSettingsRemover(_printSettingLibraryFactory, tempSubGroupId);

            // The enabled check and the comparer are both built against the current ticket, so the
            // badge reflects the ticket given here.
            PrintSettingEnabledChecker idPrintSettingIsApplied = new PrintSettingEnabledChecker(_printSettingLibraryFactory.GetEvaluator(tempSubGroupId, pt.PrintTicket));

            PrintSettingChecker comparer = new PrintSettingChecker(_printSettingLibraryFactory.GetSetterEvaluator(tempSubGroupId, pt.PrintTicket));

            // The sub group is null, so this id equals only other ids that also carry a null sub
            // group.
            PrintSettingId printSettingId = new PrintSettingId((string)groupIdString, null);
            PrintTicketLevel subMap = _printSettingLibraryFactory.GetPrintSettingLevel(groupIdString);

            PrintSettingBadge2 title = new PrintSettingBadge2(
                printSettingId,
                subMap,
                new IPrintSettingToolIsAppliedDelegate(comparer.IsApplied),
                new IPrintSettingToolRemoveDelegate(idPrintSettingRemover.Remove),
                new IPrintSettingAppliedSettingIsEnabledDelegate(idPrintSettingIsApplied.IsEnabled)
            );
            #endregion

            return title;

        }

        /// <summary>
        /// Get applied setting of the other groups
        /// </summary>
        /// <param name="groupIdString">Group id</param>
        /// <param name="pt">PrintTicket</param>
        /// <returns></returns>
        private IPrintSettingAppliedSetting GetSheetAppliedSetting(PrintSettingIdType groupIdString, IKmPrintTicket pt)
        {
            IPrintSettingAppliedSetting printSetting;

            // The group id doubles as the sub group when building the remover and evaluators.
            PrintSettingIdType subGroupId = groupIdString;

            #region Get other applied PrintSetting( groupIdString is not [pagination] )
            PrintTicketSettingsRemover printSettingRemover = new PrintTicketSettingsRemover(_printSettingLibraryFactory, subGroupId);

            PrintSettingEnabledChecker printSettingIsApplied = new PrintSettingEnabledChecker(_printSettingLibraryFactory.GetEvaluator(subGroupId, pt.PrintTicket));

            PrintSettingChecker comparer = new PrintSettingChecker(_printSettingLibraryFactory.GetSetterEvaluator(subGroupId, pt.PrintTicket));

            // The badge id carries the group with a null sub group, the same shape as the
            // Pagination badge.
            PrintSettingId printSettingId = new PrintSettingId(groupIdString.ToString(), null);
            PrintTicketLevel subMap = _printSettingLibraryFactory.GetPrintSettingLevel(groupIdString);

            printSetting = new PrintSettingBadge2(
                printSettingId,
                subMap,
                new IPrintSettingToolIsAppliedDelegate(comparer.IsApplied),
                new IPrintSettingToolRemoveDelegate(printSettingRemover.Remove),
                new IPrintSettingAppliedSettingIsEnabledDelegate(printSettingIsApplied.IsEnabled)
            );
            #endregion

            return printSetting;
        }
        #endregion

        /// <summary>
        /// Create IPrintSettingBadge
        /// </summary>
        /// <param name="appliedSetting">IPrintSettingAppliedSetting</param>
        /// <returns>IPrintSettingBadge</returns>
        public IPrintSettingBadge GetPrintSettingBadge(IPrintSettingAppliedSetting appliedSetting)
        {
            IPrintSettingBadge printSettingBadge = new PrintSettingBadge(
                appliedSetting.Remove,
                appliedSetting.Id,
                appliedSetting.PtLevel
                );

            return printSettingBadge;
        }

        /// <summary>
        /// Returns whether the setting affects pagination
        /// </summary>
        /// <param name="id">Print setting id</param>
        /// <returns>True is affected</returns>
        public bool DoesSettingAffectPagination(PrintSettingLibrary.PrintSettingId id)
        {
            return _printSettingsLookup.DoesSettingAffectPagination(id);
         }

        /// <summary>
        /// Used for accessing all applied group id.
        /// </summary>
        /// <returns>All groupId applied in PrintTicket.</returns>
        public Collection<PrintSettingIdType> GetAllAppliedSettingGroupIds()
        {
            return _printSettingsLookup.GetAllAppliedSettingGroupIds();
        }
        #endregion
    }
}
