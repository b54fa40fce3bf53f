/*
 * Models a spread in which one page occupies a single region of a two-region layout. The
 * constructor works out that region from the page pair and the binding side. OffsetMax shortens
 * the scroll range by the center margin along the layout axis and, as a side effect, records
 * margin adjustments that ZoomIn and ZoomOut subtract from the focus point. Pan checks always
 * succeed, and the Offset getter clamps to the shortened range.
 */
using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewDocument.Settings;
using PageLayouts;

namespace WELTAREL.PreviewAreaControlLib.Model
{
	public class OnePageSpreadViewDisplayStateModel : TwoPagePreviewDisplayStateModel
	{
		private double _centerMargin;

		private IPreviewDisplayContentManager _contentManager;

		private PageLayoutMode _contentSpreadType;

		private double _marginAdjustmentLeft;

		private double _marginAdjustmentTop;

		public override double MarginAdjustmentLeft => _marginAdjustmentLeft;

		public override double MarginAdjustmentTop => _marginAdjustmentTop;

		public OnePageSpreadViewDisplayStateModel(IPreviewDisplayContentManager contentManager, DisplayedPage[] displayedPages, double centerMargin, BindingPositionEnum bindingPosition)
			: base(contentManager)
		{
			_centerMargin = centerMargin;
			_contentManager = contentManager;
			_contentSpreadType = GetContentSpreadType(displayedPages, bindingPosition);
		}

		/// <summary>
		/// Only a two-entry array is classified, and only its second entry is inspected: when that
		/// entry is non-null the page goes to the region opposite the binding, otherwise to the
		/// binding side. Any other length or binding value yields TwoPages.
		/// </summary>
		private PageLayoutMode GetContentSpreadType(DisplayedPage[] pages, BindingPositionEnum bindingPosition)
		{
			PageLayoutMode result = PageLayoutMode.TwoPages;
			if (pages.Length == 2)
			{
				if (bindingPosition == BindingPositionEnum.Left)
				{
					if (pages[1] != null)
					{
						return PageLayoutMode.OnePageOnlyAtRightRegion;
					}
					return PageLayoutMode.OnePageOnlyAtLeftRegion;
				}
				if (bindingPosition == BindingPositionEnum.Right)
				{
					if (pages[1] != null)
					{
						return PageLayoutMode.OnePageOnlyAtLeftRegion;
					}
					return PageLayoutMode.OnePageOnlyAtRightRegion;
				}
				if (bindingPosition == BindingPositionEnum.Top)
				{
					if (pages[1] != null)
					{
						return PageLayoutMode.OnePageOnlyAtBottomRegion;
					}
					return PageLayoutMode.OnePageOnlyAtTopRegion;
				}
				if (bindingPosition == BindingPositionEnum.Bottom)
				{
					if (pages[1] != null)
					{
						return PageLayoutMode.OnePageOnlyAtTopRegion;
					}
					return PageLayoutMode.OnePageOnlyAtBottomRegion;
				}
			}
			return result;
		}

		public override void ZoomIn(Point focusPoint)
		{
			// The adjustments are 0 or minus the center margin, so this moves the focus point
			// forward by the margin; e.g. margin 20 in the right region turns X 300 into 320. They
			// reflect the last OffsetMax read.
			base.ZoomIn(new Point(focusPoint.X - _marginAdjustmentLeft, focusPoint.Y - _marginAdjustmentTop));
		}

		public override void ZoomOut(Point focusPoint)
		{
			base.ZoomOut(new Point(focusPoint.X - _marginAdjustmentLeft, focusPoint.Y - _marginAdjustmentTop));
		}

		public override bool CanPanDown()
		{
			return true;
		}

		public override bool CanPanLeft()
		{
			return true;
		}

		public override bool CanPanRight()
		{
			return true;
		}

		public override bool CanPanUp()
		{
			return true;
		}

		public override Point Offset
		{
			get
			{
				Point offset = base.Offset;
				Point offsetMax = OffsetMax;
				// Clamps only when a range exists; e.g. offset −700 with max 500 returns −500. The
				// magnitude is what gets compared, so a positive offset past the range also comes
				// back as −max.
				if (offsetMax.X > 0.0 && Math.Abs(offset.X) > offsetMax.X)
				{
					offset.X = 0.0 - offsetMax.X;
				}
				if (offsetMax.Y > 0.0 && Math.Abs(offset.Y) > offsetMax.Y)
				{
					offset.Y = 0.0 - offsetMax.Y;
				}
				return offset;
			}
			set
			{
				base.Offset = value;
			}
		}

		public override Point OffsetMax
		{
			get
			{
				Point offsetMax = base.OffsetMax;
				Point result = new Point(offsetMax.X, offsetMax.Y);
				if (_contentSpreadType == PageLayoutMode.TwoPages || _contentSpreadType == PageLayoutMode.OnePageOnlyAtRightRegion || _contentSpreadType == PageLayoutMode.OnePageOnlyAtLeftRegion)
				{
					if (result.X > 0.0)
					{
						result.X -= _centerMargin;
						// If the margin exceeds the overflow, the full range is restored: overflow
						// 300 with margin 20 gives 280, while margin 400 keeps 300 and leaves the
						// adjustment unchanged.
						if (result.X < 0.0)
						{
							result.X = offsetMax.X;
						}
						else if (_contentSpreadType == PageLayoutMode.OnePageOnlyAtRightRegion)
						{
							_marginAdjustmentLeft = 0.0 - _centerMargin;
						}
					}
					else
					{
						_marginAdjustmentLeft = 0.0;
					}
				}
				if (_contentSpreadType == PageLayoutMode.OnePageOnlyAtTopRegion || _contentSpreadType == PageLayoutMode.OnePageOnlyAtBottomRegion)
				{
					if (result.Y > 0.0)
					{
						result.Y -= _centerMargin;
						if (result.Y < 0.0)
						{
							result.Y = offsetMax.Y;
						}
						else if (_contentSpreadType == PageLayoutMode.OnePageOnlyAtBottomRegion)
						{
							_marginAdjustmentTop = 0.0 - _centerMargin;
						}
					}
					else
					{
						_marginAdjustmentTop = 0.0;
					}
				}
				return result;
			}
		}
	}
}
