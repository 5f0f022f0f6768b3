/*
 * One line of the report of a view run: the room or space, the kind of view and what went wrong
 * (or a warning).
 */
using System;

namespace AlneNex.RoomPro.Models
{
    public class ViewsReport
    {
        public ViewsReport(string elementName, string viewKind, string message)
        {
            ElementName = elementName;
            ViewKind = viewKind;
            Message = message;
        }

        public string ElementName { get; }

        public string ViewKind { get; }

        public string Message { get; }

        public Tuple<string, string> ToReportItem() => Tuple.Create($"{ElementName} ({ViewKind})", Message);
    }
}
