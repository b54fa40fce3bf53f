using System;
using PageLayouts;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// it will be used for SpreadView model and onePageView model, to convert location index
    /// </summary>
    public class NavigationConverterFactory
    {
        /// <summary>
        /// Only conversions between the one-page and spread models, and from the booklet model to
        /// a sheet model, are supported. Any other pairing throws NotSupportedException.
        /// </summary>
        public static INavigationConverter GetConverter(INavigable source, INavigable dest)
        {
            if(source is OnePageViewNavigationModel && dest is SpreadViewNavigationModel)
            {
                return new SheetNavigationModelConverter(source, dest);
            }
            else if(source is SpreadViewNavigationModel && dest is OnePageViewNavigationModel)
            {
                return new SheetNavigationModelConverter(source, dest);
            }
            else if(source is BookletViewNavigationModel && dest is SheetNavigationModel)
            {
                // The preview area leaves the booklet view for the one page or spread view.
                return new BookletNavigationModelConverter((BookletViewNavigationModel)source, (SheetNavigationModel)dest);
            }
            else
            {
                throw new NotSupportedException(String.Format("{0} to {1} is not supported", source.GetType(), dest.GetType()));
            }
        }
    }
}
