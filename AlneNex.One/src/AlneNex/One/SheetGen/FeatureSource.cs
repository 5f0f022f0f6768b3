/*
 * Serializable enums shared by the sheet and view tools: feature sources, parameter data kinds,
 * revision fields, selection parameter kinds, update states and viewport kinds. A member without
 * an explicit value takes the previous value plus one, so inserting a member shifts the numbers
 * after it.
 */
using System;

namespace AlneNex.One.SheetGen;

[Serializable]
public enum FeatureSource
{
    SheetList, ViewList, RevisionList,
    SelectView,
    ViewManager
}

/// <summary>
/// Numbered by position, from Bool at 0 to SheetCollection at 26.
/// </summary>
[Serializable]
public enum ParameterDataType
{
    Bool,
    ViewOrientation,
    ViewDiscipline,
    DetailLevel,
    ViewTemplate,
    ScopeBox,
    FarClipping,
    VisualStyle,
    Other,
    PartVisiblity,
    DisplayModel,
    RotationOnSheet,
    ShowHiddenLines,
    ColorSchemaLocation,
    WallJoinDisplay,
    ProjectModel,
    FarClipSettings,
    ShowIn,
    UnderlayOrientation,
    Phases,
    PhaseFilters,
    RangeBaseLevel,
    RangeTopLevel,
    Material,
    FillPattern,
    TitleBlock,
    SheetCollection
}

/// <summary>
/// Description is 1, so Show is 6 and the default 0 is unnamed.
/// </summary>
[Serializable]
public enum RevisionParameterType
{
    Description = 1,
    RevisionDate,
    RevisionNumber,
    IssuedBy,
    IssuedTo,
    Show
}

/// <summary>
/// Values are not in declaration order: Sheet 1, ProjectInformation 2, Schedule 3, DummyField 8,
/// DummySeparator 9, DateTime 10, Name 6, Number 7, Counter 11, so 4 and 5 are unused.
/// </summary>
[Serializable]
public enum SelectionParameterType
{
    Sheet = 1,
    ProjectInformation,
    Schedule,
    DummyField = 8,
    DummySeparator,
    DateTime,
    Name = 6,
    Number,
    Counter = 11
}

/// <summary>
/// Separate from ReOrdering's UpdateStates: here Updated is 0 and NumberModified is 6.
/// </summary>
[Serializable]
public enum UpdateStates
{
    Updated = 0,
    Modified,
    ToTrash,
    ToAdd,
    ToDuplicate,
    NameModified,
    NumberModified,
    NoChange
}

[Serializable]
public enum ViewPortType
{
    ScheduleInstance = 1,
    PanelScheduleInstance,
    ViewPort
}
