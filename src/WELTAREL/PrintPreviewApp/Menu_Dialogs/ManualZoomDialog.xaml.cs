/*
 * A dialog where the user enters a zoom percentage; the result is returned through ZoomValueResult
 * and DialogResult. Typed and pasted input is screened first: each edit is applied to a copy of
 * the current text and selection, and the edit is kept only if the result matches one of five
 * anchored patterns. The patterns are built from the pattern constants and the current culture's
 * decimal separator. Enter calls importButton_Click and Escape calls cancelButton_Click.
 * Drag-copying out of the text box is blocked, and focusing or double-clicking a text box selects
 * all its text.
 */
namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows;
    using WELTAREL.PrintPreviewApp.UTIL;
    using WELTAREL.PrintPreview.Localization;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// Interaction logic for ManualZoomDialog.xaml
    /// </summary>
    public partial class ManualZoomDialog : Window, IManualZoomDialog
    {
        // Hidden strings: each value is its own name.
        private const string D_NUMBER = "D_NUMBER";
        /// <summary>
        /// Like D_NUMBER, these are joined into regular expressions by TestTextInFhorint, so their
        /// contents are read as pattern syntax rather than literal text.
        /// </summary>
        private const string D_LESSTHANO = "D_LESSTHANO";
        private const string D_ZERONINE = "D_ZERONINE";

        /// <summary>
        /// Set only through the write-only NumberFormatter property and may stay null, in which
        /// case importButton_Click skips it.
        /// </summary>
        private IStringFormatter formatter;
        private double zoomValueResult;

        #region public properties

        /// <summary>
        /// Gets or Sets the value of the zoom in the dialog.
        /// </summary>
        public double ZoomValueResult
        {
            get { return this.zoomValueResult; }
            // Assigning the value also rewrites the text box, selects all of it and focuses it, so
            // the next keystroke replaces the whole number.
            set
            {
                this.zoomValueResult = value;
                // ToString uses the current culture, so 12.5 shows as "12,5" under a comma-decimal
                // culture, the same separator TestTextInFhorint accepts.
                this.zoomInputTextBox.Text = value.ToString();
                this.zoomInputTextBox.SelectAll();
                this.zoomInputTextBox.Focus();
            }
        }

        #endregion

        #region public methods

        public ManualZoomDialog()
        {
            // Must run first because it creates the named controls that the lines below write to.
            InitializeComponent();

            this.Title = LocalizationData.Query(LocalID.ID_TITLE_MANUAL_ZOOM_DIALOG);
            this.zoomLevelPromptLabel.Content = LocalizationData.Query(LocalID.ID_ZOOM_DIALOG_PROMPT);
            this.okCancelPromptText.Text = LocalizationData.Query(LocalID.ID_ZOOM_DIALOG_PERCENT);
            this.okButton.Content = LocalizationData.Query(LocalID.ID_BUTTON_OK);
            this.cancelButton.Content = LocalizationData.Query(LocalID.ID_BUTTON_CANCEL);

            // Routes copy operations from the input box through TestCopyText.
            DataObject.AddCopyingHandler(this.zoomInputTextBox, TestCopyText);
        }

        /// <summary>
        /// Write-only; the formatter is called when the dialog accepts input.
        /// </summary>
        public IStringFormatter NumberFormatter
        {
            set { this.formatter = value; }
        }

        #endregion

        #region private methods

        private void importButton_Click(object _sender, EventArgs _e)
        {

            double buff;
            // TryParse uses the current culture, the same culture the input filter takes its
            // separator from.
            if (double.TryParse(zoomInputTextBox.Text, out buff))
            {
                if (this.formatter != null)
                {
                    // The value stored below is parsed directly from the text box, not taken from
                    // this call.
                    this.formatter.Convert(zoomInputTextBox.Text);
                }

                // Parse cannot fail here because TryParse just accepted the same text; for
                // example, "125" gives 125.0, and the setter writes it back to the box.
                this.ZoomValueResult = double.Parse(zoomInputTextBox.Text);
                this.DialogResult = true;

                return;
            }

            // Text that cannot be parsed, such as an empty box, also ends with DialogResult true,
            // and ZoomValueResult keeps its earlier value.
            this.DialogResult = true;
        }

        /// <summary>
        /// TestTextInFhorint.
        /// </summary>
        /// <param name="text">バッファに格納された入力テキスト</param>
        /// <returns>入力可能はtrue、入力不可はfalse</returns>
        private bool TestTextInFhorint(string text)
        {
            // An accepted string is built from three pieces: an integer part, a separator part and
            // a fraction part.
            string iPart = D_NUMBER;
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The separator is wrapped in a character class so that "." matches literally and not
            // as any character.
            string dPart = "[" + culture.NumberFormat.NumberDecimalSeparator + "]" + D_LESSTHANO;
            string fPart = D_ZERONINE;

            //正規表現
            Regex i_valueRegex = new Regex("^" + iPart + "$");
            // With the integer-only pattern above, the shapes accepted are integer,
            // integer+separator, separator, separator+fraction and integer+separator+fraction; the
            // regexes are rebuilt on every call.
            Regex ip_valueRegex = new Regex("^" + iPart + dPart + "$");
            Regex p_valueRegex = new Regex("^" + dPart + "$");
            Regex pf_valueRegex = new Regex("^" + dPart + fPart + "$");
            Regex ipf_valueRegex = new Regex("^" + iPart + dPart + fPart + "$");

            //正規表現制限に合致すればOK
            return (i_valueRegex.IsMatch(text)) || (ip_valueRegex.IsMatch(text)) || (p_valueRegex.IsMatch(text)) || (pf_valueRegex.IsMatch(text)) || (ipf_valueRegex.IsMatch(text));
        }


        /// <summary>
        /// TestText  Enable/Unable decision.
        /// </summary>
        /// <param name="text">入力されたテキスト</param>
        /// <returns>入力可能はtrue、入力不可はfalse</returns>
        private bool TestText(string text)
        {
            // Works out the text the box would hold after the input, so the whole resulting string
            // is checked rather than only the new characters.
            string bufText = "";

            if (this.zoomInputTextBox.SelectionLength > 0)
            {
                // With a selection, the input takes the selected text's place; for example, "125"
                // with "25" selected and input "0" gives "10".
                bufText = this.zoomInputTextBox.Text.Replace(this.zoomInputTextBox.SelectedText ?? "", text);
            }
            else
            {
                // Without a selection, the input goes in at the caret; for example, "12" with the
                // caret at 1 and input "5" gives "152".
                bufText = this.zoomInputTextBox.Text.Insert(this.zoomInputTextBox.SelectionStart, text);
            }

            // Surrounding whitespace is trimmed before matching.
            return TestTextInFhorint(bufText.Trim());
        }

        /// <summary>
        /// inputPreviewKeyDown.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void PreviewKeyDownSpace(object _sender, KeyEventArgs _e)
        {
            // Space is swallowed outright and never reaches the text box.
            if (_e.Key == Key.Space)
            {
                _e.Handled = true;
            }
        }


        /// <summary>
        /// inputPreviewTextInput.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void PreviewTextInput(object _sender, TextCompositionEventArgs _e)
        {
            // Marking the event handled throws away the typed text when the resulting string fails
            // the pattern check.
            _e.Handled = !TestText(_e.Text);
        }

        /// <summary>
        /// TestPaste.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void TestPaste(object _sender, DataObjectPastingEventArgs _e)
        {
            // Only string content is checked; a paste in any other format is refused.
            if (_e.DataObject.GetDataPresent(typeof(System.String)))
            {
                string clipboard = (string)_e.DataObject.GetData(typeof(string));
                // Pasted text goes through the same prediction and pattern check as typed text.
                if (!this.TestText(clipboard))
                {
                    _e.CancelCommand();
                }
            }
            else
            {
                _e.CancelCommand();
            }
        }

        /// <summary>
        /// cancelButton_Click.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void cancelButton_Click(object _sender, RoutedEventArgs _e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// KeyDown.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void Window_KeyDown(object _sender, KeyEventArgs _e)
        {
            // Reads the live keyboard state rather than the event's key, and Return wins when both
            // keys are down.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                // The OK handler does not use its arguments, so passing the key event here is
                // harmless.
                this.importButton_Click(_sender, _e);
                return;
            }

            if (Keyboard.IsKeyDown(Key.Escape))
            {
                this.cancelButton_Click(_sender, _e);
            }
        }

        /// <summary>
        /// GotKeyboardFocus.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void GotKeyboardFocus(object _sender, KeyboardFocusChangedEventArgs _e)
        {
            // Any TextBox sender has its text selected; other senders are ignored.
            TextBox textbox = _sender as TextBox;

            if (textbox != null)
            {
                textbox.SelectAll();
            }
        }

        /// <summary>
        /// MouseDoubleClick.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void MouseDoubleClick(object _sender, MouseButtonEventArgs _e)
        {
            TextBox textbox = _sender as TextBox;

            if (textbox != null)
            {
                textbox.SelectAll();
            }
        }

        /// <summary>
        /// TestCopyText.
        /// </summary>
        /// <param name="_sender">sender.</param>
        /// <param name="_e">e.</param>
        private void TestCopyText(object _sender, DataObjectCopyingEventArgs _e)
        {
            // Only drag-and-drop copies are cancelled, so text cannot be dragged out of the box,
            // while a clipboard copy still works.
            if (_e.IsDragDrop)
            {
                _e.CancelCommand();
            }
        }
        #endregion
    }
}
