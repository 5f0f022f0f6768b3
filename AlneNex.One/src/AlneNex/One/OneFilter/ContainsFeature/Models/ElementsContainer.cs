/*
 * Groups the elements found inside one Revit container element and exposes them to the UI. It
 * provides a display name, the contained family, type and category names, a count, and a selection
 * flag raised through ModelBase change notification. Containers and contained elements link to
 * each other: a ContainedElement's AddContainer also adds that element here. Equality uses
 * container id, category id, family and type, so one physical container can give several unequal
 * instances, one per kind of contents.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace AlneNex.One.OneFilter.ContainsFeature.Models;

public class ElementsContainer : ModelBase
{
    private readonly long m_catId;
    private bool m_isSelected;
    private string m_containerElementName;
    private Element m_containerElement;

    /// <summary>
    /// Starts selected and empty. catId is stored for CategoryId, which Equals and GetHashCode both
    /// use.
    /// </summary>
    public ElementsContainer(Element container, string famName, string typeName, string catName, long catId)
    {
        ContainerElement = container;
        CategoryName = catName;
        TypeName = typeName;
        FamilyName = famName;
        m_catId = catId;
        ContainedElements = new List<ContainedElement>();
        m_isSelected = true;
    }
    /// <summary>
    /// initialize ElementsContainer
    /// </summary>
    /// <param name="doc">
    /// the document in which located the <paramref name="container"/>
    /// </param>
    /// <param name="container">
    /// the element which contains the others.
    /// </param>
    /// <param name="containedElements">
    /// a list of the ids of elements which <paramref name="container"/> contains.
    /// </param>
    public ElementsContainer(Document doc, Element container, IList<int> containedElements)
    {
        ContainerElement = container;
        // containedElements must hold at least one id, since First throws on an empty list.
        // Category, family and type names come from that first element alone, and m_catId is not
        // assigned here, so CategoryId stays 0.
        var tmpElem = doc.GetElement(new ElementId((long)containedElements.First()));
        CategoryName = tmpElem.Category.Name;
        var type = doc.GetElement(tmpElem.GetTypeId()) as ElementType;
        FamilyName = type.FamilyName;
        TypeName = type.Name;
        m_isSelected = true;
        // This list must exist before the next line runs. While the Select is enumerated, each new
        // ContainedElement calls AddContainedElement, which adds to this list.
        ContainedElements = new List<ContainedElement>();
        // The finished Select result then replaces the list, so it holds one entry per input id in
        // order, with repeated ids kept rather than filtered by the comparer.
        ContainedElements = new List<ContainedElement>(containedElements.Select(this.assignElementsToContainer));
    }

    public Element ContainerElement
    {
        get { return m_containerElement; }
        set { m_containerElement = value; }
    }

    /// <summary>
    /// The link instance the container was seen through (none set: 0), and its document's title.
    /// </summary>
    public long LinkInstanceId { get; set; }

    public string DocumentTitle => ContainerElement?.Document?.Title;

    public string ContainerElementName
    {
        get
        {
            // The name is computed on first read and cached. A container matching none of the
            // branches leaves it null, so it is recomputed on every read.
            if (m_containerElementName is null)
            {
                if (ContainerElement is FabricationPart)
                {
                    var paramOne = ContainerElement.get_Parameter(BuiltInParameter.RBS_FAB_PRINT_PARAM_MARK_ONE);
                    var paramTwo = ContainerElement.get_Parameter(BuiltInParameter.RBS_FAB_PRINT_PARAM_MARK_TWO);
                    var mkOne = paramOne.AsString();
                    var mkTwo = paramTwo.AsString();
                    // The marks are joined with an underscore only when both are non-empty: marks
                    // "A1" and "B" give "A1_B", while "A1" and "" give "A1".
                    m_containerElementName = $"{mkOne}{(!string.IsNullOrEmpty(mkOne) && !string.IsNullOrEmpty(mkTwo) ? "_" : "")}{mkTwo}";
                }
                else if (ContainerElement is Autodesk.Revit.DB.Mechanical.Space)
                {
                    var mkSpace = ContainerElement.get_Parameter(BuiltInParameter.ROOM_NAME);
                    // A space without a room name parameter falls back to TextValueHolder.Text.
                    m_containerElementName = mkSpace is not null ? mkSpace.AsString() : TextValueHolder.Text;
                }
                else
                {
                    if (ContainerElement is ElementType)
                    {
                        m_containerElementName = ContainerElement.Name;
                    }
                }
            }
            return m_containerElementName;
        }
        set
        {
            m_containerElementName = value;
            // Only the setter raises PropertyChanged; a name filled in lazily by the getter raises
            // nothing.
            OnPropertyChanged(nameof(ContainerElementName));
        }
    }

    public IList<ContainedElement> ContainedElements { get; set; }

    public IList<ContainedElement> ContainedSingleSourceElements
    {
        get
        {
            // Built fresh on each read, so changes to the returned list do not reach
            // ContainedElements.
            return ContainedElements.Where(a => a.IsSingleSource).ToList();
        }
    }

    public bool IsSelected
    {
        get { return m_isSelected; }
        set
        {
            m_isSelected = value;
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    public string FamilyName { get; set; }

    public string TypeName { get; set; }

    public string CategoryName { get; set; }

    /// <summary>
    /// The value the value builder made for this container; Set Value writes it onto the contained
    /// elements.
    /// </summary>
    public string OutputField { get; set; }

    public long CategoryId => m_catId;

    /// <summary>
    /// Counts every contained element, including ones shared with other containers.
    /// </summary>
    public int InstanceCount => ContainedElements.Count;

    public void AddContainedElement(int elementId)
    {
        // The new element has only an id, no names, and does not list this container among its
        // Containers.
        AddContainedElement(new ContainedElement(elementId));
    }

    public void AddContainedElement(ContainedElement cElement)
    {
        // An element equal to one already present under ContainedElementComparer is ignored.
        // cElement.Containers is not touched here; ContainedElement.AddContainer handles that
        // side.
        if (!ContainedElements.Contains(cElement, new ContainedElementComparer()))
        {
            ContainedElements.Add(cElement);
        }
    }

    /// <summary>
    /// indicates if this container contains the element with the
    /// element id elementId
    /// </summary>
    /// <param name="elementId">
    /// an element id
    /// </param>
    /// <returns></returns>
    public bool Contains(int elementId)
    {
        // A throwaway ContainedElement is built so the comparer can match on it, so membership
        // follows whatever ContainedElementComparer compares.
        if (ContainedElements.Contains(new ContainedElement(elementId),
                                       new ContainedElementComparer()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// returns the string representation of this instance of the class.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return $"{InstanceCount} {LabelHolder1.Text} {ContainerElementName} {FamilyName} {LabelHolder2.Text} {CategoryName}";
    }

    /// <summary>
    /// returns the hashcode of this instance.
    /// </summary>
    /// <returns>
    /// The hashcode is built by joining the string representation
    /// of the container id, the category id, the type name and the family name.
    /// </returns>
    public override int GetHashCode()
    {
        // All containers whose element is no longer valid hash to 0. Valid ones hash the joined
        // string: id 123, category 45, type "T" and family "F" hash "12345TF".
        if (ContainerElement.IsValidObject)
        {
            var typeIdString = ContainerElement.Id.Value.ToString();
            return $"{typeIdString}{CategoryId}{TypeName}{FamilyName}".GetHashCode();
        }
        return 0;
    }

    public override bool Equals(object obj)
    {
        var containerToCheck = obj as ElementsContainer;
        if (containerToCheck == null)
        {
            return false;
        }
        // Compares the same four values that GetHashCode joins: container id, category id, family
        // name and type name.
        if (ContainerElement.Id.Value == containerToCheck.ContainerElement.Id.Value)
        {
            var thisCategoryId = CategoryId;
            var categoryToCheckId = containerToCheck.CategoryId;
            if (thisCategoryId == categoryToCheckId)
            {
                if (FamilyName == containerToCheck.FamilyName)
                {
                    return TypeName == containerToCheck.TypeName;
                }
            }
        }
        return false;
    }

    // elementId is the element id of another element contained in (probably) the current
    // container.

    /// <summary>
    /// make an instance of ContainedElement out of elementId and add it
    /// to the current instance
    /// </summary>
    /// <param name="elementId">
    /// the element id of another element contained in (probably)
    /// the current instance.
    /// </param>
    private ContainedElement assignElementsToContainer(int elementId)
    {
        // Used by the id-list constructor; AddContainer on the new element calls back into
        // AddContainedElement on this instance.
        var containedElement = new ContainedElement(elementId);
        containedElement.AddContainer(this);
        return containedElement;
    }
}
