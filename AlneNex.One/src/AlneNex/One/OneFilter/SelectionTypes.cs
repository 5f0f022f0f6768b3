/*
 * Serializable scope for gathering elements: the whole model, the active view or the current
 * selection.
 */
using System;

namespace AlneNex.One.OneFilter
{
    [Serializable]
    public enum SelectionTypes
    {
        WholeModel,
        ActiveView,
        CurrentSelection
    }
}
