/*
 * Inserts an extra sheet after each document sheet when the job's OHP settings ask for
 * interleaving. The Print option adds a copy of the printed sheet and the Blank option adds a
 * blank sheet. Document settings are stored and forwarded unchanged, and the OHP data is read
 * once, from the fixed document sequence, when the first sheet arrives. Each sheet is sent to the
 * consumer as soon as it is processed, and the original goes before its inserted sheet, so nothing
 * is held back for FinalizeDocument.
 */
using System.Collections.Generic;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using PrintTicketLib.Device.PrintSettingsData;
using static PrintTicketLib.Device.PrintTicketSchema.JobOHPSchema;
using OperatorInfo;

namespace DeviceWarnings2
{
    internal partial class OhpInterleaveSheetProcessor : IDocumentProcessor
    {
        private IDeviceDocumentConsumer _consumer;
        private IXpsDocumentModel _xpsDocument;
        private IPrinterDeviceInfo _printerDeviceInfo;
        private IWritableSettings _documentSettings;
        private JobOHPData _OHPData;
        private int _sheetCount;
        /// <summary>
        /// Latch that makes InitializeDocument run exactly once, on the first sheet.
        /// </summary>
        private bool _firstSheet = true;

        public OhpInterleaveSheetProcessor(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDeviceInfo printerDeviceInfo)
        {
            _consumer = consumer;
            _xpsDocument = xpsDocumentModel;
            _printerDeviceInfo = printerDeviceInfo;
        }

        public void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            _documentSettings = documentSettings;
            _consumer.SendDocumentSettings(documentSettings);
        }

        public void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            if (_firstSheet)
            {
                InitializeDocument();
                _firstSheet = false;
            }

            // If the OHP data is null, or holds an option other than Print or Blank, the sheet
            // falls to the last branch and is forwarded untouched.
            if (_OHPData != null && _OHPData.OHPInterleave == EJobOHPInterleaveOption.Print)
            {
                IWritableSettings sheetSettings = documentSheet.WritableSettings;
                // The original sheet is marked as an interleave sheet before the copy is made, so
                // the copy is created from the marked sheet.
                OHPSetting ohpSetting = new OHPSetting(OHPEnum.OHPInterleaveSheet);
                sheetSettings.AddSetting(SettingNameEnum.OHPSetting, ohpSetting);

                IWritablePreviewDocumentSheet interleaveSheet = null;
                interleaveSheet = CreateInterleaveCopy(documentSheet);
                PrepareInterleaveCopy(interleaveSheet);
                UpdateInterleavedSheet(documentSheet);
                _consumer.SendDocumentSheet(documentSheet);

                if (interleaveSheet != null)
                {
                    // The copy takes the number right after the original. Example: sheet 3 is
                    // followed by its copy, numbered 4.
                    interleaveSheet.SetSheetNum(documentSheet.SheetNum + 1);
                    UpdateInterleavedSheet(interleaveSheet);
                    _consumer.SendDocumentSheet(interleaveSheet);
                    return;
                }
            }
            else if (_OHPData != null && _OHPData.OHPInterleave == EJobOHPInterleaveOption.Blank)
            {
                // The blank sheet is created from the original before the original is updated as a
                // transparency sheet.
                IWritablePreviewDocumentSheet blankSheet = CreateBlankInterleaveSheet(documentSheet);
                UpdateTransparencySheet(documentSheet);
                _consumer.SendDocumentSheet(documentSheet);

                if (blankSheet != null)
                {
                    UpdateBlankInterleaveSheet(blankSheet);
                    _consumer.SendDocumentSheet(blankSheet);
                    return;
                }
            }
            else
            {
                _consumer.SendDocumentSheet(documentSheet);
            }
        }

        public void FinalizeDocument()
        {
        }

        protected virtual void InitializeDocument()
        {
            // Reads the OHP settings for the whole job from the fixed document sequence. The
            // branches in ProcessDocumentPart check the result for null before using it.
            _xpsDocument.GetFixedDocumentSequence().Settings.Get(out _OHPData);
        }

        /// <summary>
        /// Builds a new settings object on the given handler and adds every entry of the source's
        /// SettingDictionary under the same key.
        /// </summary>
        public static IWritableSettings DuplicateSettings(IWritableSettings sourceSettings, ISettingHandler baseHandler)
        {
            IWritableSettings result = new PreviewDocumentSetting(baseHandler);
            foreach (KeyValuePair<SettingNameEnum, ISetting> entry in sourceSettings.SettingDictionary)
            {
                result.AddSetting(entry.Key, entry.Value);
            }
            return result;
        }
    }
}
