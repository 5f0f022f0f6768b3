/*
 * Export switches: by default no CSV, prompt before overwriting, not macro-enabled.
 */
namespace Support
{
    class ExportOptions
    {
        public bool ToCsv { get; set; } = false;
        public bool OverwritePrompt { get; set; } = true;
        public bool IsMacroEnabled { get; set; } = false;
    }
}
