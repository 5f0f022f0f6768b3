/*
 * Starts the tool for the active document: the add-in's service locator gets a DocumentContext of
 * the session, the dialogs get the document, and relative workbook paths resolve against the
 * project's folder. GetViewTypeName names the kinds of view the tool makes.
 */
using System.IO;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.ViewModels;
using AlneNex.One.TGDatabaseLayer;
using Autodesk.Revit.UI;

namespace AlneNex.One.TableGen.TableGen.Init
{
    public static class TableGenInit
    {
        public static void Start(UIApplication application)
        {
            GeneralFunction.Container.Unregister<DocumentContext>();
            GeneralFunction.Container.RegisterSingleton(new DocumentContext(application));
            var document = application.ActiveUIDocument?.Document;
            SharedViewModel.Document = document;
            DatabaseManager.ProjectFolder = ProjectFolder(document?.PathName);
        }

        public static string ProjectFolder(string projectPath) =>
            string.IsNullOrEmpty(projectPath) ? null : Path.GetDirectoryName(projectPath);

        public static string GetViewTypeName(TgViewType viewType) => viewType switch
        {
            TgViewType.Schedule => LangDictTG.ScheduleView,
            TgViewType.Legend => LangDictTG.LegendView,
            _ => LangDictTG.DraftingView
        };
    }
}
