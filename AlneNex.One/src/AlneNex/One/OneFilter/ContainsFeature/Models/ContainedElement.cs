/*
 * Represents one Revit element found inside one or more containers. It holds display names read
 * from the document and a list of its containers, which is kept in step with each container's own
 * list of contained elements.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System;
using Support;

namespace AlneNex.One.OneFilter.ContainsFeature.Models;

public class ContainedElement
{
    public ContainedElement(long elementId)
    {
        ElementId = elementId;
        Containers = new List<ElementsContainer>();
    }
    /// <summary>
    /// Names fall back to "N/A" when the type is not an ElementType or the element has no category.
    /// </summary>
    public ContainedElement(Document doc, long elementId, ElementsContainer container)
        : this(elementId)
    {
        ElementId = elementId;
        var elm = doc.GetElement(new ElementId(elementId));
        var typ = doc.GetElement(elm.GetTypeId()) as ElementType;
        FamilyName = typ?.FamilyName ?? "N/A";
        TypeName = typ?.Name ?? "N/A";
        CategoryName = elm?.Category?.Name ?? "N/A";
        AddContainer(container);
    }
    public long ElementId { get; set; }
    public string TypeName { get; private set; }
    public string FamilyName { get; private set; }
    public string CategoryName { get; private set; }
    public IList<ElementsContainer> Containers { get; set; }
    /// <summary>
    /// An element becomes multi-source once two containers that ElementsContainerComparer treats as
    /// distinct hold it. ElementsContainer.ContainedSingleSourceElements filters on IsSingleSource.
    /// </summary>
    public bool IsMultipleSource => Containers.Count > 1;
    public bool IsSingleSource => Containers.Count == 1;
    /// <summary>
    /// Whether a container of the element holds a value to write (its OutputField).
    /// </summary>
    public bool HasParams() => Containers.Any(c => !string.IsNullOrEmpty(c.OutputField));
    public void AddContainer(ElementsContainer container)
    {
        // Duplicates are judged by ElementsContainerComparer, not by reference. The container is
        // told first, so both sides get linked once, and a second call with an equal container
        // does nothing.
        if (!Containers.Contains(container, new ElementsContainerComparer()))
        {
            container.AddContainedElement(this);
            Containers.Add(container);
        }
    }

    public override string ToString()
    {
        return $"{this.CategoryName} {this.TypeName} {Holder3874.Text}" +
            $" {ElementId}: {StaticHolder249.Text}" +
            $" {this.Containers.Count} {LabelHolder3.Text}.";
    }
}
