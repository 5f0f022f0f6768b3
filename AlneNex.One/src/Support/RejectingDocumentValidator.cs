/*
 * Document validator that rejects every document, because IsValid always returns false.
 */
using AlneNex.One.Commons;
using AlneNex.One.Commons.Interfaces;

namespace Support
{
    internal class RejectingDocumentValidator : IDocumentValidator
    {
        public bool IsValid(ActiveDocumentHandler documentHandler)
        {
            return false;
        }
    }
}
