/*
 * Base for creators that turn creation options into new sheet models. It holds the document,
 * parameter service and renumbering service that subclasses use. ExistingSheetNumbers is the set
 * of numbers already taken. Callers assign it, and subclasses add each number they hand out, so it
 * is state shared across every Create and Duplicate call on the same creator instance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Services
{
    public abstract class SheetModelCreator<TSheet> : ISheetModelCreator<TSheet> where TSheet : ISheetModel
    {
        protected readonly Document Document;

        protected readonly ISheetParameterService<TSheet> ParameterService;

        protected readonly ISheetRenumberingService RenumberingService;

        private HashSet<string> existingSheetNumbers;

        public HashSet<string> ExistingSheetNumbers
        {
            get
            {
                return existingSheetNumbers;
            }
            set
            {
                existingSheetNumbers = value;
            }
        }

        protected SheetModelCreator(Document document, ISheetParameterService<TSheet> parameterService, ISheetRenumberingService renumberingService)
        {
            Document = document;
            ParameterService = parameterService;
            RenumberingService = renumberingService;
        }

        public abstract IList<TSheet> Create(CreateSheetOptions<TSheet> createRequest);

        public abstract IList<TSheet> Duplicate(CreateSheetOptions<TSheet> createRequest);
    }
}
