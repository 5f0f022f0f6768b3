/*
 * Keeps a private static dictionary of ExportDto records keyed by string.
 */
using AlneNex.One.SheetLink.Mapping;
using System.Collections.Generic;

namespace Support
{
	internal static class ExportDtoStore
	{
		private static readonly Dictionary<string, ExportDto> ExportDtos = new Dictionary<string, ExportDto>();
	}
}
