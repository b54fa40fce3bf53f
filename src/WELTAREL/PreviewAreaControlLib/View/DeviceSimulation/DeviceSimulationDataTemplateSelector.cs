/*
 * Chooses the WPF data template for each device simulation item. It tests the item's runtime type
 * in a fixed order and looks up a template resource by key from the container element. The first
 * matching type test wins, so an item whose type passes several tests gets the template of the
 * earliest one. Fold view models are further split by their FoldType. When the container is not a
 * FrameworkElement, the item is null, or no branch matches, the method returns null and selects no
 * template.
 */
using System.Windows.Controls;
using System.Windows;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using ChildSheetOffset;

namespace WELTAREL.PreviewAreaControlLib.View.DeviceSimulation
{
    /// <summary>
    /// Device Simulationの各項目に対してどのテンプレートを適合させるか選択をします。
    /// </summary>
    public class DeviceSimulationDataTemplateSelector : DataTemplateSelector
    {
        #region メソッド

        /// <summary>
        /// SelectTemplate FrameWrok override
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        override public DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The as-cast yields null for containers that are not FrameworkElements, which sends
            // the call straight to the final null return.
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null)
            {
                //　仕様書の順番の通りに条件分岐。
                if (item is SimulatedSheet)
                {
                    // FindResource searches from the element up through its resources and throws
                    // if the key is not found; the as-cast returns null if the resource found is
                    // not a DataTemplate.
                    return element.FindResource("TmplFoldLine") as DataTemplate;
                }
                else if (item is SimulationInfoCollection)
                {
                    return element.FindResource("TmplSimuInfo") as DataTemplate;
                }
                else if (item is PostInsertCoverViewModel)
                {
                    return element.FindResource("TmplTrim") as DataTemplate;
                }
                else if (item is FoldSimulationViewModel)
                {
                    return element.FindResource("TmplPunch") as DataTemplate;
                }
                else if (item is FoldViewModel)
                {
                    // A FoldViewModel whose FoldType matches none of the three values below gets
                    // no template here and falls through to the null return.
                    FoldViewModel _elem = item as FoldViewModel;
                    if (_elem.FoldType == FoldTypeEnum.UltraSuperThick)
                    {
                        return element.FindResource("TmplUltraSuperThickFold") as DataTemplate;
                    }
                    else if (_elem.FoldType == FoldTypeEnum.SuperThick)
                    {
                        return element.FindResource("TmplSuperThickFold") as DataTemplate;
                    }
                    else if (_elem.FoldType == FoldTypeEnum.Normal)
                    {
                        return element.FindResource("TmplNormalFold") as DataTemplate;
                    }
                }
                else
                {
                    // Reached only when the item is none of the four types tested above,
                    // FoldViewModel included.
                    if (item is StapleSimulationViewModel)
                    {
                        return element.FindResource("TmplPageMargin") as DataTemplate;
                    }
                    else if (item is StapleAreaViewModel)
                    {
                        return element.FindResource("TmplScale") as DataTemplate;
                    }
                    else if (item is StapleAreaViewModel3)
                    {
                        return element.FindResource("TmplImagePos") as DataTemplate;
                    }
                    else if (item is StapleAreaViewModel2)
                    {
                        return element.FindResource("TmplBindingEdge") as DataTemplate;
                    }
                    else if (item is PunchSimulationViewModel)
                    {
                        return element.FindResource("TmplCntrErs") as DataTemplate;
                    }
                    else if (item is PunchedHoleViewModel)
                    {
                        return element.FindResource("TmplCoverSheet") as DataTemplate;
                    }
                    else if (item is CenterEraseViewModel)
                    {
                        return element.FindResource("TmplLayout") as DataTemplate;
                    }
                    else if (item is SheetImageViewModel)
                    {
                        return element.FindResource("TmplInsertSheet") as DataTemplate;
                    }
                    else if (item is PreviewPageViewModel)
                    {
                        return element.FindResource("TmplFoldOut") as DataTemplate;
                    }
                    else if (item is PageBorderViewModel)
                    {
                        return element.FindResource("TmplPageBorder") as DataTemplate;
                    }
                    else if (item is ValleyFoldViewModel)
                    {
                        // Valley folds use the same template key as normal folds from
                        // FoldViewModel.
                        return element.FindResource("TmplNormalFold") as DataTemplate;
                    }
                    else if (item is PageRegionViewModel)
                    {
                        return element.FindResource("TmplPageRegion") as DataTemplate;
                    }
                }
            }

            // Reached for a null container or item, for an item type not tested above, or for a
            // fold type with no branch.
            return null;
        }
        #endregion
    }
}
