/*
 * Chooses between two data templates for list items. The generic base class returns NullTemplate
 * only when an item is of its type parameter and the subclass's UseFallback check is true;
 * otherwise it returns DefaultTemplate. Two subclasses supply that check: named ranges with no
 * config data, and sheet regions with no current sheet name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DatabaseLayer = AlneNex.One.TGDatabaseLayer;

namespace AlneNex.One.TableGen.UI
{
    public abstract class ConditionalTemplateSelector<T> : DataTemplateSelector
    {
        protected abstract bool UseFallback(T item);
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item or one of another type gets DefaultTemplate, never the fallback.
            if (item is T namedRangeInfo == false)
            {
                return DefaultTemplate;
            }

            if (UseFallback(namedRangeInfo) == false)
            {
                return DefaultTemplate;
            }

            return NullTemplate;
        }
    }

    public class NamedRangeTemplateSelector : ConditionalTemplateSelector<DatabaseLayer.NamedRangeInfo>
    {
        protected override bool UseFallback(DatabaseLayer.NamedRangeInfo item)
        {
            // Null and empty config data both count as missing.
            return String.IsNullOrEmpty(item.ConfigData);
        }
    }

    public class SheetRegionTemplateSelector : ConditionalTemplateSelector<ViewModels.SheetRegionViewModel>
    {
        protected override bool UseFallback(ViewModels.SheetRegionViewModel item)
        {
            return String.IsNullOrEmpty(item.CurrentSheetName);
        }
    }
}
