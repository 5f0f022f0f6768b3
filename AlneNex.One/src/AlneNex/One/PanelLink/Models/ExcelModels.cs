/*
 * Spreadsheet layout enums for panel export: cell alignment, border line styles and the section a
 * row belongs to.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.PanelLink.Models
{
	public enum VerticalAlignments { Bottom, Middle, Top }
	public enum HorizontalAlignments { Left, Center, Right }
	/// <summary>
	/// Has fewer members than the ramp model's enum of the same name, so equal names map to
	/// different numbers; for example, Thin is 1 here and 5 there.
	/// </summary>
	public enum BorderLinestyles { None, Thin, Medium, Thick }

	public enum ExcelType { Header = 0, Body = 1, Footer = 2, Summary = 3 }
}
