/*
 * Builds a fixed two-level table of print settings that change pagination. Group ids map to
 * subgroup ids, which map to setting info; there are three groups with three, three and one
 * subgroups, all marked as affecting pagination. DoesSettingAffectPagination looks only at the
 * group id, and GetAllAppliedSettingGroupIds lists the group ids.
 */
using System.Collections.ObjectModel;

using PrintSettingLibrary;
using System.Collections.Generic;
using PrintSettingBadges;
using Localization;

namespace PageEditorPrintSettingLib
{
    public class PrintSettingInfoLookup : IPaginationSettings
    {
        /// <summary>
        /// The outer key is the group id and the inner key the subgroup id. The table is filled
        /// once in the constructor and not changed afterwards.
        /// </summary>
        private Dictionary<PrintSettingIdType, Dictionary<PrintSettingIdType, PrintSettingInfo>> mLookup;

        public PrintSettingInfoLookup()
        {
            mLookup = new Dictionary<PrintSettingIdType, Dictionary<PrintSettingIdType, PrintSettingInfo>>();

            PrintSettingInfo n1Info = new PrintSettingInfo(new PrintSettingId(StringResources.Nin1GroupId(), StringResources.Nin1SubGroupId()), true);
            PrintSettingInfo broInfo = new PrintSettingInfo(new PrintSettingId(StringResources.Nin1GroupId(), StringResources.Nin1BrochureSubGroupId()), true);
            PrintSettingInfo pairInfo = new PrintSettingInfo(new PrintSettingId(StringResources.Nin1GroupId(), StringResources.Nin1PairSubGroupId()), true);

            PrintSettingInfo nbInfo = new PrintSettingInfo(new PrintSettingId(StringResources.NbGroupId(), StringResources.NbSubGroupId()), true);
            PrintSettingInfo nbBroInfo = new PrintSettingInfo(new PrintSettingId(StringResources.NbGroupId(), StringResources.NbBrochureSubGroupId()), true);
            PrintSettingInfo nbPairInfo = new PrintSettingInfo(new PrintSettingId(StringResources.NbGroupId(), StringResources.NbPairSubGroupId()), true);

            PrintSettingInfo immInfo = new PrintSettingInfo(new PrintSettingId(StringResources.ImmGroupId(), ""), true);

            Dictionary<PrintSettingIdType, PrintSettingInfo> nin1 = new Dictionary<PrintSettingIdType, PrintSettingInfo>();
            nin1.Add(n1Info.PrintSettingId.SubGroupId, n1Info);
            nin1.Add(broInfo.PrintSettingId.SubGroupId, broInfo);
            nin1.Add(pairInfo.PrintSettingId.SubGroupId, pairInfo);

            Dictionary<PrintSettingIdType, PrintSettingInfo> thickInfo = new Dictionary<PrintSettingIdType, PrintSettingInfo>();
            thickInfo.Add(nbInfo.PrintSettingId.SubGroupId, nbInfo);
            thickInfo.Add(nbBroInfo.PrintSettingId.SubGroupId, nbBroInfo);
            thickInfo.Add(nbPairInfo.PrintSettingId.SubGroupId, nbPairInfo);

            Dictionary<PrintSettingIdType, PrintSettingInfo> imm = new Dictionary<PrintSettingIdType, PrintSettingInfo>();
            imm.Add(immInfo.PrintSettingId.SubGroupId, immInfo);

            // Dictionary.Add throws ArgumentException on a repeated key. The group ids read from
            // StringResources, and the subgroup ids within each group, must therefore be distinct
            // or construction fails.
            mLookup.Add(n1Info.PrintSettingId.GroupId, nin1);
            mLookup.Add(nbInfo.PrintSettingId.GroupId, thickInfo);
            mLookup.Add(immInfo.PrintSettingId.GroupId, imm);
        }


        #region IPaginationSettings Members

        /// <summary>
        /// The subgroup id of the argument is ignored. A known group returns the AffectsPagination
        /// flag of the first entry its dictionary yields, and an unknown group returns false.
        /// </summary>
        public bool DoesSettingAffectPagination(PrintSettingId id)
        {
            if (mLookup.ContainsKey(id.GroupId))
            {
                Dictionary<PrintSettingIdType, PrintSettingInfo> dic = mLookup[id.GroupId];
                foreach (PrintSettingInfo info in dic.Values)
                {
                    return info.AffectsPagination;
                }
            }
            return false;
        }

        #endregion

        #region IPaginationSettings Members


        /// <summary>
        /// Builds a new collection on each call, in dictionary enumeration order, so callers may
        /// change it without touching the table.
        /// </summary>
        public Collection<PrintSettingIdType> GetAllAppliedSettingGroupIds()
        {
            Collection<PrintSettingIdType> ids = new Collection<PrintSettingIdType>();

            foreach (PrintSettingIdType type in mLookup.Keys)
            {
                ids.Add(type);
            }

            return ids;
        }

        #endregion
    }
}
