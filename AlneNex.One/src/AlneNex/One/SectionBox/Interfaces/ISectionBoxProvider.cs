/*
 * Section-box contract. ApplySectionBox takes a chosen view, a duplicate name, an isolate flag and
 * a numeric buffer; ToggleSectionBox needs only the data service; and TaskFinished passes back a
 * ViewInfo.
 */
using AlneNex.One.SectionBox.Models;

namespace AlneNex.One.SectionBox.Interfaces;

public delegate void TaskFinishedDelegate(ViewInfo viewInfo);

public interface ISectionBoxProvider
{
    void ApplySectionBox(IDataService dataService, ViewInfo selectedView, string duplicateName, bool IsolateChecked, double buffer);
    void ToggleSectionBox(IDataService dataService);
    event TaskFinishedDelegate TaskFinished;
}
