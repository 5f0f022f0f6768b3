/*
 * Carries two pairs of templates for a combo box, one pair for the selected item and one for the
 * drop-down items. A markup extension lets XAML build that holder inline. The selector only stores
 * the four values, and whatever reads them chooses among them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AlneNex.One.ParaManager.Helper
{
    public class CategoryGroupTemplateSelector : DataTemplateSelector
    {
        public CategoryGroupTemplateSelector() { }

        public DataTemplate SelectedItemTemplate { get; set; }
        public DataTemplateSelector SelectedItemTemplateSelector { get; set; }
        public DataTemplate DropdownItemsTemplate { get; set; }
        public DataTemplateSelector DropdownItemsTemplateSelector { get; set; }
    }

    /// <summary>
    /// Mirrors the selector's four properties one for one, so XAML can set them as attributes
    /// inside a markup expression.
    /// </summary>
    public class CategoryGroupTemplateSelectorExtension : MarkupExtension
    {
        public CategoryGroupTemplateSelectorExtension() { }

        public DataTemplate SelectedItemTemplate { get; set; }
        public DataTemplateSelector SelectedItemTemplateSelector { get; set; }
        public DataTemplate DropdownItemsTemplate { get; set; }
        public DataTemplateSelector DropdownItemsTemplateSelector { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Builds a new selector on every evaluation and copies the four values by reference.
            // Each use in XAML therefore gets its own selector that shares the same template
            // objects. Values left unset stay null.
            return new CategoryGroupTemplateSelector
            {
                SelectedItemTemplate = this.SelectedItemTemplate,
                SelectedItemTemplateSelector = this.SelectedItemTemplateSelector,
                DropdownItemsTemplate = this.DropdownItemsTemplate,
                DropdownItemsTemplateSelector = this.DropdownItemsTemplateSelector,
            };
        }
    }
}
