/*
 * Identifies a print setting by a group id and a sub-group id, each wrapped in PrintSettingIdType.
 * It gives the pair value equality, so two separately built ids with the same parts compare equal
 * and hash alike, which lets them work as dictionary keys.
 */
using System;

namespace PrintSettingLibrary
{
    public class PrintSettingId
    {
        #region Member
        private PrintSettingIdType _groupId;
        /// <summary>
        /// The group of this setting
        /// </summary>
        public PrintSettingIdType GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        private PrintSettingIdType _subGroupId;
        /// <summary>
        /// The sub group of this setting
        /// </summary>
        public PrintSettingIdType SubGroupId
        {
            get { return _subGroupId; }
            set { _subGroupId = value; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Common construstor
        /// </summary>
        /// <param name="groupId">Group Id</param>
        /// <param name="subGroupId">Sub-Group Id</param>
        public PrintSettingId(string groupId, string subGroupId)
        {
            // Both strings are wrapped even when one is null, so GroupId and SubGroupId start out
            // referring to PrintSettingIdType objects.
            this._groupId = new PrintSettingIdType(groupId);
            this._subGroupId = new PrintSettingIdType(subGroupId);


        }
        #endregion
        #region Static Method
        public static bool operator == (PrintSettingId id, PrintSettingId otherId)
        {
            // The casts to object skip this operator and avoid recursion. Two nulls are equal, and
            // a null left side never equals a non-null right side.
            if ((object)id == null)
                return (object)otherId == null;
            return id.Equals(otherId);
        }

        public static bool operator != (PrintSettingId id, PrintSettingId otherId)
        {
            return !(id == otherId);
        }

        public override bool Equals(object obj)
        {
            if (obj is PrintSettingId)
            {
                PrintSettingId i = obj as PrintSettingId;
                // Both parts are compared with PrintSettingIdType's own == operator.
                return i.GroupId == this.GroupId && i.SubGroupId == this.SubGroupId;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Adds the two part hashes, so equal ids hash equally; the addition wraps on overflow
            // in C#'s default unchecked context.
            return GroupId.GetHashCode() + SubGroupId.GetHashCode();
        }
        #endregion
    }
}
