/*
 * Shows a window for any collection of items derived from Report.
 */
using AlneNex.One.Commons.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface IReportsWindowService
{
    void ShowWindow<TReport>(ICollection<TReport> reports) where TReport : Report;
}
