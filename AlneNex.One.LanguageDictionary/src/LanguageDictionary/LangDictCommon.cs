/*
 * Exposes each shared interface text as a static read-only property whose getter builds its result
 * on demand. Most getters pass a fixed key through LanguageHelper.Unesc, hand the result to
 * LanguageHelper.Translate, and return a hard-coded English string if either call throws. A
 * smaller set of expression-bodied properties call Translate directly, some with a second English
 * argument, and have no try/catch, so an exception from their lookup reaches the caller. The class
 * holds no fields and caches nothing, so every read repeats the lookup. GeometryLibraryException
 * is the only method: it matches a raw geometry message against five fixed sentences and returns
 * the text of the matching property, so its result goes through the same lookup-then-fallback
 * path.
 */
using AlneNex.One.Commons.Helpers;
using System;
using System.Linq;

namespace AlneNex.One.LanguageDictionary
{
	/// <summary>
	/// Static and without state, so any property can be read from any thread or window without
	/// setup. The #region blocks only group the source and have no effect at run time; members from
	/// different regions behave identically.
	/// </summary>
	public static class LangDictCommon
	{
		#region Prefix-Gen :----------------------------

		/// <summary>
		/// Maps one raw geometry error message to its display text. The comparison is done by
		/// IsSameString from the helpers namespace, so how strictly case or spacing must match is
		/// decided there. Example: "Lines are not connected" fails the first four tests and matches
		/// the fifth, so the method returns LinesAreNotConnected, which is the translated entry or,
		/// if that lookup throws, the same English sentence.
		/// </summary>
		public static string GeometryLibraryException(string exception)
		{
			// Starts as string.Empty, so a message that matches none of the five sentences comes
			// back empty rather than null. For example, "Curve too short" yields "". A caller that
			// displays the result should check for the empty case and show the raw message itself.
			string exceptionTranslated = string.Empty;

			// The tests run in order and stop at the first hit. The five sentences are distinct,
			// so at most one branch can match and the order never changes the result. A property
			// is read only inside its matching branch, so an unrecognised message triggers no
			// translation lookup at all.
			if (exception.IsSameString("Lines have multiple start and end"))
				exceptionTranslated = LinesHaveMultipleStartAndEnd;
			else if (exception.IsSameString("Lines are forming closed shape"))
				exceptionTranslated = LinesAreFormingClosedShape;
			else if (exception.IsSameString("Lines have one start and no end"))
				exceptionTranslated = LinesHaveOneStartAndNoEnd;
			else if (exception.IsSameString("Lines have no start point"))
				exceptionTranslated = LinesHaveNoStartPoint;
			else if (exception.IsSameString("Lines are not connected"))
				exceptionTranslated = LinesAreNotConnected;

			// Returns whichever value was assigned. Translation failures are absorbed inside the
			// five line-message properties rather than here, so a missing entry still gives the
			// English sentence instead of an exception.
			return exceptionTranslated;
		}
		#endregion

		#region Prefix-Common :-------------------------

		/// <summary>
		/// Completed = Completed
		/// </summary>
		public static string Completed
		{
			// There is no backing field. Each read performs the whole lookup again, so reading the
			// property twice costs two lookups, and holding the returned string keeps the text
			// that was current at that moment.
			get
			{
				// The try covers both the Unesc call and Translate, so a throw from either one
				// takes the catch path.
				try
				{
					// The key goes through Unesc before Translate sees it. Whatever Translate
					// returns is handed back unchanged, with no trimming, casing or formatting
					// applied here.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Completed"));
				}
				catch (Exception ex)
				{
					// The English text is used only when the lookup throws. A lookup that returns
					// null or an empty string without throwing passes that value straight through,
					// and this line is never reached.
					return "Completed";
				}
			}
		}

		/// <summary>
		/// Cancel = Cancel
		/// </summary>
		public static string Cancel
		{
			get
			{
				try
				{
					// Keys follow the pattern Common- plus a word, but the word after the prefix
					// is not always the property name. When adding or renaming an entry, copy the
					// exact key literal rather than deriving it from the member name.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Cancel"));
				}
				catch (Exception ex)
				{
					return "Cancel";
				}
			}
		}

		/// <summary>
		/// Search = Search
		/// </summary>
		public static string Search
		{
			get
			{
				try
				{
					// Each getter's fallback is independent of every other getter's. If one key is
					// missing and its neighbours are present, a single window can show this label
					// in English next to translated ones.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Search"));
				}
				catch (Exception ex)
				{
					return "Search";
				}
			}
		}

		/// <summary>
		/// Apply = Apply
		/// </summary>
		public static string Apply
		{
			get
			{
				try
				{
					// Apply and Save resolve separate keys. Neither getter reads the other, so
					// rewording one leaves the other unchanged.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Apply"));
				}
				catch (Exception ex)
				{
					return "Apply";
				}
			}
		}

