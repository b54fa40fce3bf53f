/*
 * Setting that holds the printable area as a WPF Rect, passed once to the constructor and returned
 * unchanged.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    public class PrintableAreaSetting : ISetting
    {
        private Rect _printableArea;

        public PrintableAreaSetting(Rect printableArea)
        {
            _printableArea = printableArea;
        }

        public Rect PrintableArea
        {
            get { return _printableArea; }
        }
    }
}
