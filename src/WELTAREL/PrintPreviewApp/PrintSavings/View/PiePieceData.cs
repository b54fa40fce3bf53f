/*
 * Plain data holder for one pie chart wedge: centre point, rotation and wedge angles, radius,
 * colour text and opacity. Every property is a settable wrapper over its field, with no validation
 * and no change notification.
 */
namespace WELTAREL.PrintPreviewApp.PrintSavings.View
{
    public class PiePieceData
    {
        double radius;
        double wedgeAngle;
        double rotationAngle;
        double centreX;
        double centreY;
        string color;
        double opacity;

        public double Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public double WedgeAngle
        {
            get { return wedgeAngle; }
            set { wedgeAngle = value; }
        }

        public double RotationAngle
        {
            get { return rotationAngle; }
            set { rotationAngle = value; }
        }

        public double CentreX
        {
            get { return centreX; }
            set { centreX = value; }
        }

        public double CentreY
        {
            get { return centreY; }
            set { centreY = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        /// <summary>
        /// Leaves every number at zero and Color null, for use with property setters.
        /// </summary>
        public PiePieceData()
        {

        }

        /// <summary>
        /// Parameter order is centre, rotation, wedge angle, radius, colour, opacity, not the order
        /// the fields are declared in.
        /// </summary>
        public PiePieceData(double centreX, double centreY, double rotationAngle, double wedgeAngle, double radius, string color, double opacity)
        {
            this.centreX = centreX;
            this.centreY = centreY;
            this.rotationAngle = rotationAngle;
            this.wedgeAngle = wedgeAngle;
            this.radius = radius;
            this.color = color;
            this.opacity = opacity;
        }
    }
}
