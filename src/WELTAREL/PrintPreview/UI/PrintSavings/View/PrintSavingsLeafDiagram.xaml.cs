/*
 * Shows a print-savings percentage as a text label and a row of seven leaf images, plus an
 * optional page-count tooltip. Setting PrintSavingsPercentage first runs the coerce callback,
 * which clamps the value to 0–100. The change callback then calls UpdatePrintSavings, which
 * formats the label and maps the value to a count of full leaves that SetLeavesOpacity applies.
 * Setting either count text calls UpdatePageDataCounter, which fills the tooltip only when both
 * texts are non-empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreview.UI.PrintSavings.View
{
    /// <summary>
    /// PrintSavingsControl Diagram
    /// </summary>
    public partial class PrintSavingsLeafDiagram : UserControl
    {

        /// <summary>
        /// Instance of print savings custome control
        /// </summary>
        public static readonly DependencyProperty PrintSavingsPercentageProperty = 
            DependencyProperty.Register(Keys.PrintSavingsPercentage, typeof(double), typeof(PrintSavingsLeafDiagram),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(PrintSavingsCounterUpdated),
            new CoerceValueCallback(ValidatePrintSavingsPercentage)));
        /// <summary>
        /// Text of the original page count
        /// </summary>
        public static readonly DependencyProperty OriginalPageCountTextProperty =
            DependencyProperty.Register(Keys.OriginalPageCountText, typeof(string), typeof(PrintSavingsLeafDiagram),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(PageCountTextUpdated)));
        /// <summary>
        /// Text of the output sheet count
        /// </summary>
        public static readonly DependencyProperty OutputSheetCountTextProperty =
            DependencyProperty.Register(Keys.OutputSheetCountText, typeof(string), typeof(PrintSavingsLeafDiagram),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(SheetCountTextUpdated)));


        /// <summary>
        /// Localized format read in the constructor; UpdatePrintSavings passes it the rounded
        /// percentage as its only argument.
        /// </summary>
        private string m_strPrintSavinsLabelFormat;

        /// <summary>
        /// Last label text built by UpdatePrintSavings; it starts as Keys.NullLeafLabel and is
        /// replaced on every update.
        /// </summary>
        private string m_strPrintSavingsLabel = Keys.NullLeafLabel;


        /// <summary>
        /// Percentage of print savings
        /// </summary>
        public double PrintSavingsPercentage
        {
            get { return (double)GetValue(PrintSavingsPercentageProperty); }
            set { SetValue(PrintSavingsPercentageProperty, value); }
        }

        /// <summary>
        /// Text for OriginalPageCount
        /// </summary>
        public string OriginalPageCountText
        {
            get { return (string)GetValue(OriginalPageCountTextProperty); }
            set { SetValue(OriginalPageCountTextProperty, value); }
        }

        /// <summary>
        /// Text for Sheet count
        /// </summary>
        public string OutputSheetCountText
        {
            get { return (string)GetValue(OutputSheetCountTextProperty); }
            set { SetValue(OutputSheetCountTextProperty, value); }
        }
      

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintSavingsLeafDiagram()
        {
            InitializeComponent();
            // The format must be stored here, before any update runs, because UpdatePrintSavings
            // formats the label with it.
            m_strPrintSavinsLabelFormat = LocalizationData.Query(Keys.PrintSavingsLeafLabel);
            textblockPageCount.Text = LocalizationData.Query(Keys.PrintSavingsLeafPageCount);
        }

        /// <summary>
        /// Event handler for PrintSavingsPercentageProperty changed in print savings 
        /// to update label
        /// </summary>
        private static void PrintSavingsCounterUpdated(
            DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // This callback is registered only for this class, so sender is the control whose
            // percentage changed.
            PrintSavingsLeafDiagram printSavingsControl = sender as PrintSavingsLeafDiagram;
            printSavingsControl.UpdatePrintSavings();           
        }

        /// <summary>
        /// Event handler for OriginalPageCountText property changes
        /// </summary>
        private static void PageCountTextUpdated(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PrintSavingsLeafDiagram printSavingsControl = sender as PrintSavingsLeafDiagram;
            // Both count properties share one refresh because the tooltip needs both texts at
            // once.
            printSavingsControl.UpdatePageDataCounter();
        }

        /// <summary>
        /// Event handler for OutputSheetCountText property changes
        /// </summary>
        private static void SheetCountTextUpdated(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            PrintSavingsLeafDiagram printSavingsControl = sender as PrintSavingsLeafDiagram;
            printSavingsControl.UpdatePageDataCounter();
        }

        /// <summary>
        /// Update the page data counter
        /// </summary>
        private void UpdatePageDataCounter()
        {

            // The tooltip is shown only when both texts are non-null and non-empty. If either is
            // missing, the tooltip is collapsed and the two text boxes keep whatever they last
            // showed.
            if ((OutputSheetCountText != null && OutputSheetCountText.Length > 0) && (OriginalPageCountText != null && OriginalPageCountText.Length > 0))
            {
                textboxOriginalPageCount.Text = OriginalPageCountText;
                textboxSheetCount.Text = OutputSheetCountText;
                toolTipOriginalPageCount.Visibility = Visibility.Visible;
            }
            else
            {
                toolTipOriginalPageCount.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Update Print Savings
        /// </summary>
        private void UpdatePrintSavings()
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number,
            // so 40.4 shows as 40 and 52.5 as 52. The leaf count below uses the unrounded value,
            // so 52.5 still gets 5 leaves.
            int iPrintSavingPercentage = Convert.ToInt32(PrintSavingsPercentage);
            m_strPrintSavingsLabel = string.Format(m_strPrintSavinsLabelFormat, iPrintSavingPercentage);
            textblockPrintSavingsLabel.Text = m_strPrintSavingsLabel;

            // Stays 0 when the percentage is exactly 0, which leaves all leaves dimmed. The coerce
            // callback keeps the value within 0–100, so the ranges below cover every other value.
            // For example, 40 falls in (33, 52] and gives 4 full leaves.
            int iNumOfLeavesFull = 0;

            if (PrintSavingsPercentage > 0 && PrintSavingsPercentage <= 6)
            {
                iNumOfLeavesFull = 1;
            }
            else if (PrintSavingsPercentage > 6 && PrintSavingsPercentage <= 17)
            {
                iNumOfLeavesFull = 2;
            }
            else if (PrintSavingsPercentage > 17 && PrintSavingsPercentage <= 33)
            {
                iNumOfLeavesFull = 3;
            }
            else if (PrintSavingsPercentage > 33 && PrintSavingsPercentage <= 52)
            {
                iNumOfLeavesFull = 4;
            }
            else if (PrintSavingsPercentage > 52 && PrintSavingsPercentage <= 71)
            {
                iNumOfLeavesFull = 5;
            }
            else if (PrintSavingsPercentage > 71 && PrintSavingsPercentage <= 90)
            {
                iNumOfLeavesFull = 6;
            }
            else if (PrintSavingsPercentage > 90 && PrintSavingsPercentage <= 100)
            {
                iNumOfLeavesFull = 7;
            }

            SetLeavesOpacity(iNumOfLeavesFull);

        }

        /// <summary>
        /// Set the opacity for the leaves based on the current print saving percentage
        /// </summary>
        private void SetLeavesOpacity(int iNumOfLeavesFull)
        {
            // Leaf elements are looked up by name, as this key followed by 1 to 7; a name that is
            // not found is skipped.
            string strLeaf = Keys.PrintSavingsLeaf;
            for (int i = 1; i <= iNumOfLeavesFull; i++)
            {
                Image leaf = (Image)this.FindName(strLeaf + i.ToString());
                if (leaf != null)
                {
                    leaf.Opacity = 1;
                }
            }
            // Dims the remaining leaves up to the seventh. For example, 3 full leaves puts leaves
            // 1–3 at opacity 1 and 4–7 at 0.25, and 0 dims all seven.
            for (int i = iNumOfLeavesFull + 1; i <= 7; i++)
            {
                Image leaf = (Image)this.FindName(strLeaf + i.ToString());
                if (leaf != null)
                {
                    leaf.Opacity = 0.25;
                }
            }
        }       

        /// <summary>
        /// Event handler for control Loaded
        /// </summary>
        private void PrintSavingsControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Needed because the change callback fires only when the value actually changes. A
            // control left at its default value would otherwise never get its label text or leaf
            // opacities set.
            UpdatePrintSavings();
        }

        /// <summary>
        /// Coerce callback for PrintSavingsPercentage that clamps the value before it is stored: -5
        /// becomes 0, 130 becomes 100, and values in range pass through unchanged.
        /// </summary>
        private static object ValidatePrintSavingsPercentage(DependencyObject d, object baseValue)
        {
            double value = (double)baseValue;
            if (value < 0)
                return 0d;
            else if (value > 100)
                return 100d;
            return value;

        }

    }
}
