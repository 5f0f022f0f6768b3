/*
 * Comparers of Revit parameters used by the Contains feature (written from their callers): common
 * parameters across element groups match by definition name and storage type, and a container's
 * parameter list is made distinct by definition name.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels
{
    /// <summary>
    /// Parameters of different documents match when their definitions share name and storage type.
    /// </summary>
    internal class FieldComparer : IEqualityComparer<Parameter>
    {
        public bool Equals(Parameter x, Parameter y) => ParamComparer.SameField(x, y);

        public int GetHashCode(Parameter obj) => obj?.Definition?.Name?.GetHashCode() ?? 0;
    }

    /// <summary>
    /// Parameters of different element types match when their definitions share name and storage
    /// type.
    /// </summary>
    internal class ParamComparer : IEqualityComparer<Parameter>
    {
        internal static bool SameField(Parameter x, Parameter y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x?.Definition == null || y?.Definition == null) return false;
            return x.Definition.Name == y.Definition.Name && x.StorageType == y.StorageType;
        }

        public bool Equals(Parameter x, Parameter y) => SameField(x, y);

        public int GetHashCode(Parameter obj) => obj?.Definition?.Name?.GetHashCode() ?? 0;
    }

    /// <summary>
    /// Two parameters of one element are the same entry when their definitions share a name.
    /// </summary>
    internal class ParameterVMEqualityComparer : IEqualityComparer<Parameter>
    {
        public bool Equals(Parameter x, Parameter y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x?.Definition == null || y?.Definition == null) return false;
            return x.Definition.Name == y.Definition.Name;
        }

        public int GetHashCode(Parameter obj) => obj?.Definition?.Name?.GetHashCode() ?? 0;
    }
}
