/*
 * Pairs a mapped parameter with its value as a string.
 */
using AlneNex.One.SheetLink.Mapping;

namespace AlneNex.One.SheetLink.Models
{
	public class SchedulParameter
	{
		public SchedulParameter()
		{
		}

		public RevitParameter Parameter { get; set; }


		public string Value { get; set; }
	}
}
