using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{    
    /// <summary>
    /// Go To Specified Page popup dialog interaction logic
    /// </summary>
    public partial class GoToSpecifiedPageDialog : Window , IGoToSpecifiedPageDialog
    {
        private string strPageTotalFormat;

        /// <summary>
        /// Specified Page Number
        /// </summary>
        private Int32 iSpecifiedPageNumber;

        /// <summary>
        /// totalPages Number
        /// </summary>
        private Int32 iTotalPages;        
            
        /// <summary>
        /// Constructor
        /// </summary>
        public GoToSpecifiedPageDialog()
        {
            this.InitializeComponent();
            this.Title = LocalizationData.Query(Keys.GoToPageCaption);

            this.labelGoToPageTextbox.Content = LocalizationData.Query(Keys.GotoPageTextbox);
            // The format string is read before TotalPages is set below, because that setter
            // formats with it.
            this.strPageTotalFormat = LocalizationData.Query(Keys.PageTotal);

            btnOK.Content = LocalizationData.Query(Keys.OkBtn);
            btnCancel.Content = LocalizationData.Query(Keys.CancelBtn); 

            // Defaults the total to one so the total label has text before a caller sets the real
            // count.
            this.TotalPages = 1;
            // Dragging text out of the page box is cancelled, as in the warning settings dialog.
            DataObject.AddCopyingHandler(textboxGotoPage, PreventDragDropHandler);

        }

        /// <summary>
        /// Specified Page Number
        /// </summary>
        public Int32 SpecifiedPageNumber
        {
            get { return iSpecifiedPageNumber; }
            set
            {
                iSpecifiedPageNumber = value;
                // Setting the page number also selects and focuses the box so typing replaces it
                // straight away.
                textboxGotoPage.Text = iSpecifiedPageNumber.ToString();
                textboxGotoPage.SelectAll();
                textboxGotoPage.Focus();
            }
        }


        /// <summary>
        /// Total Pages Number
        /// </summary>
        public Int32 TotalPages
        {
            get { return iTotalPages; }
            set
            {
                iTotalPages = value;
                // The format receives the count as its first argument, e.g. a total of 10 fills
                // placeholder {0} with "10".
                labelPageTotal.Text = string.Format(strPageTotalFormat, value.ToString());
            }
        }

        /// <summary>
        /// Event handler for OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Int32 result;
            // A number too large for Int32 fails to parse and falls into the branch below.
            if (Int32.TryParse(textboxGotoPage.Text, out result))
            {
                iSpecifiedPageNumber = result;
                DialogResult = true;
            }
            else
            {
                // Blank or whitespace input counts as cancel.
                if (string.IsNullOrEmpty(textboxGotoPage.Text.Trim()))
                {
                    DialogResult = false;
                }
                else
                {
                    // Non-empty text that did not parse, in practice digits beyond Int32 range,
                    // asks for Int32.MaxValue, leaving the caller to clamp to the last page.
                    iSpecifiedPageNumber = System.Int32.MaxValue;
                    DialogResult = true;
                }
            } 
        }

        /// <summary>
        /// Checks that the given string contains only digits
        /// </summary>
        /// <param name="str"></param>
        private bool NumberCheck(string str)
        {
            // An empty string passes because the loop never runs.
            foreach (char item in str.ToCharArray())
            {
                if (!char.IsDigit(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handler for when something is pasted into the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textboxGotoPage_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Anything pasted that is not text is refused.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string str = (string)e.DataObject.GetData(typeof(string));

                if (!NumberCheck(str))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Prevent text entry if it isn't digit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any composition holding a non-digit, so the box only ever receives digits
            // from typing.
            e.Handled = !NumberCheck(e.Text);
        }               

        /// <summary>
        /// Text changed event handler; nothing to do.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_PreviewTextInput(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Cancel button clicked event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void textbox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        private void textbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Prevent TextBox Drag and Drop.
        /// </summary>
        private void PreventDragDropHandler(object sender, System.Windows.DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }

        }

    }
}
