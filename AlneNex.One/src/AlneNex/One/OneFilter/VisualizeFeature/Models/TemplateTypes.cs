/*
 * Serializable kind of saved template: filtered elements or the visualize tab.
 */
using System;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    [Serializable]
    public enum TemplateTypes
    {
        FilteredElements,
        VisualizeTab
    }
}
