/*
 * Collects the print settings for a single page: flags for blank page, tray, duplex, staple and
 * punch, plus the chosen input tray, duplex type and an element number. It is a plain mutable
 * holder with no validation; IsAnyPerPageSettingEnabled is its only derived value.
 */
using PrintTicketLib.TalbeDex.Schema;

namespace PrintPreviewPaginatorLib
{
    public class PerPageSettings
    {
        public bool BlankPage
        {
            get
            {
                return _blankPage;
            }
            set
            {
                _blankPage = value;
            }
        }

        public bool HasTraySetting
        {
            get
            {
                return _hasTraySetting;
            }
            set
            {
                _hasTraySetting = value;
            }
        }

        public bool HasDuplexSetting
        {
            get
            {
                return _hasDuplexSetting;
            }
            set
            {
                _hasDuplexSetting = value;
            }
        }

        public bool HasStapleSetting
        {
            get
            {
                return _hasStapleSetting;
            }
            set
            {
                _hasStapleSetting = value;
            }
        }

        public bool HasPunchSetting
        {
            get
            {
                return _hasPunchSetting;
            }
            set
            {
                _hasPunchSetting = value;
            }
        }

        public bool IsAnyPerPageSettingEnabled
        {
            get
            {
                // Reads only the five flags. A page with an InputTray or DuplexType value but with
                // HasTraySetting and HasDuplexSetting false still counts as having no setting.
                return BlankPage || HasTraySetting || HasDuplexSetting || HasStapleSetting || HasPunchSetting;
            }
        }

        public KMInputTraySchema.EInputTrayOption InputTray
        {
            get
            {
                return _inputTray;
            }
            set
            {
                _inputTray = value;
            }
        }

        public PageDuplexSchema.EDuplexOption DuplexType
        {
            get
            {
                return _duplexType;
            }
            set
            {
                _duplexType = value;
            }
        }

        public int ElementNumber
        {
            get
            {
                return _elementNumber;
            }
            set
            {
                _elementNumber = value;
            }
        }

        private bool _blankPage;

        private bool _hasTraySetting;

        private bool _hasDuplexSetting;

        private bool _hasStapleSetting;

        private bool _hasPunchSetting;

        private KMInputTraySchema.EInputTrayOption _inputTray;

        private PageDuplexSchema.EDuplexOption _duplexType;

        /// <summary>
        /// Starts at -1 until a caller sets it. The other fields keep their type defaults, so all
        /// flags start false.
        /// </summary>
        private int _elementNumber = -1;
    }
}
