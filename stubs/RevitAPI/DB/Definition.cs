// Revit API stand-in (host program): a parameter's definition (name and data type).
namespace Autodesk.Revit.DB
{
    public abstract class Definition : APIObject
    {
        protected Definition(string name, ForgeTypeId dataType) { Name = name; DataType = dataType ?? new ForgeTypeId(string.Empty); }
        public string Name { get; set; }
        internal ForgeTypeId DataType { get; set; }
        public ForgeTypeId ParameterGroupId { get; set; } = new ForgeTypeId(string.Empty);
        public virtual ForgeTypeId GetDataType() => DataType;
        public virtual ForgeTypeId GetGroupTypeId() => ParameterGroupId;
        public void SetGroupTypeId(ForgeTypeId groupTypeId) { ParameterGroupId = groupTypeId; }
    }
}
