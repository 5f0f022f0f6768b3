/*
 * The rest of the nested family models: the names the nested instances and nested types panels,
 * and their view models, read a nested parameter row, a placed nested element and a nested family
 * (or a category node of the instances tree) by. Where a name repeats a value the class holds,
 * the member hands on to it; what a row or element does not hold is read from its Revit element.
 * Written from those panels and view models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.ParaManager.Core.Models.Enums;

namespace AlneNex.One.ParaManager.Models
{
    public partial class NestedElementParameter
    {
        public string Name => ParameterName;

        /// <summary>The nested parameter's value as Revit shows it.</summary>
        public string Value => ElementParameter?.AsValueString() ?? ElementParameter?.AsString() ?? string.Empty;

        /// <summary>The row can be linked: the nested parameter is not read-only (CanAssociated holds the read-only flag).</summary>
        public bool IsEditable => !CanAssociated;

        /// <summary>The tick of the nested types grid.</summary>
        public bool State
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        public Parameter Parameter => ElementParameter;

        public ElementId ParameterId => ElementParameter?.Id;

        public Definition ParameterDefinition => ElementParameter?.Definition;

        public InternalDefinition InternalDefinition => ElementParameter?.Definition as InternalDefinition;

        /// <summary>The element whose parameter the row is.</summary>
        public Element Controller => ElementParameter?.Element;

        /// <summary>The chosen host parameter; null while the NoAssociate or the blank entry is chosen.</summary>
        public AssociateFamilyParameter AssociatedParameter => SelectedFamilyParameter?.FamilyParameter is null ? null : SelectedFamilyParameter;

        public AssociateFamilyParameter AssociatedFamilyParameter => SelectedFamilyParameter;

        public AssociateFamilyParameter SelectedAssociateFamilyParameter
        {
            get => SelectedFamilyParameter;
            set => SelectedFamilyParameter = value;
        }

        public void SetAssociatedFamilyAndType(AssociateFamilyParameter parameter) => SelectedFamilyParameter = parameter;

        /// <summary>The host family parameters offered for the row.</summary>
        public ObservableCollection<AssociateFamilyParameter> AssociateFamilyParameters => FamilyParameters;

        public ObservableCollection<AssociateFamilyParameter> FamilyParameterValues => FamilyParameters;

        /// <summary>The row is linked to a host family parameter.</summary>
        public bool IsAssociatedToFamily => SelectedFamilyParameter?.FamilyParameter != null;

        public UpdateStates GetModificationStatus() => UpdateStates;

        public NestedElementParameter Clone() => new NestedElementParameter(this);
    }

    public partial class AssociateFamilyParameter
    {
        public string ParameterName => Name;
    }

    public partial class NestedElement
    {
        public List<NestedElementParameter> Parameters => NestedElementParameters;

        /// <summary>Offers the rows the given host family parameters.</summary>
        public List<AssociateFamilyParameter> AssociateFamilyParameters
        {
            set => UpdateAssociateParameters(value);
        }

        private Element RevitElement => Support.SessionState.Doc?.GetElement(new ElementId(ElementId));

        public Category Category => RevitElement?.Category;

        public string CategoryName => Category?.Name ?? string.Empty;

        /// <summary>The name of the placed element's type.</summary>
        public string FamilySymbolName => (RevitElement as FamilyInstance)?.Symbol?.Name ?? FamilyName;
    }

    public partial class NestedFamily
    {
        /// <summary>A node of the nested instances tree for a category; its children are set by the tree.</summary>
        public NestedFamily(Category category) : this()
        {
            CategoryName = category?.Name ?? string.Empty;
            FamilyName = CategoryName;
            ElementId = category?.Id.Value ?? 0;
        }

        /// <summary>The tree node's children: nested elements and further nodes.</summary>
        public List<object> ChildrenElements { get; set; }

        /// <summary>The nested elements under the node, its own and its child nodes'.</summary>
        public List<NestedElement> NestedElements =>
            (ChildrenElements ?? new List<object>()).OfType<NestedElement>()
            .Concat((ChildrenElements ?? new List<object>()).OfType<NestedFamily>().SelectMany(f => f.NestedElements))
            .ToList();

        public List<NestedElementParameter> Parameters => NestedElementParameters ?? new List<NestedElementParameter>();

        public long Id => ElementId;

        /// <summary>The family is ticked in the nested types grid.</summary>
        public bool IsHighLighted => IsChecked;

        /// <summary>The family is ticked and has a parameter that can be linked.</summary>
        public bool HasWritableParameters => IsChecked && Parameters.Any(p => p.IsEditable);

        public List<AssociateFamilyParameter> AssociateFamilyParameters
        {
            set => UpdateAssociateParameters(value);
        }
    }

    public static class NestedDefinitionExtensions
    {
        /// <summary>The element id of an internal definition; invalid for others.</summary>
        public static ElementId GetElementId(this Definition definition) => (definition as InternalDefinition)?.Id ?? ElementId.InvalidElementId;

        public static long GetIdValue(this ElementId id) => id?.Value ?? -1;
    }
}
