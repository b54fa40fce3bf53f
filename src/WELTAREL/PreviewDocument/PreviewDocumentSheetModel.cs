using System;
using System.Windows;
using WELTAREL.PreviewDocument.Settings;
using System.Runtime.CompilerServices;

namespace WELTAREL.PreviewDocument
{
    /// <summary>
    /// A Model class that defines a sheet in the print job.
    /// The class holds references to sheet sides and sheet settings.
    /// </summary>
    public class PreviewDocumentSheetModel : IWritablePreviewDocumentSheet
    {
        #region Private Members

        /// <summary>
        /// FrontSide of the sheet.
        /// </summary>
        private IWritablePreviewDocumentSheetSide frontSide;

        /// <summary>
        /// the backside of the sheet.
        /// </summary>
        private IWritablePreviewDocumentSheetSide backSide;

        /// <summary>
        /// Number of sheet.
        /// </summary>
        private int sheetNum;

        /// <summary>
        /// Sheet level job/print settings.
        /// </summary>
        private IWritableSettings settings;

        /// <summary>
        /// Reference of child sheet of the current sheet.
        /// </summary>
        private IWritablePreviewDocumentSheet childSheet;

        /// <summary>
        /// Declared but never taken, so none of the setters in this class are synchronized.
        /// </summary>
        private Object thisLock = new Object();
       #endregion

        #region Constructors
        #region Default
        /// <summary>
        /// Leaves both sides, settings and child sheet null and the sheet number at 0 until the
        /// setters are called.
        /// </summary>
        public PreviewDocumentSheetModel()
        {
            
        }
        #endregion

        #region Parameter
        /// <summary>
        /// The sheet number is not set here, so it stays 0 until SetSheetNum is called.
        /// </summary>
        public PreviewDocumentSheetModel(IWritablePreviewDocumentSheetSide frontSide,
            IWritablePreviewDocumentSheetSide backSide, IWritableSettings settings)
        {
            this.frontSide = frontSide;
            this.backSide = backSide;
            this.settings = settings;
        }
        #endregion
        #endregion

        #region IPreviewDocumentSheet Members

        public IPreviewDocumentSheetSide FrontSide
        {
            get { return frontSide; }
        }

        public IPreviewDocumentSheetSide BackSide
        {
            get { return backSide; }
        }
        public int SheetNum
        {
            get { return sheetNum; }
        }

        public IPreviewDocumentSheet ChildSheet
        {
            get { return childSheet; }
        }
        /// <summary>
        /// Yields null if settings is null; IWritableSettings derives from ISettingHandler, so any
        /// non-null settings object is returned.
        /// </summary>
        public ISettingHandler Settings
        {
            get {return settings as ISettingHandler;}
        }
        #endregion

        #region IWritablePreviewDocumentSheet Members

        /// <summary>
        /// Returns a reference of current sheet as IPreviewDocumentSheet (read only).
        /// </summary>
        /// <returns></returns>
        public IPreviewDocumentSheet GetReadOnly()
        {
            // Returns the same instance, not a copy, so a caller could cast it back to the
            // writable interface.
            return this;
        }

        /// <summary>
        /// Returns FrontSide as IWritablePreviewDocumentSheetSide.
        /// </summary>
        /// <returns></returns>
        public IWritablePreviewDocumentSheetSide GetFrontSide()
        {
            return frontSide;
        }

        /// <summary>
        /// Sets FrontSide as IWritablePreviewDocumentSheetSide reference.
        /// </summary>
        /// <param name="frontSide"></param>
        public void SetFrontSide(IWritablePreviewDocumentSheetSide frontSide)
        {
            this.frontSide = frontSide;
        }

        /// <summary>
        /// returns BackSide as IWritablePreviewDocumentSheetSide.
        /// </summary>
        /// <returns></returns>
        public IWritablePreviewDocumentSheetSide GetBackSide()
        {
            return backSide;
        }

        /// <summary>
        /// Sets BackSide as IWritablePreviewDocumentSheetSide reference.
        /// </summary>
        /// <param name="backSide"></param>
        public void SetBackSide(IWritablePreviewDocumentSheetSide backSide)
        {
            this.backSide = backSide;
        }

        /// <summary>
        /// Returns child sheet of the current sheet.
        /// </summary>
        /// <returns></returns>
        public IWritablePreviewDocumentSheet GetChildSheet()
        {
            return childSheet;
        }

        /// <summary>
        /// Sets child sheet.
        /// </summary>
        /// <param name="childSheet"></param>
        public void SetChildSheet(IWritablePreviewDocumentSheet childSheet)
        {
            // Sheets can form a chain through their child sheets; PreviewDocumentModel.AddSheet
            // walks that chain to count sheets, so a cycle here would make that loop run forever.
            this.childSheet = childSheet;
        }

        /// <summary>
        /// Sets sheet number for current sheet.
        /// </summary>
        /// <param name="sheetNum"></param>
        public void SetSheetNum(int sheetNum)
        {
            // PreviewDocumentModel.UpdateMapping reads SheetNum when the sheet is added, so set it
            // before calling AddSheet.
            this.sheetNum = sheetNum;
        }

        public IWritableSettings WritableSettings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        #endregion





    }
}
