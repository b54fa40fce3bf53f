/*
 * Code-behind for a zoom control: the constructor sets localized tooltips and automation names on
 * the zoom buttons and hooks load, resize and copy handlers. Typed and pasted text for the zoom
 * box is checked by building the text the box would hold after the edit and matching it, trimmed,
 * against five anchored patterns; rejected input is dropped. Enter commits the box's text to its
 * binding source, and losing focus reloads the text from the source. Focus, double click and the
 * first click on an unfocused box all select its whole text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Globalization;
using System.Text.RegularExpressions;

using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// DisplayOptionsView.xaml の相互作用ロジック
    /// </summary>
    public partial class DisplayOptionsView : UserControl
    {
        /// <summary>
        /// ズーム値 '%' 部分
        /// </summary>
        private string _percentage;

        /// <summary>
        /// 拡大/縮小ボタン ツールチップ設定
        /// </summary>
        public DisplayOptionsView() {
            InitializeComponent();
            _zoomInButton.ToolTip = LocalizationData.Query(QueryId._Z_ZOOM_OPTION_ZOOM_IN_TOOLTIP);
            _zoomOutButton.ToolTip = LocalizationData.Query(QueryId._Z_ZOOM_OPTION_ZOOM_OUT_TOOLTIP);

            // Automation names reuse the tooltip strings, so assistive tools announce the same
            // text shown on hover.
            AutomationProperties.SetName(_zoomInButton, LocalizationData.Query(QueryId._Z_ZOOM_OPTION_ZOOM_IN_TOOLTIP));
            AutomationProperties.SetName(_zoomOutButton, LocalizationData.Query(QueryId._Z_ZOOM_OPTION_ZOOM_OUT_TOOLTIP));

            _percentage = LocalizationData.Query(QueryId._Z_ZOOM_UNITS);
            this.Loaded += OnLoaded;
            this.SizeChanged += OnSizeChanged;
            // Only drag-and-drop copies out of the zoom box are cancelled; ordinary clipboard
            // copies still go through.
            DataObject.AddCopyingHandler(_zoomValueTextBox, OnTextCopying);
        }

        private void OnTextCopying(object sender, DataObjectCopyingEventArgs e) {
            if (e.IsDragDrop) {
                e.CancelCommand();
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e) {
            if (e.HeightChanged) {
                // The panel follows the control's height but is capped at its MaxHeight, e.g. an
                // actual height of 500 with MaxHeight 300 gives 300.
                _expandableControls.Height = Math.Min(_expandableControls.MaxHeight, this.ActualHeight);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            // Unsubscribing first makes the setup run only on the first Loaded, even if the
            // control is loaded again later.
            this.Loaded -= OnLoaded;
            AddMouseItemControlEvent();
        }

        /// <summary>
        ///  MouseItemControlEvent追加
        /// </summary>
        private void AddMouseItemControlEvent() {
        }

        /// <summary>
        /// スペースキー Handled設定
        /// </summary>
        private void OnZoomValuePreviewKeyDown(object sender, KeyEventArgs e) {
            // Marking Space handled keeps it from reaching the box, so a space can't be entered by
            // this key.
            if (e.Key == Key.Space) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enterキーで入力値を確定
        /// </summary>
        private void OnZoomValueKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                // Enter commits the typed text to the bound source right away.
                _zoomValueTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }

        /// <summary>
        /// フォーカスが外れた時の処理
        /// </summary>
        private void OnZoomValueLostFocus(object sender, RoutedEventArgs e) {
            // Reloading from the source replaces any edit that was not committed with Enter by the
            // source's current value.
            _zoomValueTextBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        /// <summary>
        /// テキスト入力
        /// </summary>
        private void OnZoomValuePreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Handled rejects the keystroke; the check covers the whole resulting text, not just
            // the typed characters.
            e.Handled = !IsValidInput(e.Text);
        }

        /// <summary>
        /// テキスト貼付け
        /// </summary>
        private void OnZoomValuePasting(object sender, DataObjectPastingEventArgs e) {
            // A paste with no string data is cancelled; a string paste is checked the same way as
            // typed text.
            if (e.DataObject.GetDataPresent(typeof(String))) {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!IsValidInput(text)) {
                    e.CancelCommand();
                }
            }
            else {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// 入力文字チェック
        /// </summary>
        private bool IsValid(string str) {
            string p = QueryId._Z_PERCENT;
            // Only the decimal separator is escaped, so "." for a culture that uses it matches a
            // literal dot; p, d and s go in unescaped and act as pattern fragments.
            string n = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            string d = QueryId._Z_DIGIT;
            string s = QueryId._Z_INIT_SP;
            // Each pattern is anchored with ^ and $, so the whole trimmed text must match one of
            // the five.
            Regex reg1 = new Regex(@"^" + p + s + "$");
            Regex reg2 = new Regex(@"^" + p + s + d + n + d + s + "$");
            Regex reg3 = new Regex(@"^" + s + d + n + d + s + "$");
            Regex reg4 = new Regex(@"^" + s + d + n + d + p + s + "$");
            Regex reg5 = new Regex(@"^" + p + s + d + n + d + p + s + "$");
            return (reg1.IsMatch(str) || reg2.IsMatch(str) || 
                    reg3.IsMatch(str) || reg4.IsMatch(str) || 
                    reg5.IsMatch(str));
        }

        /// <summary>
        /// 入力文字チェック
        /// </summary>
        private bool IsValidInput(string str) {
            string newText = "";

            //選択範囲に入力文字列セット
            if (_zoomValueTextBox.SelectionLength > 0) {
                // The input replaces the selected range, e.g. "125" with start 1 and length 1
                // selected and input "5" gives "155".
                newText = _zoomValueTextBox.Text.Remove(_zoomValueTextBox.SelectionStart, _zoomValueTextBox.SelectionLength).Insert(_zoomValueTextBox.SelectionStart, str ?? "");

                //選択範囲がない場合は 入力文字列をカーソル位置に挿入
            }
            else {
                newText = _zoomValueTextBox.Text.Insert(_zoomValueTextBox.SelectionStart, str);
            }

            //文字結合したものをチェック
            return IsValid(newText.Trim());
        }

        /// <summary>
        /// 全選択
        /// </summary>
        private void _zoomValueTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            TextBox theTextBox = sender as TextBox;
            if (theTextBox != null) {
                theTextBox.SelectAll();
            }
        }

        /// <summary>
        /// 全選択
        /// </summary>
        private void _zoomValueTextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            TextBox theTextBox = sender as TextBox;
            if (theTextBox != null) {
                theTextBox.SelectAll();
            }
        }

        /// <summary>
        /// 全選択
        /// </summary>
        private void _zoomValueTextBox_PreviewMouseLeftButtonDown(object sender, RoutedEventArgs e) {
            TextBox theTextBox = sender as TextBox;
            if (theTextBox != null) {
                // A click on a focused box is left alone so the caret lands normally; the first
                // click instead focuses and selects all, and Handled stops the box from moving the
                // caret and clearing that selection.
                if (theTextBox.IsFocused) {
                    return;
                }
                theTextBox.SelectAll();
                Keyboard.Focus(theTextBox);
                e.Handled = true;
            }
        }
    }
}
