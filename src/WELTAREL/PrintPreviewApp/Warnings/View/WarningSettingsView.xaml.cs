using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    /// <summary>
    /// The View for The Warning Settings dialog Box.
    /// </summary>
    public partial class WarningSettingsView: Window
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public WarningSettingsView()
        {
            this.InitializeComponent();
            this.Title = LocalizationData.Query(Keys.WarningSettingsTitle);
            tabWarningsSettings.Header = LocalizationData.Query(Keys.WarningSettings);

            checkBoxTCCGenerateWarnings.Content = LocalizationData.Query(Keys.GenerateWarning);
            checkBoxTCCProcessOverLimitFiles.Content = LocalizationData.Query(Keys.ProcessOverLimitFiles);
            PCRIPClassifyOver.Content = LocalizationData.Query(Keys.ClassifyOver);
            labelOverLimit.Content = LocalizationData.Query(Keys.OverLimitLabel);

            checkboxTCCProcessUnderLimitFiles.Content = LocalizationData.Query(Keys.ProcessUnderLimitFiles);
            PCRIPClassifyUnder.Content = LocalizationData.Query(Keys.ClassifyUnder);
            labelUnderLimit.Content = LocalizationData.Query(Keys.UnderLimitLabel);

            btnApply.Content = LocalizationData.Query(Keys.ApplyButtonContent);
            btnOK.Content = LocalizationData.Query(Keys.OkBtn);
            btnCancel.Content = LocalizationData.Query(Keys.CancelBtn);

            // Drag-and-drop out of the limit textboxes is cancelled, while an ordinary copy to the
            // clipboard still goes through because only drag copies are stopped.
            DataObject.AddCopyingHandler(textboxUnderLimit, PreventDragDropHandler);
            DataObject.AddCopyingHandler(txtbxOverLimit, PreventDragDropHandler);

        }


        /// <summary>
        /// Prevent TextBox Drag and Drop.
        /// </summary>
        private void PreventDragDropHandler(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                // Cancelling the copy aborts the whole drag, so the text is neither moved nor
                // duplicated.
                e.CancelCommand();
            }

        }
        
        /// <summary>
        /// The Cancel button clicked.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// The OK button clicked.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }


        #region Over Limit

        /// <summary>
        /// Up and Down keys in the over limit textbox step its scroll bar.
        /// </summary>
        private void txtbxOverLimit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                // The scroll bar clamps Value to its own Minimum and Maximum, so repeated Up
                // presses stop at the bound rather than overflowing the limit.
                scrollbarOverLimit.Value += scrollbarOverLimit.SmallChange;
            }
            else if (e.Key == Key.Down)
            {
                scrollbarOverLimit.Value -= scrollbarOverLimit.SmallChange;
            }
        }

        /// <summary>
        /// Only accept numbers.
        /// </summary>
        private void txtbxOverLimit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            uint result;
            // Each typed composition is checked on its own, so a minus sign, a decimal point or a
            // space is rejected and the value can never go negative.
            if (!UInt32.TryParse(e.Text, out result))
            {
                // Marking the input handled stops it from ever reaching the textbox text.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Push output changes back to control's dependency property.
        /// </summary>
        private void txtbxOverLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box is left alone while typing so the user can clear it and type a new
            // number without the binding refilling it at once.
            if (!string.IsNullOrEmpty(txtbxOverLimit.Text))
            {
                // UpdateTarget re-reads the bound source into the textbox, so the shown text
                // follows the value the source holds after it takes the change.
                txtbxOverLimit.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            }
        }

        /// <summary>
        /// Push output changes back to control's dependency property when lost focus.
        /// </summary>
        private void txtbxOverLimit_LostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving the box the refresh runs even when it is empty, so an empty field is
            // refilled from the bound value.
            txtbxOverLimit.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        #endregion

        #region Under Limit

        /// <summary>
        /// Up and Down keys in the under limit textbox step its scroll bar.
        /// </summary>
        private void textboxUnderLimit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                scrollBarUnderLimit.Value += scrollBarUnderLimit.SmallChange;
            }
            else if (e.Key == Key.Down)
            {
                scrollBarUnderLimit.Value -= scrollBarUnderLimit.SmallChange;
            }
        }

        /// <summary>
        /// Only accept numbers.
        /// </summary>
        private void textboxUnderLimit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            uint result;
            // Same single-character digit filter as the over limit box.
            if (!UInt32.TryParse(e.Text, out result))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Push output changes back to control's dependency property.
        /// </summary>
        private void textboxUnderLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the over limit box: an empty text is left editable until focus leaves.
            if (!string.IsNullOrEmpty(textboxUnderLimit.Text))
            {
                textboxUnderLimit.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            }
        }

        /// <summary>
        /// Push output changes back to control's dependency property when lost focus.
        /// </summary>
        private void textboxUnderLimit_LostFocus(object sender, RoutedEventArgs e)
        {
            textboxUnderLimit.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        #endregion

        /// <summary>
        /// Add help icon clicked event, pop up the corresponded help page 
        /// for specified setting.
        /// </summary>
        private void buttonSendHelp_Click(object sender, RoutedEventArgs e)
        {
            // WinForms Help needs a Control as parent; a temporary one is created and disposed
            // once the help call returns.
            using (System.Windows.Forms.Control temControl = new System.Windows.Forms.Control())
            {
                System.Windows.Forms.Help.ShowHelp(temControl, HelpData.GetHelpFile(),
                    System.Windows.Forms.HelpNavigator.TopicId, Keys.SettingsPreviewApplication.ToString());
            }
        }

        /// <summary>
        /// When F1 is pressed.
        /// </summary>
        private void WarningSettingsView_KeyDown(object sender, KeyEventArgs e)
        {
            // The key state is checked here rather than e.Key, so F1 held while another key goes
            // down also opens help.
            if (Keyboard.IsKeyDown(Key.F1))
            {
                buttonSendHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// Mouse Down double clicked event, seleck all content in textbox
        /// </summary>
        private void textbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (null != tb)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Mouse Down double clicked event, seleck all content in textbox
        /// </summary>
        private void textboxPC_RIP_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (null != tb)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Keyboard focus changed event, seleck all content in textbox
        /// </summary>
        private void textboxPC_RIP_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (null != tb)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Keyboard focus changed event, seleck all content in textbox
        /// </summary>
        private void textbox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (null != tb)
            {
                tb.SelectAll();
            }
        }
    }
}
