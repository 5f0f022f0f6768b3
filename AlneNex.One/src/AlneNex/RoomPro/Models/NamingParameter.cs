/*
 * One part of a view name: a parameter of the room or space, of the project information, or a
 * text of the user's. GetValue reads the part for one room or space; a parameter it lacks gives
 * an empty part.
 */
using Autodesk.Revit.DB;
using AlneNex.RoomPro.Enums;

namespace AlneNex.RoomPro.Models
{
    public class NamingParameter
    {
        public NamingParameter()
        {
        }

        public NamingParameter(Parameter parameter, NamingParameterType type)
        {
            Name = parameter.Definition.Name;
            Type = type;
        }

        public NamingParameter(string text)
        {
            Name = text;
            Type = NamingParameterType.Text;
        }

        public string Name { get; set; }

        public NamingParameterType Type { get; set; }

        public string GetValue(Element element)
        {
            if (Type == NamingParameterType.Text) return Name;
            var owner = Type == NamingParameterType.ProjectParameter ? element.Document.ProjectInformation : element;
            var parameter = owner.LookupParameter(Name);
            if (parameter == null) return string.Empty;
            return parameter.StorageType == StorageType.String ? parameter.AsString() ?? string.Empty : parameter.AsValueString() ?? string.Empty;
        }
    }
}
