/*
 * Keeps the zoom scale, zoom mode, rotation and scroll offset of a single-page preview, and
 * recomputes them against an IPreviewDisplayContentManager that supplies the viewport size,
 * content size and fit scales. Most public changes follow the same sequence: compute a new scale
 * or rotation, remap the offset so the same content stays in view, clamp it through
 * AdjustOffsetWhenSizeChange and ValidateOffset, then raise DisplayStateChanged. Zoom steps come
 * from ZoomModel.ZoomList entries divided by 1000, mixed with the fit-to-page and fit-to-width
 * scales. ZoomMode and ResetZoom apply a fit mode once and then drop back to Manual, while
 * SetToDefault leaves FitPage in place, so the next rotation or first sizing refits.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace WELTAREL.PreviewAreaControlLib.Model
{
	public class OnePagePreviewDisplayStateModel : IPreviewDisplayStateModel, IResetable
	{
		/// <summary>
		/// Degrees for each rotation, indexed by the rotation enum's integer value; Angle and
		/// GetRotationDegree read it, and a value outside 0–3 would throw.
		/// </summary>
		private int[] _angleMap = new int[4] { 0, 90, 180, 270 };

		private EZoomType _zoomMode;

		/// <summary>
		/// Placeholder scale that the constructor replaces at once through SetToDefault.
		/// </summary>
		private double _zoomValue = 0.25;

		private ERotationType _rotateMode = ERotationType.Rotate0;

		/// <summary>
		/// Content top-left in viewport coordinates: negative values mean the content is scrolled
		/// left or up, positive values mean it sits shifted right or down inside the viewport.
		/// </summary>
		private Point _offset = new Point(0.0, 0.0);

		private IPreviewDisplayContentManager _contentManager;

		private DisplayStateChangedDelegate _displayStateChangedDelegate;

		/// <summary>
		/// Both scrollbar flags are written as out parameters by GetResultingViewportSize whenever
		/// the offset is clamped or OffsetMax is read.
		/// </summary>
		private bool _isHorizontalScrollbarVisible;

		private bool _isVerticalScrollbarVisible;

		/// <summary>
		/// Starts true and is cleared by every zoom step; Reset only refits while it is still true.
		/// </summary>
		private bool _canReset = true;

		public OnePagePreviewDisplayStateModel(IPreviewDisplayContentManager contentManager)
		{
			_contentManager = contentManager;
			// This runs before any handler can subscribe, so the initial state raises no
			// DisplayStateChanged.
			SetToDefault();
		}

		/// <summary>
		/// Fits the page at the current rotation, keeps and clamps the current offset, then
		/// switches the mode to Manual so later viewport or rotation changes keep this scale.
		/// </summary>
		public void ResetZoom()
		{
			_zoomMode = EZoomType.FitPage;
			_zoomValue = _contentManager.GetFitToPageScale(_contentManager.GetViewportSize(), _rotateMode);
			Size contentSize = default(Size);
			Point decorationWidthHeight = default(Point);
			_contentManager.GetContentSize(_zoomValue, _rotateMode, out contentSize, out decorationWidthHeight);
			_zoomValue = GetFitToScaleAfterRotate(_contentManager.GetViewportSize(), _rotateMode, _zoomMode, _zoomValue);
			AdjustOffsetWhenSizeChange();
			ResetZoomMode(out _zoomMode);
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Unlike ResetZoom, this also returns the rotation to 0°, zeroes the offset before
		/// clamping, and leaves the mode at FitPage.
		/// </summary>
		public void SetToDefault()
		{
			_zoomMode = EZoomType.FitPage;
			_rotateMode = ERotationType.Rotate0;
			_zoomValue = _contentManager.GetFitToPageScale(_contentManager.GetViewportSize(), _rotateMode);
			Size contentSize = default(Size);
			Point decorationWidthHeight = default(Point);
			_contentManager.GetContentSize(_zoomValue, _rotateMode, out contentSize, out decorationWidthHeight);
			_zoomValue = GetFitToScaleAfterRotate(_contentManager.GetViewportSize(), _rotateMode, _zoomMode, _zoomValue);
			// Zeroing first means the clamped result never depends on the previous scroll
			// position.
			_offset = new Point(0.0, 0.0);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Clamps _offset for the content size at the current scale and rotation, using the
		/// viewport that remains after scrollbars, and refreshes both scrollbar flags. Callers run
		/// it after every scale, rotation or offset change.
		/// </summary>
		private void AdjustOffsetWhenSizeChange()
		{
			Size contentSize = default(Size);
			Point centerPosition = default(Point);
			_contentManager.GetContentSize(_zoomValue, _rotateMode, out contentSize, out centerPosition);
			Size viewport = _contentManager.GetResultingViewportSize(_contentManager.GetViewportSize(), _rotateMode, _zoomValue, out _isVerticalScrollbarVisible, out _isHorizontalScrollbarVisible);
			// The second GetContentSize output is passed to ValidateOffset as the point to center
			// on.
			_offset = ValidateOffset(viewport, contentSize, centerPosition, _offset);
		}

		/// <summary>
		/// Each axis is clamped on its own. Content that fits is centered. Content that is narrower
		/// than the viewport, or that leaves a gap at its leading edge, is pinned to 0. When
		/// scrolled too far, the trailing edge is pulled back to the viewport edge.
		/// </summary>
		protected virtual Point ValidateOffset(Size viewport, Size contentSize, Point centerPosition, Point offset)
		{
			Point result = new Point(offset.X, offset.Y);
			Rect rect = new Rect(new Point(0.0, 0.0), contentSize);
			rect.Offset(result.X, result.Y);
			if (double.IsNaN(result.X))
			{
				result.X = 0.0;
			}
			// Example: viewport 800, content 1200, offset −500: the right edge lands at 700,
			// inside the viewport, so X becomes 800 − 1200 = −400.
			if (IsHorizontallyCentered(viewport, contentSize, centerPosition))
			{
				if (centerPosition.X > 0.0)
				{
					// This puts the center point exactly at the viewport's middle.
					result.X = viewport.Width / 2.0 - centerPosition.X;
				}
				else
				{
					result.X = viewport.Width / 2.0 - contentSize.Width / 2.0;
				}
			}
			else if (rect.Width < viewport.Width)
			{
				result.X = 0.0;
			}
			else if (rect.Left > 0.0)
			{
				result.X = 0.0;
			}
			else if (rect.Right < viewport.Width)
			{
				result.X = viewport.Width - rect.Width;
			}
			if (double.IsNaN(result.Y))
			{
				result.Y = 0.0;
			}
			// The vertical axis follows the same order of checks as the horizontal one.
			if (HeightLessThanOrEqualAt0Degree(viewport, contentSize, centerPosition))
			{
				if (centerPosition.Y > 0.0)
				{
					result.Y = viewport.Height / 2.0 - centerPosition.Y;
				}
				else
				{
					result.Y = viewport.Height / 2.0 - contentSize.Height / 2.0;
				}
			}
			else if (rect.Height < viewport.Height)
			{
				result.Y = 0.0;
			}
			else if (rect.Top > 0.0)
			{
				result.Y = 0.0;
			}
			else if (rect.Bottom < 0.0 || rect.Bottom < viewport.Height)
			{
				result.Y = -(rect.Height - viewport.Height);
			}
			return result;
		}

		/// <summary>
		/// Returns how far the content overflows the given viewport on each axis, floored at 0;
		/// e.g. content 1500×1000 in a 1000×1200 viewport gives (500, 0).
		/// </summary>
		private Point GetLargerDecorationSize(Size sizeA, Size contentSize)
		{
			Point result = new Point(0.0, 0.0);
			if (contentSize.Width > sizeA.Width)
			{
				result.X = contentSize.Width - sizeA.Width;
			}
			if (contentSize.Height > sizeA.Height)
			{
				result.Y = contentSize.Height - sizeA.Height;
			}
			return result;
		}

		/// <summary>
		/// In Manual mode the passed scale is returned unchanged. Each fit mode asks the content
		/// manager for its fit scale under the given viewport and rotation, which is how a rotation
		/// or resize refits a fit mode.
		/// </summary>
		private double GetFitToScaleAfterRotate(Size viewportSize, ERotationType rotateMode, EZoomType zoomMode, double fitToScale)
		{
			double result = fitToScale;
			if (zoomMode == EZoomType.Manual)
			{
				return result;
			}
			if (zoomMode == EZoomType.FitWidth)
			{
				result = _contentManager.GetFitToWidthScale(viewportSize, rotateMode);
			}
			if (zoomMode == EZoomType.FitHeight)
			{
				result = _contentManager.GetFitToHeightScale(viewportSize, rotateMode);
			}
			if (zoomMode == EZoomType.FitPage)
			{
				result = _contentManager.GetFitToPageScale(viewportSize, rotateMode);
			}
			return result;
		}

		/// <summary>
		/// A left pan has a negative increment and is refused when the resulting scroll distance
		/// would exceed OffsetMax.X; e.g. offset −450, step −100, max 500 gives 550 &gt; 500, so
		/// false.
		/// </summary>
		private bool PanLeft(double xIncrement)
		{
			Point offsetMax = OffsetMax;
			if (Math.Abs(_offset.X + xIncrement) > offsetMax.X)
			{
				return false;
			}
			return true;
		}

		private bool PanRight(double xIncrement)
		{
			// Reading OffsetMax refreshes the scrollbar flags, and in
			// OnePageSpreadViewDisplayStateModel the margin adjustments, even though the value is
			// not used here.
			_ = OffsetMax;
			// A right pan is refused once the content's left edge would move past the viewport's
			// left edge, that is, once the offset would rise above 0.
			if (_offset.X + xIncrement > 0.0)
			{
				return false;
			}
			return true;
		}

		private bool PanUp(double yIncrement)
		{
			Point offsetMax = OffsetMax;
			if (Math.Abs(_offset.Y + yIncrement) > offsetMax.Y)
			{
				return false;
			}
			return true;
		}

		private bool PanDown(double yIncrement)
		{
			_ = OffsetMax;
			if (_offset.Y + yIncrement > 0.0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only the first nonzero component is tested, X before Y, so a diagonal move is judged by
		/// its horizontal part alone; a zero movement is always allowed.
		/// </summary>
		public bool CanPan(Point deltaPointMovement)
		{
			if (deltaPointMovement.X < 0.0)
			{
				return PanLeft(deltaPointMovement.X);
			}
			if (deltaPointMovement.X > 0.0)
			{
				return PanRight(deltaPointMovement.X);
			}
			if (deltaPointMovement.Y < 0.0)
			{
				return PanUp(deltaPointMovement.Y);
			}
			if (deltaPointMovement.Y > 0.0)
			{
				return PanDown(deltaPointMovement.Y);
			}
			return true;
		}

		/// <summary>
		/// Setting a mode applies it once: the scale is recomputed, ReCalculateOffset and the clamp
		/// run, and the mode is then reset to Manual, so the getter reads Manual afterwards.
		/// </summary>
		public EZoomType ZoomMode
		{
			get
			{
				return _zoomMode;
			}
			set
			{
				_zoomMode = value;
				_zoomValue = GetFitToScaleAfterRotate(_contentManager.GetViewportSize(), _rotateMode, _zoomMode, _zoomValue);
				ReCalculateOffset(_zoomValue);
				AdjustOffsetWhenSizeChange();
				ResetZoomMode(out _zoomMode);
				if (_displayStateChangedDelegate != null)
				{
					_displayStateChangedDelegate();
				}
			}
		}

		/// <summary>
		/// Forces the mode to Manual so the scale stops tracking viewport and rotation changes.
		/// </summary>
		private void ResetZoomMode(out EZoomType zoomMode)
		{
			zoomMode = EZoomType.Manual;
		}

		public double ZoomValue
		{
			get
			{
				return _zoomValue;
			}
			set
			{
				// This routes through ZoomTo, so the value is clamped and CanReset is cleared. A
				// NaN, infinite or out-of-decimal-range value makes the decimal cast throw
				// OverflowException.
				ZoomTo((decimal)value);
			}
		}

		/// <summary>
		/// Computed on each read from the current viewport and rotation; nothing is cached.
		/// </summary>
		public double FitPageZoom => _contentManager.GetFitToPageScale(_contentManager.GetViewportSize(), _rotateMode);

		public double FitWidthZoom => _contentManager.GetFitToWidthScale(_contentManager.GetViewportSize(), _rotateMode);

		public double FitHeightZoom => _contentManager.GetFitToHeightScale(_contentManager.GetViewportSize(), _rotateMode);

		public ERotationType RotateMode
		{
			get
			{
				return _rotateMode;
			}
			set
			{
				// Any target rotation goes through the same ChangeRotation, clamp and notify
				// sequence as RotateLeft and RotateRight.
				ERotationType newRotation = value;
				ChangeRotation(newRotation);
				AdjustOffsetWhenSizeChange();
				if (_displayStateChangedDelegate != null)
				{
					_displayStateChangedDelegate();
				}
			}
		}

		public virtual Point Offset
		{
			get
			{
				return new Point(_offset.X, _offset.Y);
			}
			set
			{
				// The raw value is stored and then clamped, so the getter may return a different
				// point than the one set.
				_offset = value;
				AdjustOffsetWhenSizeChange();
				if (_displayStateChangedDelegate != null)
				{
					_displayStateChangedDelegate();
				}
			}
		}

		public Size ViewAreaSize
		{
			get
			{
				return _contentManager.GetViewportSize();
			}
			// The incoming size is used only to refit the scale; this setter does not store it,
			// and the clamp reads the content manager's own viewport. Once a usable viewport
			// exists the mode is switched to Manual, so only the first sizing, against an empty or
			// zero viewport, applies a fit mode.
			set
			{
				Size viewportSize = _contentManager.GetViewportSize();
				if (!viewportSize.IsEmpty && viewportSize.Width > 0.0 && viewportSize.Height > 0.0)
				{
					ResetZoomMode(out _zoomMode);
				}
				Size viewportSize2 = value;
				_zoomValue = GetFitToScaleAfterRotate(viewportSize2, _rotateMode, _zoomMode, _zoomValue);
				AdjustOffsetWhenSizeChange();
				if (_displayStateChangedDelegate != null)
				{
					_displayStateChangedDelegate();
				}
			}
		}

		public event DisplayStateChangedDelegate DisplayStateChanged
		{
			add
			{
				// Handlers are combined into one delegate field, which each state change invokes
				// after its fields are final.
				_displayStateChangedDelegate = (DisplayStateChangedDelegate)Delegate.Combine(_displayStateChangedDelegate, value);
			}
			remove
			{
				_displayStateChangedDelegate = (DisplayStateChangedDelegate)Delegate.Remove(_displayStateChangedDelegate, value);
			}
		}

		public int Angle => _angleMap[(int)_rotateMode];

		public void Pan(Point deltaPointMovement)
		{
			// This goes through the Offset setter, so the move is clamped and notified.
			Offset = new Point(_offset.X + deltaPointMovement.X, _offset.Y + deltaPointMovement.Y);
		}

		/// <summary>
		/// Turning left steps back 90°, wrapping 0° to 270°; an enum value outside the four cases
		/// is returned unchanged.
		/// </summary>
		private ERotationType GetRotationWhenTurningLeft(ERotationType rotation)
		{
			ERotationType result = rotation;
			switch (rotation)
			{
			case ERotationType.Rotate0:
				result = ERotationType.Rotate270;
				break;
			case ERotationType.Rotate90:
				result = ERotationType.Rotate0;
				break;
			case ERotationType.Rotate180:
				result = ERotationType.Rotate90;
				break;
			case ERotationType.Rotate270:
				result = ERotationType.Rotate180;
				break;
			}
			return result;
		}

		private ERotationType GetRotationWhenTurningRight(ERotationType rotation)
		{
			ERotationType result = rotation;
			switch (rotation)
			{
			case ERotationType.Rotate0:
				result = ERotationType.Rotate90;
				break;
			case ERotationType.Rotate90:
				result = ERotationType.Rotate180;
				break;
			case ERotationType.Rotate180:
				result = ERotationType.Rotate270;
				break;
			case ERotationType.Rotate270:
				result = ERotationType.Rotate0;
				break;
			}
			return result;
		}

		private ERotationType GetRotationWhenTurning180(ERotationType rotation)
		{
			ERotationType result = rotation;
			switch (rotation)
			{
			case ERotationType.Rotate0:
				result = ERotationType.Rotate180;
				break;
			case ERotationType.Rotate90:
				result = ERotationType.Rotate270;
				break;
			case ERotationType.Rotate180:
				result = ERotationType.Rotate0;
				break;
			case ERotationType.Rotate270:
				result = ERotationType.Rotate90;
				break;
			}
			return result;
		}

		public void RotateLeft()
		{
			ERotationType newRotation = GetRotationWhenTurningLeft(_rotateMode);
			ChangeRotation(newRotation);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Rotates the current content bounds about the viewport center so the content under the
		/// middle stays there, and refits the scale if the mode is still a fit mode. The rotation
		/// is assigned last because the calls above must see the old rotation.
		/// </summary>
		private void ChangeRotation(ERotationType newRotation)
		{
			Size size = default(Size);
			Point empty = default(Point);
			_contentManager.GetContentSize(_zoomValue, _rotateMode, out size, out empty);
			// Both branches of GetOffsetWhenRotate yield half the viewport minus the offset, so
			// point plus offset below is exactly the viewport center, which is the pivot.
			Point point = GetOffsetWhenRotate(_contentManager.GetViewportSize(), _offset);
			Rect rect = new Rect(new Point(0.0, 0.0), size);
			rect.Offset(_offset.X, _offset.Y);
			RotateTransform rotateTransform = new RotateTransform(GetRotationDegree(_rotateMode, newRotation), point.X + _offset.X, point.Y + _offset.Y);
			// E.g. viewport center (500, 400) and content 800×600 at (100, 50): a 90° turn gives
			// bounds of 600×800 with top-left (250, 0).
			Rect boundingRect = rotateTransform.TransformBounds(rect);
			Point topLeft = boundingRect.TopLeft;
			double fitToScaleAfterRotate = GetFitToScaleAfterRotate(_contentManager.GetViewportSize(), newRotation, _zoomMode, _zoomValue);
			// A changed scale can only come from a fit mode; the focus point is then remapped to
			// the new scale and placed back at the viewport center.
			if (fitToScaleAfterRotate != _zoomValue)
			{
				Point focusPointContentSize = GetOffsetWhenRotate(_contentManager.GetViewportSize(), topLeft);
				Point equivalentContentSizePointAfterZoomChange = _contentManager.GetEquivalentContentSizePointAfterZoomChange(focusPointContentSize, newRotation, _zoomValue, fitToScaleAfterRotate);
				topLeft.X = _contentManager.GetViewportSize().Width / 2.0 - equivalentContentSizePointAfterZoomChange.X;
				topLeft.Y = _contentManager.GetViewportSize().Height / 2.0 - equivalentContentSizePointAfterZoomChange.Y;
			}
			_zoomValue = fitToScaleAfterRotate;
			_offset = topLeft;
			_rotateMode = newRotation;
		}

		public void RotateRight()
		{
			ERotationType newRotation = GetRotationWhenTurningRight(_rotateMode);
			ChangeRotation(newRotation);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// True when the content would fit vertically with its center point at the viewport's
		/// middle, which needs half the viewport to cover the distance to both the top and bottom
		/// edges. Without a positive center point, the test is simply content height ≤ viewport
		/// height.
		/// </summary>
		private bool HeightLessThanOrEqualAt0Degree(Size viewport, Size contentSize, Point centerPosition)
		{
			bool result = false;
			if (centerPosition.Y > 0.0)
			{
				double num = viewport.Height / 2.0;
				result = !(num < centerPosition.Y) && !(num < contentSize.Height - centerPosition.Y);
			}
			else
			{
				result = ((!(contentSize.Height > viewport.Height)) ? true : false);
			}
			return result;
		}

		/// <summary>
		/// Horizontal twin of HeightLessThanOrEqualAt0Degree; e.g. viewport 1000, content 900,
		/// center 400: 500 ≥ 400 and 500 ≥ 500, so true.
		/// </summary>
		protected bool IsHorizontallyCentered(Size viewport, Size contentSize, Point centerPosition)
		{
			bool result = false;
			if (centerPosition.X > 0.0)
			{
				double num = viewport.Width / 2.0;
				result = !(num < centerPosition.X) && !(num < contentSize.Width - centerPosition.X);
			}
			else
			{
				result = ((!(contentSize.Width > viewport.Width)) ? true : false);
			}
			return result;
		}

		/// <summary>
		/// Signed difference in degrees, new minus current; going from 270° to 0° gives −270, the
		/// same turn as +90°.
		/// </summary>
		private int GetRotationDegree(ERotationType currentRotation, ERotationType newRotation)
		{
			int num = _angleMap[(int)currentRotation];
			int num2 = _angleMap[(int)newRotation];
			return num2 - num;
		}

		/// <summary>
		/// Converts the viewport center into content coordinates: for a negative offset the
		/// scrolled distance is added, otherwise the offset is subtracted.
		/// </summary>
		private Point GetOffsetWhenRotate(Size viewport, Point offset)
		{
			Point result = default(Point);
			Point point = default(Point);
			point.X = viewport.Width / 2.0;
			point.Y = viewport.Height / 2.0;
			if (offset.X < 0.0)
			{
				result.X = Math.Abs(offset.X) + point.X;
			}
			else
			{
				result.X = point.X - offset.X;
			}
			if (offset.Y < 0.0)
			{
				result.Y = Math.Abs(offset.Y) + point.Y;
			}
			else
			{
				result.Y = point.Y - offset.Y;
			}
			return result;
		}

		public void Rotate180()
		{
			ERotationType newRotation = GetRotationWhenTurning180(_rotateMode);
			ChangeRotation(newRotation);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Does nothing, and raises no event, when the rotation is already 0°.
		/// </summary>
		public void ResetRotation()
		{
			if (_rotateMode != ERotationType.Rotate0)
			{
				ERotationType newRotation = ERotationType.Rotate0;
				ChangeRotation(newRotation);
				AdjustOffsetWhenSizeChange();
				if (_displayStateChangedDelegate != null)
				{
					_displayStateChangedDelegate();
				}
			}
		}

		/// <summary>
		/// Picks the next larger scale: either the nearest fit-to-page or fit-to-width scale above
		/// the current one, or the next ZoomList step, whichever is closer. List steps within 0.05
		/// of either fit scale are skipped so that two nearly equal stops are not offered.
		/// </summary>
		private double GetNeighborImnediatelyLargerThanCurrentScale(Size viewportSize, ERotationType rotateMode, double currentScale)
		{
			double result;
			double fitToPageScale = _contentManager.GetFitToPageScale(viewportSize, rotateMode);
			double fitToWidthScale = _contentManager.GetFitToWidthScale(viewportSize, rotateMode);
			double num = 0.0;
			double num2 = 0.0;
			if (fitToPageScale > currentScale && fitToWidthScale > currentScale)
			{
				if (fitToPageScale - currentScale < fitToWidthScale - currentScale)
				{
					num2 = fitToPageScale;
				}
				else
				{
					num2 = fitToWidthScale;
				}
			}
			else if (fitToPageScale > currentScale)
			{
				num2 = fitToPageScale;
			}
			else if (fitToWidthScale > currentScale)
			{
				num2 = fitToWidthScale;
			}
			// At or beyond the largest list entry the step is held at that entry; below the
			// smallest entry it jumps to the second entry.
			if (currentScale > (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0 || currentScale == (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0)
			{
				num = (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0;
			}
			else if (currentScale < (double)ZoomModel.ZoomList[0] / 1000.0)
			{
				num = (double)ZoomModel.ZoomList[1] / 1000.0;
			}
			else
			{
				for (int i = 0; i < ZoomModel.ZoomList.Length; i++)
				{
					// E.g. current 0.5, fit page 0.62, fit width 0.9, list 500/600/800: 600 lies
					// within 0.05 of 0.62 and is skipped, 800 is found, and 0.62 wins as the
					// closer candidate.
					if ((double)ZoomModel.ZoomList[i] / 1000.0 > currentScale && Math.Abs((double)ZoomModel.ZoomList[i] / 1000.0 - fitToPageScale) > 0.05 && Math.Abs((double)ZoomModel.ZoomList[i] / 1000.0 - fitToWidthScale) > 0.05)
					{
						num = (double)ZoomModel.ZoomList[i] / 1000.0;
						break;
					}
				}
			}
			// num2 stays 0 when no fit scale lies above the current one, and num stays 0 when no
			// list step qualifies.
			if (num2 == 0.0)
			{
				result = num;
			}
			else if (num == 0.0 || num2 - currentScale < num - currentScale)
			{
				result = num2;
			}
			else
			{
				result = num;
			}
			return result;
		}

		/// <summary>
		/// Zooms about the content point at the viewport's top-left. ReCalculateOffset must run
		/// before _zoomValue changes because it maps from the current scale to the target.
		/// </summary>
		public void ZoomIn()
		{
			CanReset = false;
			double neighborImnediatelyLargerThanCurrentScale = GetNeighborImnediatelyLargerThanCurrentScale(_contentManager.GetViewportSize(), _rotateMode, _zoomValue);
			ReCalculateOffset(neighborImnediatelyLargerThanCurrentScale);
			_zoomValue = neighborImnediatelyLargerThanCurrentScale;
			_zoomMode = EZoomType.Manual;
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		private Point GetEquivalentContentSizePoint(Point focusPointContentSize, ERotationType rotation, double currentScale, double targetScale)
		{
			return _contentManager.GetEquivalentContentSizePointAfterZoomChange(focusPointContentSize, rotation, currentScale, targetScale);
		}

		/// <summary>
		/// Turns an offset into a non-negative scroll distance; an axis on which the content is
		/// shifted right or down counts as 0.
		/// </summary>
		private Point GetOffsetWhenNegative(Point offset)
		{
			Point result = new Point(0.0, 0.0);
			if (offset.X > 0.0)
			{
				result.X = 0.0;
			}
			else
			{
				result.X = Math.Abs(offset.X);
			}
			if (offset.Y > 0.0)
			{
				result.Y = 0.0;
			}
			else
			{
				result.Y = Math.Abs(offset.Y);
			}
			return result;
		}

		/// <summary>
		/// Keeps the content point at the viewport's top-left fixed across a scale change: the
		/// scroll distance at the old scale is mapped to the new scale and negated back into an
		/// offset.
		/// </summary>
		private void ReCalculateOffset(double targetScale)
		{
			Point offsetWhenNegative = GetOffsetWhenNegative(_offset);
			Point equivalentContentSizePoint = GetEquivalentContentSizePoint(offsetWhenNegative, _rotateMode, _zoomValue, targetScale);
			_offset.X = 0.0 - equivalentContentSizePoint.X;
			_offset.Y = 0.0 - equivalentContentSizePoint.Y;
		}

		public void ZoomOut()
		{
			CanReset = false;
			double neighborImnediatelyLessThanCurrentScale = GetNeighborImnediatelyLessThanCurrentScale(_contentManager.GetViewportSize(), _rotateMode, _zoomValue);
			ReCalculateOffset(neighborImnediatelyLessThanCurrentScale);
			_zoomValue = neighborImnediatelyLessThanCurrentScale;
			_zoomMode = EZoomType.Manual;
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Mirror of the larger-neighbour search, walking the list downward; at or below the
		/// smallest entry the step stays at that entry.
		/// </summary>
		private double GetNeighborImnediatelyLessThanCurrentScale(Size viewportSize, ERotationType rotateMode, double currentScale)
		{
			double result;
			double fitToPageScale = _contentManager.GetFitToPageScale(viewportSize, rotateMode);
			double fitToWidthScale = _contentManager.GetFitToWidthScale(viewportSize, rotateMode);
			double num = 0.0;
			double num2 = 0.0;
			if (fitToPageScale < currentScale && fitToWidthScale < currentScale)
			{
				if (currentScale - fitToPageScale < currentScale - fitToWidthScale)
				{
					num2 = fitToPageScale;
				}
				else
				{
					num2 = fitToWidthScale;
				}
			}
			else if (fitToPageScale < currentScale)
			{
				num2 = fitToPageScale;
			}
			else if (fitToWidthScale < currentScale)
			{
				num2 = fitToWidthScale;
			}
			if (currentScale < (double)ZoomModel.ZoomList[0] / 1000.0 || currentScale == (double)ZoomModel.ZoomList[0] / 1000.0)
			{
				num = (double)ZoomModel.ZoomList[0] / 1000.0;
			}
			else
			{
				for (int num3 = ZoomModel.ZoomList.Length - 1; num3 >= 0; num3--)
				{
					if ((double)ZoomModel.ZoomList[num3] / 1000.0 < currentScale && Math.Abs((double)ZoomModel.ZoomList[num3] / 1000.0 - fitToPageScale) > 0.05 && Math.Abs((double)ZoomModel.ZoomList[num3] / 1000.0 - fitToWidthScale) > 0.05)
					{
						num = (double)ZoomModel.ZoomList[num3] / 1000.0;
						break;
					}
				}
			}
			if (num2 == 0.0)
			{
				result = num;
			}
			else if (currentScale - num2 < currentScale - num)
			{
				result = num2;
			}
			else
			{
				result = num;
			}
			return result;
		}

		/// <summary>
		/// Values above the largest entry are clamped to it and non-positive values become the
		/// smallest entry, while a positive value below the smallest entry is kept. Unlike ZoomIn
		/// and ZoomOut, the offset is handed to the content manager as it is, without
		/// GetOffsetWhenNegative.
		/// </summary>
		public void ZoomTo(decimal scale)
		{
			CanReset = false;
			double num = decimal.ToDouble(scale);
			if (num > (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0)
			{
				num = (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0;
			}
			else if (num <= 0.0)
			{
				num = (double)ZoomModel.ZoomList[0] / 1000.0;
			}
			_offset = GetEquivalentContentSizePoint(_offset, _rotateMode, _zoomValue, num);
			_zoomValue = num;
			_zoomMode = EZoomType.Manual;
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// Converts a viewport point to content coordinates at the current scale. Where the content
		/// is shifted right or down, a point outside it on that axis maps to 0; e.g. offset (−300,
		/// 40), focus (200, 100) and height 500 give (500, 60).
		/// </summary>
		private Point GetFocusPointContentSize(Point focusPoint, Size viewportSize, Size contentSize, Point offset)
		{
			Point result = new Point(0.0, 0.0);
			if (offset.X > 0.0)
			{
				if (focusPoint.X < offset.X || focusPoint.X > offset.X + contentSize.Width)
				{
					result.X = 0.0;
				}
				else
				{
					result.X = focusPoint.X - offset.X;
				}
			}
			else
			{
				result.X = Math.Abs(offset.X) + focusPoint.X;
			}
			if (offset.Y > 0.0)
			{
				if (focusPoint.Y < offset.Y || focusPoint.Y > offset.Y + contentSize.Height)
				{
					result.Y = 0.0;
				}
				else
				{
					result.Y = focusPoint.Y - offset.Y;
				}
			}
			else
			{
				result.Y = Math.Abs(offset.Y) + focusPoint.Y;
			}
			return result;
		}

		/// <summary>
		/// Unlike ZoomIn(), this keeps the content under focusPoint fixed on screen;
		/// RecalculateOffsetWithFocusPoint also commits the scale and the Manual mode.
		/// </summary>
		public virtual void ZoomIn(Point focusPoint)
		{
			CanReset = false;
			double neighborImnediatelyLargerThanCurrentScale = GetNeighborImnediatelyLargerThanCurrentScale(_contentManager.GetViewportSize(), _rotateMode, _zoomValue);
			RecalculateOffsetWithFocusPoint(focusPoint, neighborImnediatelyLargerThanCurrentScale);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		private void RecalculateOffsetWithFocusPoint(Point focusPoint, double targetScale)
		{
			Size size = default(Size);
			Point empty = default(Point);
			_contentManager.GetContentSize(_zoomValue, _rotateMode, out size, out empty);
			Point focusPointContentSize = GetFocusPointContentSize(focusPoint, _contentManager.GetViewportSize(), size, _offset);
			Point equivalentContentSizePoint = GetEquivalentContentSizePoint(focusPointContentSize, _rotateMode, _zoomValue, targetScale);
			// The offset is chosen so that the remapped content point lands back under the focus
			// point.
			_offset.X = 0.0 - (equivalentContentSizePoint.X - focusPoint.X);
			_offset.Y = 0.0 - (equivalentContentSizePoint.Y - focusPoint.Y);
			_zoomValue = targetScale;
			_zoomMode = EZoomType.Manual;
		}

		public virtual void ZoomOut(Point focusPoint)
		{
			CanReset = false;
			double neighborImnediatelyLessThanCurrentScale = GetNeighborImnediatelyLessThanCurrentScale(_contentManager.GetViewportSize(), _rotateMode, _zoomValue);
			RecalculateOffsetWithFocusPoint(focusPoint, neighborImnediatelyLessThanCurrentScale);
			AdjustOffsetWhenSizeChange();
			if (_displayStateChangedDelegate != null)
			{
				_displayStateChangedDelegate();
			}
		}

		/// <summary>
		/// The comparison is strict, so at exactly the largest entry no further zoom-in is offered;
		/// CanZoomTo instead accepts both ends inclusively.
		/// </summary>
		public bool CanZoomIn()
		{
			if (!(_zoomValue < (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0))
			{
				return false;
			}
			return true;
		}

		public bool CanZoomOut()
		{
			if (!(_zoomValue > (double)ZoomModel.ZoomList[0] / 1000.0))
			{
				return false;
			}
			return true;
		}

		public bool CanZoomTo(decimal scale)
		{
			double num = decimal.ToDouble(scale);
			if (num >= (double)ZoomModel.ZoomList[0] / 1000.0 && !(num > (double)ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / 1000.0))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Maximum scroll distance on each axis, equal to the content overflow past the viewport
		/// left after scrollbars; reading it also rewrites both scrollbar flags.
		/// </summary>
		public virtual Point OffsetMax
		{
			get
			{
				Size contentSize = default(Size);
				Point decorationWidthHeight = default(Point);
				_contentManager.GetContentSize(_zoomValue, _rotateMode, out contentSize, out decorationWidthHeight);
				Size sizeA = _contentManager.GetResultingViewportSize(_contentManager.GetViewportSize(), _rotateMode, _zoomValue, out _isVerticalScrollbarVisible, out _isHorizontalScrollbarVisible);
				return GetLargerDecorationSize(sizeA, contentSize);
			}
		}

		public bool IsVerticalScrollbarVisible
		{
			get
			{
				return _isVerticalScrollbarVisible;
			}
			protected set
			{
				_isVerticalScrollbarVisible = value;
			}
		}

		public bool IsHorizontalScrollbarVisible
		{
			get
			{
				return _isHorizontalScrollbarVisible;
			}
			protected set
			{
				_isHorizontalScrollbarVisible = value;
			}
		}

		public uint[] ZoomList => ZoomModel.ZoomList;

		public bool CanResetRotation()
		{
			if (_rotateMode != ERotationType.Rotate0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// With a zero increment these checks test only the current offset against the limits, so
		/// an offset sitting exactly at a limit still reports true.
		/// </summary>
		public virtual bool CanPanLeft()
		{
			return PanLeft(0.0);
		}

		public virtual bool CanPanRight()
		{
			return PanRight(0.0);
		}

		public virtual bool CanPanDown()
		{
			return PanDown(0.0);
		}

		public virtual bool CanPanUp()
		{
			return PanUp(0.0);
		}

		public bool CanReset
		{
			get
			{
				return _canReset;
			}
			protected set
			{
				if (_canReset != value)
				{
					_canReset = value;
				}
			}
		}

		/// <summary>
		/// Refits the page only while no zoom step has cleared CanReset.
		/// </summary>
		public void Reset()
		{
			if (CanReset)
			{
				ResetZoom();
			}
		}
	}
}
