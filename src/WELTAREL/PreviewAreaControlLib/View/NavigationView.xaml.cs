/*
 * Code-behind for a page navigation and zoom bar. It sets localized tooltips and screen-reader
 * names on the four buttons, keeps the page-number text box to digits only, and refreshes that
 * box's binding on Return and on focus loss. When a page or zoom button becomes disabled while it
 * has keyboard focus, focus moves to another enabled button. A multi-value converter in the same
 * file builds the zoom label text from its bound values.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// Interaction logic for NavigationView.xaml
    /// </summary>
    public partial class NavigationView : UserControl
    {
        private string _zoomPercentText;

        public NavigationView()
        {
            InitializeComponent();

            _zoomPercentText = LocalizationData.Query(TicketNo.S38256);
            PreviousPageButton.ToolTip = LocalizationData.Query(TicketNo.S38219);
            NextPageButton.ToolTip = LocalizationData.Query(TicketNo.S38244);
            ZoomOutButton.ToolTip = LocalizationData.Query(TicketNo.S38239);
            ZoomInButton.ToolTip = LocalizationData.Query(TicketNo.S38242);

            // Automation names are set apart from the tooltips, so screen readers get their own
            // text for each button.
            AutomationProperties.SetName(PreviousPageButton, LocalizationData.Query(TicketNo.S38248));
            AutomationProperties.SetName(NextPageButton, LocalizationData.Query(TicketNo.S38249));
            AutomationProperties.SetName(ZoomOutButton, LocalizationData.Query(TicketNo.S38250));
            AutomationProperties.SetName(ZoomInButton, LocalizationData.Query(TicketNo.S38251));

            // Only drag-and-drop copies out of the page-number box are cancelled; keyboard and
            // menu copy still work.
            DataObject.AddCopyingHandler(PageNumberTextBox, OnPasteCopy);
        }

        private void OnPasteCopy(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Marking Space handled at the preview stage stops the text box from inserting it, so no
        /// space can be typed into the page number.
        /// </summary>
        private void PageNumberTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// On Return, UpdateSource pushes the typed number to the bound source, and UpdateTarget
        /// reads the source back. If the source changed or refused the value, the box then shows
        /// the value that is actually in effect.
        /// </summary>
        private void PageNumberTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BindingExpression bindingExpression = PageNumberTextBox.GetBindingExpression(TextBox.TextProperty);
                bindingExpression.UpdateSource();
                // When "Return" Key pressed, TargetUpdated event will not raise
                // So add this line to get consistent source value. 
                bindingExpression.UpdateTarget();
            }
        }

        /// <summary>
        /// Reloads the text from the bound source whenever the box loses focus, so it ends up
        /// showing the source's current page value.
        /// </summary>
        private void PageNumberTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            BindingExpression bindingExpression = PageNumberTextBox.GetBindingExpression(TextBox.TextProperty);
            bindingExpression.UpdateTarget();
        }

        /// <summary>
        /// Typed text gets through only if PasteValidate accepts it. For example, "5" is inserted,
        /// while "a" or "-" is swallowed.
        /// </summary>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !PasteValidate(e.Text);
        }

        /// <summary>
        /// Pasted data that is not a string is always refused. A string pastes only if every
        /// character is a digit, so "12" pastes but "1 2" and "12a" are cancelled.
        /// </summary>
        private void PageNumberTextBox_Paste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string text = (string)e.DataObject.GetData(typeof(string));
                if (!PasteValidate(text))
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
        /// Returns true only when the text has no space and every character is a digit. An empty
        /// string returns true because the loop never runs. Char.IsDigit accepts any Unicode
        /// decimal digit, not just 0 to 9.
        /// </summary>
        private bool PasteValidate(string text)
        {
            if (text.IndexOf(" ") >= 0)
            {
                return false;
            }

            foreach (Char c in text)
            {
                if (Char.IsDigit(c) == false)
                    return false;
            }

            return true;

        }

        /// <summary>
        /// Selecting the whole number on keyboard focus means the next digit typed replaces it.
        /// </summary>
        private void PageNumberTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
        
        /// <summary>
        /// A first click into an unfocused box would place the caret and drop any selection.
        /// Instead, this selects all, gives the box focus and marks the click handled. Once the box
        /// has focus, clicks place the caret as usual.
        /// </summary>
        private void PageNumberTextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (textBox != null)
            {
                if (!textBox.IsFocused)
                {
                    textBox.SelectAll();
                    Keyboard.Focus(textBox);
                    e.Handled = true;
                }
            }
        }
        
        /// <summary>
        /// All four IsEnabledChanged handlers call ChangeInputFocus, so any enable change makes it
        /// check again where focus sits.
        /// </summary>
        private void OnIsEnabledChanged_PreviousPageButton(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeInputFocus();
        }

        private void OnIsEnabledChanged_NextPageButton(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeInputFocus();
        }

        private void OnIsEnabledChanged_ZoomOutButton(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeInputFocus();
        }

        private void OnIsEnabledChanged_ZoomInButton(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeInputFocus();
        }

        /// <summary>
        /// If a disabled zoom button still has focus, focus moves to Next page when that button is
        /// enabled, and the method returns. Otherwise, if a disabled page button has focus, focus
        /// moves to Zoom out when that is enabled. For example, reaching the last page disables a
        /// focused Next button, so focus goes to Zoom out. If the fallback button is disabled too,
        /// focus is left where it is.
        /// </summary>
        private void ChangeInputFocus()
        {
            if ((!ZoomOutButton.IsEnabled && ZoomOutButton.IsKeyboardFocused) ||
                (!ZoomInButton.IsEnabled && ZoomInButton.IsKeyboardFocused))
            {
                if (NextPageButton.IsEnabled)
                {
                    Keyboard.Focus(NextPageButton);
                    return;
                }
            }

            if ((!NextPageButton.IsEnabled && NextPageButton.IsKeyboardFocused) ||
                (!PreviousPageButton.IsEnabled && PreviousPageButton.IsKeyboardFocused))
            {
                if (ZoomOutButton.IsEnabled)
                {
                    Keyboard.Focus(ZoomOutButton);
                }
            }
        }
    }

    /// <summary>
    /// With two values, Convert puts the localized text and a literal string first and then appends
    /// both values. With one value it returns that value's text, and with any other count it
    /// returns an empty string. ConvertBack throws, so the converter works only in one-way
    /// bindings.
    /// </summary>
    public class ZoomPercentFormatter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";

            if (values.Length == 2)
            {
                // The two values are joined with nothing between them. For example, the values 1
                // and 2 would end the result with "12".
                result = LocalizationData.Query(TicketNo.S38256) + "IGNORE THIS STRING" + values[0].ToString() + values[1].ToString();
            }
            else if (values.Length == 1)
            {
                result = values[0].ToString();
            }
            return result;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
