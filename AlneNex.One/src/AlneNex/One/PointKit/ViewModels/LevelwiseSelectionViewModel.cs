/*
 * Drives the level-wise selection window for the given point clouds: the levels of their document
 * from the lowest up, a start and an end level with an offset each, and Select, which hands them
 * with the clouds' elevation range to LevelwiseSelectionEvent and raises it, then closes the
 * window. A start and end at the same height are refused with a message. The elevation range is
 * that of the clouds' bounding boxes; when a cloud has none, the range stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.Models;
using Support;

namespace AlneNex.One.PointKit.ViewModels
{
    public class LevelwiseSelectionViewModel : ViewModelBase
    {
        private readonly List<PointCloudInstance> _pointClouds;
        private P2RFALevel _firstLevel;
        private P2RFALevel _nextLevel;
        private double _firstLevelOffset;
        private double _nextLevelOffset;

        /// <summary>
        /// A level's Offset is its elevation; the first two levels are the start and end at
        /// first.
        /// </summary>
        public LevelwiseSelectionViewModel(List<PointCloudInstance> pointClouds)
        {
            _pointClouds = pointClouds;
            Levels = new FilteredElementCollector(pointClouds[0].Document)
                .OfClass(typeof(Level))
                .Cast<Level>()
                .OrderBy(l => l.Elevation)
                .Select(l => new P2RFALevel { LevelId = l.Id, Name = l.Name, Elevation = l.Elevation })
                .ToList();
            _firstLevel = Levels.FirstOrDefault();
            _nextLevel = Levels.Skip(1).FirstOrDefault() ?? _firstLevel;
        }

        public List<P2RFALevel> Levels { get; }

        public P2RFALevel FirstLevel
        {
            get => _firstLevel;
            set => OnPropertyChanged(ref _firstLevel, value);
        }

        public P2RFALevel NextLevel
        {
            get => _nextLevel;
            set => OnPropertyChanged(ref _nextLevel, value);
        }

        public double FirstLevelOffset
        {
            get => _firstLevelOffset;
            set => OnPropertyChanged(ref _firstLevelOffset, value);
        }

        public double NextLevelOffset
        {
            get => _nextLevelOffset;
            set => OnPropertyChanged(ref _nextLevelOffset, value);
        }

        public Action CloseAction { get; set; }

        public CommandBase SelectCommand => new CommandBase(OnSelect);

        public CommandBase CancelCommand => new CommandBase(() => CloseAction?.Invoke());

        private void OnSelect()
        {
            if (FirstLevel == null || NextLevel == null) return;

            if (Math.Abs(FirstLevel.Elevation + FirstLevelOffset - (NextLevel.Elevation + NextLevelOffset)) < 1e-9)
            {
                Notifier.ShowMessage(LangDictPK.PleaseChooseDifferentOffset);
                return;
            }

            var boxes = _pointClouds.Select(p => p.get_BoundingBox(null)).ToList();
            var handler = LevelwiseSelectionEvent.HandlerInstance;
            handler.PointClouds = _pointClouds;
            handler.FirstLevel = FirstLevel;
            handler.NextLevel = NextLevel;
            handler.FirstLevelOffset = FirstLevelOffset;
            handler.NextLevelOffset = NextLevelOffset;
            handler.PointCloudMinElevation = boxes.All(b => b != null) ? boxes.Min(b => Math.Min(b.Transform.OfPoint(b.Min).Z, b.Transform.OfPoint(b.Max).Z)) : double.MinValue;
            handler.PointCloudMaxElevation = boxes.All(b => b != null) ? boxes.Max(b => Math.Max(b.Transform.OfPoint(b.Min).Z, b.Transform.OfPoint(b.Max).Z)) : double.MaxValue;

            LevelwiseSelectionEvent.HandlerEvent.Raise();
            CloseAction?.Invoke();
        }
    }
}
