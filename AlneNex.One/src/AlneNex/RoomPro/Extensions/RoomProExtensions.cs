/*
 * Small conversions of the room views tool: Revit rooms, spaces and view templates into the
 * models the windows show, the kinds of view template the tool offers, and a length comparison within
 * Revit's tolerance.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using AlneNex.One.LanguageDictionary;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Models;

namespace AlneNex.RoomPro.Extensions
{
    public static class RoomProExtensions
    {
        private const double Tolerance = 1e-9;

        public static ModelRoom CreateModelRoom(this Room room, RevitLinkInstance link = null, bool isLinked = false) =>
            Fill(new ModelRoom(), room, link, isLinked);

        public static ModelSpace CreateModelSpace(this Space space, RevitLinkInstance link = null, bool isLinked = false) =>
            Fill(new ModelSpace(), space, link, isLinked);

        public static ViewTemplate CreateModelView(this View view) => new ViewTemplate { Name = view.Name, Id = view.Id.Value };

        /// <summary>Templates of sections and elevations, the views the tool makes for a room's sides.</summary>
        public static bool IsSectionView(this View view) => view.ViewType == ViewType.Section || view.ViewType == ViewType.Elevation;

        /// <summary>Templates a plan callout can take: plans and details.</summary>
        public static bool IsCalloutView(this View view) =>
            view.ViewType == ViewType.FloorPlan || view.ViewType == ViewType.CeilingPlan || view.ViewType == ViewType.Detail;

        public static bool IsAlmostEqualTo(this double value, double other) => Math.Abs(value - other) < Tolerance;

        private static T Fill<T>(T model, SpatialElement element, RevitLinkInstance link, bool isLinked) where T : ModelSpatialElement
        {
            model.Element = element;
            model.LinkInstance = link;
            model.IsLinked = isLinked;
            model.Name = element.Name;
            model.Id = element.Id.Value;
            model.Number = element.Number;
            model.LevelName = element.Level?.Name ?? string.Empty;
            model.LoadStoredData();
            return model;
        }
    }
}
