#region Using directives
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using System.IO;
using Microsoft.Win32;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrinterLib.Customize;
#endregion

namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// We always need a "main" window that is hoisted on initial application startup.
    /// Initializer of this singleton app begins here.
    /// </summary>
    public class SingleInstanceApplication : System.Windows.Application
    {
        // Hidden strings: each value is its own name.
        private const string msgAEXD_NB_ZWV_8 = "msgAEXD_NB_ZWV_8";
        private const string msgNXPAK1320M = "msgNXPAK1320M";
        private const string msgWQUDAZVB333Y = "msgWQUDAZVB333Y";
        private const string msginfo = "msginfo";
        private const string usage_mode = "usage_mode";

        /// <summary>
        /// PrintPreviewController is the main instance for the PrintPreview application.
        /// </summary>
        private PrintPreviewController m_PrintPreviewController;

        /// <summary>
        /// XPS Job Monitor
        /// </summary>
        private XpsJobMonitor m_JobMonitor;

        /// <summary>
        /// Job Monitor Thread
        /// </summary>
        private static ThreadStart m_jobMonitorThread;

        private void SetupAppResources()
        {
            // Set up a Language-compatible ResourceDictionary, then add that to the Application.
            ResourceDictionary rd = new ResourceDictionary();
            // Merged into application resources so every window can resolve the localized
            // resources from here.
            rd.Source = new Uri(msgAEXD_NB_ZWV_8);
            this.Resources.MergedDictionaries.Add(rd);

            // Let .Net know how we want app Exit to work.
            ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;
            // Exit runs only after startup reaches this point; earlier failures are cleaned up in
            // the catch block instead.
            Exit += new ExitEventHandler(SingleInstanceApplication_Exit);
        }

        private String GetRegistryKey()
        {
            String iniName = "";

            PrvCap printerData = PrvCapFactory.GetPrvCapData();

            // Without printer data, falls back to a fixed key name.
            if(printerData == null)
            {
                iniName = "AutomaticMapping";
            }
            else
            {
               iniName = printerData.Settings.RegistryPath.RegKeyWarningSetting.name.ToString();
            }

            return iniName;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
            base.OnStartup(e);

	            // A missing registry key fails the check; a missing or non-integer value passes,
	            // and only an integer other than 1 blocks start-up.
	            if (OsmodeChk())
	            {
	                SetupAppResources();
	                // Per the user registry value (event creation only), tell
	                // the collated backend-pdl Warnings whether to write event Warnings for us.
	                AutomaticRegistryValue arv = new AutomaticRegistryValue(GetRegistryKey());          
	                // Warnings must be configured before the controller and main window are
	                // created below.
	                PrintPreviewSettings.Warnings.Set(arv.Value);
	                // Instantiate the main window for the application, which is a singleton.
	                PrintPreviewMainWindow mainContent = new PrintPreviewMainWindow();
	                m_PrintPreviewController = new PrintPreviewController(mainContent, 
	                                                                      new PrintPreviewDialogsFactory());
	
	                m_PrintPreviewController.FlashingWindowChecked +=
	                        new FlashingWindowCheckedEventHandler (mainContent.PrintPreviewMainWindow_FlashWindow);
	
	                // Must be set before the window opens, since the shutdown mode ties the app's
	                // lifetime to this window.
	                MainWindow = mainContent;
	                mainContent.OpenView();
	
	                // Check for a job parameter to be sent to the main window on startup.
	                if (e.Args.Length > 0 && File.Exists(e.Args[0]))
	                {
	                    m_PrintPreviewController.AddJob(e.Args[0]);
	                    // The job file is consumed once; deleting it means the same file is never
	                    // queued again.
	                    File.Delete(e.Args[0]); // Remove after use
	                }
	                else
	                {
	                    InitJobMonitor();
	                }                                
	            }
	            else
	            {
	                MessageBox.Show(LocalizationData.Query(usage_mode), LocalizationData.Query(msginfo), MessageBoxButton.OK, MessageBoxImage.Error);
	                Application.Current.Shutdown();
	            }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                Console.WriteLine(exp.StackTrace);
                MessageBox.Show(exp.Message, LocalizationData.Query(msginfo), MessageBoxButton.OK, MessageBoxImage.Error);

                // If this was a thrown exception that was caused by the PrintPreviewController or related items having been 
                // initialized, clean up those items so we can start a new instance without errors from the old one.
                if (m_PrintPreviewController != null)
                {
                    // Shut down here because the Exit handler may not be registered yet when the
                    // failure happens early.
                    m_PrintPreviewController.Shutdown();
                }

                Application.Current.Shutdown();
            }
        }

        private bool OsmodeChk()
        {
            RegistryKey regkey ;            
            int? data = 0;
            regkey = Registry.LocalMachine.OpenSubKey(msgWQUDAZVB333Y);
            if (regkey == null)
            {
                return false;
            }
            data = regkey.GetValue(msgNXPAK1320M) as int?;
            
            // A null value, missing or not an integer, counts as allowed.
            if (data.HasValue && data != 1)
            {
                return false;
            }

            return true;
        }

        public void Activate(String iniFilename)
        {
            if (File.Exists(iniFilename))
            {
                // Runs the window flicker on the UI thread, since this may be called from another
                // thread.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, 
                                            new ThreadStart(
                                                delegate
                                                {
                                                    // Setting Topmost on and then off brings the window
                                                    // to the front without leaving it pinned above
                                                    // others.
                                                    this.MainWindow.Topmost = true;
                                                    this.MainWindow.Topmost = false;
                                                }
                                            )
                                           );


                // AddJob runs on the calling thread, not through the dispatcher.
                m_PrintPreviewController.AddJob(iniFilename);
                File.Delete(iniFilename); // Remove after use
            }
        }

        private void SingleInstanceApplication_Exit(object sender, ExitEventArgs e)
        {


            if (m_PrintPreviewController != null)
            {
                // The controller is shut down before the job monitor stops and is disposed last,
                // after both.
                m_PrintPreviewController.Shutdown();
            }

            if (m_JobMonitor != null)
            {
                m_JobMonitor.Stop();
            }

            if (m_PrintPreviewController != null)
            {
                m_PrintPreviewController.Dispose();
            }

            // Static rasterizer clean-up runs even when no controller was created.
            WELTAREL.Rasterizer.Rasterizers.EmperorRasterizer.CleanUp();            
        }

        private void InitJobMonitor()
        {
        }


    }
}
