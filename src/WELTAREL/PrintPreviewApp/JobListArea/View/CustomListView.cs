using System.Windows.Controls;
using System.Windows;

namespace WELTAREL.PrintPreviewApp.JobListArea.View
{
    /// <summary>
    /// CustomListView is an extension for ListView control including incoming job button space when no jobs in list
    /// </summary>
    public class CustomListView : ListView
    {
        /// <summary>
        /// ListView that keeps the height of one blank row when it holds no items, so the area does
        /// not shrink to nothing.
        /// </summary>
        protected double minimumHeight;

        protected Size emptyListSize = new Size();
        protected bool awaitingEmptyMeasure = true;

        /// <summary>
        /// the MeasureOverride implementation for dealing with the problem when no jobs in job list
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // On the first empty measure, one blank item is measured and removed again;
            // awaitingEmptyMeasure is cleared first so the measure this triggers takes the cached
            // path. Items bound through ItemsSource cannot be added to, so a bound list measures
            // as it is.
            if (Items.Count == 0 && awaitingEmptyMeasure && ItemsSource == null)
            {
                awaitingEmptyMeasure = false;

                //put some empty items into list                    
                this.AddText("");

                //measure the size then                     
                emptyListSize = base.MeasureOverride(constraint);

                //clear the items now
                this.Items.Clear();
                                
                return emptyListSize;
            }
            else
            {
                // Later empty measures reuse the cached size without adding items again.
                if (Items.Count == 0 && !awaitingEmptyMeasure)
                {
                    return emptyListSize;
                }
            }

            return base.MeasureOverride(constraint);
        }
    }

}
