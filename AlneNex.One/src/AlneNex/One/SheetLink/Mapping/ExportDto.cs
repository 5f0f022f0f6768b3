/*
 * Carries one export as parameter headers and per-element values, together with the export type.
 * Values come from factory methods: by element id, by UniqueId only for external data, or as
 * marker and empty entries that use the reserved negative ids -1 and -2.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetLink.Mapping
{
	public class ExportDto
	{
		private List<ExportValueDto> _values;
		private List<ParameterDto> _parameters;
		public ExportDto()
		{
			Values = new List<ExportValueDto>();
			Parameters = new List<ParameterDto>();
		}

		/// <summary>
		/// The null-coalescing getters mean these lists never read as null, even after being set to
		/// null.
		/// </summary>
		public List<ExportValueDto> Values { get => _values ??= new List<ExportValueDto>(); set => _values = value; }

		public List<ParameterDto> Parameters { get => _parameters ??= new List<ParameterDto>(); set => _parameters = value; }

		public ExportValueTypes ExportType { get; set; }
	}

	public class ExportValueDto
	{
		internal static long MarkerIdOne = -1;
		internal static long MarkerIdTwo = -2;
		public ExportValueDto()
		{

		}

		public long Id { get; set; }

		public string UniqueId { get; set; }

		public string Value { get; set; }

		public static ExportValueDto Create(long id, string value, string uniqueId = null)
		{
			ExportValueDto valueDto = new ExportValueDto()
			{
				Id = id,
				UniqueId = uniqueId,
				Value = value
			};
			return valueDto;
		}

		/// <summary>
		/// Id stays at its default of zero.
		/// </summary>
		public static ExportValueDto CreateExternal(string uniqueId, string value)
		{
			ExportValueDto valueDto = new ExportValueDto()
			{
				UniqueId = uniqueId,
				Value = value
			};
			return valueDto;
		}

		public static ExportValueDto CreateMarker(string value)
		{
			return Create(MarkerIdOne, value, string.Empty);
		}
		public static ExportValueDto CreateEmpty()
		{
			return Create(MarkerIdTwo, string.Empty, string.Empty);
		}
	}

	public class ParameterDto
	{
		public ParameterDto()
		{

		}

		public long Id { get; set; }

		public string Name { get; set; }
	}
}
