/*
 * Records one source view's original template id and the ids of the views duplicated from it, all
 * as long values, so that the original template can be reapplied later.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Core.Helpers;

public class ViewTemplateInfo
{
    private long _sourceViewId;
    private long _previousTemplateId;
    private long _currentTemplateId;
    private readonly List<long> duplicatedViewIds = [];

    public ViewTemplateInfo(long sourceViewId, long prevTemplateId)
    {
        SourceViewId = sourceViewId;
        PreviousTemplateId = prevTemplateId;
    }

    public long SourceViewId
    {
        get => _sourceViewId;
        set => _sourceViewId = value;
    }

    public long PreviousTemplateId
    {
        get => _previousTemplateId;
        set => _previousTemplateId = value;
    }

    public long CurrentTemplateId
    {
        get => _currentTemplateId;
        set => _currentTemplateId = value;
    }

    public List<long> DuplicatedViewIds => duplicatedViewIds;

    /// <summary>
    /// Keeps the list free of repeats, so recording the same duplicate twice has no effect.
    /// </summary>
    public void AddDuplicate(long viewId)
    {
        if (!DuplicatedViewIds.Contains(viewId))
        {
            DuplicatedViewIds.Add(viewId);
        }
    }

}
