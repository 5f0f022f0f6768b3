/*
 * Groups element ids that share a category, family and type, and exposes the group's names, count
 * and selection state for binding. Identity is the triple of category id, family name and type
 * name: equality and hashing use only those and never the ids held. Setting IsSelected on any
 * instance calls the one static OnItemSelected handler.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public class ElementsCollection : ModelBase
    {
        #region Fields

        bool _isSelected;
        #endregion Fields

        #region Constructors

        public ElementsCollection(
            Document doc,
            string catName,
            long catId,
            IEnumerable<ElementId> elementIds)
        {
            CategoryName = catName;
            CategoryId = catId;
            Elements = elementIds.ToList();

            // The ids must not be empty, since First throws otherwise. Family and type names come
            // only from the first element's type and become N/A when that type is not an
            // ElementType.
            Element e = doc.GetElement(elementIds.First());
            ElementType et = doc
                .GetElement(e.GetTypeId()) as ElementType;

            FamilyName = et?.FamilyName ?? "N/A";
            TypeName = et?.Name ?? "N/A";
            PassedFilter = true;

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Static, so one handler serves every collection; it runs on every IsSelected set, even
        /// when the value does not change, and before the change notification.
        /// </summary>
        public static Action OnItemSelected { get; set; }

        public IList<ElementId> Elements { get; set; }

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

        public long CategoryId { get; set; }

        public int InstanceCount => Elements.Count;

        public bool PassedFilter { get; set; }
        #endregion Properties

        #region Methods

        public void AddElement(ElementId element)
        {
            if (!Elements.Contains(element))
                Elements.Add(element);
        }

        public override string ToString()
        {
            return $"{Elements.Count} Instances of {TypeName} {FamilyName}";
        }

        public override int GetHashCode()
        {
            // Uses the same three fields that Equals compares, so equal collections hash alike;
            // for example, category 12, type Door and family Single hash the string 12DoorSingle.
            // Changing these fields while the instance sits in a hashed set leaves it stored under
            // the old hash.
            return string.Concat(this.CategoryId.ToString(), this.TypeName, this.FamilyName)
                    .GetHashCode();
        }
        public override bool Equals(object? obj)
        {
            ElementsCollection? other = obj as ElementsCollection;
            if (other == null)
                return false;

            if (this.CategoryId == other.CategoryId)
                if (this.FamilyName == other.FamilyName)
                    return this.TypeName == other.TypeName;

            return false;
        }
        #endregion Methods
    }
}
