/*
 * Code-behind for a modal merge-jobs dialog. It sets localized texts, closes with DialogResult
 * true on merge or false on cancel, and opens a help topic from the Help button or F1. The name
 * box's handlers block typing, paste, cut, space, delete and backspace. Both text boxes select all
 * their text on focus or double-click. Arrow keys move the job-list selection one row at a time
 * and keep keyboard focus on the selected row. shouldNotSelectText is set by a context-menu mouse
 * event and used up by the next TextBox_GotKeyboardFocus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    /// <summary>
    /// Interaction logic for MergeJobView.xaml
    /// </summary>
    public partial class MergeJobView : Window
    {
        public MergeJobView()
        {
            InitializeComponent();
            // Drag-out copies from both text boxes are cancelled; other copies go ahead.
            DataObject.AddCopyingHandler(NameTextBox, OnPasteCopy);
            DataObject.AddCopyingHandler(DestinationTextBox, OnPasteCopy);

            // Assignments of operation text for labels, buttons, mouse-over, etc....
            Title = LocalizationData.Query(TicketNo.S38201);
            NameLabel.Content = LocalizationData.Query(TicketNo.S38203);
            JobsLabel.Content = LocalizationData.Query(TicketNo.S38216);
            DestinationLabel.Content = LocalizationData.Query(TicketNo.S38217);
            OkButton.Content = LocalizationData.Query(TicketNo.S134);
            CancelButton.Content = LocalizationData.Query(TicketNo.S38202);
            HelpButton.Content = LocalizationData.Query(TicketNo.S213);
        }

        private void OnPasteCopy(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Event handler for the cancel button. The dialog is closed
        /// and no merge job operation will be performed.
        /// </summary>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Event handler for the the merge button.
        /// </summary>
        private void MergeButtonClick(object sender, RoutedEventArgs e)
        {
            // While the merge button is disabled, the click is swallowed and the dialog stays
            // open, so a true result is set only when the button is enabled.
            if (!OkButton.IsEnabled)
            {
                e.Handled = true;
                return;
            }

            this.DialogResult = true;
            this.Close();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // ShowHelp needs a Windows Forms parent control, so a temporary one is created and
            // disposed after the call. TopicId opens the topic whose id is the given string.
            using (System.Windows.Forms.Control control = new System.Windows.Forms.Control())
            {
                System.Windows.Forms.Help.ShowHelp(control, HelpData.GetHelpFile(), System.Windows.Forms.HelpNavigator.TopicId, TicketNo.S37775.ToString());
            }
        }

        private void SetFocusToTheSelectedItem()
        {
            // ContainerFromIndex returns null when the row has no generated container or the index
            // is -1. In that case focus is not moved.
            ListViewItem item = JobList.ItemContainerGenerator.ContainerFromIndex(JobList.SelectedIndex) as ListViewItem;
            if (item != null)
            {
                item.Focus();
            }

        }

        private void MergeJobView_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard.IsKeyDown checks whether F1 is held right now, on any key event that
            // reaches this handler.
            if (Keyboard.IsKeyDown(Key.F1))
            {
                Help_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// Down moves on only if a next row exists and focus is inside the list. With 3 items at
        /// index 2, nothing changes and the event is not handled. Up likewise stops at index 0.
        /// Marking a move handled keeps the ListView from also moving on its own.
        /// </summary>
        private void JobList_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Down))
            {
                if (JobList.IsKeyboardFocusWithin && JobList.SelectedIndex + 1 < JobList.Items.Count)
                {
                    JobList.SelectedIndex++;
                    SetFocusToTheSelectedItem();
                    e.Handled = true;
                    return;
                }
            }
            else if (Keyboard.IsKeyDown(Key.Up))
            {
                if (JobList.IsKeyboardFocusWithin && JobList.SelectedIndex - 1 >= 0)
                {
                    JobList.SelectedIndex--;
                    SetFocusToTheSelectedItem();
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// When the list gets focus by keyboard with nothing selected, the first row is selected
        /// and focused. Mouse presses are excluded so that a click selects the clicked row instead.
        /// </summary>
        private void OnListViewGotFocus(object sender, RoutedEventArgs e)
        {
            if (JobList.SelectedIndex < 0 &&
                Mouse.LeftButton != MouseButtonState.Pressed &&
                Mouse.RightButton != MouseButtonState.Pressed)
            {
                JobList.SelectedIndex = 0;
                SetFocusToTheSelectedItem();
                e.Handled = true;
            }
        }

        /// <summary>
        /// These keys change text without going through PreviewTextInput. Blocking them together
        /// with NameTextBox_PreviewTextInput keeps the name from being edited by keyboard, while it
        /// can still be selected and copied.
        /// </summary>
        private void NameTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.V) && (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
                || (e.Key == Key.X) && (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
                || (e.Key == Key.Space) || (e.Key == Key.Delete) || (e.Key == Key.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every text composition is swallowed, so nothing typed reaches the name box.
        /// </summary>
        private void NameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        // For JPN, the text in input area is not selected when mouse double click on menu commands (Copy/Paste..)
        // So add this workaround to get around with it.
        private bool shouldNotSelectText = false;
        /// <summary>
        /// Makes the next TextBox_GotKeyboardFocus skip its select-all.
        /// </summary>
        private void TextBox_ContextMenuItemSelected(object sender, MouseButtonEventArgs e)
        {
            this.shouldNotSelectText = true;
        }

        /// <summary>
        /// A double-click selects the whole text instead of a single word.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// The destination box selects all on every keyboard focus, whatever the value of
        /// shouldNotSelectText.
        /// </summary>
        private void DestinationTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// When the flag is set, this focus event skips select-all and clears the flag, so only one
        /// focus event is affected. The event is marked handled in both cases.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!this.shouldNotSelectText)
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
            else
            {
                this.shouldNotSelectText = false;
            }
            e.Handled = true;
        }
    }

}