		/// <summary>
		/// Save = Save
		/// </summary>
		public static string Save
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Save"));
				}
				catch (Exception ex)
				{
					return "Save";
				}
			}
		}

		/// <summary>
		/// Name cannot contain any of the following characters: \\:{}[]|;<>?`~
		/// </summary>
		public static string MsgContainSpecialCharacters
		{
			get
			{
				try
				{
					// This key carries an extra -Msg- segment that most keys here lack. The lookup
					// needs the full literal exactly as written.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Msg-ContainSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// The doubled backslash is a C# escape, so the user sees a single backslash
					// first in the list. The text contains a bare {} pair, so it must not be used
					// as a format string: string.Format would throw FormatException on those
					// braces. Show it as plain text.
					return "Name cannot contain any of the following characters: \\:{}[]|;<>?`~";
				}
			}
		}

		/// <summary>
		/// AllCategories = All Categories
		/// </summary>
		public static string AllCategories
		{
			get
			{
				try
				{
					// AllCategories and Categories use separate keys. One does not build on the
					// other, so each must have its own dictionary entry.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllCategories"));
				}
				catch (Exception ex)
				{
					return "All Categories";
				}
			}
		}

		/// <summary>
		/// AllArchitecture = All Architecture
		/// </summary>
		public static string AllArchitecture
		{
			get
			{
				try
				{
					// AllArchitecture does not build on Architecture: it has its own key and its
					// own fallback. The All-discipline labels and the bare discipline names can
					// therefore drift apart independently.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllArchitecture"));
				}
				catch (Exception ex)
				{
					return "All Architecture";
				}
			}
		}

		/// <summary>
		/// AllElectrical = All Electrical
		/// </summary>
		public static string AllElectrical
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllElectrical"));
				}
				catch (Exception ex)
				{
					return "All Electrical";
				}
			}
		}

		/// <summary>
		/// AllMechanical = All Mechanical
		/// </summary>
		public static string AllMechanical
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllMechanical"));
				}
				catch (Exception ex)
				{
					return "All Mechanical";
				}
			}
		}

		/// <summary>
		/// AllPiping = All Piping
		/// </summary>
		public static string AllPiping
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllPiping"));
				}
				catch (Exception ex)
				{
					return "All Piping";
				}
			}
		}

		/// <summary>
		/// AllStructure = All Structure
		/// </summary>
		public static string AllStructure
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllStructure"));
				}
				catch (Exception ex)
				{
					return "All Structure";
				}
			}
		}

		/// <summary>
		/// AllDisciplines = All Disciplines
		/// </summary>
		public static string AllDisciplines
		{
			get
			{
				try
				{
					// AllDisciplines is the plain label. AllDisciplinesBracket is a separate key
					// whose fallback adds angle brackets, so the two are not interchangeable when
					// matching a selected item by its text.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllDisciplines"));
				}
				catch (Exception ex)
				{
					return "All Disciplines";
				}
			}
		}

		/// <summary>
		/// All = All
		/// </summary>
		public static string All
		{
			get
			{
				try
				{
					// The shortest key in the group. Code that compares a selected item against
					// this text must read the property at comparison time too, because the stored
					// item holds the text of an earlier lookup.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-All"));
				}
				catch (Exception ex)
				{
					return "All";
				}
			}
		}

		/// <summary>
		/// ViewTemplate = View Template
		/// </summary>
		public static string ViewTemplate
		{
			get
			{
				try
				{
					// ViewTemplate is a single label here. The Duplicate and Delete view-template
					// texts later use their own keys and a different calling form, so changing
					// this wording does not reach them.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewTemplate"));
				}
				catch (Exception ex)
				{
					return "View Template";
				}
			}
		}

		/// <summary>
		/// Architecture = Architecture
		/// </summary>
		public static string Architecture
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Architecture"));
				}
				catch (Exception ex)
				{
					return "Architecture";
				}
			}
		}

		/// <summary>
		/// Structure = Structure
		/// </summary>
		public static string Structure
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Structure"));
				}
				catch (Exception ex)
				{
					return "Structure";
				}
			}
		}

		/// <summary>
		/// Mechanical = Mechanical
		/// </summary>
		public static string Mechanical
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Mechanical"));
				}
				catch (Exception ex)
				{
					return "Mechanical";
				}
			}
		}

		/// <summary>
		/// Electrical = Electrical
		/// </summary>
		public static string Electrical
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Electrical"));
				}
				catch (Exception ex)
				{
					return "Electrical";
				}
			}
		}

		/// <summary>
		/// Piping = Piping
		/// </summary>
		public static string Piping
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Piping"));
				}
				catch (Exception ex)
				{
					return "Piping";
				}
			}
		}

		/// <summary>
		/// Infrastructure = Infrastructure
		/// </summary>
		public static string Infrastructure
		{
			get
			{
				try
				{
					// Like the other discipline names, this is a standalone label with no
					// placeholder. Any count or prefix shown with it must be concatenated by the
					// caller.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Infrastructure"));
				}
				catch (Exception ex)
				{
					return "Infrastructure";
				}
			}
		}

		/// <summary>
		/// General = General
		/// </summary>
		public static string General
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-General"));
				}
				catch (Exception ex)
				{
					return "General";
				}
			}
		}

		/// <summary>
		/// Selected = Selected
		/// </summary>
		public static string Selected
		{
			get
			{
				try
				{
					// Returns only the word. Counts such as "Selected 3" come from the formatted
					// status texts further down, which contain their own translated "Selected".
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Selected"));
				}
				catch (Exception ex)
				{
					return "Selected";
				}
			}
		}

		/// <summary>
		/// ThisNameAlreadyExists = This name already exists!
		/// </summary>
		public static string ThisNameAlreadyExists
		{
			get
			{
				try
				{
					// The key ends in Exist, not Exists as in the property name. The lookup uses
					// this exact key, so a dictionary entry named after the property would never
					// be found and the English fallback would show.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThisNameAlreadyExist"));
				}
				catch (Exception ex)
				{
					return "This name already exists!";
				}
			}
		}

		/// <summary>
		/// Instance = Instance
		/// </summary>
		public static string Instance
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Instance"));
				}
				catch (Exception ex)
				{
					return "Instance";
				}
			}
		}

		/// <summary>
		/// ReadOnly = Read-Only
		/// </summary>
		public static string ReadOnly
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ReadOnly"));
				}
				catch (Exception ex)
				{
					// The fallback is hyphenated as Read-Only. Code that tests a displayed value
					// against the literal "ReadOnly" will not match it; compare against this
					// property instead.
					return "Read-Only";
				}
			}
		}

		/// <summary>
		/// Type = Type
		/// </summary>
		public static string Type
		{
			get
			{
				try
				{
					// Inside this class a bare Type names this string property rather than
					// System.Type, because member lookup finds the property first. Write
					// System.Type in full if the class ever needs the reflection type.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Type"));
				}
				catch (Exception ex)
				{
					return "Type";
				}
			}
		}

		/// <summary>
		/// Create = Create
		/// </summary>
		public static string Create
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Create"));
				}
				catch (Exception ex)
				{
					return "Create";
				}
			}
		}

		/// <summary>
		/// Yes = Yes
		/// </summary>
		public static string Yes
		{
			get
			{
				try
				{
					// Yes and No are separate lookups. If only one key is missing, a confirmation
					// dialog built from both shows one translated label and one English label,
					// because each getter falls back on its own.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Yes"));
				}
				catch (Exception ex)
				{
					return "Yes";
				}
			}
		}

		/// <summary>
		/// No = No
		/// </summary>
		public static string No
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-No"));
				}
				catch (Exception ex)
				{
					return "No";
				}
			}
		}

		/// <summary>
		/// Confirmation = Confirmation
		/// </summary>
		public static string Confirmation
		{
			get
			{
				try
				{
					// Returns only a title word. The question text of a confirmation comes from
					// separate properties such as the Are-you-sure messages.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Confirmation"));
				}
				catch (Exception ex)
				{
					return "Confirmation";
				}
			}
		}

		/// <summary>
		/// None = None
		/// </summary>
		public static string None
		{
			get
			{
				try
				{
					// A label, not a null marker. Code that tests for "no selection" should not
					// compare user data with this string, because its value changes with the
					// language.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-None"));
				}
				catch (Exception ex)
				{
					return "None";
				}
			}
		}

		#endregion Prefix-Common

		/// <summary>
		/// "Common-AngleNone"
		/// </summary>
		public static string AngleNone => LanguageHelper.Translate("Common-AngleNone");

		/// <summary>
		/// SharedParameter = Shared Parameter
		/// </summary>
		public static string SharedParameter
		{
			get
			{
				try
				{
					// SharedParameter, ProjectParameter and FamilyParameter form a parallel trio
					// with separate keys. A list built from all three can mix languages if only
					// some entries exist.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SharedParameter"));
				}
				catch (Exception ex)
				{
					return "Shared Parameter";
				}
			}
		}

		/// <summary>
		/// ProjectParameter = Project Parameter
		/// </summary>
		public static string ProjectParameter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProjectParameter"));
				}
				catch (Exception ex)
				{
					return "Project Parameter";
				}
			}
		}

		/// <summary>
		/// FamilyParameter = Family Parameter
		/// </summary>
		public static string FamilyParameter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FamilyParameter"));
				}
				catch (Exception ex)
				{
					return "Family Parameter";
				}
			}
		}

		/// <summary>
		/// Common-BuiltIn
		/// </summary>
		public static string BuiltIn => LanguageHelper.Translate("Common-BuiltIn");

		#region Stock Elements :------------------------

		/// <summary>
		/// Isolate Highlighted Elements
		/// </summary>
		public static string IsolateHighlightedElements
		{
			get
			{
				try
				{
					// Isolate and Unisolate have separate keys, so the two labels are not derived
					// from each other by adding a prefix.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-IsolateHighlightedElements"));
				}
				catch (Exception ex)
				{
					return "Isolate Highlighted Elements";
				}
			}
		}

		/// <summary>
		/// Unisolate Highlighted Elements
		/// </summary>
		public static string UnisolateHighlightedElements
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-UnisolateHighlightedElements"));
				}
				catch (Exception ex)
				{
					return "Unisolate Highlighted Elements";
				}
			}
		}

		/// <summary>
		/// Total number of elements found {0} | Selected {1}
		/// </summary>
		public static string TotalNumberOfElementFoundSelected
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberOfElementFoundSelected"));
				}
				catch (Exception ex)
				{
					// Two numbered placeholders. For example, string.Format(text, 120, 3) gives
					// "Total number of elements found 120 | Selected 3". A translated entry must
					// keep both {0} and {1}, or Format will drop values or throw on an index it
					// cannot fill.
					return "Total number of elements found {0} | Selected {1}";
				}
			}
		}

		/// <summary>
		/// Number = Number
		/// </summary>
		public static string Number
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Number"));
				}
				catch (Exception ex)
				{
					return "Number";
				}
			}
		}

		/// <summary>
		/// Name = Name
		/// </summary>
		public static string Name
		{
			get
			{
				try
				{
					// Name is a member here, so inside this class a bare Name refers to this
					// property. The same holds for Count, Filter, Select and the other short
					// members.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Name"));
				}
				catch (Exception ex)
				{
					return "Name";
				}
			}
		}

		/// <summary>
		/// UpdatingVisibility = Updating visibilty/graphics
		/// </summary>
		public static string UpdatingVisibility
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-UpdatingVisibility"));
				}
				catch (Exception ex)
				{
					return "Updating visibilty/graphics";
				}
			}
		}

		/// <summary>
		/// ClearingVisibility = Clearing visibilty/graphics
		/// </summary>
		public static string ClearingVisibility
		{
			get
			{
				try
				{
					// Clearing and Updating are separate progress texts. Each fallback is a short
					// phrase with no trailing ellipsis, unlike the Collecting texts further down.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ClearingVisibility"));
				}
				catch (Exception ex)
				{
					return "Clearing visibilty/graphics";
				}
			}
		}

		/// <summary>
		/// VisibilityResetSuccessfully = Visibility/Graphics reset successfully.
		/// </summary>
		public static string VisibilityResetSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-VisibilityResetSuccessfully"));
				}
				catch (Exception ex)
				{
					// The success messages for reset and update are separate keys, so a caller
					// picks one by outcome rather than by formatting a verb into a shared
					// sentence.
					return "Visibility/Graphics reset successfully.";
				}
			}
		}

		/// <summary>
		/// VisibilityUpdatedSuccessfully = Visibility/Graphics updated successfully.
		/// </summary>
		public static string VisibilityUpdatedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-VisibilityUpdatedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "Visibility/Graphics updated successfully.";
				}
			}
		}

		/// <summary>
		/// ResetOverrides = Reset Overrides
		/// </summary>
		public static string ResetOverrides
		{
			get
			{
				try
				{
					// A button-style label with no placeholder.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ResetOverrides"));
				}
				catch (Exception ex)
				{
					return "Reset Overrides";
				}
			}
		}

		/// <summary>
		/// ViewNameContainSpecialCharacters = View name cannot contain any of the following characters: \ : { } [ ] | ; < > ? ` ~
		/// </summary>
		public static string ViewNameContainSpecialCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewNameContainSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// Unlike MsgContainSpecialCharacters, this version spaces the characters
					// apart. It still contains bare braces, so it must not be passed to
					// string.Format as a format string; doing so would throw FormatException.
					return "View name cannot contain any of the following characters: \\ : { } [ ] | ; < > ? ` ~";
				}
			}
		}

		/// <summary>
		/// Select at least one column to make a legend.
		/// </summary>
		public static string SelectAtLeastOneColumnToMakeLegend
		{
			get
			{
				try
				{
					// The key is Common-SelectAtLeastOneColumn, shorter than the property name.
					// Renaming either side alone breaks the lookup and leaves the English fallback
					// showing.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectAtLeastOneColumn"));
				}
				catch (Exception ex)
				{
					return "Select at least one column to make a legend.";
				}
			}
		}

		/// <summary>
		/// AllColumns = <All Columns>
		/// </summary>
		public static string AllColumns
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllColumns"));
				}
				catch (Exception ex)
				{
					// The angle brackets are part of the text itself. Compare selections against
					// this property rather than a literal, because the translated entry may use
					// different brackets.
					return "<All Columns>";
				}
			}
		}

		#endregion Stock Elements

		/// <summary>
		/// Update = Update
		/// </summary>
		public static string Update
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Update"));
				}
				catch (Exception ex)
				{
					return "Update";
				}
			}
		}

		/// <summary>
		/// Category = Category
		/// </summary>
		public static string Category
		{
			get
			{
				try
				{
					// Category is the singular label. Categories and AllCategories each have their
					// own entry.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Category"));
				}
				catch (Exception ex)
				{
					return "Category";
				}
			}
		}

		/// <summary>
		/// FamilyName = Family Name
		/// </summary>
		public static string FamilyName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FamilyName"));
				}
				catch (Exception ex)
				{
					return "Family Name";
				}
			}
		}

		/// <summary>
		/// TypeName = Type Name
		/// </summary>
		public static string TypeName
		{
			get
			{
				try
				{
					// FamilyName and TypeName are parallel column labels. The longer Family and
					// Type messages near the end use their own keys and do not build on these.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TypeName"));
				}
				catch (Exception ex)
				{
					return "Type Name";
				}
			}
		}

		/// <summary>
		/// Count = Count
		/// </summary>
		public static string Count
		{
			get
			{
				try
				{
					// Inside this class a bare Count names this property. LINQ's Count() on a
					// sequence is unaffected, because it is called on the sequence, not as a
					// simple name.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Count"));
				}
				catch (Exception ex)
				{
					return "Count";
				}
			}
		}

		/// <summary>
		/// Common-Parameter
		/// </summary>
		public static string Parameter => LanguageHelper.Translate("Common-Parameter");

		/// <summary>
		/// ParameterValue = Parameter Value
		/// </summary>
		public static string ParameterValue
		{
			get
			{
				try
				{
					// Parameter is an expression-bodied member with no catch, but ParameterValue
					// has the try/catch form. A failed lookup therefore throws for the first and
					// falls back to English for the second.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParameterValue"));
				}
				catch (Exception ex)
				{
					return "Parameter Value";
				}
			}
		}

		/// <summary>
		/// AllDisciplinesBracket = <All Disciplines>
		/// </summary>
		public static string AllDisciplinesBracket
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllDisciplinesBracket"));
				}
				catch (Exception ex)
				{
					// The bracketed variant of AllDisciplines. The brackets live in the fallback
					// text and the dictionary entry, not in code, so they can differ by language.
					return "<All Disciplines>";
				}
			}
		}

		/// <summary>
		/// ValueCannotBeConvertedToString = Value cannot be coverted to string.
		/// </summary>
		public static string ValueCannotBeConvertedToString
		{
			get
			{
				try
				{
					// A fixed sentence with no placeholder, so the value that failed to convert is
					// not named in it. A caller wanting the value shown must append it.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ValueCannotBeConvertedToString"));
				}
				catch (Exception ex)
				{
					return "Value cannot be coverted to string.";
				}
			}
		}

		/// <summary>
		/// NameCannotBeEmpty = name cannot be empty.
		/// </summary>
		public static string NameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// The fallback starts in lower case, so shown on its own it reads as the
					// middle of a sentence. For example, "Profile " + text gives "Profile name
					// cannot be empty.".
					return "name cannot be empty.";
				}
			}
		}

		/// <summary>
		/// Name cannot contain any of the following characters:
		/// </summary>
		public static string MsgNameCannotContainsAnyOfFollowingStrings
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Msg-NameCannotContainsAnyOfFollowingStrings"));
				}
				catch (Exception ex)
				{
					// Ends with a colon and no trailing space, so the caller supplies the
					// separator. For example, text + " " + "\\ :" yields the prompt followed by
					// the listed characters.
					return "Name cannot contain any of the following characters:";
				}
			}
		}

		/// <summary>
		/// Unlike its neighbours this property has no doc comment. Its fallback is
		/// "&lt;Default&gt;" with angle brackets, while DefaultPlain uses the separate key
		/// Common-Default-Plain.
		/// </summary>
		public static string Default
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Default"));
				}
				catch (Exception ex)
				{
					return "<Default>";
				}
			}
		}

		/// <summary>
		/// YouCannotUseDefaultName = You can't use the default <type> name.
		/// </summary>
		public static string YouCannotUseDefaultName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-YouCannotUseDefaultName"));
				}
				catch (Exception ex)
				{
					// The summary shows <type>, but the fallback uses the numbered placeholder
					// {0}. For example, string.Format(text, "view") gives "You can't use the
					// default view name.".
					return "You can't use the default {0} name.";
				}
			}
		}

		/// <summary>
		/// WithThisNameAlreadyExists = A {0} with this name already exists!
		/// </summary>
		public static string WithThisNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-WithThisNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// A general form with {0}. For example, string.Format(text, "filter") gives "A
					// filter with this name already exists!". The saved-selection and
					// filter-element messages below are fixed sentences with their own keys.
					return "A {0} with this name already exists!";
				}
			}
		}

		#region Filters and Selections :----------------

		/// <summary>
		/// SavedSelectionNameCannotBeEmpty = Saved Selection name cannot be empty.
		/// </summary>
		public static string SavedSelectionNameCannotBeEmpty
		{
			get
			{
				try
				{
					// A fixed sentence for one object kind. NameCannotBeEmpty is the generic
					// lower-case form that needs a subject in front of it.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SavedSelectionNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					return "Saved Selection name cannot be empty.";
				}
			}
		}

		/// <summary>
		/// SavedSelectionContainsSpecialCharacters = A saved selection with this name cannot contain any of the following characters: \ : { } [ ] | ; < > ? ` ~
		/// </summary>
		public static string SavedSelectionContainsSpecialCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SavedSelectionContainsSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// The literal escapes the backslash as \\. The text carries bare braces, so it
					// must be shown as-is and never used as a format string.
					return "A saved selection with this name cannot contain any of the following characters: \\ : { } [ ] | ; < > ? ` ~";
				}
			}
		}

		/// <summary>
		/// SavedSelectionAlreadyExists = A saved Selection with this name already exists!
		/// </summary>
		public static string SavedSelectionAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SavedSelectionAlreadyExists"));
				}
				catch (Exception ex)
				{
					// The capital S in "Selection" is part of the fallback. Text comparisons
					// against this message should go through the property, not a typed literal.
					return "A saved Selection with this name already exists!";
				}
			}
		}

		/// <summary>
		/// FilterElementNameAlreadyExists = A Filter element with this name already exists!
		/// </summary>
		public static string FilterElementNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FilterElementNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					return "A Filter element with this name already exists!";
				}
			}
		}

		/// <summary>
		/// PleaseSelect = Please Select
		/// </summary>
		public static string PleaseSelect
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelect"));
				}
				catch (Exception ex)
				{
					// PleaseSelect and Select are different keys. The first reads as a prompt, the
					// second as an action label.
					return "Please Select";
				}
			}
		}

		/// <summary>
		/// Select = Select
		/// </summary>
		public static string Select
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Select"));
				}
				catch (Exception ex)
				{
					return "Select";
				}
			}
		}

		/// <summary>
		/// Categories = Categories
		/// </summary>
		public static string Categories
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Categories"));
				}
				catch (Exception ex)
				{
					return "Categories";
				}
			}
		}

		/// <summary>
		/// SingleCatDoesNotHaveTextInstancePara = Category: {0} doesn't have any Text instance parameters available to set value.
		/// </summary>
		public static string SingleCatDoesNotHaveTextInstancePara
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SingleCatDoesNotHaveTextInstancePara"));
				}
				catch (Exception ex)
				{
					// The singular form of a pair. A caller chooses it for one category, for
					// example string.Format(text, "Walls") gives "Category: Walls doesn't have any
					// Text instance parameters available to set value.".
					return "Category: {0} doesn't have any Text instance parameters available to set value.";
				}
			}
		}

		/// <summary>
		/// PluralCatDoesNotHaveTextInstancePara = Categories: {0} don't have any Text instance parameters available to set value.
		/// </summary>
		public static string PluralCatDoesNotHaveTextInstancePara
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PluralCatDoesNotHaveTextInstancePara"));
				}
				catch (Exception ex)
				{
					// The plural form. The caller joins the names itself, for example
					// string.Format(text, "Walls, Doors") gives "Categories: Walls, Doors don't
					// have any Text instance parameters available to set value.".
					return "Categories: {0} don't have any Text instance parameters available to set value.";
				}
			}
		}

		#region FilterCommandsRules / Messages —————————――――

		/// <summary>
		/// InstancesOf = Instances of
		/// </summary>
		public static string InstancesOf
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-InstancesOf"));
				}
				catch (Exception ex)
				{
					// A fragment with no trailing space. A caller joining it with a category name
					// must add the space, as in InstancesOf + " " + name.
					return "Instances of";
				}
			}
		}

		/// <summary>
		/// In = In
		/// </summary>
		public static string In
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-In"));
				}
				catch (Exception ex)
				{
					// A one-word connector meant to sit between other texts. Its translation may
					// change word order only within itself; sentence order stays with the caller.
					return "In";
				}
			}
		}

		/// <summary>
		/// SingleElement = Element
		/// </summary>
		public static string SingleElement
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SingleElement"));
				}
				catch (Exception ex)
				{
					// SingleElement and PluralElements are chosen by count at the caller. No
					// plural rule is applied here, so languages with more than two plural forms
					// get only these two.
					return "Element";
				}
			}
		}

		/// <summary>
		/// PluralElements = Elements
		/// </summary>
		public static string PluralElements
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PluralElements"));
				}
				catch (Exception ex)
				{
					return "Elements";
				}
			}
		}

		/// <summary>
		/// ContainedIn = Contained in
		/// </summary>
		public static string ContainedIn
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ContainedIn"));
				}
				catch (Exception ex)
				{
					// Another connector fragment without surrounding spaces.
					return "Contained in";
				}
			}
		}

		/// <summary>
		/// EqualsCondition = Equals
		/// </summary>
		public static string EqualsCondition
		{
			get
			{
				try
				{
					// The key is Common-Equals, not Common-EqualsCondition. Renaming the property
					// leaves the lookup working, but renaming the key needs a matching dictionary
					// entry.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Equals"));
				}
				catch (Exception ex)
				{
					return "Equals";
				}
			}
		}

		/// <summary>
		/// DoesNotEqual = Does Not Equal
		/// </summary>
		public static string DoesNotEqual
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoesNotEqual"));
				}
				catch (Exception ex)
				{
					return "Does Not Equal";
				}
			}
		}

		/// <summary>
		/// IsGreaterThan = Is Greater Than
		/// </summary>
		public static string IsGreaterThan
		{
			get
			{
				try
				{
					// The comparison labels from Equals through DoesNotEndWith each resolve their
					// own key. A rule list built from all of them can mix languages if only some
					// keys are missing, because each falls back separately.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-IsGreaterThan"));
				}
				catch (Exception ex)
				{
					return "Is Greater Than";
				}
			}
		}

		/// <summary>
		/// IsGreaterThanOrEqualTo = Is Greater Than Or Equal To
		/// </summary>
		public static string IsGreaterThanOrEqualTo
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-IsGreaterThanOrEqualTo"));
				}
				catch (Exception ex)
				{
					return "Is Greater Than Or Equal To";
				}
			}
		}

		/// <summary>
		/// IsLessThan = Is Less Than
		/// </summary>
		public static string IsLessThan
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-IsLessThan"));
				}
				catch (Exception ex)
				{
					return "Is Less Than";
				}
			}
		}

		/// <summary>
		/// IsLessThanOrEqualTo = Is Less Than Or Equal To
		/// </summary>
		public static string IsLessThanOrEqualTo
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-IsLessThanOrEqualTo"));
				}
				catch (Exception ex)
				{
					return "Is Less Than Or Equal To";
				}
			}
		}

		/// <summary>
		/// Contains = Contains
		/// </summary>
		public static string Contains
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Contains"));
				}
				catch (Exception ex)
				{
					// Contains and DoesNotContain are independent labels. A negated text is not
					// produced by prefixing the positive one.
					return "Contains";
				}
			}
		}

		/// <summary>
		/// DoesNotContain = Does Not Contain
		/// </summary>
		public static string DoesNotContain
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoesNotContain"));
				}
				catch (Exception ex)
				{
					return "Does Not Contain";
				}
			}
		}

		/// <summary>
		/// BeginsWith = Begins With
		/// </summary>
		public static string BeginsWith
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BeginsWith"));
				}
				catch (Exception ex)
				{
					// Begins and Ends with their negations make four separate keys. Any code that
					// maps a displayed label back to a rule type must compare against these
					// properties at the same moment, since the text depends on the lookup result.
					return "Begins With";
				}
			}
		}

		/// <summary>
		/// DoesNotBeginWith = Does Not Begin With
		/// </summary>
		public static string DoesNotBeginWith
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoesNotBeginWith"));
				}
				catch (Exception ex)
				{
					return "Does Not Begin With";
				}
			}
		}

		/// <summary>
		/// EndsWith = Ends With
		/// </summary>
		public static string EndsWith
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-EndsWith"));
				}
				catch (Exception ex)
				{
					return "Ends With";
				}
			}
		}

		/// <summary>
		/// DoesNotEndWith = Does Not End With
		/// </summary>
		public static string DoesNotEndWith
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoesNotEndWith"));
				}
				catch (Exception ex)
				{
					return "Does Not End With";
				}
			}
		}

		#endregion FilterCommandsRules / Messages ―――――――

		#region Filter Element :------------------------

		/// <summary>
		/// Selections = Selections
		/// </summary>
		public static string Selections
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Selections"));
				}
				catch (Exception ex)
				{
					// The plural tab label. SavedSelection is the singular item label with a
					// different key.
					return "Selections";
				}
			}
		}

		/// <summary>
		/// This selection no longer exists in the model. Selections tab will reset.
		/// </summary>
		public static string ThisSelectionNoLongerExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThisSelectionNoLongerExists"));
				}
				catch (Exception ex)
				{
					// One fixed sentence. The tab reset it announces is not performed by this
					// getter, which only returns text.
					return "This selection no longer exists in the model. Selections tab will reset.";
				}
			}
		}

		/// <summary>
		/// RuleBasedFilters = Rule-based Filters
		/// </summary>
		public static string RuleBasedFilters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-RuleBasedFilters"));
				}
				catch (Exception ex)
				{
					return "Rule-based Filters";
				}
			}
		}

		/// <summary>
		/// AllRuleBasedFilters = All Rule-based Filters
		/// </summary>
		public static string AllRuleBasedFilters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllRuleBasedFilters"));
				}
				catch (Exception ex)
				{
					// AllRuleBasedFilters and RuleBasedFilters do not share text. Each has its own
					// key and its own fallback.
					return "All Rule-based Filters";
				}
			}
		}

		/// <summary>
		/// RuleBasedFiltersFromActiveView = Rule-based filters from active view
		/// </summary>
		public static string RuleBasedFiltersFromActiveView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-RuleBasedFiltersFromActiveView"));
				}
				catch (Exception ex)
				{
					// The fallback uses lower case after the first word, unlike the title-cased
					// RuleBasedFilters label above.
					return "Rule-based filters from active view";
				}
			}
		}

		/// <summary>
		/// SureToDeleteThisFilter = Are you sure you want to delete this filter?
		/// </summary>
		public static string SureToDeleteThisFilter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToDeleteThisFilter"));
				}
				catch (Exception ex)
				{
					// The filter and selection delete confirmations are separate keys, so each
					// prompt names its object without a placeholder.
					return "Are you sure you want to delete this filter?";
				}
			}
		}

		/// <summary>
		/// SavedSelection = Saved Selection
		/// </summary>
		public static string SavedSelection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SavedSelection"));
				}
				catch (Exception ex)
				{
					return "Saved Selection";
				}
			}
		}

		/// <summary>
		/// SureToDeleteThisSelection = Are you sure you want to delete this selection?
		/// </summary>
		public static string SureToDeleteThisSelection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToDeleteThisSelection"));
				}
				catch (Exception ex)
				{
					return "Are you sure you want to delete this selection?";
				}
			}
		}

		#endregion Filter Element

		#endregion Filters and Selections

		/// <summary>
		/// PleaseSelectAtLeastOneViewToApplyColors = Please select at least one view to apply colors to.
		/// </summary>
		public static string PleaseSelectAtLeastOneViewToApplyColors
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneViewToApplyColors"));
				}
				catch (Exception ex)
				{
					// A validation message with no placeholder.
					return "Please select at least one view to apply colors to.";
				}
			}
		}

		/// <summary>
		/// TotalNumberViewsNSelected = Total number of views {0} | selected {1}
		/// </summary>
		public static string TotalNumberViewsNSelected
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberViewsNSelected"));
				}
				catch (Exception ex)
				{
					// Like the element-count status text, but with a lower-case "selected". For
					// example, string.Format(text, 25, 4) gives "Total number of views 25 |
					// selected 4".
					return "Total number of views {0} | selected {1}";
				}
			}
		}

		/// <summary>
		/// OpenView = Open View
		/// </summary>
		public static string OpenView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-OpenView"));
				}
				catch (Exception ex)
				{
					return "Open View";
				}
			}
		}

		/// <summary>
		/// OpenViews = Open Views
		/// </summary>
		public static string OpenViews
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-OpenViews"));
				}
				catch (Exception ex)
				{
					// OpenView and OpenViews are separate keys, so the caller chooses singular or
					// plural by count.
					return "Open Views";
				}
			}
		}

		/// <summary>
		/// ConfirmTakeLongTime = You want to open more than 10 views. This can be time consuming process. Are you sure you want to proceed?
		/// </summary>
		public static string ConfirmTakeLongTime
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ConfirmTakeLongTime"));
				}
				catch (Exception ex)
				{
					// The 10 is literal text inside the message. Nothing in this getter ties it to
					// a variable, so if the limit it describes changes, both the fallback and
					// every translated entry must be edited.
					return "You want to open more than 10 views. This can be time consuming process. Are you sure you want to proceed?";
				}
			}
		}

		/// <summary>
		/// Add = Add
		/// </summary>
		public static string Add
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Add"));
				}
				catch (Exception ex)
				{
					return "Add";
				}
			}
		}

		#region Filters Common

		/// <summary>
		/// AllParametersBracket = <All Parameters>
		/// </summary>
		public static string AllParametersBracket
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllParametersBracket"));
				}
				catch (Exception ex)
				{
					// Another bracketed "All" item. Matching a selected entry against it must use
					// this property, since the brackets and words come from the lookup.
					return "<All Parameters>";
				}
			}
		}

		/// <summary>
		/// Integer = Integer
		/// </summary>
		public static string Integer
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Integer"));
				}
				catch (Exception ex)
				{
					return "Integer";
				}
			}
		}

		/// <summary>
		/// Double = Double
		/// </summary>
		public static string Double
		{
			get
			{
				try
				{
					// Inside this class a bare Double refers to this property, not System.Double.
					// Use the keyword double for the numeric type, as the rest of the code already
					// does with string.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Double"));
				}
				catch (Exception ex)
				{
					return "Double";
				}
			}
		}

		/// <summary>
		/// String = String
		/// </summary>
		public static string String
		{
			get
			{
				try
				{
					// String shares its name with System.String. The code in this class uses the
					// keyword string throughout, which avoids any question of which one a name
					// refers to.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-String"));
				}
				catch (Exception ex)
				{
					return "String";
				}
			}
		}

		/// <summary>
		/// Common-ElementId
		/// </summary>
		public static string ElementId => LanguageHelper.Translate("Common-ElementId");

		#endregion Filters Common

		/// <summary>
		/// SureToDeleteColorRamp = Are you sure you want to delete this Color Ramp?
		/// </summary>
		public static string SureToDeleteColorRamp
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToDeleteColorRamp"));
				}
				catch (Exception ex)
				{
					// A fixed confirmation question with no placeholder for the ramp's name.
					return "Are you sure you want to delete this Color Ramp?";
				}
			}
		}

		/// <summary>
		/// CurrentView = Current View
		/// </summary>
		public static string CurrentView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CurrentView"));
				}
				catch (Exception ex)
				{
					return "Current View";
				}
			}
		}

		/// <summary>
		/// MultipleViews = Mutiple Views
		/// </summary>
		public static string MultipleViews
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-MultipleViews"));
				}
				catch (Exception ex)
				{
					return "Mutiple Views";
				}
			}
		}

		/// <summary>
		/// DoYouWantToOpenOriginalView = Do you want to open the original view?
		/// </summary>
		public static string DoYouWantToOpenOriginalView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoYouWantToOpenOriginalView"));
				}
				catch (Exception ex)
				{
					// The question names no view. Any view name must be shown by the caller in
					// another part of the dialog.
					return "Do you want to open the original view?";
				}
			}
		}

		/// <summary>
		/// WholeModel = Whole Model
		/// </summary>
		public static string WholeModel
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-WholeModel"));
				}
				catch (Exception ex)
				{
					// WholeModel, ActiveView and CurrentSelection read as a scope choice, but each
					// is a separate lookup. A scope value stored as one of these strings would
					// stop matching when the language changes, so store a non-text value instead.
					return "Whole Model";
				}
			}
		}

		/// <summary>
		/// ActiveView = Active View
		/// </summary>
		public static string ActiveView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ActiveView"));
				}
				catch (Exception ex)
				{
					return "Active View";
				}
			}
		}

		/// <summary>
		/// CurrentSelection = Current Selection
		/// </summary>
		public static string CurrentSelection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CurrentSelection"));
				}
				catch (Exception ex)
				{
					return "Current Selection";
				}
			}
		}

		/// <summary>
		/// Filter = Filter
		/// </summary>
		public static string Filter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Filter"));
				}
				catch (Exception ex)
				{
					// Inside this class a bare Filter names this property.
					return "Filter";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneViewToReset = Please select at least one view to reset overrides.
		/// </summary>
		public static string PleaseSelectAtLeastOneViewToReset
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneViewToReset"));
				}
				catch (Exception ex)
				{
					// Mirrors PleaseSelectAtLeastOneViewToApplyColors with its own key and
					// wording.
					return "Please select at least one view to reset overrides.";
				}
			}
		}

		/// <summary>
		/// HasParameterValue = has parameter value
		/// </summary>
		public static string HasParameterValue
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-HasParameterValue"));
				}
				catch (Exception ex)
				{
					// A lower-case fragment meant to follow another word. It carries no
					// placeholder for the value itself.
					return "has parameter value";
				}
			}
		}

		/// <summary>
		/// SelectedSetOfCatRequireFilterReset = The selected set of categories requires that the filter criteria be reset.
		/// </summary>
		public static string SelectedSetOfCatRequireFilterReset
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectedSetOfCatRequireFilterReset"));
				}
				catch (Exception ex)
				{
					// The fallback ends with \n, so code appending more text gets a line break
					// first. A translated entry may not end with a newline, so the layout can
					// differ between the two branches.
					return "The selected set of categories requires that the filter criteria be reset.\n";
				}
			}
		}

		/// <summary>
		/// SaveNewSelection = Save New Selection
		/// </summary>
		public static string SaveNewSelection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SaveNewSelection"));
				}
				catch (Exception ex)
				{
					return "Save New Selection";
				}
			}
		}

		/// <summary>
		/// AddNewFilter = Add New Filter
		/// </summary>
		public static string AddNewFilter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AddNewFilter"));
				}
				catch (Exception ex)
				{
					// SaveNewSelection and AddNewFilter are action labels with separate keys;
					// neither builds on Save or Add.
					return "Add New Filter";
				}
			}
		}

		/// <summary>
		/// SaveAs = Save As
		/// </summary>
		public static string SaveAs
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SaveAs"));
				}
				catch (Exception ex)
				{
					// SaveAs is its own key and is not Save plus a suffix.
					return "Save As";
				}
			}
		}

		/// <summary>
		/// TheFileWasNotValidProfile = The file you've chosen was not a valid profile.
		/// </summary>
		public static string TheFileWasNotValidProfile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheFileWasNotValidProfile"));
				}
				catch (Exception ex)
				{
					// A fixed sentence. TheChosenFileIsNotValidProfile below has a {0} slot for
					// the profile kind and uses a different key.
					return "The file you've chosen was not a valid profile.";
				}
			}
		}

		/// <summary>
		/// ConfirmToOverrideProfileName = A profile with the same name exists, do you want to override it?
		/// </summary>
		public static string ConfirmToOverrideProfileName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ConfirmToOverrideProfileName"));
				}
				catch (Exception ex)
				{
					// A yes/no question with no placeholder for the profile name.
					return "A profile with the same name exists, do you want to override it?";
				}
			}
		}

		/// <summary>
		/// ProblemOccuredDuringImporting = A problem occurred during importing the profile.
		/// </summary>
		public static string ProblemOccuredDuringImporting
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProblemOccuredDuringImporting"));
				}
				catch (Exception ex)
				{
					// Importing and saving failures have separate keys.
					// ProblemOccuredDuringSavingImportingProfile further down is a third, combined
					// form.
					return "A problem occurred during importing the profile.";
				}
			}
		}

		/// <summary>
		/// ProblemOccuredDuringSaving = A problem occurred during saving the profile.
		/// </summary>
		public static string ProblemOccuredDuringSaving
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProblemOccuredDuringSaving"));
				}
				catch (Exception ex)
				{
					return "A problem occurred during saving the profile.";
				}
			}
		}

		/// <summary>
		/// SureToRemoveProfile = Are you sure you want to remove the "{0}" profile?
		/// </summary>
		public static string SureToRemoveProfile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToRemoveProfile"));
				}
				catch (Exception ex)
				{
					// The \" escapes put literal double quotes around the slot. For example,
					// string.Format(text, "Default") gives: Are you sure you want to remove the
					// "Default" profile?
					return "Are you sure you want to remove the \"{0}\" profile?";
				}
			}
		}

		/// <summary>
		/// ProfilePermissionIssue = The profiles will not be saved because you don't have access to\n{0}.
		/// Request your IT department to update your permissions to get this feature working properly.
		/// </summary>
		public static string ProfilePermissionIssue
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProfilePermissionIssue"));
				}
				catch (Exception ex)
				{
					// The fallback is joined from two pieces and keeps {0} for the caller to fill
					// with the path. The translated branch likewise returns the raw entry with its
					// placeholder intact.
					return "The profiles will not be saved because you don't have access to\n{0}. " +
					       "Request your IT department to update your permissions to get this feature working properly.";
				}
			}
		}

		/// <summary>
		/// PleaseMakeSureToHavePermissionAccessThePath = Please make sure, you have the permission to access the path\n{0}
		/// </summary>
		public static string PleaseMakeSureToHavePermissionAccessThePath
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseMakeSureToHavePermissionAccessThePath"));
				}
				catch (Exception ex)
				{
					// \n puts the path on its own line. For example, string.Format(text,
					// @"C:\Profiles") gives the sentence, then a line break, then the path.
					return "Please make sure, you have the permission to access the path\n{0}";
				}
			}
		}

		/// <summary>
		/// PleaseMakeSureToHavePermissionAccessFolder = Please make sure, you have the permission to access folder\n{0}
		/// </summary>
		public static string PleaseMakeSureToHavePermissionAccessFolder
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseMakeSureToHavePermissionAccessFolder"));
				}
				catch (Exception ex)
				{
					// The folder variant of the message above: same layout, with {0} on a new
					// line, and its own key.
					return "Please make sure, you have the permission to access folder\n{0}";
				}
			}
		}

		/// <summary>
		/// Export = Export
		/// </summary>
		public static string Export
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Export"));
				}
				catch (Exception ex)
				{
					// Export and ExportTemplate differ in form. This getter catches failures,
					// while ExportTemplate is expression-bodied and lets a lookup exception
					// through.
					return "Export";
				}
			}
		}

		/// <summary>
		/// "Common-ExportTemplate" = Export Template
		/// </summary>
		public static string ExportTemplate => LanguageHelper.Translate("Common-ExportTemplate");

		/// <summary>
		/// ExportToExcel = Export to Excel
		/// </summary>
		public static string ExportToExcel
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExportToExcel"));
				}
				catch (Exception ex)
				{
					// ExportToExcel, ElementIdToCSV and ExportToGoogle are three menu-style
					// labels, each with its own key and fallback.
					return "Export to Excel";
				}
			}
		}

		/// <summary>
		/// ElementIdToCSV = Element IDs to CSV
		/// </summary>
		public static string ElementIdToCSV
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ElementIdToCSV"));
				}
				catch (Exception ex)
				{
					return "Element IDs to CSV";
				}
			}
		}

		/// <summary>
		/// ExportToGoogle = Export to Google Drive
		/// </summary>
		public static string ExportToGoogle
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExportToGoogle"));
				}
				catch (Exception ex)
				{
					return "Export to Google Drive";
				}
			}
		}

		/// <summary>
		/// SelectionProfileCannotBeUsedInFilter = Selection profile can't be used in filter.
		/// </summary>
		public static string SelectionProfileCannotBeUsedInFilter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectionProfileCannotBeUsedInFilter"));
				}
				catch (Exception ex)
				{
					// Mirrors FilterProfileCannotBeUsedInSelection further down; the two are
					// separate keys for opposite directions.
					return "Selection profile can't be used in filter.";
				}
			}
		}

		/// <summary>
		/// Areas = Areas
		/// </summary>
		public static string Areas
		{
			get
			{
				try
				{
					// Areas, Rooms, Mass, Spaces, Zones and ScopeBox are plural or category-style
					// labels with separate keys. None derives from another, so each needs its own
					// dictionary entry.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Areas"));
				}
				catch (Exception ex)
				{
					return "Areas";
				}
			}
		}

		/// <summary>
		/// Rooms = Rooms
		/// </summary>
		public static string Rooms
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Rooms"));
				}
				catch (Exception ex)
				{
					return "Rooms";
				}
			}
		}

		/// <summary>
		/// Mass = Mass
		/// </summary>
		public static string Mass
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Mass"));
				}
				catch (Exception ex)
				{
					return "Mass";
				}
			}
		}

		/// <summary>
		/// Spaces = Spaces
		/// </summary>
		public static string Spaces
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Spaces"));
				}
				catch (Exception ex)
				{
					return "Spaces";
				}
			}
		}

		/// <summary>
		/// Zones = Zones
		/// </summary>
		public static string Zones
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Zones"));
				}
				catch (Exception ex)
				{
					return "Zones";
				}
			}
		}

		/// <summary>
		/// ScopeBox = Scope Box
		/// </summary>
		public static string ScopeBox
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ScopeBox"));
				}
				catch (Exception ex)
				{
					return "Scope Box";
				}
			}
		}

		/// <summary>
		/// SignIn = Sign In
		/// </summary>
		public static string SignIn
		{
			get
			{
				try
				{
					// SignIn and SignOut are independent lookups. A toggle showing one or the
					// other reads the property again each time it switches.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SignIn"));
				}
				catch (Exception ex)
				{
					return "Sign In";
				}
			}
		}

		/// <summary>
		/// SignOut = Sign Out
		/// </summary>
		public static string SignOut
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SignOut"));
				}
				catch (Exception ex)
				{
					return "Sign Out";
				}
			}
		}

		/// <summary>
		/// FileNotFoundInGoogleDrive = Files not found in Google Drive
		/// </summary>
		public static string FileNotFoundInGoogleDrive
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileNotFoundInGoogleDrive"));
				}
				catch (Exception ex)
				{
					// The fallback speaks of files in the plural although the property name is
					// singular. The translated entry decides the wording when the lookup succeeds.
					return "Files not found in Google Drive";
				}
			}
		}

		/// <summary>
		/// FailedToUploadToGoogleDrive = Failed to upload to Google Drive.
		/// </summary>
		public static string FailedToUploadToGoogleDrive
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FailedToUploadToGoogleDrive"));
				}
				catch (Exception ex)
				{
					// The upload failure and upload success messages are separate keys with no
					// placeholder for the file name.
					return "Failed to upload to Google Drive.";
				}
			}
		}

		/// <summary>
		/// UploadedSuccessfullyToGoogelDrive = Uploaded successfully to Google Drive.
		/// </summary>
		public static string UploadedSuccessfullyToGoogelDrive
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-UploadedSuccessfullyToGoogelDrive"));
				}
				catch (Exception ex)
				{
					return "Uploaded successfully to Google Drive.";
				}
			}
		}

		/// <summary>
		/// FailedToDownloadToGoogleDrive = Failed to upload to Google Drive.
		/// </summary>
		public static string FailedToDownloadToGoogleDrive
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FailedToDownloadToGoogleDrive"));
				}
				catch (Exception ex)
				{
					return "Failed to upload to Google Drive.";
				}
			}
		}

		/// <summary>
		/// LoginTimeOutGoogleDrive = Failed to upload to Google Drive.
		/// </summary>
		public static string LoginTimeOutGoogleDrive
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LoginTimeOutGoogleDrive"));
				}
				catch (Exception ex)
				{
					return "Failed to upload to Google Drive.";
				}
			}
		}

		/// <summary>
		/// GeneratingExcelFileFailed = Generating excel file failed.
		/// </summary>
		public static string GeneratingExcelFileFailed
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-GeneratingExcelFileFailed"));
				}
				catch (Exception ex)
				{
					// "excel" is lower case in this fallback. Other fallbacks in the class
					// capitalise it.
					return "Generating excel file failed.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAFodler = Please select a folder.
		/// </summary>
		public static string PleaseSelectAFodler
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAFodler"));
				}
				catch (Exception ex)
				{
					return "Please select a folder.";
				}
			}
		}

		/// <summary>
		/// PleaseEnterAFileName = Please enter a file name.
		/// </summary>
		public static string PleaseEnterAFileName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseEnterAFileName"));
				}
				catch (Exception ex)
				{
					// A prompt with no placeholder. PleaseSelectAFileToImport is the parallel
					// prompt for import.
					return "Please enter a file name.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAFileToImport = Please select a file to import.
		/// </summary>
		public static string PleaseSelectAFileToImport
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAFileToImport"));
				}
				catch (Exception ex)
				{
					return "Please select a file to import.";
				}
			}
		}

		/// <summary>
		/// FileNameContainsInvalidCharacters = File name contains invalid characters.
		/// </summary>
		public static string FileNameContainsInvalidCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileNameContainsInvalidCharacters"));
				}
				catch (Exception ex)
				{
					// Unlike the name and view messages, this one does not list the forbidden
					// characters. A caller wanting them shown must append them.
					return "File name contains invalid characters.";
				}
			}
		}

		/// <summary>
		/// DoYouWantToReplaceIt = Do you want to replace it?
		/// </summary>
		public static string DoYouWantToReplaceIt
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoYouWantToReplaceIt"));
				}
				catch (Exception ex)
				{
					// Names no file. It reads as a follow-up question after a sentence the caller
					// shows first.
					return "Do you want to replace it?";
				}
			}
		}

		/// <summary>
		/// OpenFolderAfterExport = Open Folder After Export
		/// </summary>
		public static string OpenFolderAfterExport
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-OpenFolderAfterExport"));
				}
				catch (Exception ex)
				{
					// A checkbox-style label in title case. ExportToFolder is a separate action
					// label.
					return "Open Folder After Export";
				}
			}
		}

		/// <summary>
		/// ExportToFolder = Export to Folder
		/// </summary>
		public static string ExportToFolder
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExportToFolder"));
				}
				catch (Exception ex)
				{
					return "Export to Folder";
				}
			}
		}

		/// <summary>
		/// ProjectInformation = Project Information
		/// </summary>
		public static string ProjectInformation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProjectInformation"));
				}
				catch (Exception ex)
				{
					// ProjectInformation, ObjectStyles, LineStyles and Families are separate
					// labels. A list built from them mixes languages only if some keys are
					// missing.
					return "Project Information";
				}
			}
		}

		/// <summary>
		/// ObjectStyles = Object Styles
		/// </summary>
		public static string ObjectStyles
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ObjectStyles"));
				}
				catch (Exception ex)
				{
					return "Object Styles";
				}
			}
		}

		/// <summary>
		/// LineStyles = Line Styles
		/// </summary>
		public static string LineStyles
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LineStyles"));
				}
				catch (Exception ex)
				{
					return "Line Styles";
				}
			}
		}

		/// <summary>
		/// Families = Families
		/// </summary>
		public static string Families
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Families"));
				}
				catch (Exception ex)
				{
					return "Families";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneCategory = Please select at least one category.
		/// </summary>
		public static string PleaseSelectAtLeastOneCategory
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneCategory"));
				}
				catch (Exception ex)
				{
					// A validation sentence with no placeholder.
					return "Please select at least one category.";
				}
			}
		}

		/// <summary>
		/// OrderByInstance = Order By Instance
		/// </summary>
		public static string OrderByInstance
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-OrderByInstance"));
				}
				catch (Exception ex)
				{
					// OrderByInstance and OrderByType form a pair of mode labels. A mode stored as
					// one of these strings breaks on language change, so keep the mode as a
					// separate value.
					return "Order By Instance";
				}
			}
		}

		/// <summary>
		/// OrderByType = Order By Type
		/// </summary>
		public static string OrderByType
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-OrderByType"));
				}
				catch (Exception ex)
				{
					return "Order By Type";
				}
			}
		}

		/// <summary>
		/// SelectAll = Select All
		/// </summary>
		public static string SelectAll
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectAll"));
				}
				catch (Exception ex)
				{
					// SelectAll, SelectHighlightedElements and ShowHighlightedElements have
					// separate keys; none is composed from Select.
					return "Select All";
				}
			}
		}

		/// <summary>
		/// SelectHighlightedElements = Select Highlighted Elements
		/// </summary>
		public static string SelectHighlightedElements
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectHighlightedElements"));
				}
				catch (Exception ex)
				{
					return "Select Highlighted Elements";
				}
			}
		}

		/// <summary>
		/// ShowHighlightedElements = Show Highlighted Elements
		/// </summary>
		public static string ShowHighlightedElements
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ShowHighlightedElements"));
				}
				catch (Exception ex)
				{
					return "Show Highlighted Elements";
				}
			}
		}

		/// <summary>
		/// SpreadsheetContainsAboveWorksheets = The spreadsheet already contains above worksheet(s). What do you want to do?
		/// </summary>
		public static string SpreadsheetContainsAboveWorksheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SpreadsheetContainsAboveWorksheets"));
				}
				catch (Exception ex)
				{
					// Refers to worksheets listed above it in the dialog.
					// SpreadsheetContainsWorksheets is the variant that needs no such list.
					return "The spreadsheet already contains above worksheet(s). What do you want to do?";
				}
			}
		}

		/// <summary>
		/// SpreadsheetContainsWorksheets = The spreadsheet already contains worksheets. What do you want to do?
		/// </summary>
		public static string SpreadsheetContainsWorksheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SpreadsheetContainsWorksheets"));
				}
				catch (Exception ex)
				{
					return "The spreadsheet already contains worksheets. What do you want to do?";
				}
			}
		}

		/// <summary>
		/// ViewNotFound = View not found.
		/// </summary>
		public static string ViewNotFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewNotFound"));
				}
				catch (Exception ex)
				{
					return "View not found.";
				}
			}
		}

		/// <summary>
		/// PleaseCloseThesePanels = Please Close these panels:
		/// </summary>
		public static string PleaseCloseThesePanels
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseCloseThesePanels"));
				}
				catch (Exception ex)
				{
					// Ends with a colon and no trailing text, so the caller appends the panel
					// names, for example text + "\n" + names.
					return "Please Close these panels:";
				}
			}
		}

		/// <summary>
		/// CollectingData = [{0}/{1}] Collecting data
		/// </summary>
		public static string CollectingData
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CollectingData"));
				}
				catch (Exception ex)
				{
					// The square brackets are plain characters, not format syntax. For example,
					// string.Format(text, 3, 10) gives "[3/10] Collecting data".
					return "[{0}/{1}] Collecting data";
				}
			}
		}

		/// <summary>
		/// TotalNumberOfSelectedSchedules = Total number of selected schedules
		/// </summary>
		public static string TotalNumberOfSelectedSchedules
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberOfSelectedSchedules"));
				}
				catch (Exception ex)
				{
					// No placeholder, so the count must be joined on by the caller, for example
					// text + ": " + 7.
					return "Total number of selected schedules";
				}
			}
		}

		/// <summary>
		/// ParametersFound = parameters found
		/// </summary>
		public static string ParametersFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParametersFound"));
				}
				catch (Exception ex)
				{
					// Lower case and without a number. It reads after a count, as in 12 + " " +
					// text, which gives "12 parameters found".
					return "parameters found";
				}
			}
		}

		/// <summary>
		/// ExportingData = [{0}/{1}] Exporting data
		/// </summary>
		public static string ExportingData
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExportingData"));
				}
				catch (Exception ex)
				{
					// Same [{0}/{1}] layout as CollectingData. For example, string.Format(text, 1,
					// 4) gives "[1/4] Exporting data".
					return "[{0}/{1}] Exporting data";
				}
			}
		}

		/// <summary>
		/// ExportedSuccessfully = Exported successfully!
		/// </summary>
		public static string ExportedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExportedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "Exported successfully!";
				}
			}
		}

		/// <summary>
		/// ProblemOccuredDuringSavingImportingProfile = A problem occurred during saving/importing the profile.
		/// </summary>
		public static string ProblemOccuredDuringSavingImportingProfile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProblemOccuredDuringSavingImportingProfile"));
				}
				catch (Exception ex)
				{
					// The combined saving/importing form. It is a separate key from the two
					// single-action messages above.
					return "A problem occurred during saving/importing the profile.";
				}
			}
		}

		/// <summary>
		/// LocationCannotBeEmpty = Location can't be empty
		/// </summary>
		public static string LocationCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LocationCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// No period at the end of the fallback, unlike most other sentences here.
					return "Location can't be empty";
				}
			}
		}

		/// <summary>
		/// Browse = Browse
		/// </summary>
		public static string Browse
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Browse"));
				}
				catch (Exception ex)
				{
					return "Browse";
				}
			}
		}

		/// <summary>
		/// ParametersSelected = parameters selected
		/// </summary>
		public static string ParametersSelected
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParametersSelected"));
				}
				catch (Exception ex)
				{
					// ParametersSelected, AnnotationCategoriesSelected and ModelCategoriesSelected
					// are count suffixes without placeholders; the number is joined on by the
					// caller.
					return "parameters selected";
				}
			}
		}

		/// <summary>
		/// AnnotationCategoriesSelected = Annotation categories selected
		/// </summary>
		public static string AnnotationCategoriesSelected
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AnnotationCategoriesSelected"));
				}
				catch (Exception ex)
				{
					return "Annotation categories selected";
				}
			}
		}

		/// <summary>
		/// PleaseSelectOneOrMoreElementsToIsolate = Please select one or more elements to isolate.
		/// </summary>
		public static string PleaseSelectOneOrMoreElementsToIsolate
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectOneOrMoreElementsToIsolate"));
				}
				catch (Exception ex)
				{
					// Isolation has two prompts: this one, and
					// PleaseSelectAtLeastValidElementForIsolation further down, which carries
					// different wording and its own key.
					return "Please select one or more elements to isolate.";
				}
			}
		}

		/// <summary>
		/// ElementsSelectedFromCategory = Elements selected {0} from {1} category | parameters found {2} | parameters selected {3}
		/// </summary>
		public static string ElementsSelectedFromCategory
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ElementsSelectedFromCategory"));
				}
				catch (Exception ex)
				{
					// Four placeholders in order. For example, string.Format(text, 15, "Walls",
					// 40, 6) gives "Elements selected 15 from Walls category | parameters found 40
					// | parameters selected 6".
					return "Elements selected {0} from {1} category | parameters found {2} | parameters selected {3}";
				}
			}
		}

		/// <summary>
		/// ElementsSelectedParameterFound = Elements selected {0} | parameters found {1} | parameters selected {2}
		/// </summary>
		public static string ElementsSelectedParameterFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ElementsSelectedParameterFound"));
				}
				catch (Exception ex)
				{
					// The variant without a category, which shifts every index down by one. For
					// example, string.Format(text, 15, 40, 6) gives "Elements selected 15 |
					// parameters found 40 | parameters selected 6".
					return "Elements selected {0} | parameters found {1} | parameters selected {2}";
				}
			}
		}

		/// <summary>
		/// ModelCategoriesSelected = Model categories selected
		/// </summary>
		public static string ModelCategoriesSelected
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ModelCategoriesSelected"));
				}
				catch (Exception ex)
				{
					return "Model categories selected";
				}
			}
		}

		/// <summary>
		/// PleaseUseKeepFormattingToIncludeLinks = Selected schedule(s) may include elements in links which
		///									       are not supported and might not be visible in the exported
		///									       schedule. Please use “Keep Formatting“ feature to include
		///									       link elements in export.
		/// </summary>
		public static string PleaseUseKeepFormattingToIncludeLinks
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseUseKeepFormattingToIncludeLinks"));
				}
				catch (Exception ex)
				{
					// Each piece except the last ends with a space, so the joined sentence keeps
					// its word gaps. The quotes around Keep Formatting are typographic characters,
					// not escaped ASCII quotes.
					return "Selected schedule(s) may include elements in links which " +
						   "are not supported and might not be visible in the exported " +
						   "schedule. Please use “Keep Formatting“ feature to include " +
						   "link elements in export.";
				}
			}
		}

		/// <summary>
		/// TotalNumberOfSelectedRooms = Total number of selected rooms
		/// </summary>
		public static string TotalNumberOfSelectedRooms
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberOfSelectedRooms"));
				}
				catch (Exception ex)
				{
					// No placeholder; the count is joined on by the caller.
					return "Total number of selected rooms";
				}
			}
		}

		/// <summary>
		/// ImportingData = Importing data...
		/// </summary>
		public static string ImportingData
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ImportingData"));
				}
				catch (Exception ex)
				{
					// The three dots are plain period characters, not a single ellipsis character.
					return "Importing data...";
				}
			}
		}

		/// <summary>
		/// CollectingParameters = Collecting parameters...
		/// </summary>
		public static string CollectingParameters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CollectingParameters"));
				}
				catch (Exception ex)
				{
					return "Collecting parameters...";
				}
			}
		}

		/// <summary>
		/// PleaseEnterValidValue = Please enter valid value.
		/// </summary>
		public static string PleaseEnterValidValue
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseEnterValidValue"));
				}
				catch (Exception ex)
				{
					// A singular prompt. PleaseEnterValidValues further down has its own key and
					// speaks of offset values.
					return "Please enter valid value.";
				}
			}
		}

		/// <summary>
		/// ValueShouldBeGreaterThanOrEqualTo = Value should be greater than or equal to {0}
		/// </summary>
		public static string ValueShouldBeGreaterThanOrEqualTo
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ValueShouldBeGreaterThanOrEqualTo"));
				}
				catch (Exception ex)
				{
					// One placeholder for the bound. For example, string.Format(text, 1) gives
					// "Value should be greater than or equal to 1". The less-than message below
					// follows the same pattern.
					return "Value should be greater than or equal to {0}";
				}
			}
		}

		/// <summary>
		/// ValueShouldBeLessThanOrEqualTo = Value should be less than or equal to {0}
		/// </summary>
		public static string ValueShouldBeLessThanOrEqualTo
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ValueShouldBeLessThanOrEqualTo"));
				}
				catch (Exception ex)
				{
					// For example, string.Format(text, 100) gives "Value should be less than or
					// equal to 100".
					return "Value should be less than or equal to {0}";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAValueFromDropdownList = The inserted value is not valid. Please select a value from the dropdown list
		/// </summary>
		public static string PleaseSelectAValueFromDropdownList
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAValueFromDropdownList"));
				}
				catch (Exception ex)
				{
					// PleaseSelectViewFromDropdownList and PleaseSelectRevisionFromDropdownList
					// further down are fixed-object variants of this message, each with its own
					// key.
					return "The inserted value is not valid. Please select a value from the dropdown list";
				}
			}
		}

		/// <summary>
		/// ElementNotFoundInTheDocument = Element not found in the document.
		/// </summary>
		public static string ElementNotFoundInTheDocument
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ElementNotFoundInTheDocument"));
				}
				catch (Exception ex)
				{
					return "Element not found in the document.";
				}
			}
		}

		/// <summary>
		/// KeyScheduleValueNotFound = Key schedule value not found.
		/// </summary>
		public static string KeyScheduleValueNotFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-KeyScheduleValueNotFound"));
				}
				catch (Exception ex)
				{
					return "Key schedule value not found.";
				}
			}
		}

		/// <summary>
		/// MaterialNotFound = Material not found
		/// </summary>
		public static string MaterialNotFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-MaterialNotFound"));
				}
				catch (Exception ex)
				{
					// No period at the end, unlike the neighbouring not-found messages.
					return "Material not found";
				}
			}
		}

		/// <summary>
		/// PleaseSaveANewTemplate = This template was saved with a previous version of SheetLink and
		///							 it’s not compatible with the current version. Please save a new template.
		/// </summary>
		public static string PleaseSaveANewTemplate
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSaveANewTemplate"));
				}
				catch (Exception ex)
				{
					// The apostrophe in "it’s" is a typographic character. The two pieces are
					// joined with a trailing space on the first one.
					return "This template was saved with a previous version of SheetLink and " +
						   "it’s not compatible with the current version. Please save a new template.";
				}
			}
		}

		/// <summary>
		/// DetailGroups = Detail Groups
		/// </summary>
		public static string DetailGroups
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DetailGroups"));
				}
				catch (Exception ex)
				{
					return "Detail Groups";
				}
			}
		}

		/// <summary>
		/// ParameterTypeSheduleParameter = Parameter Type: Schedule Parameter
		/// </summary>
		public static string ParameterTypeSheduleParameter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParameterTypeSheduleParameter"));
				}
				catch (Exception ex)
				{
					// A fixed "label: value" text. The bare ParameterType label below is a
					// separate key, so this is not built as ParameterType + ": " + something.
					return "Parameter Type: Schedule Parameter";
				}
			}
		}

		/// <summary>
		/// ParameterType = Parameter Type
		/// </summary>
		public static string ParameterType
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParameterType"));
				}
				catch (Exception ex)
				{
					return "Parameter Type";
				}
			}
		}

		/// <summary>
		/// DataType = Data Type
		/// </summary>
		public static string DataType
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DataType"));
				}
				catch (Exception ex)
				{
					// DataType sits in the same column-label family as ParameterType and
					// ParameterGroup, each with its own entry.
					return "Data Type";
				}
			}
		}

		/// <summary>
		/// "Common-CustomParameter"
		/// </summary>
		public static string CustomParameter => LanguageHelper.Translate("Common-CustomParameter");

		/// <summary>
		/// "Common-ScheduleParameter"
		/// </summary>
		public static string ScheduleParameter => LanguageHelper.Translate("Common-ScheduleParameter");

		/// <summary>
		/// "Common-CategoryId"
		/// </summary>
		public static string CategoryId => LanguageHelper.Translate("Common-CategoryId");

		/// <summary>
		/// "Common-CategoryName"
		/// </summary>
		public static string CategoryName => LanguageHelper.Translate("Common-CategoryName");

		/// <summary>
		/// "Common-LineWeightCut"
		/// </summary>
		public static string LineWeight => LanguageHelper.Translate("Common-LineWeightCut");

		/// <summary>
		/// "Common-LineWeightProjection"
		/// </summary>
		public static string ProjectionLineWeight => LanguageHelper.Translate("Common-LineWeightProjection");

		/// <summary>
		/// "Common-LineColor"
		/// </summary>
		public static string CutLineColor => LanguageHelper.Translate("Common-LineColor");

		/// <summary>
		/// ParameterGroup = Parameter Group
		/// </summary>
		public static string ParameterGroup
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ParameterGroup"));
				}
				catch (Exception ex)
				{
					return "Parameter Group";
				}
			}
		}

		/// <summary>
		/// DropdownListOfProfilesWillNotBeSaved = The dropdown list of profiles will not be saved because
		///										   you don't have access to\n{0}. Request your IT department to
		///										   update your permissions to get this feature working properly.
		/// </summary>
		public static string DropdownListOfProfilesWillNotBeSaved
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DropdownListOfProfilesWillNotBeSaved"));
				}
				catch (Exception ex)
				{
					// The \n puts the path on a new line, and {0} sits on that line. For example,
					// formatting with a folder path yields the first clause, a line break, then
					// the path and the rest of the sentence.
					return "The dropdown list of profiles will not be saved because " +
						   "you don't have access to\n{0}. Request your IT department to " +
						   "update your permissions to get this feature working properly.";
				}
			}
		}

		/// <summary>
		/// Processing = Processing
		/// </summary>
		public static string Processing
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Processing"));
				}
				catch (Exception ex)
				{
					return "Processing";
				}
			}
		}

		/// <summary>
		/// Reset = Reset
		/// </summary>
		public static string Reset
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Reset"));
				}
				catch (Exception ex)
				{
					// Reset is a short action label. ResetOverrides is a separate, longer key.
					return "Reset";
				}
			}
		}

		/// <summary>
		/// FolderDoesNotHaveAnyTemplates = Selected folder doesn't have any family template files.
		///								    Please choose correct family template forder.
		/// </summary>
		public static string FolderDoesNotHaveAnyTemplates
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FolderDoesNotHaveAnyTemplates"));
				}
				catch (Exception ex)
				{
					// The first piece ends with a space and then \n, so the line break follows a
					// trailing space.
					return "Selected folder doesn't have any family template files. \n" +
						   "Please choose correct family template forder.";
				}
			}
		}

		/// <summary>
		/// LowDensity = Low Density
		/// </summary>
		public static string LowDensity
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LowDensity"));
				}
				catch (Exception ex)
				{
					// Low, Medium and High Density are three separate keys. A density setting
					// stored as one of these strings stops matching once the language changes.
					return "Low Density";
				}
			}
		}

		/// <summary>
		/// MediumDensity = Medium Density
		/// </summary>
		public static string MediumDensity
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-MediumDensity"));
				}
				catch (Exception ex)
				{
					return "Medium Density";
				}
			}
		}

		/// <summary>
		/// HighDensity = High Density
		/// </summary>
		public static string HighDensity
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-HighDensity"));
				}
				catch (Exception ex)
				{
					return "High Density";
				}
			}
		}

		/// <summary>
		/// FileHasBeenExportedSuccessfully = File has been exported successfully.
		/// </summary>
		public static string FileHasBeenExportedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileHasBeenExportedSuccessfully"));
				}
				catch (Exception ex)
				{
					// The exported and imported success messages are separate keys with no
					// placeholder for the file name.
					return "File has been exported successfully.";
				}
			}
		}

		/// <summary>
		/// ThereIsAnErrorWhileExportingFile = There is an error while exporting file.
		/// </summary>
		public static string ThereIsAnErrorWhileExportingFile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThereIsAnErrorWhileExportingFile"));
				}
				catch (Exception ex)
				{
					return "There is an error while exporting file.";
				}
			}
		}

		/// <summary>
		/// PleaseEnterValidValues = Please enter valid offset value(s) and try again.
		/// </summary>
		public static string PleaseEnterValidValues
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseEnterValidValues"));
				}
				catch (Exception ex)
				{
					// Despite the general property name, the fallback speaks of offset values.
					return "Please enter valid offset value(s) and try again.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectFamilyTemplate = Please select the family template folder and then try to import file.
		/// </summary>
		public static string PleaseSelectFamilyTemplate
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectFamilyTemplate"));
				}
				catch (Exception ex)
				{
					// Names the order the user must follow: choose the template folder, then
					// import. The getter itself enforces nothing.
					return "Please select the family template folder and then try to import file.";
				}
			}
		}

		/// <summary>
		/// FailedToGetInput = Failed to get input
		/// </summary>
		public static string FailedToGetInput
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FailedToGetInput"));
				}
				catch (Exception ex)
				{
					// No period at the end. NoFileWasChosen below has the same style.
					return "Failed to get input";
				}
			}
		}

		/// <summary>
		/// NoFileWasChosen = No file was chosen
		/// </summary>
		public static string NoFileWasChosen
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NoFileWasChosen"));
				}
				catch (Exception ex)
				{
					return "No file was chosen";
				}
			}
		}

		/// <summary>
		///FileHasBeenImportedSuccessfully = File has been imported successfully.
		/// </summary>
		public static string FileHasBeenImportedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileHasBeenImportedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "File has been imported successfully.";
				}
			}
		}

		/// <summary>
		/// SelectedFamilyTemplateDoesNotExist = Selected family template does not exist.
		/// </summary>
		public static string SelectedFamilyTemplateDoesNotExist
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SelectedFamilyTemplateDoesNotExist"));
				}
				catch (Exception ex)
				{
					// A fixed sentence with no slot for the template's name.
					return "Selected family template does not exist.";
				}
			}
		}

		/// <summary>
		/// SheetsDeletedSuccessfully = Sheets are deleted successfully.
		/// </summary>
		public static string SheetsDeletedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetsDeletedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "Sheets are deleted successfully.";
				}
			}
		}

		/// <summary>
		/// ModificationsAppliedSuccessfully = Modifications are applied successfully.
		/// </summary>
		public static string ModificationsAppliedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ModificationsAppliedSuccessfully"));
				}
				catch (Exception ex)
				{
					// The sheet-deletion and modification success messages are independent keys.
					return "Modifications are applied successfully.";
				}
			}
		}

		/// <summary>
		/// SheetNumber = Sheet Number
		/// </summary>
		public static string SheetNumber
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetNumber"));
				}
				catch (Exception ex)
				{
					return "Sheet Number";
				}
			}
		}

		/// <summary>
		/// SheetName = Sheet Name
		/// </summary>
		public static string SheetName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetName"));
				}
				catch (Exception ex)
				{
					// SheetNumber and SheetName form a column-label pair.
					return "Sheet Name";
				}
			}
		}

		/// <summary>
		/// SheetNumberCannotBeEmpty = Sheet number cannot be empty.
		/// </summary>
		public static string SheetNumberCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetNumberCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					return "Sheet number cannot be empty.";
				}
			}
		}

		/// <summary>
		/// SheetNumberBeingUsed = Sheet number already being in use please try with another one.
		/// </summary>
		public static string SheetNumberBeingUsed
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetNumberBeingUsed"));
				}
				catch (Exception ex)
				{
					// A fixed sentence; the conflicting number is not included.
					return "Sheet number already being in use please try with another one.";
				}
			}
		}

		/// <summary>
		/// SheetNumberCannotHaveSpecialCharacters = Sheet number cannot have any of the following characters
		///										 \ : { } [ ] | ; < > ? ` ~
		/// </summary>
		public static string SheetNumberCannotHaveSpecialCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetNumberCannotHaveSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// \r\n puts the character list on a new line, and the list starts with a
					// leading space. The bare braces mean this text must not be used as a format
					// string.
					return "Sheet number cannot have any of the following characters\r\n" +
					       " \\ : { } [ ] | ; < > ? ` ~";
				}
			}
		}

		/// <summary>
		/// SheetNameCannotHaveSpecialCharacters = Sheet name cannot have any of the following characters
		///										 \ : { } [ ] | ; < > ? ` ~
		/// </summary>
		public static string SheetNameCannotHaveSpecialCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetNameCannotHaveSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// The sheet-name twin of the message above, with the same layout and escapes
					// under its own key.
					return "Sheet name cannot have any of the following characters\r\n" +
					       " \\ : { } [ ] | ; < > ? ` ~";
				}
			}
		}
		/// <summary>
		/// Numeric = Numeric
		/// </summary>
		public static string Numeric
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Numeric"));
				}
				catch (Exception ex)
				{
					// Numeric pairs with ThisParameterOnlyAcceptsThisTypeValues: string.Format of
					// that text with this property gives "This parameter only accepts Numeric
					// values." when both lookups fall back.
					return "Numeric";
				}
			}
		}

		/// <summary>
		/// ThisParameterOnlyAcceptsThisTypeValues = This parameter only accepts <x> values.
		/// </summary>
		public static string ThisParameterOnlyAcceptsThisTypeValues
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThisParameterOnlyAcceptsThisTypeValues"));
				}
				catch (Exception ex)
				{
					// The summary shows <x>, but the fallback uses {0}. For example,
					// string.Format(text, Integer) gives "This parameter only accepts Integer
					// values.".
					return "This parameter only accepts {0} values.";
				}
			}
		}

		/// <summary>
		/// PleaseCreateAtLeastOneSheetToProceed = Please create at least one sheet to be able to proceed.
		/// </summary>
		public static string PleaseCreateAtLeastOneSheetToProceed
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseCreateAtLeastOneSheetToProceed"));
				}
				catch (Exception ex)
				{
					return "Please create at least one sheet to be able to proceed.";
				}
			}
		}

		/// <summary>
		/// RefreshingSheetsInformation = Refreshing sheets information..
		/// </summary>
		public static string RefreshingSheetsInformation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-RefreshingSheetsInformation"));
				}
				catch (Exception ex)
				{
					// The fallback ends with two dots, while the clearing and collecting texts
					// below end with three.
					return "Refreshing sheets information..";
				}
			}
		}

		/// <summary>
		/// ClearingCachedSheetsInformation = Clearing cached sheets information...
		/// </summary>
		public static string ClearingCachedSheetsInformation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ClearingCachedSheetsInformation"));
				}
				catch (Exception ex)
				{
					// Progress text with no count. The Collecting and Exporting texts with
					// [{0}/{1}] are the counted forms.
					return "Clearing cached sheets information...";
				}
			}
		}

		/// <summary>
		/// CollectingSheetsInformation = Collecting sheets information from the model...
		/// </summary>
		public static string CollectingSheetsInformation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CollectingSheetsInformation"));
				}
				catch (Exception ex)
				{
					return "Collecting sheets information from the model...";
				}
			}
		}

		/// <summary>
		/// ModifySheetName = Modify Sheet Name
		/// </summary>
		public static string ModifySheetName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ModifySheetName"));
				}
				catch (Exception ex)
				{
					// ModifySheetName and ModifyViewName are parallel labels with separate keys.
					return "Modify Sheet Name";
				}
			}
		}

		/// <summary>
		/// ModifyViewName = Modify View Name
		/// </summary>
		public static string ModifyViewName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ModifyViewName"));
				}
				catch (Exception ex)
				{
					return "Modify View Name";
				}
			}
		}

		/// <summary>
		/// TotalNumberOfViews = Total number of views
		/// </summary>
		public static string TotalNumberOfViews
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberOfViews"));
				}
				catch (Exception ex)
				{
					// No placeholder; the count is joined on by the caller.
					return "Total number of views";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAViewToContinue = Please select a view to continue.
		/// </summary>
		public static string PleaseSelectAViewToContinue
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAViewToContinue"));
				}
				catch (Exception ex)
				{
					return "Please select a view to continue.";
				}
			}
		}

		/// <summary>
		/// Remove = Remove
		/// </summary>
		public static string Remove
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Remove"));
				}
				catch (Exception ex)
				{
					// Remove and Delete are separate keys with different words, so a dialog
					// choosing between them does not derive one from the other.
					return "Remove";
				}
			}
		}

		/// <summary>
		/// TotalNumberOfSheets = Total number of sheets
		/// </summary>
		public static string TotalNumberOfSheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TotalNumberOfSheets"));
				}
				catch (Exception ex)
				{
					return "Total number of sheets";
				}
			}
		}

		/// <summary>
		/// PleaseSelectASheetToContinure = Please select a sheet to continue.
		/// </summary>
		public static string PleaseSelectASheetToContinure
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectASheetToContinure"));
				}
				catch (Exception ex)
				{
					return "Please select a sheet to continue.";
				}
			}
		}

		/// <summary>
		/// ViewNameCannotBeEmpty = View name cannot be empty.
		/// </summary>
		public static string ViewNameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// ViewNameCannotBeEmpty and ViewScaleCannotBeEmptyOrZero are fixed sentences.
					// ValueCannotBeEmptyOrZero is the generic form and uses the two-argument
					// Translate call without a catch.
					return "View name cannot be empty.";
				}
			}
		}

		/// <summary>
		/// ViewScaleCannotBeEmptyOrZero = View scale cannot be empty or zero.
		/// </summary>
		public static string ViewScaleCannotBeEmptyOrZero
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewScaleCannotBeEmptyOrZero"));
				}
				catch (Exception ex)
				{
					return "View scale cannot be empty or zero.";
				}
			}
		}

		/// <summary>
		/// ValueCannotBeEmptyOrZero = The value cannot be empty or zero.
		/// </summary>
		public static string ValueCannotBeEmptyOrZero => LanguageHelper.Translate(
			"Common-ValueCannotBeEmptyOrZero", "The value cannot be empty or zero.");

		/// <summary>
		/// ViewNameAlreadyExists = The view name already exist for {0} type, please choose another view name.
		/// </summary>
		public static string ViewNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// For example, string.Format(text, "Floor Plan") gives "The view name already
					// exist for Floor Plan type, please choose another view name.".
					return "The view name already exist for {0} type, please choose another view name.";
				}
			}
		}

		/// <summary>
		/// "Common-ViewName"
		/// </summary>
		public static string ViewName => LanguageHelper.Translate("Common-ViewName");

		/// <summary>
		/// "Common-ViewType"
		/// </summary>
		public static string ViewType => LanguageHelper.Translate("Common-ViewType");

		/// <summary>
		/// ViewsDeletedSuccessfully = Views are deleted successfully.
		/// </summary>
		public static string ViewsDeletedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewsDeletedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "Views are deleted successfully.";
				}
			}
		}

		/// <summary>
		/// Creating = Creating
		/// </summary>
		public static string Creating
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Creating"));
				}
				catch (Exception ex)
				{
					// Creating, Duplicating, Modifying and Deleting are bare progress verbs with
					// no object. A caller adds the object, for example text + " " + Sheets.
					return "Creating";
				}
			}
		}

		/// <summary>
		/// Duplicating = Duplicating
		/// </summary>
		public static string Duplicating
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Duplicating"));
				}
				catch (Exception ex)
				{
					return "Duplicating";
				}
			}
		}

		/// <summary>
		/// Modifying = Modifying
		/// </summary>
		public static string Modifying
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Modifying"));
				}
				catch (Exception ex)
				{
					return "Modifying";
				}
			}
		}

		/// <summary>
		/// Deleting = Deleting
		/// </summary>
		public static string Deleting
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Deleting"));
				}
				catch (Exception ex)
				{
					return "Deleting";
				}
			}
		}

		/// <summary>
		/// BuildNameFromThese = Build name from these
		/// </summary>
		public static string BuildNameFromThese
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BuildNameFromThese"));
				}
				catch (Exception ex)
				{
					// BuildNameFromThese and BuildNumberFromThese are list headings. BuildName and
					// BuildNumber further down are the separate action labels.
					return "Build name from these";
				}
			}
		}

		/// <summary>
		/// BuildNumberFromThese = Build number from these
		/// </summary>
		public static string BuildNumberFromThese
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BuildNumberFromThese"));
				}
				catch (Exception ex)
				{
					return "Build number from these";
				}
			}
		}

		/// <summary>
		/// ViewListFileSavedSuccessfully = View List file was saved successfully.
		/// </summary>
		public static string ViewListFileSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewListFileSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					// The view list and sheet list saved messages are separate keys with no
					// placeholder for the path.
					return "View List file was saved successfully.";
				}
			}
		}

		/// <summary>
		/// ThereIsNoDataToExport = There is no data to export please create some sheets and try again.
		/// </summary>
		public static string ThereIsNoDataToExport
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThereIsNoDataToExport"));
				}
				catch (Exception ex)
				{
					// Although the property name is general, the fallback asks the user to create
					// sheets.
					return "There is no data to export please create some sheets and try again.";
				}
			}
		}

		/// <summary>
		/// SheetsAreUpToDate = There are no unapplied changes. Sheets are up-to-date.
		/// </summary>
		public static string SheetsAreUpToDate
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetsAreUpToDate"));
				}
				catch (Exception ex)
				{
					return "There are no unapplied changes. Sheets are up-to-date.";
				}
			}
		}

		/// <summary>
		/// ConfirmTakeLongTimeOpenSheets = You want to open more than 10 sheets. This can be time consuming process. Are you sure you want to proceed?
		/// </summary>
		public static string ConfirmTakeLongTimeOpenSheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ConfirmTakeLongTimeOpenSheets"));
				}
				catch (Exception ex)
				{
					// The sheet version of ConfirmTakeLongTime. The 10 is again literal text, not
					// a value passed in.
					return "You want to open more than 10 sheets. This can be time consuming process. Are you sure you want to proceed?";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneSheetToBuildNumber = Please select at least one sheet to build number for.
		/// </summary>
		public static string PleaseSelectAtLeastOneSheetToBuildNumber
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneSheetToBuildNumber"));
				}
				catch (Exception ex)
				{
					return "Please select at least one sheet to build number for.";
				}
			}
		}

		/// <summary>
		/// StatusTextSheetGen = Selected {4} of {0} | unmodified {1} | modified {2} | to create {3}
		/// </summary>
		public static string StatusTextSheetGen
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-StatusTextSheetGen"));
				}
				catch (Exception ex)
				{
					// The placeholder order in the text is not the index order: {4} comes first. A
					// caller must pass five values. For example, string.Format(text, 20, 12, 5, 3,
					// 8) gives "Selected 8 of 20 | unmodified 12 | modified 5 | to create 3".
					return "Selected {4} of {0} | unmodified {1} | modified {2} | to create {3}";
				}
			}
		}

		/// <summary>
		/// PleaseCheckOneOrMoreSheets = Please check one or more sheets first then try again.
		/// </summary>
		public static string PleaseCheckOneOrMoreSheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseCheckOneOrMoreSheets"));
				}
				catch (Exception ex)
				{
					return "Please check one or more sheets first then try again.";
				}
			}
		}

		/// <summary>
		/// Delete = Delete
		/// </summary>
		public static string Delete
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Delete"));
				}
				catch (Exception ex)
				{
					// Inside this class a bare Delete names this property.
					return "Delete";
				}
			}
		}

		/// <summary>
		/// SureToDeleteSelectedSheetsOrViews = Are you sure you want to delete the selected {0}
		/// </summary>
		public static string SureToDeleteSelectedSheetsOrViews
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToDeleteSelectedSheetsOrViews"));
				}
				catch (Exception ex)
				{
					// No question mark, and {0} is the object word. For example,
					// string.Format(text, Sheets) gives "Are you sure you want to delete the
					// selected sheets".
					return "Are you sure you want to delete the selected {0}";
				}
			}
		}

		/// <summary>
		/// DuplicateSingle = Duplicate
		/// </summary>
		public static string DuplicateSingle
		{
			get
			{
				try
				{
					// The key is Common-Duplicate-Single, with a hyphen and a suffix that the
					// property name lacks.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Duplicate-Single"));
				}
				catch (Exception ex)
				{
					return "Duplicate";
				}
			}
		}

		/// <summary>
		/// Rename = Rename
		/// </summary>
		public static string Rename
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Rename"));
				}
				catch (Exception ex)
				{
					return "Rename";
				}
			}
		}

		/// <summary>
		/// BuildNumber = Build Number
		/// </summary>
		public static string BuildNumber
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BuildNumber"));
				}
				catch (Exception ex)
				{
					// BuildNumber and BuildName are action labels, separate from the From-These
					// headings above.
					return "Build Number";
				}
			}
		}

		/// <summary>
		/// BuildName = Build Name
		/// </summary>
		public static string BuildName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BuildName"));
				}
				catch (Exception ex)
				{
					return "Build Name";
				}
			}
		}

		/// <summary>
		/// TheSheetExistsInTheDocument = The sheet '{0}' that you are trying to create already exist in the document.
		/// </summary>
		public static string TheSheetExistsInTheDocument
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheSheetExistsInTheDocument"));
				}
				catch (Exception ex)
				{
					// Single quotes surround the slot. For example, string.Format(text, "A101")
					// gives "The sheet 'A101' that you are trying to create already exist in the
					// document.".
					return "The sheet '{0}' that you are trying to create already exist in the document.";
				}
			}
		}

		/// <summary>
		/// SheetListFileWasSavedSuccessfully = Sheet List file was saved successfully.
		/// </summary>
		public static string SheetListFileWasSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetListFileWasSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					return "Sheet List file was saved successfully.";
				}
			}
		}

		/// <summary>
		/// Sheet = sheet
		/// </summary>
		public static string Sheet
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Sheet"));
				}
				catch (Exception ex)
				{
					// Lower case so it can sit mid-sentence, as in the delete confirmation. Sheets
					// below is the plural with its own key.
					return "sheet";
				}
			}
		}

		/// <summary>
		/// Sheets = sheets
		/// </summary>
		public static string Sheets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Sheets"));
				}
				catch (Exception ex)
				{
					// The plural partner of Sheet. A caller picks one by count; no plural rule is
					// applied here.
					return "sheets";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneSheetToBuildName = Please select at least one sheet to build name for.
		/// </summary>
		public static string PleaseSelectAtLeastOneSheetToBuildName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneSheetToBuildName"));
				}
				catch (Exception ex)
				{
					return "Please select at least one sheet to build name for.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneSheetToRename = Please select at least one sheet to rename.
		/// </summary>
		public static string PleaseSelectAtLeastOneSheetToRename
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneSheetToRename"));
				}
				catch (Exception ex)
				{
					// Rename has parallel prompts for sheets and views, each with its own key.
					return "Please select at least one sheet to rename.";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetWasSavedDetails =
		/// View/sheet set was saved successfully.
		///
		/// One or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.
		/// </summary>
		public static string ViewSheetSetWasSavedDetails
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetWasSavedDetails"));
				}
				catch (Exception ex)
				{
					// \n\n leaves a blank line between the success sentence and the schedule note.
					// The plain ViewSheetSetWasSaved below is the version without the note, chosen
					// by the caller.
					return "View/sheet set was saved successfully.\n\nOne or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetWasSaved = View/sheet set was saved successfully.
		/// </summary>
		public static string ViewSheetSetWasSaved
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetWasSaved"));
				}
				catch (Exception ex)
				{
					// The plain success message. The Details variant above adds the schedule
					// paragraph.
					return "View/sheet set was saved successfully.";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetWasUpdatedDetails =
		/// View/sheet set updated successfully.
		///
		/// One or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.
		/// </summary>
		public static string ViewSheetSetWasUpdatedDetails
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetWasUpdatedDetails"));
				}
				catch (Exception ex)
				{
					// The Details form says "updated successfully", while the plain form below
					// says "was updated successfully". The two are separate entries, so their
					// wording differs.
					return "View/sheet set updated successfully.\n\nOne or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetWasUpdated = View/sheet set was updated successfully.
		/// </summary>
		public static string ViewSheetSetWasUpdated
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetWasUpdated"));
				}
				catch (Exception ex)
				{
					// The plain updated message, used when no schedule note is needed.
					return "View/sheet set was updated successfully.";
				}
			}
		}

		/// <summary>
		/// ThereAreNoAvailableViewSheetSets = There are no avaliable view/sheet sets.
		/// </summary>
		public static string ThereAreNoAvailableViewSheetSets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ThereAreNoAvailableViewSheetSets"));
				}
				catch (Exception ex)
				{
					return "There are no avaliable view/sheet sets.";
				}
			}
		}

		/// <summary>
		/// SheetsWereAddedDetails =
		/// Sheets were added to view/sheet set successfully.
		///
		/// One or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.
		/// </summary>
		public static string SheetsWereAddedDetails
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetsWereAddedDetails"));
				}
				catch (Exception ex)
				{
					// The same \n\n layout as the other Details messages, with the literal placed
					// on the line after return.
					return
						"Sheets were added to view/sheet set successfully.\n\nOne or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.";
				}
			}
		}

		/// <summary>
		/// SheetsWereAdded = Sheets were added to view/sheet set successfully.
		/// </summary>
		public static string SheetsWereAdded
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetsWereAdded"));
				}
				catch (Exception ex)
				{
					// The plain form without the schedule paragraph.
					return "Sheets were added to view/sheet set successfully.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneSheetToSaveInViewSheetSet = Please select at least one sheet to save in a Sheet/View Set.
		/// </summary>
		public static string PleaseSelectAtLeastOneSheetToSaveInViewSheetSet
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneSheetToSaveInViewSheetSet"));
				}
				catch (Exception ex)
				{
					// Sheet/View here versus view/sheet in the success messages. Each is fixed
					// text in its own key.
					return "Please select at least one sheet to save in a Sheet/View Set.";
				}
			}
		}

		/// <summary>
		/// RevisionListWasSavedSuccessfully = Revision List file was saved successfully.
		/// </summary>
		public static string RevisionListWasSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-RevisionListWasSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					// A fixed success sentence with no path.
					return "Revision List file was saved successfully.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneViewToRename = Please select at least one view to rename.
		/// </summary>
		public static string PleaseSelectAtLeastOneViewToRename
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneViewToRename"));
				}
				catch (Exception ex)
				{
					return "Please select at least one view to rename.";
				}
			}
		}

		/// <summary>
		/// Import = Import
		/// </summary>
		public static string Import
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Import"));
				}
				catch (Exception ex)
				{
					// Import and Export are separate keys; ImportExport further down is a third,
					// combined label.
					return "Import";
				}
			}
		}

		/// <summary>
		/// PleaseCheckOneOrMoreView = Please check one or more view first then try again.
		/// </summary>
		public static string PleaseCheckOneOrMoreView
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseCheckOneOrMoreView"));
				}
				catch (Exception ex)
				{
					// The view partner of PleaseCheckOneOrMoreSheets, with its own key.
					return "Please check one or more view first then try again.";
				}
			}
		}

		/// <summary>
		/// SureToDeleteSelectedViews = Are you sure you want to delete the selected views?
		/// </summary>
		public static string SureToDeleteSelectedViews
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SureToDeleteSelectedViews"));
				}
				catch (Exception ex)
				{
					// A fixed question for views. SureToDeleteSelectedSheetsOrViews is the
					// placeholder form.
					return "Are you sure you want to delete the selected views?";
				}
			}
		}

		/// <summary>
		/// DuplicateWithDetailing = Duplicate with Detailing
		/// </summary>
		public static string DuplicateWithDetailing
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DuplicateWithDetailing"));
				}
				catch (Exception ex)
				{
					// DuplicateWithDetailing and DuplicateAsADependant sit beside DuplicateSingle
					// as three duplicate-mode labels. A mode kept as one of these strings stops
					// matching when the language changes.
					return "Duplicate with Detailing";
				}
			}
		}

		/// <summary>
		/// DuplicateAsADependant = Duplicate as a Dependent
		/// </summary>
		public static string DuplicateAsADependant
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DuplicateAsADependant"));
				}
				catch (Exception ex)
				{
					return "Duplicate as a Dependent";
				}
			}
		}

		/// <summary>
		/// View = View
		/// </summary>
		public static string View
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-View"));
				}
				catch (Exception ex)
				{
					// View and Views are the title-case pair, unlike the lower-case Sheet and
					// Sheets.
					return "View";
				}
			}
		}

		/// <summary>
		/// Views = Views
		/// </summary>
		public static string Views
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Views"));
				}
				catch (Exception ex)
				{
					return "Views";
				}
			}
		}

		/// <summary>
		/// FilterByVSSets = Filter by V/S Sets
		/// </summary>
		public static string FilterByVSSets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FilterByVSSets"));
				}
				catch (Exception ex)
				{
					// V/S appears as literal text in FilterByVSSets, AllVSSets, MultipleVSSets and
					// SaveVSSet.
					return "Filter by V/S Sets";
				}
			}
		}

		/// <summary>
		/// AllVSSets = All V/S Sets
		/// </summary>
		public static string AllVSSets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AllVSSets"));
				}
				catch (Exception ex)
				{
					return "All V/S Sets";
				}
			}
		}

		/// <summary>
		/// NewSet = New Set
		/// </summary>
		public static string NewSet
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NewSet"));
				}
				catch (Exception ex)
				{
					// NewSet and AddToExisting read as a pair of save choices, each with its own
					// key.
					return "New Set";
				}
			}
		}

		/// <summary>
		/// AddToExisting = Add to Existing
		/// </summary>
		public static string AddToExisting
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AddToExisting"));
				}
				catch (Exception ex)
				{
					return "Add to Existing";
				}
			}
		}

		/// <summary>
		/// ViewsWereAddedDetails =
		/// Views were added to view/sheet set successfully.
		///
		/// One or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.
		/// </summary>
		public static string ViewsWereAddedDetails
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewsWereAddedDetails"));
				}
				catch (Exception ex)
				{
					// The views version of SheetsWereAddedDetails, with the same \n\n layout.
					return
						"Views were added to view/sheet set successfully.\n\nOne or more views in the selection is a schedule. These schedules will not be visible in the Revit's view/sheet set.";
				}
			}
		}

		/// <summary>
		/// ViewsWereAdded = Views were added to view/sheet set successfully.
		/// </summary>
		public static string ViewsWereAdded
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewsWereAdded"));
				}
				catch (Exception ex)
				{
					// The plain form without the schedule note.
					return "Views were added to view/sheet set successfully.";
				}
			}
		}

		/// <summary>
		/// PleaseSelectAtLeastOneViewToSaveInViewSheetSet = Please select at least one view to save in a Sheet/View Set.
		/// </summary>
		public static string PleaseSelectAtLeastOneViewToSaveInViewSheetSet
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastOneViewToSaveInViewSheetSet"));
				}
				catch (Exception ex)
				{
					// The view partner of the sheet prompt above.
					return "Please select at least one view to save in a Sheet/View Set.";
				}
			}
		}

		/// <summary>
		/// MultipleVSSets = Multiple V/S Sets
		/// </summary>
		public static string MultipleVSSets
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-MultipleVSSets"));
				}
				catch (Exception ex)
				{
					// Shown where more than one set applies. AllVSSets is the separate "all"
					// label.
					return "Multiple V/S Sets";
				}
			}
		}

		/// <summary>
		/// TheChosenFileIsNotValidProfile = The file you've chosen is not a valid {0} profile.
		/// </summary>
		public static string TheChosenFileIsNotValidProfile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheChosenFileIsNotValidProfile"));
				}
				catch (Exception ex)
				{
					// For example, string.Format(text, "Filter") gives "The file you've chosen is
					// not a valid Filter profile.".
					return "The file you've chosen is not a valid {0} profile.";
				}
			}
		}

		/// <summary>
		/// DoNotHavePermissionToSaveToThisLocation = You don't have permission to save profiles to this location.
		/// </summary>
		public static string DoNotHavePermissionToSaveToThisLocation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DoNotHavePermissionToSaveToThisLocation"));
				}
				catch (Exception ex)
				{
					// A fixed sentence. The path-based permission messages above carry the
					// location in {0}.
					return "You don't have permission to save profiles to this location.";
				}
			}
		}

		/// <summary>
		/// ProfileNameCannotBeEmpty = Profile name cannot be empty.
		/// </summary>
		public static string ProfileNameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProfileNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// ProfileNameCannotBeEmpty and ProfileNameAlreadyExists are fixed for
					// profiles. WithThisNameAlreadyExists is the placeholder form.
					return "Profile name cannot be empty.";
				}
			}
		}

		/// <summary>
		/// ProfileNameAlreadyExists = A profile with this name already exists!
		/// </summary>
		public static string ProfileNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProfileNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					return "A profile with this name already exists!";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetNameCannotBeEmpty = View/sheet set name cannot be empty.
		/// </summary>
		public static string ViewSheetSetNameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// ViewSheetSetNameCannotBeEmpty, the special-character message and the exists
					// message form the name-check trio for sets.
					return "View/sheet set name cannot be empty.";
				}
			}
		}

		/// <summary>
		/// ViewSheetSetCannotContainSpecialCharacters =
		/// View/sheet set name cannot contain any of the following characters: \ : { } [ ] | ; < > ? ` ~
		/// </summary>
		public static string ViewSheetSetCannotContainSpecialCharacters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewSheetSetCannotContainSpecialCharacters"));
				}
				catch (Exception ex)
				{
					// The literal escapes the backslash. Its bare braces mean it must be shown as
					// plain text, not used as a format string.
					return "View/sheet set name cannot contain any of the following characters: \\ : { } [ ] | ; < > ? ` ~";
				}
			}
		}

		/// <summary>
		/// AViewSheetSetNameAlreadyExists = A view/sheet set with this name already exists!
		/// </summary>
		public static string AViewSheetSetNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AViewSheetSetNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// A fixed sentence for sets, parallel to the profile and saved-selection
					// exists messages.
					return "A view/sheet set with this name already exists!";
				}
			}
		}
		/// <summary>
		/// PleaseProvideTheCounterNumberOfDigits = Please provide the counter's number of digits.
		/// </summary>
		public static string PleaseProvideTheCounterNumberOfDigits
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseProvideTheCounterNumberOfDigits"));
				}
				catch (Exception ex)
				{
					// The counter digit-count messages split into "missing" and "zero", each under
					// its own key.
					return "Please provide the counter's number of digits.";
				}
			}
		}

		/// <summary>
		/// CounterNumberOfDigitCannotBeZero = Counter's number of digits cannot be zero.
		/// </summary>
		public static string CounterNumberOfDigitCannotBeZero
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CounterNumberOfDigitCannotBeZero"));
				}
				catch (Exception ex)
				{
					// Names zero only. No message here covers a negative digit count.
					return "Counter's number of digits cannot be zero.";
				}
			}
		}

		/// <summary>
		/// PleaseProvideCounterStartingNumber = Please provide counter's starting number.
		/// </summary>
		public static string PleaseProvideCounterStartingNumber
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseProvideCounterStartingNumber"));
				}
				catch (Exception ex)
				{
					// Asks for the starting number; no range is stated.
					return "Please provide counter's starting number.";
				}
			}
		}

		/// <summary>
		/// ASeparatorCannotBeAnAlphanumericCharacter = A separator can't be an alphanumeric character.
		/// </summary>
		public static string ASeparatorCannotBeAnAlphanumericCharacter
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ASeparatorCannotBeAnAlphanumericCharacter"));
				}
				catch (Exception ex)
				{
					// States the rule as text only; the getter does not check any separator.
					return "A separator can't be an alphanumeric character.";
				}
			}
		}
		/// <summary>
		/// SaveVSSet = Save V/S Set
		/// </summary>
		public static string SaveVSSet
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SaveVSSet"));
				}
				catch (Exception ex)
				{
					// SaveVSSet is an action label with V/S written literally.
					return "Save V/S Set";
				}
			}
		}
		/// <summary>
		/// ImportExport = Import/Export
		/// </summary>
		public static string ImportExport
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ImportExport"));
				}
				catch (Exception ex)
				{
					return "Import/Export";
				}
			}
		}
		/// <summary>
		/// BatchActions = Batch Actions
		/// </summary>
		public static string BatchActions
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BatchActions"));
				}
				catch (Exception ex)
				{
					// A heading label with no placeholder.
					return "Batch Actions";
				}
			}
		}
		/// <summary>
		/// ProjectInfoParaModified = Project Information Parameter modified. Click “Apply“ to apply
		///							  the changes to model.
		/// </summary>
		public static string ProjectInfoParaModified
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProjectInfoParaModified"));
				}
				catch (Exception ex)
				{
					// The quote characters are typographic. The first piece ends with a space
					// before the join.
					return 	"Project Information Parameter modified. Click “Apply“ to apply " +
						    "the changes to model.";
				}
			}
		}
		/// <summary>
		/// ProjectInfoParaUpToDate =Project Information Parameter is up-to-date.
		/// </summary>
		public static string ProjectInfoParaUpToDate
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ProjectInfoParaUpToDate"));
				}
				catch (Exception ex)
				{
					// The up-to-date partner of ProjectInfoParaModified.
					return 	"Project Information Parameter is up-to-date.";
				}
			}
		}
		/// <summary>
		/// ViewsFileSavedSuccessfully = Views file was saved successfuly.
		/// </summary>
		public static string ViewsFileSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewsFileSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					// The fallback spells "successfuly" with one l. A translated entry replaces it
					// whenever the lookup succeeds.
					return "Views file was saved successfuly.";
				}
			}
		}

		/// <summary>
		/// ExcelFileSavedSuccessfully = Excel file was saved successfully, do you want to open the file?
		/// </summary>
		public static string ExcelFileSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExcelFileSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					// Both a success note and a question. The caller is expected to offer an
					// open-file choice after showing it.
					return "Excel file was saved successfully, do you want to open the file?";
				}
			}
		}
		/// <summary>
		/// TheFileIsNotValidExcelFile = The file you are trying to import is not a valid {0} excel file.
		/// </summary>
		public static string TheFileIsNotValidExcelFile
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheFileIsNotValidExcelFile"));
				}
				catch (Exception ex)
				{
					// For example, string.Format(text, "Sheets") gives "The file you are trying to
					// import is not a valid Sheets excel file.".
					return "The file you are trying to import is not a valid {0} excel file.";
				}
			}
		}
		/// <summary>
		/// "MemberInfoDoesNotHave" = "MemberInfo {0} does not have a {1}"
		/// </summary>
		public static string MemberInfoDoesNotHave
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-MemberInfoDoesNotHave"));
				}
				catch (Exception ex)
				{
					// Two placeholders. For example, string.Format(text, "Width", "setter") gives
					// "MemberInfo Width does not have a setter".
					return "MemberInfo {0} does not have a {1}";
				}
			}
		}

		/// <summary>
		/// RemovalOfRevisionLeadToRemovalOfCloud = Removal of Revision from the sheet will lead to the
		///									        removal of the associated Revision clouds also.
		/// </summary>
		public static string RemovalOfRevisionLeadToRemovalOfCloud
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-RemovalOfRevisionLeadToRemovalOfCloud"));
				}
				catch (Exception ex)
				{
					// The "\n" is joined between the two pieces with no space before it, so the
					// second clause starts on its own line.
					return "Removal of Revision from the sheet will lead to the" + "\n" +
					       "removal of the associated Revision clouds also.";
				}
			}
		}
		/// <summary>
		/// SheetModifiedTip = Sheet modified. Click “Apply“ to apply the changes to model.
		/// </summary>
		public static string SheetModifiedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetModifiedTip"));
				}
				catch (Exception ex)
				{
					// The sheet tips cover five states: modified, new, duplicated, deleted and up
					// to date. Each state has its own key.
					return "Sheet modified. Click “Apply“ to apply the changes to model.";
				}
			}
		}
		/// <summary>
		/// NewSheetCreatedTip = New sheet to be created. Click “Apply“ to add to model.
		/// </summary>
		public static string NewSheetCreatedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NewSheetCreatedTip"));
				}
				catch (Exception ex)
				{
					// The tip for a sheet not yet in the model.
					return "New sheet to be created. Click “Apply“ to add to model.";
				}
			}
		}
		/// <summary>
		/// SheetDuplicatedTip = Sheet duplicated from another sheet. Click “Apply“ to add to model.
		/// </summary>
		public static string SheetDuplicatedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetDuplicatedTip"));
				}
				catch (Exception ex)
				{
					// The tip for a copy made from another sheet.
					return "Sheet duplicated from another sheet. Click “Apply“ to add to model.";
				}
			}
		}
		/// <summary>
		/// SheetDeletedTip = Sheet will be deleted after execution
		/// </summary>
		public static string SheetDeletedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetDeletedTip"));
				}
				catch (Exception ex)
				{
					// No period at the end; the view deletion tip below has the same style.
					return "Sheet will be deleted after execution";
				}
			}
		}
		/// <summary>
		/// SheetIsUpToDateTip = Sheet is up-to-date.
		/// </summary>
		public static string SheetIsUpToDateTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetIsUpToDateTip"));
				}
				catch (Exception ex)
				{
					// The up-to-date tip, paired with the view version below.
					return "Sheet is up-to-date.";
				}
			}
		}
		/// <summary>
		/// ViewModifiedTip = View modified. Click “Apply” to apply the changes to model.
		/// </summary>
		public static string ViewModifiedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewModifiedTip"));
				}
				catch (Exception ex)
				{
					// The view tips mirror the five sheet tips, each under its own key.
					return "View modified. Click “Apply” to apply the changes to model.";
				}
			}
		}
		/// <summary>
		/// NewViewCreatedTip = New view to be created. Click “Apply” to add to model.
		/// </summary>
		public static string NewViewCreatedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NewViewCreatedTip"));
				}
				catch (Exception ex)
				{
					// The tip for a view not yet in the model.
					return "New view to be created. Click “Apply” to add to model.";
				}
			}
		}
		/// <summary>
		/// ViewDuplicatedTip = View duplicated from another view. Click “Apply” to add to model.
		/// </summary>
		public static string ViewDuplicatedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewDuplicatedTip"));
				}
				catch (Exception ex)
				{
					// The tip for a view copied from another view.
					return "View duplicated from another view. Click “Apply” to add to model.";
				}
			}
		}
		/// <summary>
		/// ViewDeletedTip = View will be deleted after execution
		/// </summary>
		public static string ViewDeletedTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewDeletedTip"));
				}
				catch (Exception ex)
				{
					// The deletion tip for views.
					return "View will be deleted after execution";
				}
			}
		}
		/// <summary>
		/// ViewIsUpToDateTip = View is up-to-date.
		/// </summary>
		public static string ViewIsUpToDateTip
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewIsUpToDateTip"));
				}
				catch (Exception ex)
				{
					// The up-to-date tip for views.
					return "View is up-to-date.";
				}
			}
		}

		/// <summary>
		/// TemplateAll = Template: All
		/// </summary>
		public static string TemplateAll
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TemplateAll"));
				}
				catch (Exception ex)
				{
					// A "label: value" text fixed as one string, not built from separate label and
					// All texts.
					return "Template: All";
				}
			}
		}

		/// <summary>
		/// CategoryAssembliesIsNotSupported = Category Assemblies is not supported in temporary isolate mode.
		/// </summary>
		public static string CategoryAssembliesIsNotSupported
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CategoryAssembliesIsNotSupported"));
				}
				catch (Exception ex)
				{
					// A fixed sentence naming one category.
					return "Category Assemblies is not supported in temporary isolate mode.";
				}
			}
		}


		/// <summary>
		/// PleaseSelectAtLeastValidElementForIsolation = Please Select at least one valid element for isolation.
		/// </summary>
		public static string PleaseSelectAtLeastValidElementForIsolation
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectAtLeastValidElementForIsolation"));
				}
				catch (Exception ex)
				{
					// Parallel to PleaseSelectOneOrMoreElementsToIsolate, with different wording
					// and its own key.
					return "Please Select at least one valid element for isolation.";
				}
			}
		}

		/// <summary>
		/// FileBeingUsedByAnotherProcess = The file is being used by another process.\nPlease close all the
		///							       applications using this file and try again.
		/// </summary>
		public static string FileBeingUsedByAnotherProcess
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileBeingUsedByAnotherProcess"));
				}
				catch (Exception ex)
				{
					// An embedded \n splits the message after the first sentence. The second piece
					// continues without a leading space.
					return "The file is being used by another process.\nPlease close all the " +
					       "applications using this file and try again.";
				}
			}
		}

		/// <summary>
		/// ModelUpdatedSuccessfully = Model updated successfully.
		/// </summary>
		public static string ModelUpdatedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ModelUpdatedSuccessfully"));
				}
				catch (Exception ex)
				{
					// The success message; DataIsNotValid and ErrorWhileUpdatingTheModel below are
					// the failure texts.
					return "Model updated successfully.";
				}
			}
		}

		/// <summary>
		/// DataIsNotValid = Data is not valid to update model.
		/// </summary>
		public static string DataIsNotValid
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DataIsNotValid"));
				}
				catch (Exception ex)
				{
					// A fixed sentence with no detail about which data failed.
					return "Data is not valid to update model.";
				}
			}
		}

		/// <summary>
		/// ErrorWhileUpdatingTheModel = Errors encountered while updating the model. Some fields were not updated
		/// </summary>
		public static string ErrorWhileUpdatingTheModel
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ErrorWhileUpdatingTheModel"));
				}
				catch (Exception ex)
				{
					// No period at the end of the fallback.
					return "Errors encountered while updating the model. Some fields were not updated";
				}
			}
		}

		/// <summary>
		/// NoChangesFound = No changes found.
		/// </summary>
		public static string NoChangesFound
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-NoChangesFound"));
				}
				catch (Exception ex)
				{
					// A neutral result message with no placeholder.
					return "No changes found.";
				}
			}
		}

		/// <summary>
		/// PleaseCheckInternetConnection = Please check your internet connection and try again.
		/// </summary>
		public static string PleaseCheckInternetConnection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseCheckInternetConnection"));
				}
				catch (Exception ex)
				{
					// A fixed sentence; the getter does not test connectivity.
					return "Please check your internet connection and try again.";
				}
			}
		}

		/// <summary>
		/// SomethingInYourExcelIsNotSupported = Something in your Excel file is not supported. If you have images
		///										on top of charts, please delete them and try to import again.
		/// </summary>
		public static string SomethingInYourExcelIsNotSupported
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SomethingInYourExcelIsNotSupported"));
				}
				catch (Exception ex)
				{
					// A "\n" is joined after "images" with no space, so "on top of charts" starts
					// a new line.
					return "Something in your Excel file is not supported. If you have images" + "\n" +
					       "on top of charts, please delete them and try to import again.";
				}
			}
		}

		/// <summary>
		/// ExcelFileIsNotSupported = Excel file is not supported.
		/// </summary>
		public static string ExcelFileIsNotSupported
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ExcelFileIsNotSupported"));
				}
				catch (Exception ex)
				{
					// The short form of the Excel failure message, separate from the longer image
					// advice above.
					return "Excel file is not supported.";
				}
			}
		}
		/// <summary>
		/// LinesHaveMultipleStartAndEnd = Lines have multiple start and end
		/// </summary>
		public static string LinesHaveMultipleStartAndEnd
		{
			get
			{
				try
				{
					// The English fallback equals the first sentence that GeometryLibraryException
					// matches. When this lookup fails, the original message therefore reaches the
					// user unchanged.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LinesHaveMultipleStartAndEnd"));
				}
				catch (Exception ex)
				{
					return "Lines have multiple start and end";
				}
			}
		}
		/// <summary>
		/// LinesAreFormingClosedShape = Lines are forming closed shape
		/// </summary>
		public static string LinesAreFormingClosedShape
		{
			get
			{
				try
				{
					// The second of the five messages used by GeometryLibraryException.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LinesAreFormingClosedShape"));
				}
				catch (Exception ex)
				{
					return "Lines are forming closed shape";
				}
			}
		}
		/// <summary>
		/// LinesHaveOneStartAndNoEnd = Lines have one start and no end
		/// </summary>
		public static string LinesHaveOneStartAndNoEnd
		{
			get
			{
				try
				{
					// The third of the five messages used by GeometryLibraryException.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LinesHaveOneStartAndNoEnd"));
				}
				catch (Exception ex)
				{
					return "Lines have one start and no end";
				}
			}
		}
		/// <summary>
		/// LinesHaveNoStartPoint = Lines have no start point
		/// </summary>
		public static string LinesHaveNoStartPoint
		{
			get
			{
				try
				{
					// The fourth of the five messages used by GeometryLibraryException.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LinesHaveNoStartPoint"));
				}
				catch (Exception ex)
				{
					return "Lines have no start point";
				}
			}
		}
		/// <summary>
		/// LinesAreNotConnected = Lines are not connected
		/// </summary>
		public static string LinesAreNotConnected
		{
			get
			{
				try
				{
					// The last of the five messages used by GeometryLibraryException.
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LinesAreNotConnected"));
				}
				catch (Exception ex)
				{
					return "Lines are not connected";
				}
			}
		}
		/// <summary>
		/// BufferValueMustBeANumber = Buffer value must be a number
		/// </summary>
		public static string BufferValueMustBeANumber
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BufferValueMustBeANumber"));
				}
				catch (Exception ex)
				{
					// A validation message with no placeholder. BufferValueCannotBeNegative below
					// covers the sign rule.
					return "Buffer value must be a number";
				}
			}
		}
		/// <summary>
		/// DuplicateViewNameAlreadyExists = Duplicate View Name Already Exists
		/// </summary>
		public static string DuplicateViewNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DuplicateViewNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// Title case throughout, unlike most message sentences here.
					return "Duplicate View Name Already Exists";
				}
			}
		}

		/// <summary>
		///	PleaseSelectElements = Please select elements.
		/// </summary>
		public static string PleaseSelectElements
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectElements"));
				}
				catch (Exception ex)
				{
					// A short prompt ending with a period.
					return "Please select elements.";
				}
			}
		}
		///	<summary>
		///	CannotCreateSectionBox = Can't create Section Box from selected.
		/// </summary>
		public static string CannotCreateSectionBox
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CannotCreateSectionBox"));
				}
				catch (Exception ex)
				{
					// A fixed sentence with no reason given.
					return "Can't create Section Box from selected.";
				}
			}
		}
		/// <summary>
		///	BufferValueCannotBeNegative = Buffer value can't be negative.
		/// </summary>
		public static string BufferValueCannotBeNegative
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-BufferValueCannotBeNegative"));
				}
				catch (Exception ex)
				{
					// States the rule as text only; nothing here checks the value.
					return "Buffer value can't be negative.";
				}
			}
		}
		/// <summary>
		/// DuplicateViewName = Duplicate View Name
		/// </summary>
		public static string DuplicateViewName
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-DuplicateViewName"));
				}
				catch (Exception ex)
				{
					// A label. DuplicateViewNameAlreadyExists above is the matching conflict
					// message.
					return "Duplicate View Name";
				}
			}
		}

		/// <summary>
		/// Copy = Copy
		/// </summary>
		public static string Copy
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Copy"));
				}
				catch (Exception ex)
				{
					// Inside this class a bare Copy names this property.
					return "Copy";
				}
			}
		}

		/// <summary>
		/// FileSavedSuccessfully = {0} file was saved successfully, do you want to open the file?
		/// </summary>
		public static string FileSavedSuccessfully
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FileSavedSuccessfully"));
				}
				catch (Exception ex)
				{
					// {0} begins the sentence. For example, string.Format(text, "Excel") gives
					// "Excel file was saved successfully, do you want to open the file?".
					return "{0} file was saved successfully, do you want to open the file?";
				}
			}
		}

		/// <summary>
		/// "FamilyNameModified" = "Family Name modified from {0} to {1}"
		/// </summary>
		public static string FamilyNameModified
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FamilyNameModified"));
				}
				catch (Exception ex)
				{
					// The parentheses around the literal have no effect on the value. For example,
					// string.Format(text, "Door", "Door-A") gives "Family Name modified from Door
					// to Door-A".
					return ("Family Name modified from {0} to {1}");
				}
			}
		}

		/// <summary>
		/// "FamilyNameCannotBeEmpty" = "\"Family Name\" can't be empty."
		/// </summary>
		public static string FamilyNameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FamilyNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// The \" escapes put literal double quotes around Family Name in the message.
					return ("\"Family Name\" can't be empty.");
				}
			}
		}

		/// <summary>
		/// "FamilyWithSameNameAlreadyExists" = "Family with same name ({0}) already exists."
		/// </summary>
		public static string FamilyWithSameNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FamilyWithSameNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// The parentheses around {0} are literal. For example, string.Format(text,
					// "Door") gives "Family with same name (Door) already exists.".
					return ("Family with same name ({0}) already exists.");
				}
			}
		}

		/// <summary>
		/// "TypeNameModified" = "Type Name modified from {0} to {1}"
		/// </summary>
		public static string TypeNameModified
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TypeNameModified"));
				}
				catch (Exception ex)
				{
					// The type partner of FamilyNameModified, with the same two-slot layout.
					return ("Type Name modified from {0} to {1}");
				}
			}
		}

		/// <summary>
		/// "TypeNameCannotBeEmpty" = "\"Type Name\" can't be empty."
		/// </summary>
		public static string TypeNameCannotBeEmpty
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TypeNameCannotBeEmpty"));
				}
				catch (Exception ex)
				{
					// Literal quotes around Type Name, as in the family version.
					return ("\"Type Name\" can't be empty.");
				}
			}
		}

		/// <summary>
		/// "TypeWithSameNameAlreadyExists" = "Type with same name ({0}) already exists."
		/// </summary>
		public static string TypeWithSameNameAlreadyExists
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TypeWithSameNameAlreadyExists"));
				}
				catch (Exception ex)
				{
					// Literal parentheses around the slot, as in the family version.
					return ("Type with same name ({0}) already exists.");
				}
			}
		}

		/// <summary>
		/// "TheFileIsNotAValidRevitModel" = "The file is not a valid Revit model."
		/// </summary>
		public static string TheFileIsNotAValidRevitModel
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheFileIsNotAValidRevitModel"));
				}
				catch (Exception ex)
				{
					// A fixed sentence naming the platform's model format.
					return ("The file is not a valid Revit model.");
				}
			}
		}

		/// <summary>
		/// "TheFileWasSavedInLaterVersionOfRevit" = "The file was saved in later version of Revit."
		/// </summary>
		public static string TheFileWasSavedInLaterVersionOfRevit
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-TheFileWasSavedInLaterVersionOfRevit"));
				}
				catch (Exception ex)
				{
					// A fixed sentence with no version number in it.
					return ("The file was saved in later version of Revit.");
				}
			}
		}

		/// <summary>
		/// "CreatingLegend" = "Creating Legend..."
		/// </summary>
		public static string CreatingLegend
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-CreatingLegend"));
				}
				catch (Exception ex)
				{
					// CreatingLegend and UpdatingLegend are progress texts ending in three dots.
					return ("Creating Legend...");
				}
			}
		}

		/// <summary>
		/// "UpdatingLegend" = "Updating Legend..."
		/// </summary>
		public static string UpdatingLegend
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-UpdatingLegend"));
				}
				catch (Exception ex)
				{
					// The update partner of CreatingLegend.
					return ("Updating Legend...");
				}
			}
		}

		/// <summary>
		/// "Created" = "created"
		/// </summary>
		public static string Created
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Created"));
				}
				catch (Exception ex)
				{
					// Lower case, so it can follow another word mid-sentence. Updated below is its
					// partner.
					return ("created");
				}
			}
		}

		/// <summary>
		/// "Updated" = "updated"
		/// </summary>
		public static string Updated
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Updated"));
				}
				catch (Exception ex)
				{
					// Lower case, like Created.
					return ("updated");
				}
			}
		}

		/// <summary>
		/// "LegendCreated" = "Legend created successfully."
		/// </summary>
		public static string LegendCreated
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LegendCreated"));
				}
				catch (Exception ex)
				{
					// LegendCreated and LegendUpdated are full sentences, separate from the
					// lower-case Created and Updated words.
					return ("Legend created successfully.");
				}
			}
		}

		/// <summary>
		/// "LegendUpdated" = "Legend updated successfully."
		/// </summary>
		public static string LegendUpdated
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-LegendUpdated"));
				}
				catch (Exception ex)
				{
					// The update partner of LegendCreated.
					return ("Legend updated successfully.");
				}
			}
		}

		/// <summary>
		/// SheetParameters = Sheet Parameters
		/// </summary>
		public static string SheetParameters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-SheetParameters"));
				}
				catch (Exception ex)
				{
					// SheetParameters and ViewParameters are separate group labels.
					return "Sheet Parameters";
				}
			}
		}

		/// <summary>
		/// ViewParameters = View Parameters
		/// </summary>
		public static string ViewParameters
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-ViewParameters"));
				}
				catch (Exception ex)
				{
					return "View Parameters";
				}
			}
		}

		/// <summary>
		/// "Warnings" = "Warnings"
		/// </summary>
		public static string Warnings
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Warnings"));
				}
				catch (Exception ex)
				{
					// Plural with a catch. Warning, the singular, is expression-bodied further
					// down and has no catch, so a failed lookup throws for Warning but falls back
					// for Warnings.
					return ("Warnings");
				}
			}
		}

		/// <summary>
		/// "FilterProfileCannotBeUsedInSelection" = "Filter Profile can't be used in selection."
		/// </summary>
		public static string FilterProfileCannotBeUsedInSelection
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-FilterProfileCannotBeUsedInSelection"));
				}
				catch (Exception ex)
				{
					// The mirror of SelectionProfileCannotBeUsedInFilter.
					return ("Filter Profile can't be used in selection.");
				}
			}
		}

		/// <summary>
		/// "PleaseSelectViewFromDropdownList" = "The inserted view is not valid. Please select a view from the dropdown list"
		/// </summary>
		public static string PleaseSelectViewFromDropdownList
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectViewFromDropdownList"));
				}
				catch (Exception ex)
				{
					// A fixed variant of the drop-down message for views.
					return ("The inserted view is not valid. Please select a view from the dropdown list");
				}
			}
		}

		/// <summary>
		/// "PleaseSelectRevisionFromDropdownList" = "The inserted revision is not valid. Please select a revision from the dropdown list"
		/// </summary>
		public static string PleaseSelectRevisionFromDropdownList
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-PleaseSelectRevisionFromDropdownList"));
				}
				catch (Exception ex)
				{
					// The revision variant, with its own key.
					return ("The inserted revision is not valid. Please select a revision from the dropdown list");
				}
			}
		}

		/// <summary>
		/// "AnnotationSymbols" = "Annotation Symbols"
		/// </summary>
		public static string AnnotationSymbols
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-AnnotationSymbols"));
				}
				catch (Exception ex)
				{
					// A label with no placeholder.
					return ("Annotation Symbols");
				}
			}
		}

		/// <summary>
		/// DuplicateViewTemp = Duplicate View Template
		/// </summary>
		public static string DuplicateViewTemp
		{
			// Uses the two-argument Translate with the English text as the second argument. There
			// is no Unesc call and no try/catch, so any exception from Translate reaches the
			// caller.
			get =>
				LanguageHelper.Translate("Common-DuplicateViewTemplate", "Duplicate View Template");
		}

		/// <summary>
		/// DeleteViewTemp = Delete View Template
		/// </summary>
		public static string DeleteViewTemp
		{
			// The same two-argument form as DuplicateViewTemp, with its own key and English
			// argument.
			get =>
				LanguageHelper.Translate("Common-DeleteViewTemplate", "Delete View Template");
		}

		/// <summary>
		/// "Ok" = "Ok"
		/// </summary>
		public static string Ok
		{
			get
			{
				try
				{
					return LanguageHelper.Translate(LanguageHelper.Unesc("Common-Ok"));
				}
				catch (Exception ex)
				{
					// The last getter with the try/catch form. The expression-bodied members that
					// follow call Translate with the key alone and no fallback of their own.
					return ("Ok");
				}
			}
		}

		/// <summary>
		/// "Common-Level"
		/// </summary>
		public static string Level => LanguageHelper.Translate("Common-Level");

		/// <summary>
		/// "Common-SelectedNumberOfNumber"
		/// </summary>
		public static string SelectedNumberOfNumber => LanguageHelper.Translate("Common-SelectedNumberOfNumber");

		/// <summary>
		/// "Common-ReferencePlane"
		/// </summary>
		public static string ReferencePlane => LanguageHelper.Translate("Common-ReferencePlane");

		/// <summary>
		/// "FR-FamNTypeName"
		/// </summary>
		public static string FamilyAndTypeName => LanguageHelper.Translate("FR-FamNTypeName");

		/// <summary>
		/// "OF-Hide"
		/// </summary>
		public static string HidePremium => LanguageHelper.Translate("OF-Hide");

		/// <summary>
		/// "OF-Isolate"
		/// </summary>
		public static string IsolatePremium => LanguageHelper.Translate("OF-Isolate");

		/// <summary>
		/// "Common-FloorPlans"
		/// </summary>
		public static string FloorPlans => LanguageHelper.Translate("Common-FloorPlans");

		/// <summary>
		/// "Common-CeilingPlans"
		/// </summary>
		public static string CeilingPlans => LanguageHelper.Translate("Common-CeilingPlans");

		/// <summary>
		/// "Common-StructuralPlans"
		/// </summary>
		public static string StructuralPlans => LanguageHelper.Translate("Common-StructuralPlans");

		/// <summary>
		/// "Common-NoClip"
		/// </summary>
		public static string NoClip => LanguageHelper.Translate("Common-NoClip");

		/// <summary>
		/// "Common-ClipWithoutLine"
		/// </summary>
		public static string ClipWithoutLine => LanguageHelper.Translate("Common-ClipWithoutLine");

		/// <summary>
		/// "Common-ClipWithLine"
		/// </summary>
		public static string ClipWithLine => LanguageHelper.Translate("Common-ClipWithLine");

		/// <summary>
		/// "Common-ProjectNorth"
		/// </summary>
		public static string ProjectNorth => LanguageHelper.Translate("Common-ProjectNorth");

		/// <summary>
		/// "Common-TrueNorth"
		/// </summary>
		public static string TrueNorth => LanguageHelper.Translate("Common-TrueNorth");

		/// <summary>
		/// "Common-Coarse"
		/// </summary>
		public static string Coarse => LanguageHelper.Translate("Common-Coarse");

		/// <summary>
		/// "Common-Medium"
		/// </summary>
		public static string Medium => LanguageHelper.Translate("Common-Medium");

		/// <summary>
		/// "Common-Fine"
		/// </summary>
		public static string Fine => LanguageHelper.Translate("Common-Fine");

		/// <summary>
		/// "Common-Wireframe"
		/// </summary>
		public static string Wireframe => LanguageHelper.Translate("Common-Wireframe");

		/// <summary>
		/// "Common-HiddenLine"
		/// </summary>
		public static string HiddenLine => LanguageHelper.Translate("Common-HiddenLine");


		/// <summary>
		/// "Common-Architectural"
		/// </summary>
		public static string Architectural => LanguageHelper.Translate("Common-Architectural");

		/// <summary>
		/// "Common-Structural"
		/// </summary>
		public static string Structural => LanguageHelper.Translate("Common-Structural");

		/// <summary>
		/// "Common-Plumbing"
		/// </summary>
		public static string Plumbing => LanguageHelper.Translate("Common-Plumbing");

		/// <summary>
		/// "Common-Coordination"
		/// </summary>
		public static string Coordination => LanguageHelper.Translate("Common-Coordination");

		/// <summary>
		/// "Common-Unset"
		/// </summary>
		public static string Unset => LanguageHelper.Translate("Common-Unset");

		/// <summary>
		/// "Common-ShowParts"
		/// </summary>
		public static string ShowParts => LanguageHelper.Translate("Common-ShowParts");

		/// <summary>
		/// "Common-ShowOriginal"
		/// </summary>
		public static string ShowOriginal => LanguageHelper.Translate("Common-ShowOriginal");

		/// <summary>
		/// "Common-ShowBoth"
		/// </summary>
		public static string ShowBoth => LanguageHelper.Translate("Common-ShowBoth");

		/// <summary>
		/// "Common-Normal"
		/// </summary>
		public static string Normal => LanguageHelper.Translate("Common-Normal");

		/// <summary>
		/// "Common-Halftone"
		/// </summary>
		public static string Halftone => LanguageHelper.Translate("Common-Halftone");

		/// <summary>
		/// "Common-DoNotDisplay"
		/// </summary>
		public static string DoNotDisplay => LanguageHelper.Translate("Common-DoNotDisplay");

		/// <summary>
		/// "Common-90Clockwise"
		/// </summary>
		public static string Rotate90Clockwise => LanguageHelper.Translate("Common-90Clockwise");

		/// <summary>
		/// "Common-90Counterclockwise"
		/// </summary>
		public static string Rotate90Counterclockwise => LanguageHelper.Translate("Common-90Counterclockwise");

		/// <summary>
		/// "Common-ByDiscipline"
		/// </summary>
		public static string ByDiscipline => LanguageHelper.Translate("Common-ByDiscipline");

		/// <summary>
		/// "Common-Background"
		/// </summary>
		public static string Background => LanguageHelper.Translate("Common-Background");

		/// <summary>
		/// "Common-Foreground"
		/// </summary>
		public static string Foreground => LanguageHelper.Translate("Common-Foreground");

		/// <summary>
		/// "Common-CleanAllWallJoins"
		/// </summary>
		public static string CleanAllWallJoins => LanguageHelper.Translate("Common-CleanAllWallJoins");

		/// <summary>
		/// "Common-CleanSameTypeWalJoins"
		/// </summary>
		public static string CleanSameTypeWallJoins => LanguageHelper.Translate("Common-CleanSameTypeWalJoins");

		/// <summary>
		/// "Common-Orthographic"
		/// </summary>
		public static string Orthographic => LanguageHelper.Translate("Common-Orthographic");

		/// <summary>
		/// "Common-Perspective"
		/// </summary>
		public static string Perspective => LanguageHelper.Translate("Common-Perspective");

		/// <summary>
		/// "Common-Independent"
		/// </summary>
		public static string Independent => LanguageHelper.Translate("Common-Independent");

		/// <summary>
		/// "Common-SameAsParentView"
		/// </summary>
		public static string SameAsParentView => LanguageHelper.Translate("Common-SameAsParentView");

		/// <summary>
		/// "Common-IntersectingViews"
		/// </summary>
		public static string IntersectingViews => LanguageHelper.Translate("Common-IntersectingViews");

		/// <summary>
		/// "Common-ParentViewOnly"
		/// </summary>
		public static string ParentViewOnly => LanguageHelper.Translate("Common-ParentViewOnly");

		/// <summary>
		/// "Common-LookDown"
		/// </summary>
		public static string LookDown => LanguageHelper.Translate("Common-LookDown");

		/// <summary>
		/// "Common-LookUp"
		/// </summary>
		public static string LookUp => LanguageHelper.Translate("Common-LookUp");

		/// <summary>
		/// "Common-Unbounded"
		/// </summary>
		public static string Unbounded => LanguageHelper.Translate("Common-Unbounded");

		/// <summary>
		/// "Common-WindowUsername"
		/// </summary>
		public static string WindowUsername => LanguageHelper.Translate("Common-WindowUsername");

		/// <summary>
		/// "Common-YearCurrent"
		/// </summary>
		public static string YearCurrent => LanguageHelper.Translate("Common-YearCurrent");

		/// <summary>
		/// "Common-MonthCurrent"
		/// </summary>
		public static string MonthCurrent => LanguageHelper.Translate("Common-MonthCurrent");

		/// <summary>
		/// "Common-DayCurrent"
		/// </summary>
		public static string DayCurrent => LanguageHelper.Translate("Common-DayCurrent");

		/// <summary>
		/// "Common-HourCurrent"
		/// </summary>
		public static string HourCurrent => LanguageHelper.Translate("Common-HourCurrent");

		/// <summary>
		/// "Common-MinuteCurrent"
		/// </summary>
		public static string MinuteCurrent => LanguageHelper.Translate("Common-MinuteCurrent");

		/// <summary>
		/// "Common-SecondCurrent"
		/// </summary>
		public static string SecondCurrent => LanguageHelper.Translate("Common-SecondCurrent");

		/// <summary>
		/// "Common-Report"
		/// </summary>
		public static string Report => LanguageHelper.Translate("Common-Report");

		/// <summary>
		/// "Common-UnexpectedWarning5"
		/// </summary>
		public static string UnexpectedWarning5 => LanguageHelper.Translate("Common-UnexpectedWarning5");

		/// <summary>
		/// "Common-SelectValid3DView"
		/// </summary>
		public static string SelectValid3DView => LanguageHelper.Translate("Common-SelectValid3DView");

		/// <summary>
		/// "Common-Rows"
		/// </summary>
		public static string Rows => LanguageHelper.Translate("Common-Rows");

		/// <summary>
		/// "Common-Columns"
		/// </summary>
		public static string Columns => LanguageHelper.Translate("Common-Columns");

		/// <summary>
		/// "Common-ExcelFiles"
		/// </summary>
		public static string ExcelFiles => LanguageHelper.Translate("Common-ExcelFiles");

		/// <summary>
		/// "Common-WordDocuments"
		/// </summary>
		public static string WordDocuments => LanguageHelper.Translate("Common-WordDocuments");

		/// <summary>
		/// "Common-PdfFiles"
		/// </summary>
		public static string PdfFiles => LanguageHelper.Translate("Common-PdfFiles");

		/// <summary>
		/// "Common-FileTypeNotSupported"
		/// </summary>
		public static string FileTypeNotSupported => LanguageHelper.Translate("Common-FileTypeNotSupported");

		/// <summary>
		/// "Common-OpenExcelFile"
		/// </summary>
		public static string OpenExcelFile => LanguageHelper.Translate("Common-OpenExcelFile");
		/// <summary>
		/// "Common-CsvFiles"
		/// </summary>
		public static string CsvFiles => LanguageHelper.Translate("Common-CsvFiles");
		/// <summary>
		/// "Common-ExcelMacroEnabledWorkbook"
		/// </summary>
		public static string ExcelMacroEnabledWorkbook => LanguageHelper.Translate("Common-ExcelMacroEnabledWorkbook");
		/// <summary>
		/// "Common-CsvFileLocation"
		/// </summary>
		public static string CsvFileLocation => LanguageHelper.Translate("Common-CsvFileLocation");

		/// <summary>
		/// "Common-ExcelFileLocation"
		/// </summary>
		public static string ExcelFileLocation => LanguageHelper.Translate("Common-ExcelFileLocation");
		/// <summary>
		/// "Common-Multiple"
		/// </summary>
		public static string Multiple => LanguageHelper.Translate("Common-Multiple");

		/// <summary>
		/// "Common-Default-Plain"
		/// </summary>
		public static string DefaultPlain => LanguageHelper.Translate("Common-Default-Plain");

		/// <summary>
		/// "Common-TitleBlock"
		/// </summary>
		public static string TitleBlock => LanguageHelper.Translate("Common-TitleBlock");

		/// <summary>
		/// "Common-PleaseSelectAtLeastOneSheetToExport"
		/// </summary>
		public static string PleaseSelectAtLeastOneSheetToExport => LanguageHelper.Translate("Common-PleaseSelectAtLeastOneSheetToExport");


		/// <summary>
		/// "Common-PleaseSelectAtLeastOneViewToExport"
		/// </summary>
		public static string PleaseSelectAtLeastOneViewToExport => LanguageHelper.Translate("Common-PleaseSelectAtLeastOneViewToExport");


		/// <summary>
		/// "Common-Warning"
		/// </summary>
		public static string Warning => LanguageHelper.Translate("Common-Warning");

		/// <summary>
		/// "Common-Bold"
		/// </summary>
		public static string Bold => LanguageHelper.Translate("Common-Bold");

		/// <summary>
		/// "Common-Italic"
		/// </summary>
		public static string Italic => LanguageHelper.Translate("Common-Italic");

		/// <summary>
		/// "Common-CouldntParseInput"
		/// </summary>
		public static string CouldntParseInput => LanguageHelper.Translate("Common-CouldntParseInput");

		/// <summary>
		/// "Common-Recommended"
		/// </summary>
		public static string Recommended => LanguageHelper.Translate("Common-Recommended");

		/// <summary>
		/// "Common-New"
		/// </summary>
		public static string New => LanguageHelper.Translate("Common-New");

		/// <summary>
		/// "Common-Invalid"
		/// </summary>
		public static string Invalid => LanguageHelper.Translate("Common-Invalid");

		/// <summary>
		/// "Common-ByCategory"
		/// </summary>
		public static string ByCategory => LanguageHelper.Translate("Common-ByCategory");

		/// <summary>
		/// "Common-NoElementsSelected"
		/// </summary>
		public static string NoElementsSelected => LanguageHelper.Translate("Common-NoElementsSelected");
	}
}
