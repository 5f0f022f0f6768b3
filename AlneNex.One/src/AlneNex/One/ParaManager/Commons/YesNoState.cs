/*
 * The two answers a yes/no parameter cell offers.
 */
using System.ComponentModel;

namespace AlneNex.One.ParaManager.Commons.Models
{
    public enum YesNoState
    {
        [Description("Yes")]
        Yes,
        [Description("No")]
        No
    }
}
