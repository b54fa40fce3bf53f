namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Model holding the available zoom steps.
    /// </summary>
    public class ZoomModel : BaseModel
    {
        /// <summary>
        /// Zoom value that corresponds to 100 percent.
        /// </summary>
        public const double ZOOM_FACTOR = 1000d;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomModel"/> class.
        /// </summary>
        public ZoomModel()
        {
        }

        /// <summary>
        /// The list of selectable zoom values.
        /// </summary>
        public static readonly uint[] ZoomList = new uint[] { 1, 10, 63, 125, 250, 333, 500, 667, 750, 1000, 1250, 1500, 2000, 3000, 4000, 6000 };
    }
}
