/*
 * Orders the rows of a style grid by the value at a property path of each row (a path such as
 * "Border" or "Map.Name"), ascending or descending. Values are compared as they are, or, with
 * natural order on, by their text with numbers read as numbers ("Arial 8pt" before "Arial 10pt").
 * A row without the property sorts first.
 */
using System.Collections;
using System.ComponentModel;
using BrowserSupport;

namespace AlneNex.One.TableGen.TableGen.UI
{
    public class ExpressionViewComparer : IComparer
    {
        private readonly string[] _path;
        private readonly ListSortDirection _direction;
        private readonly bool _naturalOrder;

        public ExpressionViewComparer(string propertyPath, ListSortDirection direction, bool naturalOrder)
        {
            _path = propertyPath.Split('.');
            _direction = direction;
            _naturalOrder = naturalOrder;
        }

        public int Compare(object x, object y)
        {
            object first = Value(x), second = Value(y);
            var result = _naturalOrder
                ? new StringLogicalComparer().Compare(first?.ToString() ?? string.Empty, second?.ToString() ?? string.Empty)
                : Comparer.Default.Compare(first, second);
            return _direction == ListSortDirection.Descending ? -result : result;
        }

        private object Value(object item)
        {
            foreach (var name in _path)
                item = item?.GetType().GetProperty(name)?.GetValue(item);
            return item;
        }
    }
}
