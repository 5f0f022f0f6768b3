/*
 * Custom attribute taking one string argument; without AttributeUsage it applies anywhere, once.
 */
namespace App.SectionBox.Helpers;
internal class AssemblyInfoAttribute(string str) : Attribute
{
}
