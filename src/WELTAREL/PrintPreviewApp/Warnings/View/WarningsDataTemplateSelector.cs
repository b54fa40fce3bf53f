/*
 * Picks a data template for warning summary items according to their warning type, looking it up
 * by resource key from the container element. Any other item, a non-FrameworkElement container or
 * an unmatched type gives null.
 */
using WELTAREL.PrintPreviewApp.Warnings.ViewModel;

namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    using Localization;

    using System.Windows;
    using System.Windows.Controls;

    public class WarningsDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var frameworkElement = container as FrameworkElement;
            var warningItem      = item      as IWarningSummaryItem;

            if (frameworkElement != null && warningItem != null)
            {
                switch (warningItem.WarningType)
                {
                    case EWarningType.Device:
                        // FindResource searches up the element's resource tree and throws if the
                        // key is not found.
                        return frameworkElement.FindResource(StringResources.Ώ()) as DataTemplate;
                        
                    case EWarningType.Page:
                        return frameworkElement.FindResource(StringResources.ΐ()) as DataTemplate;
                }
            }

            return null;
        }
    }
}
