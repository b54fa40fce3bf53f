/*
 * Holds a preview scale factor and notifies bindings when it changes.
 */
namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    public class PreviewScale : BaseViewModel
    {
        private double m_scale;
        public static string ScalePropertyName = "Scale";

        public PreviewScale() 
        {
        }

        public PreviewScale(double scale) : this()
        {
            m_scale = scale;
        }

        public double Scale
        {
            get { return m_scale; }
            set
            {
                // Exact comparison suppresses a notification when the same value is assigned
                // again. The constructor writes the field directly and raises none.
                if (m_scale != value)
                {
                    m_scale = value;
                    OnPropertyChanged(ScalePropertyName);
                }
            }
        }
    }
}
