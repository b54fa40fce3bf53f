/*
 * A print setting group id with value equality on its string. Comparing two ids calls Equals on
 * the left operand, and comparing with a string compares the text directly. The implicit
 * conversion to string lets ids be used where a string is expected, including a switch over string
 * constants.
 */
using System;

namespace PrintSettingLibrary
{
    public class PrintSettingIdType
    {
        string m_GroupId = "";

        public PrintSettingIdType(string groupId)
        {
            m_GroupId = groupId;
        }

        public static bool operator == ( PrintSettingIdType id, PrintSettingIdType otherId)
        {
            // Equals is called on the left operand, so a null left operand throws
            // NullReferenceException.
            return id.Equals(otherId);
        }

        public static bool operator != (PrintSettingIdType id, PrintSettingIdType otherId)
        {
            return !(id.Equals(otherId));
        }

        public static bool operator == (PrintSettingIdType id, string otherId)
        {
            // This compares the stored text with ordinary string equality, so it is
            // case-sensitive.
            return id.m_GroupId == otherId;
        }

        public static bool operator != (PrintSettingIdType id, string otherId)
        {
            return id.m_GroupId != otherId;
        }

        public static implicit operator string(PrintSettingIdType id)
        {
            return id.m_GroupId;
        }

        public override string ToString()
        {
            return m_GroupId;
        }

        public override int GetHashCode()
        {
            // The hash follows m_GroupId so it agrees with Equals. An id built with a null string
            // throws here.
            return m_GroupId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any PrintSettingIdType, including a subclass instance, matches when its group id
            // text is equal.
            if (obj is PrintSettingIdType)
            {
                PrintSettingIdType id = obj as PrintSettingIdType;
                return id.m_GroupId == this.m_GroupId;
            }
            return false;
        }
    }
}
