/*
 * Records whether each zoom state has been visited, using five independent boolean flags: maximum,
 * actual size, fit page, fit width or height, and minimum. All flags start false. The setters
 * store the value without raising change notifications, and nothing here links one flag to
 * another.
 */
namespace WELTAREL.PreviewAreaControlLib.Model
{
    public class ToolTipStateModel : IToolTipStateModel
    {
        public bool ZoomMaximumStateVisited
        {
            get
            {
                return _zoomMaximumStateVisited;
            }
            set
            {
                _zoomMaximumStateVisited = value;
            }
        }

        public bool ZoomActualStateVisited
        {
            get
            {
                return _zoomActualStateVisited;
            }
            set
            {
                _zoomActualStateVisited = value;
            }
        }

        public bool ZoomFitPageStateVisited
        {
            get
            {
                return _zoomFitPageStateVisited;
            }
            set
            {
                _zoomFitPageStateVisited = value;
            }
        }

        public bool ZoomFitWidthOrHeightStateVisited
        {
            get
            {
                return _zoomFitWidthOrHeightStateVisited;
            }
            set
            {
                _zoomFitWidthOrHeightStateVisited = value;
            }
        }

        public bool ZoomMinimumStateVisited
        {
            get
            {
                return _zoomMinimumStateVisited;
            }
            set
            {
                _zoomMinimumStateVisited = value;
            }
        }

        private bool _zoomMaximumStateVisited;

        private bool _zoomActualStateVisited;

        private bool _zoomFitPageStateVisited;

        private bool _zoomFitWidthOrHeightStateVisited;

        private bool _zoomMinimumStateVisited;
    }
}
