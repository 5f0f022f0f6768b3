/*
 * Pairs a Revit StorageType with a value kept as a string. Both are plain settable properties with
 * no conversion.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.FamilyReviser.Models
{
    public class ParameterValue
    {
        private StorageType type;
        private string value;

        public ParameterValue()
        {
        }

        public StorageType StorageType { get => type; set => type = value; }
        public string Value { get => value; set => this.value = value; }
        /// <summary>
        /// The parameter the value was read from; null when the element has none of that name.
        /// </summary>
        public Parameter Parameter { get; set; }
    }
}
