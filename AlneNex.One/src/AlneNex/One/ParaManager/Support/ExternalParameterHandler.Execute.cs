/*
 * The rest of ExternalParameterHandler: its Execute, which links the parameters of the nested
 * families chosen in the family window to parameters of the host family (making the host
 * parameters that are missing, as instance or type parameters), and the other names the nested
 * views use for its instance, event and settings. Written from those views and the handler's
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;

namespace Support
{
    internal partial class ExternalParameterHandler
    {
        /// <summary>The one handler of the nested views; its external event is made with it.</summary>
        internal static ExternalParameterHandler Instance
        {
            get
            {
                if (HandlerInstance == null)
                {
                    HandlerInstance = new ExternalParameterHandler();
                    HandlerEvent = Autodesk.Revit.UI.ExternalEvent.Create(HandlerInstance);
                }
                return HandlerInstance;
            }
        }

        internal static ExternalParameterHandler GetInstance() => Instance;

        internal static ExternalEvent ExternalEvent
        {
            get
            {
                _ = Instance;
                return HandlerEvent;
            }
        }

        public List<NestedElementParameter> NestedElementParameters
        {
            get => ElementParameters;
            set => ElementParameters = value;
        }

        /// <summary>True when host parameters missing for the rows are made (rather than only linked).</summary>
        public bool IsCreatingNestedElementParameters
        {
            get => CreateMissingFamilyParameter;
            set => CreateMissingFamilyParameter = value;
        }

        public bool IsNestedParameterTask
        {
            get => CreateMissingFamilyParameter;
            set => CreateMissingFamilyParameter = value;
        }

        public bool IsApplyingToCurrentCategoryInstance
        {
            get => IsInstance;
            set => IsInstance = value;
        }

        public void SetTaskOption(bool isInstance) => IsInstance = isInstance;

        /// <summary>The host parameters made in the last run, by the nested family they were made for.</summary>
        public Dictionary<string, List<AssociateFamilyParameter>> AssociateFamilyParameters => CreatedParameters;

        /// <summary>The host parameters made in the last run, by the definition of the nested parameter they were made for.</summary>
        public Dictionary<Definition, List<AssociateFamilyParameter>> FinalNestedParameterToAssociateFamilyParameter { get; } = new Dictionary<Definition, List<AssociateFamilyParameter>>();

        /// <summary>
        /// Links each row's nested parameter to the host family parameter chosen for it: an existing
        /// one, none, or (with CreateMissingFamilyParameter) a new host parameter of the nested
        /// parameter's name and data type. All in one transaction; TaskFinished follows.
        /// </summary>
        public void Execute(UIApplication app)
        {
            var document = app.ActiveUIDocument.Document;
            var familyManager = document.FamilyManager;
            CreatedParameters = new Dictionary<string, List<AssociateFamilyParameter>>();
            FinalNestedParameterToAssociateFamilyParameter.Clear();
            try
            {
                if (familyManager == null || ElementParameters == null)
                {
                    return;
                }
                using (var transaction = new Transaction(document, "ParaManager_AssociateParameters"))
                {
                    transaction.Start();
                    foreach (var row in ElementParameters)
                    {
                        var selected = row.SelectedFamilyParameter;
                        var familyParameter = selected?.FamilyParameter;
                        if (familyParameter == null && CreateMissingFamilyParameter && selected?.FamilyParameterId == 0)
                        {
                            var definition = row.ElementParameter.Definition;
                            familyParameter = familyManager.get_Parameter(definition.Name)
                                ?? familyManager.AddParameter(definition.Name, definition.GetGroupTypeId(), definition.GetDataType(), IsInstance);
                            var created = new AssociateFamilyParameter(familyParameter);
                            var key = row.FamilyName ?? string.Empty;
                            if (!CreatedParameters.TryGetValue(key, out var list))
                            {
                                CreatedParameters[key] = list = new List<AssociateFamilyParameter>();
                            }
                            list.Add(created);
                            if (!FinalNestedParameterToAssociateFamilyParameter.TryGetValue(definition, out var byDefinition))
                            {
                                FinalNestedParameterToAssociateFamilyParameter[definition] = byDefinition = new List<AssociateFamilyParameter>();
                            }
                            byDefinition.Add(created);
                        }
                        if (row.CanAssociated)
                        {
                            continue;
                        }
                        familyManager.AssociateElementParameterToFamilyParameter(row.ElementParameter, familyParameter);
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                TaskFinished?.Invoke();
            }
        }
    }
}
