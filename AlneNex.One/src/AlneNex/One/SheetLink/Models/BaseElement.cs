/*
 * Wraps model elements for a selectable list. BaseElement holds the identifiers, and
 * SpatialBaseElement reads a room's number and name from an element, tags linked elements with
 * their link name, and notifies bindings when the selection changes. BuildDefaultParameters
 * supplies the fixed number, name and phase columns offered for these elements.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.Utilities;
using System.Collections.Generic;
using Element = Autodesk.Revit.DB.Element;
namespace AlneNex.One.SheetLink.Models
{
	public class BaseElement : ModelBase
	{
		public BaseElement()
		{

		}

		public string UniqueId { get; set; }

		public long Id { get; set; }

		public string Name { get; set; }
	}

	public class SpatialBaseElement : BaseElement
	{
		private bool _isSelected;

		public SpatialBaseElement(Element element, bool isLinked = false, string linkName = "", string linkId = "")
		{
			if (element.Category != null)
			{
				// Reads these only when the element has a category; a null string value falls back
				// to empty, while an element without a category keeps a null number and name.
				this.Number = element.get_Parameter(BuiltInParameter.ROOM_NUMBER).GetStringValue() ?? "";
				this.Name = element.get_Parameter(BuiltInParameter.ROOM_NAME).GetStringValue() ?? "";
			}
			Id = element.Id.Value;
			UniqueId = element.UniqueId;
			string separator = (string.Equals(Name, string.Empty)) ? "" : "|";
			// Linked names get the link name appended, so Office with link Arch gives "Office |
			// <Arch>"; an empty name drops the bar.
			Name = (isLinked) ? (Name + $" {separator} <{linkName}>") : Name;
			IsLinked = isLinked;
			LinkId = isLinked ? linkId : "";
			RevitElement = element;
		}

		public string Number { get; set; }

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				_isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		public bool FilterPassed { get; set; }

		public bool IsLinked { get; set; }

		public string LinkId { get; set; }

		public Element RevitElement { get; set; }

		/// <summary>
		/// Combines UniqueId and LinkId, so the same element seen in the host and through a link
		/// gives distinct keys; host keys end with a bare bar.
		/// </summary>
		internal string SelectionKey { get => $"{this.UniqueId}|{this.LinkId}"; }

		/// <summary>
		/// Returns a fresh list on each call, so callers may change it; Phase is read-only and
		/// stored as an element id.
		/// </summary>
		internal static List<RevitParameter> BuildDefaultParameters() => new List<RevitParameter>()
		{
			new RevitParameter
			{
				Id = (long)BuiltInParameter.ROOM_NUMBER,
			    Name = "Number",
				LocalizationKey = "Number",
				OtherParamType=  OtherParamTypes.Custom,
			    StorageType = "String",
				ValueCategory = -1,
				UnlocalizedName = ""
			},

			new RevitParameter
			{
				Id = (long)BuiltInParameter.ROOM_NAME,
				 Name = "Name",
				LocalizationKey = "Name",
				 OtherParamType=  OtherParamTypes.Custom,
				 StorageType = "String",
				 ValueCategory = -1,
				 UnlocalizedName = ""
			},

			 new RevitParameter
			{
				Id = -1012113L,
				 Name = "Phase",
				LocalizationKey = "Phase",
				 IsReadOnly = true,
				 OtherParamType=  OtherParamTypes.Custom,
				 StorageType = "ElementId",
				 ValueCategory = -1,
				 UnlocalizedName = ""
			},
		};
	}

}
