/*
 * What the ParaManager views reach through App: the session's document and UI document, its log,
 * the external events of the transfer and the isolation tasks, and the texts they show. Written
 * from those callers; it hands on to SessionState and the handlers.
 */
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.LanguageDictionary;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Support;

namespace AlneNex.One.ParaManager
{
    internal static class App
    {
        internal static Document ActiveDocument => SessionState.Doc;

        internal static Document CurrentApplication => SessionState.Doc;

        internal static UIDocument UiDocument => SessionState.UIDoc;

        internal static UIApplication UIApplication => SessionState.UIDoc?.Application;

        internal static ICustomLogger Logger => SessionState.LoggerInstance;

        internal static TransformParameterHandler TransformParameterHandler => TransformParameterHandler.Instance;

        internal static ExternalEvent TransformParameterExternal => TransformParameterHandler.ExternalEvent;

        internal static IsolationTask IsolationExternalEventHandler { get; } = new IsolationTask();

        internal static IsolationTask IsolationExternal => IsolationExternalEventHandler;

        internal static class ResourceHelper
        {
            internal static string SearchFamilyTypeText => LangDictPM.SearchFamilies;
            internal static string SearchParameterText => LangDictPM.SearchParameters;
        }

        internal static class language
        {
            internal static string YesTraducted => LangDictCommon.Yes;
            internal static string NoTraducted => LangDictCommon.No;
            internal static string SelectSourceFamilyElementInstance => LangDictPM.PleaseSelectInstanceFamInTree;
        }

        internal static class RevitObjects
        {
            internal static ExternalEvent ExEvent => RevitApplication.EventHandler;
        }

        /// <summary>The isolate/unisolate task of the transfer view, queued on the add-in's shared external event.</summary>
        internal sealed class IsolationTask
        {
            private ExternalEventInfo _handler;

            internal void SetHandler(ExternalEventInfo handler) => _handler = handler;

            internal void Raise() => GeneralFunction.RaiseEvent(RevitApplication.EventHandler, _handler);
        }
    }

    /// <summary>The transfer view's texts, handed out from the parameter tool's language dictionary; a name it does not hold gives its own name.</summary>
    internal static class LS_ParaManager_ViewModels_Parameters_TransferParameterModel
    {
        internal static string contextmenu_isolate_element => LangDictPM.ContextMenuIsolateFamilies;
        internal static string contextmenu_cancel_isolate_element => LangDictPM.ContextMenuUnisolateFamilies;
        internal static string mb_are_you_sure => LangDictPM.SureToClearAllParameters;
        internal static string mb_title_are_you_sure => nameof(mb_title_are_you_sure);
        internal static string mb_parameter_not_selected => LangDictPM.PleaseCheckOneOrMorePara;
        internal static string mb_parameter_or_family_not_selected_m2 => LangDictPM.PleaseSelectOneOrMoreFamilies;
        internal static string status_elements_changed => LangDictPM.ParametersWillBeTransferredFrom;
        internal static string status_in_families => LangDictPM.ToSelectedFamilies;
        internal static string status_text => nameof(status_text) + " {0} | {1}";
    }
}
