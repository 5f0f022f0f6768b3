/*
 * Callers set the counters during a run and then call ToExportLog or ToImportLog to build one
 * summary line; only the import line includes changed counts and status.
 */
namespace Support
{
    internal sealed partial class SyncReport
    {
		public SyncReport()
		{
		}
		public int Sheets { get; set; }
		public int Elements { get; set; }
		public int Parameters { get; set; }
		public int ElementsChanged { get; set; }
		public string ToExportLog(double totalMilliseconds, double collectMilliseconds, double writeMilliseconds)
		{
			// The three timings are separate arguments, so the total is not computed from collect
			// plus write.
			return $"SheetLink export: {FormatSeconds(totalMilliseconds)} s total " + $"(collect {FormatSeconds(collectMilliseconds)} s, write {FormatSeconds(writeMilliseconds)} s), " + $"{Sheets} sheets, {Elements} elements, {Parameters} parameter columns";
		}
		public string ToImportLog(double totalMilliseconds, AlneNex.One.SheetLink.Enums.UpdateStatus status)
		{
			// Interpolating the status enum prints its member name, or its number if undefined.
			return $"SheetLink import: {FormatSeconds(totalMilliseconds)} s total, " + $"{Sheets} sheets, {Elements} elements read, {ElementsChanged} elements changed, " + $"{Parameters} parameters, {ParameterValuesChanged} parameter values written, " + $"status {status}";
		}
		public int ParameterValuesChanged { get; set; }
	}
}
