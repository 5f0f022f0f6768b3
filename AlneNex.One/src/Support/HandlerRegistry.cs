/*
 * Builds one static list of value handlers, in a fixed order, the first time HandlerRegistry is
 * used. Specific handlers come first: yes/no, line style, config list, material, invalid id and
 * the two string-with-id handlers. Next comes one BuiltInParamDropDownHandler per built-in
 * parameter id, each paired with a collector that takes a document, a value kind and a flag. The
 * language, drop-down-config and general element handlers come last. The list is private and
 * filled only here, so adding a handler means adding a line to this constructor.
 */
using AlneNex.One.SheetLink.Mapping;
using AlneNex.One.SheetLink.Models;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Runtime.CompilerServices;
using AlneNex.One.Revit.Extensions;
using ExcelParamTypes = AlneNex.One.SheetLink.Enums.ExcelParamTypes;

namespace Support
{
    internal static class HandlerRegistry
    {
        private static readonly List<IParameterValueHandler> _paramValueResolvers;
        static HandlerRegistry()
        {
            _paramValueResolvers = new List<IParameterValueHandler>();
            _paramValueResolvers.Add(new YesNoHandler());
            _paramValueResolvers.Add(new LineStyleHandler());
            _paramValueResolvers.Add(new ConfigListHandler());
            _paramValueResolvers.Add(new MaterialHandler());
            _paramValueResolvers.Add(new InvalidIdHandler());
            _paramValueResolvers.Add(new StringWithIdHandler2());
            _paramValueResolvers.Add(new StringWithIdHandler());
            // The collectors are lambdas, so each value list is gathered from whichever document
            // is passed at call time rather than once at startup.
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1140333L), document => document.CollectPhasesForElement(), ExportValueTypes.Element, false));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1140334L), document => document.CollectPhasesForSpace(), ExportValueTypes.Element, false));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1002053L), document => document.CollectWorksets(), ExportValueTypes.Workset, false));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1006210L), document => document.CollectSpaceSeparationLines(), ExportValueTypes.Category, false));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1006305L), document => document.CollectAreaSeparationLines(), ExportValueTypes.Element, false));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1002101L), document => document.CollectViewports(), ExportValueTypes.Element, false));
            // Three different parameter ids share the same CollectViews list.
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1002122L), document => document.CollectViews(), ExportValueTypes.Element, true));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1002106L), document => document.CollectViews(), ExportValueTypes.Element, true));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1002121L), document => document.CollectViews(), ExportValueTypes.Element, true));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1012103L), document => document.CollectViewTemplates(), ExportValueTypes.Element, true));
            _paramValueResolvers.Add(new BuiltInParamDropDownHandler((BuiltInParameter)(-1005176L), document => document.CollectGrids(), ExportValueTypes.Element, true));
            // The language handler receives a set of parameter ids to leave alone, taken from
            // ignoreKeyScheduleParameters.
            _paramValueResolvers.Add(new LanguageDropDownHandler(ignoreKeyScheduleParameters.ParameterIdsToIgnore()));
            _paramValueResolvers.Add(new DropDownConfigHandler());
            _paramValueResolvers.Add(new ElementValueHandler());
        }
    }
}
