namespace PageEditorSharedDataLib
{    
    using WELTAREL.PrintPreview;
    using PrintTicketLib;
    using PrintTicketLib.TalbeDex.Schema;

    /// <summary>
    /// Data class that have all the per page settings for a logical page document.
    /// </summary>
    public class PerPageSettings
    {
        /// <summary>
        /// Backing field for BlankPage property.
        /// </summary>
        private bool isBlankPage;

        /// <summary>
        /// backing field for HasTraySetting property.
        /// </summary>
        private bool hasTraySetting;

        /// <summary>
        /// backing field for HasDuplexSetting property.
        /// </summary>
        private bool hasDuplexSetting;

        /// <summary>
        /// backing field for HasStapleSetting property.
        /// </summary>
        private bool hasStapleSetting;

        /// <summary>
        /// backing field for HasPunchSetting property.
        /// </summary>
        private bool hasPunchSetting;

        /// <summary>
        /// Backing field for InputTray property.
        /// </summary>
        private KMInputTraySchema.EInputTrayOption inputTray;

        /// <summary>
        /// Backing field for DuplexType property.
        /// </summary>
        private PageDuplexSchema.EDuplexOption duplexType;
        
        /// <summary>
        /// The element of per page settings that we working on.
        /// </summary>
        private int elementNumber = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerPageSettings" /> class.
        /// </summary>
        public PerPageSettings()
        {
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the current page in context is selected to be blank.
        /// </summary>
        /// <value>True if the page is selected to be blank; False otherwise.</value>
        public bool BlankPage
        {
            get
            {
                return this.isBlankPage;
            }

            set
            {
                this.isBlankPage = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is any per page setting for tray.
        /// </summary>
        /// <value>True if there is any per page setting for tray; False otherwise.</value>
        public bool HasTraySetting
        {
            get
            {
                return this.hasTraySetting;
            }

            set
            {
                this.hasTraySetting = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is per page setting for Duplex.
        /// </summary>
        /// <value>True if there is per page setting for Duplex; False otherwise.</value>
        public bool HasDuplexSetting
        {
            get
            {
                return this.hasDuplexSetting;
            }

            set
            {
                this.hasDuplexSetting = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is per page setting for Staple.
        /// </summary>
        /// <value>True if there is per page setting for Staple; False otherwise.</value>
        public bool HasStapleSetting
        {
            get
            {
                return this.hasStapleSetting;
            }

            set
            {
                this.hasStapleSetting = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is per page setting for Punch.
        /// </summary>
        /// <value>True if there is per page setting for Punch; False otherwise.</value>
        public bool HasPunchSetting
        {
            get
            {
                return this.hasPunchSetting;
            }

            set
            {
                this.hasPunchSetting = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not any Per page setting is enabled.
        /// </summary>
        public bool IsAnyPerPageSettingEnabled
        {
            get
            {
                // True when any single flag is set; the tray and duplex values themselves are not
                // consulted, only the Has flags.
                return this.BlankPage ||
                    this.HasTraySetting ||
                    this.HasDuplexSetting ||
                    this.HasStapleSetting ||
                    this.HasPunchSetting;
            }
        }

        /// <summary>
        /// Gets or sets the input tray setting of the current page in context.
        /// </summary>
        public KMInputTraySchema.EInputTrayOption InputTray
        {
            get
            {
                return this.inputTray;
            }

            set
            {
                this.inputTray = value;
            }
        }

        /// <summary>
        /// Gets or sets the Duplex setting of the current page in context.
        /// </summary>
        public PageDuplexSchema.EDuplexOption DuplexType
        {
            get
            {
                return this.duplexType;
            }

            set
            {
                this.duplexType = value;
            }
        }

        /// <summary>
        ///  Gets or sets the element of per page settings that we working on.
        /// </summary>
        public int ElementNumber
        {
            // -1 until assigned, meaning no element is being worked on.
            get
            {
                return this.elementNumber;
            }

            set
            {
                this.elementNumber = value;
            }
        }
    }
}
