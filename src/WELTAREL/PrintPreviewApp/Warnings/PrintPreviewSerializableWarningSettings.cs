/*
 * Converts warning settings to and from XML through a flat struct that XmlSerializer can handle.
 * GetXml copies the live DeviceWarnings and PageWarnings values into the struct and serializes it
 * as UTF-8. Set deserializes the struct and copies each field back. Null or empty input, and XML
 * that the serializer rejects, leave the current settings unchanged. A new setting needs a struct
 * field, a line in the struct constructor and a line in Set, or it will not survive a round trip.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// XmlSerializer writes public fields under their own names, so renaming a field breaks XML
    /// that was stored earlier.
    /// </summary>
    [Serializable]
    public struct PrintPreviewSerializableWarningSetting
    {
        public bool IsEnabledFinishingWarning;
        public bool IsEnabledPageWarning;
        public bool IsEnabledPageWarningBlank;
        public bool IsEnabledPageWarningOverflow;
        public bool IsEnabledPageWarningSmallText;
        public uint PageWarningBlankTolerance;
        public uint PageWarningSmallTextTolerance;


        /// <summary>
        /// Takes a snapshot of the settings' current values; settings must not be null.
        /// </summary>
        public PrintPreviewSerializableWarningSetting(WarningSettings settings)
        {
            this.IsEnabledFinishingWarning = settings.DeviceWarnings.IsEnabled;
            this.IsEnabledPageWarning = settings.PageWarnings.IsEnabled;
            this.IsEnabledPageWarningBlank = settings.PageWarnings.IsDetectBlankPage;
            this.IsEnabledPageWarningOverflow = settings.PageWarnings.IsDetectOverflowPage;
            this.IsEnabledPageWarningSmallText = settings.PageWarnings.IsDetectSmallTextPage;
            this.PageWarningBlankTolerance = settings.PageWarnings.BlankPageTolerance;
            this.PageWarningSmallTextTolerance = settings.PageWarnings.SmallTextTolerance;
        }
    }

    public class WarningSettings
    {
        /// <summary>
        /// Created once and shared by every instance for both serializing and deserializing.
        /// </summary>
        private static XmlSerializer xmlSerializer = new XmlSerializer(typeof(PrintPreviewSerializableWarningSetting));
        private static System.Text.Encoding encoding = new System.Text.UTF8Encoding();

        public DeviceWarningSettings DeviceWarnings { get; private set; }
        public PageWarningSettings PageWarnings { get; private set; }

        /// <summary>
        /// construction for WarningSettings class
        /// </summary>
        public WarningSettings()
        {
            // New settings start with the defaults of the two settings classes until Set loads
            // stored XML.
            DeviceWarnings = new DeviceWarningSettings();
            PageWarnings = new PageWarningSettings();
        }

        public void Set(string settingsXml)
        {
            // With no XML to read, the current values are kept.
            if (string.IsNullOrEmpty(settingsXml))
            {
                return;
            }

            PrintPreviewSerializableWarningSetting warningSettings;
            // The string is turned into bytes so the serializer can read it from a stream.
            byte[] bytes = encoding.GetBytes(settingsXml);

            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {                    
                    // XmlSerializer wraps malformed or mismatched XML in an
                    // InvalidOperationException, which the catch below ignores.
                    warningSettings = (PrintPreviewSerializableWarningSetting)xmlSerializer.Deserialize(stream);
                }
                
                // Nothing is copied until deserialization has succeeded, so a failed parse changes
                // none of the settings.
                this.DeviceWarnings.IsEnabled = warningSettings.IsEnabledFinishingWarning;
                this.PageWarnings.IsEnabled = warningSettings.IsEnabledPageWarning;
                this.PageWarnings.IsDetectBlankPage = warningSettings.IsEnabledPageWarningBlank;
                this.PageWarnings.IsDetectOverflowPage = warningSettings.IsEnabledPageWarningOverflow;
                this.PageWarnings.IsDetectSmallTextPage = warningSettings.IsEnabledPageWarningSmallText;
                this.PageWarnings.BlankPageTolerance = warningSettings.PageWarningBlankTolerance;
                this.PageWarnings.SmallTextTolerance = warningSettings.PageWarningSmallTextTolerance;
            }
            catch (InvalidOperationException)
            {
                // no logic required if the deserialization failed
            }                        
        }

        public string GetXml()
        {
            // The struct copies the current values, so changes made after this call do not appear
            // in the returned XML.
            PrintPreviewSerializableWarningSetting serializableSettings = new PrintPreviewSerializableWarningSetting(this);
            string xml;
            
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, System.Text.Encoding.UTF8))
                {
                    xmlSerializer.Serialize(xmlTextWriter, serializableSettings);

                    byte[] bytes = stream.ToArray();
                    xml = encoding.GetString(bytes);
                    return xml;
                }
            }            
        }

    }
}
