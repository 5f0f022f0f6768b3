namespace AlneNex.One.Commons.Interfaces
{
    /// <summary>
    /// Tests the <see cref="ActiveUIDocument"/> if it meets some specific requirements.
    /// </summary>
    public interface IDocumentValidator
    {
        /// <summary>
        /// Check if it meets some requirements.
        /// </summary>
        bool IsValid(ActiveDocumentHandler documentHandler);
    }
}
