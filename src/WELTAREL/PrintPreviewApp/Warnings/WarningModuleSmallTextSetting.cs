/*
 * Small-text advice setting holding whether the warning is on and the character size limit, both
 * fixed by the constructor since the setters are private.
 */
using WELTAREL.PrintPreviewApp.JobListArea;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.Warnings.ViewModel;
using WELTAREL.PrintPreviewApp.PrintSavings.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel;

using PageEditorLib.PageEditorWarnings;

using System.Windows;
using WELTAREL.PrintPreview.Localization;

using DorviVan;

namespace WELTAREL.PrintPreviewApp.Warnings
{    
    /// <summary>
    /// Small Text setting 
    /// </summary>
    public class WarningModuleSmallTextSetting : ISmallCharPrintAdviceSetting
    {
        /// <summary>
        /// Smallchar
        /// </summary>
        public bool SmallChar { get; private set; }
        /// <summary>
        /// CharSize
        /// </summary>
        public uint CharSize { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="warningOn">True</param>
        /// <param name="charSize">Character size</param>
        public WarningModuleSmallTextSetting(bool warningOn, uint charSize)
        {
            // The warningOn argument is stored as SmallChar.
            SmallChar = warningOn;
            // The size is stored unchecked, so any value including zero is accepted.
            CharSize = charSize;
        }
    }
}
