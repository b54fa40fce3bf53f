/*
 * Mutable record of one custom paper type: a list number plus two paper-ID/option pairs. The
 * five-argument constructor fills every field. The parameterless one leaves the IDs at 0 and the
 * options null until the properties are set. Nothing links or validates the two pairs, and every
 * property reads or writes its field directly.
 */
using WELTAREL.PrinterLib;

namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// "PrinterDeviceCustomPaperTypeInfo" class
    /// </summary>
    public class PrinterDeviceCustomPaperTypeInfo : IPrinterDeviceCustomPaperTypeInfo
    {
        #region "Member Declarations"

        private int libiListNo;
        private int libiPaperID;
        private string libstr_Option;

        /// <summary>
        /// The second pair is stored independently of the first, and either pair may be left at its
        /// defaults.
        /// </summary>
        private int libiPaperID2;
        private string libstr_Option2;

        #endregion "Member Declarations"

        /// <summary>
        /// Constructor for "PrinterDeviceCustomPaperTypeInfo" class
        /// </summary>
        public PrinterDeviceCustomPaperTypeInfo(int listNo, int paperID, string option, int paperID2, string option2)
        {
            this.libiListNo = listNo;
            this.libiPaperID = paperID;
            this.libstr_Option = option;
            this.libiPaperID2 = paperID2;
            this.libstr_Option2 = option2;
        }

        /// <summary>
        /// Constructor for "PrinterDeviceCustomPaperTypeInfo" class
        /// </summary>
        public PrinterDeviceCustomPaperTypeInfo()
        {
        }

        /// <summary>
        /// LibInfo ListNo
        /// </summary>
        public int ListNo
        {
            get { return this.libiListNo; }
            set { this.libiListNo = value; }
        }

        /// <summary>
        /// LibInfo PaperID
        /// </summary>
        public int PaperID
        {
            get { return this.libiPaperID; }
            set { this.libiPaperID = value; }
        }

        /// <summary>
        /// LibInfo Option
        /// </summary>
        public string Option
        {
            get { return this.libstr_Option; }
            set { this.libstr_Option = value; }
        }

        /// <summary>
        /// LibInfo PaperID2
        /// </summary>
        public int PaperID2
        {
            get { return this.libiPaperID2; }
            set { this.libiPaperID2 = value; }
        }

        /// <summary>
        /// LibInfo Option2
        /// </summary>
        public string Option2
        {
            get { return this.libstr_Option2; }
            set { this.libstr_Option2 = value; }
        }
    }
}
