/*
 * Decides when two parameter definitions count as the same. If the first one has a GUID, they are
 * compared by GUID; otherwise by source, name, display source and value type together. GetHashCode
 * follows the same split so hashed collections stay consistent, and GetStringKey turns the same
 * fields into tuple text.
 */
using System.Collections.Generic;
namespace AlneNex.One.OneParameter.Comparers;

public class ParameterDefinitionComparer : IEqualityComparer<ParameterDefinition>
{
    #region IEqualityComparer<ParameterDefinition> Members

    private static readonly ParameterDefinitionComparer instance = new();

    public static ParameterDefinitionComparer Instance
    {
        get =>
            instance;
    }

    public new bool Equals(ParameterDefinition x, ParameterDefinition y)
    {
        // A null on either side is never equal, even when both sides are null.
        if (x == null || y == null)
        {
            return false;
        }

        if (ReferenceEquals(x, y))
        {
            return true;
        }

        return x.GuidValue == null
            ? x.Source == y.Source && x.Name == y.Name && x.DisplaySource == y.DisplaySource &&
              x.ValueType == y.ValueType
            : x.GuidValue == y.GuidValue;
    }

    public int GetHashCode(ParameterDefinition p)
    {
        return p.GuidValue == null ? (p.Source, p.Name, p.DisplaySource, p.ValueType).GetHashCode() :
            p.GuidValue.GetHashCode();
    }

    public static string GetStringKey(ParameterDefinition p)
    {
        // With a GUID, the key is the name and GUID as tuple text, for example (Width, <guid>), so
        // two definitions with the same GUID but different names get different keys.
        return p.GuidValue == null ? (p.Source, p.Name, p.DisplaySource, p.ValueType).ToString() :
            (p.Name, p.GuidValue).ToString();
    }

    #endregion IEqualityComparer<ParameterDefinition> Members
}
