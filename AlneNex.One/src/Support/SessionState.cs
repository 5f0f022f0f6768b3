/*
 * Keeps the parameter manager's session state in static members, so every part of the dialog reads
 * the same document, lists and settings. The constructor is the entry point. It stores the
 * document, builds the storage choices for the document kind and reads the shared parameter file
 * path. It then loads columns, groups, categories, disciplines and parameter types, and finally
 * switches to the current tab. Each new instance overwrites the state left by the one before.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using AlneNex.One.Commons.Helpers;
using AlneNex.One.Commons.Logs;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;

using System.Collections.Generic;

namespace Support
{
    internal partial class SessionState
    {
        #region Variables
        /// <summary>
        /// These fields are static even though the constructor is per instance, so constructing a
        /// new SessionState replaces them for every reader.
        /// </summary>
        private static UIDocument _UIDoc;
        private static Document _Doc;
        private static string _SharedParameterFile;
        private static List<GroupInfo> _Groups;
        private static List<CategoryInfo> _NestFamilyCategories;
        private static List<ParameterGroup> _ExportGroups;
        private static List<CategoryInfo> _Categories;
        private static List<CategoryInfo> _FamilyTypeParamCategories;
        private static List<DisciplineInfo> _Disciplines;
        private static List<ParameterTypeInfo> _ParameterTypes;
        private static List<ParameterTypeInfo> _ParameterTypesAll;
        private static List<MappingParameter> _MappingParameters;
        private static bool _IsFamilyTab;
        private static List<ParametersStorge> _ParametersStorges;
        /// <summary>
        /// Created once, when the class is first used. The setter lets other code replace it for
        /// all readers.
        /// </summary>
        private static Logger _LoggerInstance = new Logger("AlneNexOne", "ParaManager");
        /// <summary>
        /// The folder helper takes its logger from InstanceHolder3884, not from _LoggerInstance.
        /// </summary>
        private static FolderPaths _CurrentFolderHandler = new FolderPaths("AlneNexOne", "ParaManager", _LoggerInstance);

        internal static UIDocument UIDoc
        {
            get { return _UIDoc; }
            set { _UIDoc = value; }
        }

        /// <summary>
        /// The private setter ties Doc to the constructor's UIDocument within this class. UIDoc has
        /// an internal setter, so assigning UIDoc alone leaves Doc on the earlier document.
        /// </summary>
        internal static Document Doc
        {
            get { return _Doc; }
            private set { _Doc = value; }
        }

        internal static string SharedParameterFile
        {
            get { return _SharedParameterFile; }
            set { _SharedParameterFile = value; }
        }

        internal static List<GroupInfo> Groups
        {
            get { return _Groups; }
            private set { _Groups = value; }
        }

        internal static List<CategoryInfo> NestFamilyCategories
        {
            get { return _NestFamilyCategories; }
            private set { _NestFamilyCategories = value; }
        }

        internal static List<ParameterGroup> ExportGroups
        {
            get { return _ExportGroups; }
            set { _ExportGroups = value; }
        }

        internal static List<CategoryInfo> Categories
        {
            get { return _Categories; }
            private set { _Categories = value; }
        }

        internal static List<CategoryInfo> FamilyTypeParamCategories
        {
            get { return _FamilyTypeParamCategories; }
            set { _FamilyTypeParamCategories = value; }
        }

        internal static List<DisciplineInfo> Disciplines
        {
            get { return _Disciplines; }
            private set { _Disciplines = value; }
        }

        internal static List<ParameterTypeInfo> ParameterTypes
        {
            get { return _ParameterTypes; }
            private set { _ParameterTypes = value; }
        }

        internal static List<ParameterTypeInfo> ParameterTypesAll
        {
            get { return _ParameterTypesAll; }
            private set { _ParameterTypesAll = value; }
        }

        internal static List<MappingParameter> MappingParameters
        {
            get { return _MappingParameters; }
            private set { _MappingParameters = value; }
        }

        internal static bool IsFamilyTab
        {
            get { return _IsFamilyTab; }
            set { _IsFamilyTab = value; }
        }

        internal static List<ParametersStorge> ParametersStorges
        {
            get { return _ParametersStorges; }
            private set { _ParametersStorges = value; }
        }

        internal static Logger LoggerInstance { get => _LoggerInstance; set => _LoggerInstance = value; }
        internal static FolderPaths CurrentFolderHandler { get => _CurrentFolderHandler; set => _CurrentFolderHandler = value; }

        internal static List<AlneNex.One.ParaManager.Core.Models.Column> ChoosedColumns { get; set; }
        #endregion

        #region Constructor
        public SessionState(UIDocument uidoc)
        {
            UIDoc = uidoc;
            // Reading Document from uidoc throws if uidoc is null, before any state is built.
            Doc = uidoc.Document;
            // The list is rebuilt on each construction. Shared and family storage are always
            // offered, in that order.
            ParametersStorges = new List<ParametersStorge>();
            var sharedParam = new ParametersStorge();
            sharedParam.Storge = ParametersStorgeEnum.SharedParameter;
            sharedParam.Content = LangDictCommon.SharedParameter;
            ParametersStorges.Add(sharedParam);
            var familyParam = new ParametersStorge();
            familyParam.Storge = ParametersStorgeEnum.FamilyParameter;
            familyParam.Content = LangDictCommon.FamilyParameter;
            ParametersStorges.Add(familyParam);
            // A project gets Project storage checked, while a family document gets BuiltIn checked
            // instead. Exactly one entry starts checked: a project lists Shared, Family, Project,
            // and a family lists Shared, Family, BuiltIn.
            if (Doc.IsFamilyDocument == false)
            {
                var projectParam = new ParametersStorge();
                projectParam.Storge = ParametersStorgeEnum.ProjectParameter;
                projectParam.Content = LangDictCommon.ProjectParameter;
                projectParam.IsChecked = true;
                ParametersStorges.Add(projectParam);
            }

            if (Doc.IsFamilyDocument == true)
            {
                var builtInParam = new ParametersStorge();
                builtInParam.Storge = ParametersStorgeEnum.BuiltIn;
                builtInParam.IsChecked = true;
                builtInParam.Content = LangDictCommon.BuiltIn;
                ParametersStorges.Add(builtInParam);
            }
            // The path is read from the document before any of the loaders below run.
            SharedParameterFile = ParameterFilters.GetSharedParameterFile(Doc);
            // The loaders run in this fixed order, and the tab switch runs last, after every
            // loader has returned.
            GetColumns();
            GetGroups();
            GetCategories();
            GetDisciplines();
            GetParameterTypes();
            IsFamilyTab = Doc.IsFamilyDocument;
        }
        #endregion
    }
}
