using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Localization;
using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;
using WELTAREL.PreviewAreaControlLib;
using WELTAREL.PrintPreview.Localization;

namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// The main window of the application: the menu of the application's commands, which the
    /// PrintPreviewController binds on this window, and the areas it hands to the controller (job
    /// list, warnings, print savings, preview area, page editor).
    /// </summary>
    public partial class PrintPreviewMainWindow : Window, IPrintPreviewAppView
    {
        /// <summary>
        /// FLASHWINFO flags: flash caption and taskbar button until the window comes to the
        /// foreground.
        /// </summary>
        private const uint FLASHW_ALL = 0x00000003;
        private const uint FLASHW_TIMERNOFG = 0x0000000C;

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        public PrintPreviewMainWindow()
        {
            InitializeComponent();
            // The zoom, pan and page selection commands carry no text of their own; their items
            // take the captions the preview area and the page editor give the same actions. The
            // other commands without text show their command name.
            menuItemZoomIn.Header = LocalizationData.Query(Constant.ZoomIn);
            menuItemZoomOut.Header = LocalizationData.Query(Constant.ZoomOut);
            menuItemPanUp.Header = LocalizationData.Query(Constant.PanUp);
            menuItemPanDown.Header = LocalizationData.Query(Constant.PanDown);
            menuItemPanLeft.Header = LocalizationData.Query(Constant.PanLeft);
            menuItemPanRight.Header = LocalizationData.Query(Constant.PanRight);
            menuItemSelectNextPage.Header = LocalizationData.Query(LocDatabase.PageEditorNextPageBtnTooltip);
            menuItemSelectPreviousPage.Header = LocalizationData.Query(LocDatabase.PageEditorPreviousPageBtnTooltip);
            menuItemAddNextPageToSelection.Header = nameof(PrintPreviewCommands.AddNextPageToSelection);
            menuItemAddPreviousPageToSelection.Header = nameof(PrintPreviewCommands.AddPreviousPageToSelection);
            menuItemWarningSettings.Header = StringResources.bgf();
            menuItemSaveSpoolXps.Header = StringResources.bgj();
            menuItemSavePreviewXps.Header = StringResources.bgk();
        }

        public IPreviewArea PreviewDisplay
        {
            get { return previewArea; }
        }

        public FrameworkElement PageEditor
        {
            get { return pageEditorView; }
        }

        public IPageEditorLogicalPageDocumentView PageEditorProperties
        {
            get { return pageEditorView; }
        }

        public FrameworkElement JobList
        {
            get { return jobListView; }
        }

        public FrameworkElement Warnings
        {
            get { return warningSummaryView; }
        }

        public FrameworkElement WarningNavigation
        {
            get { return warningNavigationView; }
        }

        public FrameworkElement PrintSavings
        {
            get { return printSavingsDiagram; }
        }

        public Window WindowInstance
        {
            get { return this; }
        }

        public void OpenView()
        {
            Show();
        }

        public void CloseView()
        {
            Close();
        }

        /// <summary>
        /// Shows a message box owned by this window; a missing icon, button set or default
        /// answer falls back to none, OK and none.
        /// </summary>
        public MessageResult ShowMessage(string message, string caption, MessageIcon? icon, MessageResponse? possibleResponse, MessageResult? defaultResult)
        {
            MessageBoxImage image = MessageBoxImage.None;
            switch (icon.GetValueOrDefault(MessageIcon.None))
            {
                case MessageIcon.Information:
                    image = MessageBoxImage.Information;
                    break;
                case MessageIcon.Question:
                    image = MessageBoxImage.Question;
                    break;
                case MessageIcon.Warning:
                    image = MessageBoxImage.Warning;
                    break;
                case MessageIcon.Error:
                    image = MessageBoxImage.Error;
                    break;
            }
            MessageBoxButton button = MessageBoxButton.OK;
            switch (possibleResponse.GetValueOrDefault(MessageResponse.OK))
            {
                case MessageResponse.OKCancel:
                    button = MessageBoxButton.OKCancel;
                    break;
                case MessageResponse.YesNoCancel:
                    button = MessageBoxButton.YesNoCancel;
                    break;
                case MessageResponse.YesNo:
                    button = MessageBoxButton.YesNo;
                    break;
            }
            MessageBoxResult result = MessageBox.Show(this, message, caption, button, image, ToMessageBoxResult(defaultResult.GetValueOrDefault(MessageResult.None)));
            switch (result)
            {
                case MessageBoxResult.OK:
                    return MessageResult.OK;
                case MessageBoxResult.Cancel:
                    return MessageResult.Cancel;
                case MessageBoxResult.Yes:
                    return MessageResult.Yes;
                case MessageBoxResult.No:
                    return MessageResult.No;
                default:
                    return MessageResult.None;
            }
        }

        private static MessageBoxResult ToMessageBoxResult(MessageResult result)
        {
            switch (result)
            {
                case MessageResult.OK:
                    return MessageBoxResult.OK;
                case MessageResult.Cancel:
                    return MessageBoxResult.Cancel;
                case MessageResult.Yes:
                    return MessageBoxResult.Yes;
                case MessageResult.No:
                    return MessageBoxResult.No;
                default:
                    return MessageBoxResult.None;
            }
        }

        public bool SaveFileAs(out string filename)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.DefaultExt = StringResources.strXPSFileExtension();
            bool? result = saveFileDialog.ShowDialog(this);
            filename = saveFileDialog.FileName;
            return result == true;
        }

        /// <summary>
        /// Handles the controller's FlashingWindowChecked: flashes the window until the user
        /// brings it to the foreground.
        /// </summary>
        public void PrintPreviewMainWindow_FlashWindow(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                FLASHWINFO flashInfo = new FLASHWINFO();
                flashInfo.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
                flashInfo.hwnd = new WindowInteropHelper(this).Handle;
                flashInfo.dwFlags = FLASHW_ALL | FLASHW_TIMERNOFG;
                flashInfo.uCount = uint.MaxValue;
                flashInfo.dwTimeout = 0;
                FlashWindowEx(ref flashInfo);
            }));
        }
    }
}
