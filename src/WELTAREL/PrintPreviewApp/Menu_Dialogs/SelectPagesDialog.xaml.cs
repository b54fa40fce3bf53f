using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    /// <summary>
    /// Dialog that allows the user to specify a specific page range for printing.
    /// </summary>
    public partial class SelectPagesDialog : Window , ISelectPagesDialog
    {
        // Hidden strings: each value is its own name.
        private const string msgAWZ_UV_ME96 = "msgAWZ_UV_ME96";
        private const string msgDICD_RI2_8F5KY = "msgDICD_RI2_8F5KY";
        private const string msgENV_X_21LW = "msgENV_X_21LW";
        private const string msgIK_6K6_0K7F = "msgIK_6K6_0K7F";
        private const string msgMTM_ON_95AF = "msgMTM_ON_95AF";
        private const string msgQAT_WN_85ZP = "msgQAT_WN_85ZP";
        private const string msgQNA_ZW_E0_MJ2 = "msgQNA_ZW_E0_MJ2";
        private const string msgYUU_90_CDIH = "msgYUU_90_CDIH";

        /// <summary>
        /// Holds the last accepted start page; OK_Clicked overwrites it only when the text box
        /// parses as an Int32, so unparsable text keeps the previous value.
        /// </summary>
        private Int32 m_StartPageNumber;
        private Int32 m_EndPageNumber;
        private String TotalPages_format_Text;

        /// <summary>
        /// Get/set the starting page number. (Page number represents a physical page not an image/logical page.)
        /// </summary>
        /// <remarks>Get reports start page number as selected in the dialog and not necesarily the initial value as set using this property.</remarks>
        public Int32 StartPageNumber
        {
            get { return (m_StartPageNumber); }
            set 
            {
                m_StartPageNumber = value;

                // Setting the value also puts focus on the start box with its text selected, so
                // typing replaces it at once.
                this.txbStartPageNbr.Text = m_StartPageNumber.ToString() ;
                this.txbStartPageNbr.SelectAll();
                this.txbStartPageNbr.Focus();
           }
        }

        /// <summary>
        /// Get/set the ending page number. (Page number represents a physical page not an image/logical page.)
        /// </summary>
        /// <remarks>Get reports end page number as selected in the dialog and not necesarily the initial value as set using this property.</remarks>
        public Int32 EndPageNumber
        {
            get { return (m_EndPageNumber); }
            set 
            { 
                m_EndPageNumber = value;

                this.txbEndPageNbr.Text = m_EndPageNumber.ToString() ; 
            }
        }

        /// <summary>
        /// Default constructor for this dialog.
        /// </summary>
        public SelectPagesDialog()
        {
            InitializeComponent();

            Title = LocalizationData.Query(msgDICD_RI2_8F5KY);
            lblStartPageNbr.Content = LocalizationData.Query(msgENV_X_21LW);
            lblEndPageNbr.Content = LocalizationData.Query(msgMTM_ON_95AF);
            TotalPages_format_Text = LocalizationData.Query(msgQAT_WN_85ZP);
            btnOK.Content = LocalizationData.Query(msgYUU_90_CDIH);
            btnCancel.Content = LocalizationData.Query(msgAWZ_UV_ME96);

            // The format text is read from localization above, so TotalPages can only be set after
            // it; it starts at 1 until the caller supplies the real count.
            TotalPages = 1;
            // Subscribe to various events on the textboxes.
            DataObject.AddCopyingHandler(txbStartPageNbr, txbCopying);
            DataObject.AddCopyingHandler(txbEndPageNbr, txbCopying);
        }

        /// <summary>
        /// Set the maximum page numbers in the dialog label as the total pages.
        /// </summary>
        /// <remarks>This must be set before the dialog is displayed and will not be displayed in 
        ///real time inside the dialog.</remarks>
        public Int32 TotalPages 
        {
            set
            {
                // The format string is expected to hold a {0} placeholder for the count; the label
                // is fixed text and does not follow later changes.
                lblTotalPages.Text = String.Format(TotalPages_format_Text,value.ToString());
            }        
        }

        #region Event Sink Methods
        private void OK_Clicked(object sender, EventArgs e)
        {
            Int32 sPageNumber;
            Int32 ePageNumber;
            // Empty text or digits beyond Int32.MaxValue fail to parse, and the field keeps the
            // value set through the property.
            if (Int32.TryParse(txbStartPageNbr.Text, out sPageNumber))
            {
                m_StartPageNumber = sPageNumber;            
            }

            if (Int32.TryParse(txbEndPageNbr.Text, out ePageNumber))
            {
                m_EndPageNumber = ePageNumber;
            }

            // Only the order of the two numbers is checked; no bound against the total page count
            // is applied, and equal numbers pass as a one-page range.
            if (m_StartPageNumber > m_EndPageNumber)
            {
                MessageBox.Show(LocalizationData.Query(msgQNA_ZW_E0_MJ2), LocalizationData.Query(msgIK_6K6_0K7F));
                // Returning without setting DialogResult keeps the dialog open so the user can
                // correct the range.
                return;
            }
            // Setting DialogResult on a modal window also closes it, so no Close call is needed
            // here.
            DialogResult = true;
        }


        private Boolean IsOnlyNumbers(String InputString)
        {
            // Returns true for an empty string, since the loop never runs.
            foreach (Char c in InputString.ToCharArray())
            {
                if (!(Char.IsDigit(c)))
                {
                    return false;
                }
            }
            return true;
        }

        void txbCopying(Object sender, DataObjectCopyingEventArgs e)
        {
            // Only drag-copy is blocked; a keyboard or menu copy still goes through.
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        private void txtPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String input = (String)e.DataObject.GetData(typeof(String));

                // A pasted string with any non-digit, including a minus sign or spaces, is
                // rejected as a whole.
                if (!IsOnlyNumbers(input))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Data that is not text, such as an image or file list, is never pasted.
                e.CancelCommand();
            }
        }

        private void Numeric_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled drops typed non-digit characters before they reach the
            // text box.
            e.Handled = !IsOnlyNumbers(e.Text);
        }

        private void Numeric_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

         
        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
           DialogResult = false;
           Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Return is left to fall through with no action, so the dialog stays open until OK is
            // clicked.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                return;
            }
            if (Keyboard.IsKeyDown(Key.Escape))
            {
                 Cancel_Clicked(sender, e);
                return;
            }
           
        }
        #endregion

        private void FocusHandler(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        private void start_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        private void end_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        private void txtbx_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }
    }
}
