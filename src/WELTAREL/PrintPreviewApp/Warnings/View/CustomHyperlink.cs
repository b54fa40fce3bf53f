/*
 * Records a click in the read-only IsClicked property, which only this class can set, and clears
 * it again when the hyperlink is unloaded.
 */
namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    using Localization;

    using System.Windows;
    using System.Windows.Documents;

    public class CustomHyperlink : Hyperlink
    {
        private static readonly DependencyPropertyKey IsClickedPropertyKey = DependencyProperty.RegisterReadOnly(StringResources.Ύ(), typeof(bool), typeof(CustomHyperlink), new UIPropertyMetadata(false));

        public static readonly DependencyProperty IsClickedProperty = IsClickedPropertyKey.DependencyProperty;

        public CustomHyperlink()
        {
            Unloaded += (sender, e) =>
            {
                SetValue(IsClickedPropertyKey, false);
            };
        }

        public bool IsClicked
        {
            get { return (bool)GetValue(IsClickedProperty); }
        }

        protected override void OnClick()
        {
            // The flag is set before base.OnClick, so Click handlers and any command already see
            // true.
            SetValue(IsClickedPropertyKey, true);
            base.OnClick();
        }
    }
}
