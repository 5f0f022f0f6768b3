/*
 * Attribute that names the isolated add-in assembly a class's type lives in. It applies only to
 * classes, once per class, and is not inherited; a null name throws, but an empty name is
 * accepted.
 */
namespace AlneNex.Loader.Runtime;

/// <summary>
/// Names the isolated add-in assembly that a command type lives in.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class IsolatedAssemblyNameAttribute : Attribute
{
    public IsolatedAssemblyNameAttribute(string assemblyName)
    {
        ArgumentNullException.ThrowIfNull(assemblyName);
        AssemblyName = assemblyName;
    }

    /// <summary>
    /// Simple name of the assembly this command's type lives in.
    /// </summary>
    public string AssemblyName
    {
        get;
    }
}
