/*
 * Defines one report row holding element id, name and message text. Each property carries a
 * ReportAttribute with a key and a size: 80 pixels for the id, and star weights 1 and 1.5 for name
 * and message. The two booleans are false on all three.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;

namespace Support;

internal class ReportRow : AlneNex.One.Commons.Models.Report
{
    public ReportRow()
    {
        // Every new row starts in the Successful state until a caller sets ReportState to something else.
        ReportState = ReportStates.Successful;
    }

    private string _ElementId;
    private string _name;
    private string _message;

    [ReportAttribute("Report-ElementId", 80d, DataGridLengthUnitType.Pixel, false, false)]
    public string ElementId
    {
        get { return _ElementId; }
        set
        {
            _ElementId = value;
        }
    }

    [ReportAttribute("Report-Name", 1d, DataGridLengthUnitType.Star, false, false)]
    public string Name
    {
        get { return _name; }
        set
        {
            _name = value;
        }
    }

    [ReportAttribute("Report-Message", 1.5, DataGridLengthUnitType.Star, false, false)]
    public string Message
    {
        get { return _message; }
        set
        {
            _message = value;
        }
    }
}
