/*
 * Chooses the data template for a spread view by display orientation, looking up one resource key
 * for horizontal and another for vertical.
 */
using System.Windows;
using System.Windows.Controls;
using WELTAREL.PreviewAreaControlLib.Data;
using Localization;

namespace WELTAREL.PreviewAreaControlLib.View
{
    public class SpreadViewDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (item != null && element != null)
            {
                // Unboxes the item, so any item that is not an EDisplayContentOrientation throws
                // here.
                EDisplayContentOrientation orientation = (EDisplayContentOrientation)item;
                switch (orientation)
                {
                    case EDisplayContentOrientation.Horizontal:
                        // FindResource throws when the key is not found in the element's resource
                        // scope. An orientation value with no case returns null.
                        return element.FindResource(StringResources.bhb()) as DataTemplate;
                    case EDisplayContentOrientation.Vertical:
                        return element.FindResource(StringResources.bhc()) as DataTemplate;
                }
            }
            return null;
        }
    }
}
