/*
 * Two-page preview model that reuses the one-page state logic, adds zero margin adjustments for
 * subclasses, and extends offset validation.
 */
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace WELTAREL.PreviewAreaControlLib.Model
{
	public class TwoPagePreviewDisplayStateModel : OnePagePreviewDisplayStateModel
	{
		public virtual double MarginAdjustmentLeft => 0.0;

		public virtual double MarginAdjustmentTop => 0.0;

		public TwoPagePreviewDisplayStateModel(IPreviewDisplayContentManager contentManager)
			: base(contentManager)
		{
		}

		protected override Point ValidateOffset(Size viewport, Size contentSize, Point centerPosition, Point offset)
		{
			Point result = base.ValidateOffset(viewport, contentSize, centerPosition, offset);
			// E.g. viewport 1000, content 600, center 50: the base pins X to 0, and since 50 < 550
			// the content moves to X = 400.
			if (result.X == 0.0 && contentSize.Width < viewport.Width && centerPosition.X < contentSize.Width - centerPosition.X)
			{
				result.X = viewport.Width - contentSize.Width;
			}
			if (result.Y == 0.0 && contentSize.Height < viewport.Height && centerPosition.Y < contentSize.Height - centerPosition.Y)
			{
				result.Y = viewport.Height - contentSize.Height;
			}
			return result;
		}
	}
}
