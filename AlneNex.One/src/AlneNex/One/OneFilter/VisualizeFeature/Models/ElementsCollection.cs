/*
 * Groups elements that share a parameter value, category, family and type into one grid row with a
 * check box and a color. Every constructor starts the group selected and white. Equality and
 * hashing use only the value, the category id, the family and the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.LegendUtil.Models.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using Color = System.Windows.Media.Color;

namespace AlneNex.One.OneFilter.VisualizeFeature.Models
{
    public class ElementsCollection : ModelBase, IColorable, ILegendItem
    {
        /// <summary>
        /// Static, so every instance shares one callback, and setting IsSelected on any group
        /// invokes it.
        /// </summary>
        public static Action OnItemSelected { get; set; }
        private readonly long _categoryId;
        private bool _isSelected;
        private readonly double _doubleValue;
        private Color _color;
        private readonly string _parameterName;
        /// <summary>
        /// Never sets ParameterType or the numeric value, which stays zero.
        /// </summary>
        public ElementsCollection(string parameterVal, string famName, string typeName, string catName, int catId)
        {
            ParameterValue = parameterVal;
            CategoryName = catName;
            TypeName = typeName;
            FamilyName = famName;
            _categoryId = catId;
            ContainedElements = new List<Element>();
            _isSelected = true;
            _color = Color.FromRgb(255, 255, 255); //default color
        }
        /// <summary>
        /// Takes the category, family and type names from the first element and its type, so an
        /// empty list makes First throw; the category id is not set here and stays zero.
        /// </summary>
        public ElementsCollection(Document doc, string parameterVal, IList<Element> containedElements)
        {
            ParameterValue = parameterVal;
            var firstEl = containedElements.First();
            CategoryName = firstEl.Category.Name;
            var eType = doc.GetElement(firstEl.GetTypeId()) as ElementType;
            FamilyName = eType.FamilyName;
            TypeName = eType.Name;
            _isSelected = true;
            ContainedElements = containedElements;
            _color = Color.FromRgb(255, 255, 255); //default color
        }
        /// <summary>
        /// Copies the value, numeric value, name and storage type from the key, but reads the
        /// category name and id from the first element, not from the key's CategoryId.
        /// </summary>
        public ElementsCollection(CollectionKey key, IList<Element> elements)
        {
            ParameterValue = key.ParameterValue;
            _doubleValue = key.DoubleValue;
            _parameterName = key.ParameterName;
            ParameterType = key.ParameterType;
            CategoryName = elements.First().Category.Name;
            _categoryId = elements.First().Category.Id.Value;
            FamilyName = key.FamilyName;
            TypeName = key.TypeName;
            _isSelected = true;
            ContainedElements = elements;
            _color = Color.FromRgb(255, 255, 255); //default color
        }

        public bool PassedFilter { get; set; } = false;

        /// <summary>
        /// Written by the tab's row filter: whether the row passes the search and category filters.
        /// </summary>
        public bool IsVisible { get; set; }

        public StorageType ParameterType { get; set; }

        public Color Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Gives the grid a sort key: the number for integer, double and element id parameters, and
        /// the text otherwise. For values 9 and 10, sorting the doubles puts 9 first, while sorting
        /// the strings puts "10" first.
        /// </summary>
        public object SortingValue
        {
            get
            {
                switch (ParameterType)
                {
                    case StorageType.None:
                        return ParameterValue;
                    case StorageType.Integer:
                    case StorageType.Double:
                    case StorageType.ElementId:
                        return _doubleValue;
                    default:
                        return ParameterValue;
                }
            }
        }

        public IList<Element> ContainedElements { get; set; }

        /// <summary>
        /// Invokes the shared callback before raising the change notification, even when the value
        /// is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnItemSelected?.Invoke();
                OnPropertyChanged("IsSelected");
            }
        }
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
        public string CategoryName { get; set; }
        public string LevelName { get; set; }
        public long CategoryId { get => _categoryId; }
        public int InstanceCount { get => ContainedElements.Count(); }
        public string ParameterValue { get; set; }

        public string ParameterName { get => _parameterName; }

        /// <summary>
        /// An element already in the list is not added again, so adding the same element twice
        /// keeps one entry.
        /// </summary>
        public void AddElement(Element element)
        {
            if (!ContainedElements.Contains(element))
            {
                ContainedElements.Add(element);
            }
        }

        public override string ToString() => $"{ContainedElements.Count()} {Tracker.Data.DEV_INFO} {FamilyName} {TypeName} {CategoryName} {ParameterValue}";
        /// <summary>
        /// Hashes the concatenation of the four fields that Equals compares, so equal groups hash
        /// alike; value "3", category 5, type "T" and family "F" hash the string "35TF".
        /// </summary>
        public override int GetHashCode()
        {
            return (ParameterValue
                + CategoryId.ToString()
                + TypeName
                + FamilyName).GetHashCode();
        }
        /// <summary>
        /// Contained elements, color, selection and parameter name play no part, and any object
        /// that is not an ElementsCollection is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var eq = obj as ElementsCollection;
            if (eq == null)
                return false;

            return
                ParameterValue == eq.ParameterValue &&
                CategoryId == eq.CategoryId &&
                FamilyName == eq.FamilyName &&
                TypeName == eq.TypeName;
        }
    }
}
