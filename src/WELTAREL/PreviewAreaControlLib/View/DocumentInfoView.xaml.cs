/*
 * Supports a document-info panel that shows a media size and a copies value, each behind a label.
 * The two converters prefix a bound string with a localized label that is looked up once per type.
 * The view holds a read-only dependency property that widens a copies column to an 18-unit margin
 * while true, and it re-applies that width whenever either bound text updates. On mouse enter and
 * leave, each text block is measured in its own font, and its grid's tooltip is shown only when
 * the text is wider than its column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization ;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// ValueConverter for the Media size label in langauge context.
    /// </summary>
    [System.Windows.Data.ValueConversion(typeof(System.String), typeof(System.String))]
    public class MediaSizeLabelConverter : System.Windows.Data.IValueConverter
    {
        // Hidden strings: each value is its own name.
        private const string msgQE2_M8_JM46 = "msgQE2_M8_JM46";

        /// <summary>
        /// Static initializer: the label is queried from LocalizationData once, when the type is
        /// first used, and every converter instance shares it.
        /// </summary>
        private static String m_MediaSizeLabel = LocalizationData.Query(msgQE2_M8_JM46);

        public String MediaSizeLabel
        {
            get { return (m_MediaSizeLabel); }
        }

        /// <summary>
        /// The value must be a string or null, since any other type throws on the cast. Null or
        /// empty input returns the bare label; otherwise the value is appended with no separator,
        /// so label L and value "A4" give L followed directly by "A4".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String retVal = MediaSizeLabel;
            String val = (String)value;
            if (val != null && val.Length > 0)
            {
                retVal += val;
            }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// ValueConverter for copies label in langauge context.
    /// </summary>
    [System.Windows.Data.ValueConversion(typeof(System.String), typeof(System.String))]
    public class CopiesLabelConverter : System.Windows.Data.IValueConverter
    {
        // Hidden strings: each value is its own name.
        private const string msgTFD_JB_2VR9 = "msgTFD_JB_2VR9";

        /// <summary>
        /// Looked up once at type initialization, like the media size label, and shared by all
        /// instances.
        /// </summary>
        private static String m_CopiesLabel = LocalizationData.Query(msgTFD_JB_2VR9);

        public String CopiesLabel
        {
            get { return (m_CopiesLabel); }
        }

        /// <summary>
        /// Same rule as the media size converter: null or empty input yields only the label, and
        /// otherwise the label and value are joined directly.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String retVal = CopiesLabel;
            String          val = (String)value;
            if (val != null && val.Length > 0)
            {
                retVal += val;
            }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Interaction logic for DocumentInfoView.xaml
    /// </summary>
    public partial class DocumentInfoView : UserControl
    {
        /// <summary>
        /// Width in device-independent units that CopiesTextColumn gets while CopiesTextClipping is
        /// true.
        /// </summary>
        private const int TOOLTIP_CLIPPING_MARGIN = 18;
        private static String CopiesTextClippingPath = ("CopiesTextClipping");

        /// <summary>
        /// Read-only attached property: code that holds this key sets it through the
        /// CopiesTextClipping wrapper. It defaults to false, and the change callback resizes the
        /// column only when the value actually changes.
        /// </summary>
        public static readonly DependencyPropertyKey CopiesTextClippingPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly(CopiesTextClippingPath,
            typeof(bool), typeof(DocumentInfoView), new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCopiesTextClippingPropertyChanged));

        public DocumentInfoView()
        {
            InitializeComponent();
        }

        public bool CopiesTextClipping
        {
            get {return (bool)GetValue(CopiesTextClippingPropertyKey.DependencyProperty);}
            set {SetValue(CopiesTextClippingPropertyKey, value);}
        }

        /// <summary>
        /// The cast assumes the property was set on a DocumentInfoView; if it is set on any other
        /// element through the key, the cast throws.
        /// </summary>
        static void OnCopiesTextClippingPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DocumentInfoView dInfoView = (DocumentInfoView)obj;
            dInfoView.copiesTextColumn();
        }

        /// <summary>
        /// Applies the current flag to the column: true gives 18 units, and false shrinks the
        /// column to zero width.
        /// </summary>
        private void copiesTextColumn()
        {
            if (CopiesTextClipping)
            {
                CopiesTextColumn.Width = new GridLength(TOOLTIP_CLIPPING_MARGIN);
            }
            else
            {
                CopiesTextColumn.Width = new GridLength(0);
            }
        }

        /// <summary>
        /// The tooltip is recomputed on both enter and leave, so the decision follows the text and
        /// column width at the moment of hovering.
        /// </summary>
        private void SizeMouseEnter(object sender, MouseEventArgs e)
        {
            ResetSizeTooltip();
        }

        private void SizeMouseLeave(object sender, MouseEventArgs e)
        {
            ResetSizeTooltip();
        }

        /// <summary>
        /// Binding updates re-apply the column width, because the change callback does not run when
        /// the flag itself is unchanged.
        /// </summary>
        private void SizeTargetUpdated(object sender, DataTransferEventArgs e)
        {
            copiesTextColumn();
        }

        private void CopiesTargetUpdated(object sender, DataTransferEventArgs e)
        {
            copiesTextColumn();
        }
        /// <summary>
        /// Measures txtSize's text in its font family, style, weight, stretch and size under the
        /// current culture. It returns the unwrapped width in device-independent units, or 0 for
        /// null or empty text.
        /// </summary>
        private double GetTextWidth()
        {
            if (txtSize.Text != null && txtSize.Text.Length > 0)
            {
                Typeface typeface = new Typeface(txtSize.FontFamily, txtSize.FontStyle, txtSize.FontWeight, txtSize.FontStretch);
                FormattedText formattedText = new FormattedText(
                                                                 txtSize.Text,
                                                                 CultureInfo.CurrentCulture,
                                                                 txtSize.FlowDirection,
                                                                 typeface,
                                                                 txtSize.FontSize,
                                                                 txtSize.Foreground
                            );

                return formattedText.Width;
            }
            return 0;
        }

        /// <summary>
        /// Same measurement as GetTextWidth, applied to txtCopies.
        /// </summary>
        private double GetTextWidth1()
        {


            if (txtCopies.Text != null && txtCopies.Text.Length > 0)
            {
                Typeface typeface = new Typeface(txtCopies.FontFamily, txtCopies.FontStyle, txtCopies.FontWeight, txtCopies.FontStretch);
                FormattedText formattedText = new FormattedText(
                                                                 txtCopies.Text,
                                                                 CultureInfo.CurrentCulture,
                                                                 txtCopies.FlowDirection,
                                                                 typeface,
                                                                 txtCopies.FontSize,
                                                                 txtCopies.Foreground
                            );

                return formattedText.Width;
            }
            return 0;
        }
        /// <summary>
        /// Resets the tooltip and determines visiblity depending on whether text is clipped.
        /// </summary>
        private void ResetCopiesTooltip()
        {
            Boolean copiesTruncated = false;

            if (txtCopies.Text != null && txtCopies.Text.Length > 0)
            {
                // Text counts as truncated only when its measured width exceeds the column's
                // rendered width. For example, 120 against an ActualWidth of 100 shows the
                // tooltip, while 80 hides it.
                copiesTruncated = GetTextWidth1() > CopiesColumn.ActualWidth;
            }

            txtTo.Text = txtCopies.Text;

            // The grid's ToolTip must be a ToolTip object; a plain string or other content throws
            // on this cast.
            ToolTip tip = (ToolTip)gridCopies.ToolTip;

            tip.Visibility = copiesTruncated ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Resets the tooltip and determines visiblity depending on whether text is clipped.
        /// </summary>
        private void ResetSizeTooltip()
        {
            Boolean sizeTruncated = false;

            if (txtSize.Text != null && txtSize.Text.Length > 0)
            {
                // Same test as for the copies text, made against SizeColumn's rendered width.
                sizeTruncated = GetTextWidth() > SizeColumn.ActualWidth;
            }

            txtFrom.Text = txtSize.Text;

            ToolTip tip = (ToolTip)gridSize.ToolTip;

            tip.Visibility = sizeTruncated ? Visibility.Visible : Visibility.Hidden;

        }

        private void CopiesMouseEnter(object sender, MouseEventArgs e)
        {
            ResetCopiesTooltip();
        }

        private void CopiesMouseLeave(object sender, MouseEventArgs e)
        {
            ResetCopiesTooltip();
        }
    }
}
