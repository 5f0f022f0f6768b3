/*
 * Declares an error-or-warning severity and a contract for objects that carry an editable new
 * name.
 */
using System.Runtime.CompilerServices;

namespace AlneNex.Commons.Profiles.UI.ValidationRules
{
	public enum ErrorType
	{
		Error,
		Warning
	}
	public interface INewName
	{
		string NewName { get; set; }
	}
}
