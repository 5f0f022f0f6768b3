/*
 * Describes one dropdown column: its group index, the parameter it fills, the category its values
 * come from, and flags marking it optional, type-level, material or a key parameter.
 */
namespace AlneNex.One.SheetLink.Mapping
{
	public class DropDownparamInfo
	{
		public DropDownparamInfo(int groupIndex, long paramId, Autodesk.Revit.DB.BuiltInCategory builtInCategory, bool isType = false, bool isOptional = false)
		{
			GroupIndex = groupIndex;
			ParamId = paramId;
			ValueCategory = builtInCategory;
			IsOptional = isOptional;
			IsType = isType;
		}

		/// <summary>
		/// Use it for Keey ValuePath
		/// </summary>
		/// <param name="groupIndex"></param>
		/// <param name="builtInCategory"></param>
		public DropDownparamInfo(int groupIndex, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
		{
			// Key entries carry no ParamId, leaving it at zero, and are always optional and
			// instance-level.
			GroupIndex = groupIndex;
			ValueCategory = builtInCategory;
			IsOptional = true;
			IsType = false;
			IsKeyParam = true;
		}

		public int GroupIndex { get; set; }

		public long ParamId { get; set; }

		public Autodesk.Revit.DB.BuiltInCategory ValueCategory { get; set; }

		public bool IsOptional { get; set; }

		public bool IsType { get; set; }

		public bool IsMaterial { get; set; }

		public bool IsKeyParam { get; set; }
	}

}
