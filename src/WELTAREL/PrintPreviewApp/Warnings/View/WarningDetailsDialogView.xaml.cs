/*
 * Code-behind for a modal dialog that lists warnings. It sets localized title, message and button
 * texts. The dialog closes with DialogResult true on OK or Return and false on Close or Escape,
 * and F1 opens a help topic. In the list, Up and Down step the selection and focus that row, first
 * keyboard focus selects row 0, and each selection change scrolls the row into view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    /// <summary>
    /// Interaction logic for WarningDetailsDialogView.xaml
    /// </summary>
    public partial class WarningDetailsDialogView : Window
    {
        public WarningDetailsDialogView()
        {
            InitializeComponent();

            Title = LocalizationData.Query(TicketNo.S37379);
            MessageLabel.Content    = LocalizationData.Query(TicketNo.S38313);
            OkButton.Content = LocalizationData.Query(TicketNo.S134);
            HelpButton.Content     = LocalizationData.Query(TicketNo.S213);
        }


        /// <summary>
        /// A false result tells the caller the dialog was dismissed rather than confirmed.
        /// </summary>
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Keeps the newly selected row visible, including after the arrow-key moves in
        /// WarningList_KeyDown.
        /// </summary>
        private void WarningList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WarningList.ScrollIntoView(WarningList.SelectedItem);
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.Control control = new System.Windows.Forms.Control())
            {
                System.Windows.Forms.Help.ShowHelp(control, HelpData.GetHelpFile(), System.Windows.Forms.HelpNavigator.TopicId, TicketNo.S38315.ToString());
            }
        }

        private void SetFocusToTheSelectedItem()
        {
            // No focus change happens when the row has no generated container or nothing is
            // selected.
            ListViewItem item = WarningList.ItemContainerGenerator.ContainerFromIndex(WarningList.SelectedIndex) as ListViewItem;
            if (item != null)
            {
                item.Focus();
            }
        }

        /// <summary>
        /// Keys are checked in the order Return, Escape, F1, using the current key state. If more
        /// than one is held, the first match wins, so Return takes priority.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                OkClick(sender, e);
                return;
            }

            if (Keyboard.IsKeyDown(Key.Escape))
            {
                this.DialogResult = false;
                this.Close();
                return;
            }

            if (Keyboard.IsKeyDown(Key.F1))
            {
                Help_Click(sender, e);
                return;
            }
        }

        /// <summary>
        /// A step happens only while focus is inside the list and a next or previous row exists. At
        /// either end the event is left unhandled.
        /// </summary>
        private void WarningList_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Down))
            {
                if (WarningList.IsKeyboardFocusWithin && WarningList.SelectedIndex + 1 < WarningList.Items.Count)
                {
                    WarningList.SelectedIndex++;
                    SetFocusToTheSelectedItem();
                    e.Handled = true;
                    return;
                }
            }
            else if (Keyboard.IsKeyDown(Key.Up))
            {
                if (WarningList.IsKeyboardFocusWithin && WarningList.SelectedIndex - 1 >= 0)
                {
                    WarningList.SelectedIndex--;
                    SetFocusToTheSelectedItem();
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Row 0 is selected only when focus arrives with no selection and no mouse button pressed,
        /// so a click still selects the clicked row.
        /// </summary>
        private void OnListViewGotFocus(object sender, RoutedEventArgs e)
        {
            if (WarningList.SelectedIndex < 0 &&
                Mouse.LeftButton != MouseButtonState.Pressed &&
                Mouse.RightButton != MouseButtonState.Pressed)
            {
                WarningList.SelectedIndex = 0;
                SetFocusToTheSelectedItem();
                e.Handled = true;
            }
        }
    }
}
