/*
 * Reads one attribute of a given type from a member. It throws when the attribute is absent
 * instead of returning null.
 */
namespace Support;

using System;
using System.Reflection;

/// <summary>
/// Helper class for reading attributes of a given type from members.
/// </summary>
/// <typeparam name="TAttribute">The type of attribute to get.</typeparam>
internal class AttributeReader<TAttribute>
    where TAttribute : Attribute
{
    /// <summary>
    /// Gets the attribute of type TAttribute for a member info.
    /// </summary>
    /// <param name="memberInfo">The member info to get the attribute from.</param>
    /// <returns>The attribute of type TAttribute.</returns>
    public TAttribute GetAttribute(MemberInfo memberInfo)
    {
        // Passing false means only attributes declared directly on this member are found, not
        // inherited ones.
        var attributes = memberInfo.GetCustomAttributes(typeof(TAttribute), false);

        if (attributes.Length == 0)
        {
            throw new InvalidOperationException($"Could not find attribute type {typeof(TAttribute)} for member {memberInfo}.");
        }

        // When a member carries several matching attributes, only the first is returned.
        if (!(attributes[0] is TAttribute attribute))
        {
            throw new InvalidOperationException($"Could not find attribute type {typeof(TAttribute)} for member {memberInfo}.");
        }

        return attribute;
    }
}
