/*
 * Holds process-wide state as static fields, one per sealed holder class, so commands and windows
 * can share the open document, transaction objects, current selections, input lists, models and
 * sheet callbacks without passing them around. Every field starts null and keeps whatever value
 * was last assigned, for every caller, until something overwrites it.
 */
namespace Support
{
internal sealed class ViewBuilder
{
internal static System.Collections.Generic.List<global::AlneNex.SpatialElementViews.Models.Boundary> BoundaryList;
}
internal sealed class GridMonitor
{
internal static global::Autodesk.Revit.DB.Document ActiveDocument;
}
internal sealed class TagComparer
{
/// <summary>
/// When this group and the transaction below are both in use, Revit requires the inner transaction
/// to be committed or rolled back before the group is committed or assimilated.
/// </summary>
internal static global::Autodesk.Revit.DB.TransactionGroup OpenGroup;
}
internal sealed class TagFactory
{
internal static global::AlneNex.One.SheetLink.ViewModels.RevitParametersModel ParametersModel;
}
internal sealed class TagOptions
{
internal static global::AlneNex.One.TGDatabaseLayer.Dto.SelectedExcel SelectedWorkbook;
}
internal sealed class TagUpdater
{
internal static object[] ArgumentBuffer;
}
internal sealed class TagResolver
{
internal static System.Collections.Generic.List<global::Autodesk.Revit.DB.XYZ> PointList;
}
internal sealed class ScheduleReader
{
/// <summary>
/// A StreamReader holds its underlying stream open until it is disposed, and storing it here does
/// not dispose it.
/// </summary>
internal static global::System.IO.StreamReader InputStream;
}
internal sealed class ScheduleWriter
{
internal static global::Autodesk.Revit.DB.Category TargetCategory;
}
internal sealed class ScheduleFilter
{
internal static System.Xml.XmlException LastXmlError;
}
internal sealed class ScheduleProvider
{
/// <summary>
/// Invoking this delegate while it is still null throws a NullReferenceException.
/// </summary>
internal static global::AlneNex.One.SheetGen.Delegates.CreateSheetsAndViewsFinishedHandler SheetsCreatedCallback;
}
internal sealed class ScheduleCache
{
internal static global::Autodesk.Revit.DB.FamilyInstance SelectedInstance;
}
internal sealed class ScheduleMapper
{
internal static global::AlneNex.One.SheetGen.ViewManagerView ActiveViewManager;
}
internal sealed class ScheduleValidator
{
internal static global::Autodesk.Revit.DB.FamilySymbol SelectedSymbol;
}
internal sealed class ScheduleCollector
{
internal static global::Autodesk.Revit.DB.Revision SelectedRevision;
}
internal sealed class ScheduleComparer
{
internal static FailurePreprocessor2 CurrentToken;
}
internal sealed class ScheduleFactory
{
internal static global::Autodesk.Revit.DB.Transaction ActiveTransaction;
}
internal sealed class ScheduleOptions
{
/// <summary>
/// Invoking this delegate while it is still null throws a NullReferenceException.
/// </summary>
internal static global::AlneNex.One.SheetGen.Delegates.DeletingSheetsFinishedHandler SheetsDeletedCallback;
}
internal sealed class WorksetOptions
{
internal static global::AlneNex.One.OneFilter.LevelsFeature.Model.ElementInformation ElementDetails;
}
internal sealed class TitleblockResult
{
internal static global::AlneNex.One.ReOrdering.Core.Models.ResetParameter ResetSetting;
}
}
