/*
 * Custom attribute taking one string argument; without AttributeUsage it applies anywhere, once.
 */
using System;
namespace App.SectionBox.Helpers;
internal class AssemblyInfoAttribute(string str) : Attribute
{
}
