/*
 * Pairs a print setting id with whether that setting affects pagination. Both values are set in
 * the constructor and cannot change afterwards.
 */
using System;
using PrintSettingLibrary;

namespace PrintSettingLibrary
{
    public class PrintSettingInfo
    {
        public PrintSettingId PrintSettingId
        {
            get
            {
                return _printSettingId;
            }
        }

        public bool AffectsPagination
        {
            get
            {
                return _affectsPagination;
            }
        }

        public PrintSettingInfo(PrintSettingId id, bool affectsPagination)
        {
            // A null id throws, so PrintSettingId is never null on a constructed instance.
            if (id != null)
            {
                _printSettingId = id;
                _affectsPagination = affectsPagination;
                return;
            }
            throw new Exception("id is NULL");
        }

        private PrintSettingId _printSettingId;

        private bool _affectsPagination;
    }
}
