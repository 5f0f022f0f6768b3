/*
 * Wraps a container element, such as a room or a host, for display in a list. It chooses a label
 * from the room name and number, the mark, or the element's string form, and it tracks selection.
 * It also lists the container's parameters for the user to choose from, offers a default, and
 * reads the chosen parameter's value as text into Number (the grid's custom column). Only
 * CustomParameter, Number and IsSelected raise change notifications, so changes to the other
 * properties are not pushed to the view.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels
{
    public class ContainerViewModel : ViewModelBase
    {
        private bool _isSelected;
        private string _customParameter;
        private Element _containerElement;
        private Document _document;
        private string _name;
        private string _number;
        private bool _isLinked;
        public ContainerViewModel(Document document, Element cElement, bool isLinked = false, string linkName = "")
        {
            ContainerElement = cElement;
            Document = document;
            // Rooms, areas and spaces are labelled by name and number, hosts by their mark, and
            // family instances and other elements by their string form. A missing parameter yields
            // an empty string.
            if (cElement is SpatialElement)
            {
                Name = cElement?.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString() ?? string.Empty;
                CustomParameter = cElement?.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString() ?? string.Empty;
            }
            else if (cElement is HostObject)
            {
                Name = "";
                CustomParameter = cElement?.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString() ?? string.Empty;
            }
            else if (cElement is FamilyInstance)
            {
                Name = "";
                CustomParameter = cElement?.Name ?? string.Empty;
            }
            else if(cElement is not null)
            {
                Name = "";
                CustomParameter = cElement?.Name ?? string.Empty;
            }
            // For a linked container the label is replaced by the name, a bar if the name is not
            // empty, and the link name in angle brackets. For example, "Office" and "Site" give
            // "Office | <Site>", while an empty name gives "  <Site>".
            string space = Name == string.Empty ? "" : "|";
            if (isLinked)
                CustomParameter = $"{Name} {space} <{linkName}>";
            IsLinked = isLinked;
        }

        public Element ContainerElement
        {
            get => _containerElement;
            set => _containerElement = value;
        }

        public Document Document
        {
            get => _document;
            set => _document = value;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Number
        {
            get => _number;
            set
            {
                _number = value;
                OnPropertyChanged<string>(() => Number);
            }
        }

        public bool IsLinked
        {
            get => _isLinked;
            set => _isLinked = value;
        }

        public string CustomParameter
        {
            get => _customParameter;
            set
            {
                _customParameter = value;
                OnPropertyChanged<string>(() => CustomParameter);
            }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged<bool>(() => IsSelected);
            }
        }
        public List<ParameterInfo> GetParameter()
        {
            var parameters = new List<Models.ParameterInfo>();
            var elParameters = this.ContainerElement.GetAllParameters(false);
            // Parameters are sorted by id before duplicates are removed with
            // ParameterVMEqualityComparer. Distinct keeps the first match, so of two parameters
            // that count as equal, the one with the lower id stays.
            var distinctOrderedParameters = elParameters.OrderBy(a => a.Id.Value).ToList().Distinct(new ParameterVMEqualityComparer()).ToList();
            var cat = this.ContainerElement.Category;
            bool isValidCat = cat?.Id.Value == (long)BuiltInCategory.OST_Rooms;
            foreach (Parameter parameter in distinctOrderedParameters)
            {
                // For rooms the Mark parameter is left out of the choices.
                if (isValidCat && parameter.Id.Value == (long)BuiltInParameter.ALL_MODEL_MARK)
                    continue;
                var paramInfo = new ParameterInfo(parameter);
                parameters.Add(paramInfo);
            }
            return parameters.OrderBy(a => a.Name).ToList();
        }

        public void SetParameterValue(Document doc, ParameterInfo parameterInfo)
        {
            if (parameterInfo != null)
            {
                // The parameter with the stored id among the container's own (built-in, project or
                // shared), read as formatted display text; a container without it shows nothing.
                var parameter = this.ContainerElement.GetAllParameters(false).FirstOrDefault(p => p.Id.Value == parameterInfo.Id);
                this.Number = parameter?.AsValueString();
            }
            else
                this.Number = string.Empty;
                
        }

        /// <summary>
        /// Returns the first parameter, in the order of the given list, whose id is one of the
        /// preferred ids. With no match it falls back to the first parameter, and an empty list
        /// makes First() throw.
        /// </summary>
        public ParameterInfo GetDefaultParameter(List<ParameterInfo> parameters)
        {
            List<long> guListIds = new List<long>();
            guListIds.Add(-1006900);
            guListIds.Add((long)BuiltInParameter.ALL_MODEL_MARK);
            guListIds.Add(-1012205);
            var findParam = parameters.FirstOrDefault(a => guListIds.Contains(a.Id));
            findParam ??= parameters.First();
            return findParam;
        }
    }
}
