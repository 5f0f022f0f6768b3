/*
 * The view models of the settings tabs. The view tabs pick the view type, phase and template
 * offered by the model data (by saved name, see GetValidObject), the scale, detail level and the
 * lengths of the views; the naming tabs hold the parts of a name and, for sections and elevations,
 * the compass values or the count; the parameters tab holds the values the new views get. A tab
 * hands back its settings only while it has no errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.QuickViews.Models.Profile;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.RoomPro.Enums;
using AlneNex.RoomPro.Helpers;
using AlneNex.RoomPro.Interfaces;
using AlneNex.RoomPro.Models;

namespace AlneNex.RoomPro.ViewModels
{
    /// <summary>
    /// What the view tabs share: the scales, detail levels, phases and templates, and lengths that
    /// can't be negative.
    /// </summary>
    public abstract class ViewTabViewModel : SettingsTabViewModel
    {
        private ModelObject _selectedPhase;
        private ViewTemplate _selectedViewTemplate;
        private int _scale;
        private ViewDetailLevel _detailLevel;

        protected ViewTabViewModel(List<ModelObject> phases, List<ViewTemplate> viewTemplates, string phase, long viewTemplateId, int scale, int detailLevel)
        {
            Phases = phases;
            ViewTemplates = viewTemplates;
            _selectedPhase = GetValidObject(Named(phase), phases);
            _selectedViewTemplate = viewTemplates.FirstOrDefault(t => t.Id == viewTemplateId) ?? viewTemplates.FirstOrDefault();
            _scale = scale;
            _detailLevel = (ViewDetailLevel)detailLevel;
        }

        public List<ModelObject> Phases { get; }
        public List<ViewTemplate> ViewTemplates { get; }
        public IReadOnlyList<int> Scales => RoomProConstants.Scales;
        public IReadOnlyList<ViewDetailLevel> DetailLevels => RoomProConstants.DetailLevels;

        public ModelObject SelectedPhase { get => _selectedPhase; set => SetProperty(ref _selectedPhase, value); }
        public ViewTemplate SelectedViewTemplate { get => _selectedViewTemplate; set => SetProperty(ref _selectedViewTemplate, value); }
        public int Scale { get => _scale; set => SetProperty(ref _scale, value); }
        public ViewDetailLevel DetailLevel { get => _detailLevel; set => SetProperty(ref _detailLevel, value); }

        public override bool Validate(string propertyName, object value) => value is not double length || length >= 0;

        /// <summary>Stores a length when it isn't negative; a negative one is kept out and shown as an error.</summary>
        protected void SetLength(ref double field, double value, string propertyName)
        {
            ClearErrors(propertyName);
            if (!SetIfValid(ref field, value, null, propertyName) && !Validate(propertyName, value))
                AddError(propertyName, (object)LangDictQV.ValueCanBeNeg);
        }

        protected static ModelObject Named(string name) => name == null ? null : new ModelObject { Name = name };
    }

    public class SectionViewTabViewModel : ViewTabViewModel
    {
        private SectionOrElevation _sectionOrElevation;
        private ModelObject _selectedSectionType;
        private ModelObject _selectedElevationType;
        private bool _useOneMarker;
        private SectionHeightReference _sectionHeightReference;
        private double _absoluteSectionHeight, _relativeSectionHeight, _offsetBottom, _offsetLeft, _offsetRight, _distanceBeforeBoundary, _farClipOffset, _boundLineTolerance;

        public SectionViewTabViewModel(SectionViewSettings settings, ModelData data)
            : base(data.Phases, data.SectionViewTemplates, settings.Phase, settings.ViewTemplateId, settings.Scale, settings.ViewDetailLevel)
        {
            SectionTypes = data.SectionTypes;
            ElevationTypes = data.ElevationTypes;
            _sectionOrElevation = settings.SectionOrElevation;
            _selectedSectionType = GetValidObject(Named(settings.SectionType), SectionTypes);
            _selectedElevationType = GetValidObject(Named(settings.ElevationType), ElevationTypes);
            _useOneMarker = settings.UseOneMarker;
            _sectionHeightReference = settings.SectionHeightReference;
            _absoluteSectionHeight = settings.AbsoluteSectionHeight;
            _relativeSectionHeight = settings.RelativeSectionHeight;
            _offsetBottom = settings.OffsetBottom;
            _offsetLeft = settings.OffsetLeft;
            _offsetRight = settings.OffsetRight;
            _distanceBeforeBoundary = settings.DistanceBeforeBoundary;
            _farClipOffset = settings.FarClipOffset;
            _boundLineTolerance = settings.BoundLineTolerance;
        }

        public List<ModelObject> SectionTypes { get; }
        public List<ModelObject> ElevationTypes { get; }

        public SectionOrElevation SectionOrElevation { get => _sectionOrElevation; set => SetProperty(ref _sectionOrElevation, value); }
        public ModelObject SelectedSectionType { get => _selectedSectionType; set => SetProperty(ref _selectedSectionType, value); }
        public ModelObject SelectedElevationType { get => _selectedElevationType; set => SetProperty(ref _selectedElevationType, value); }
        public bool UseOneMarker { get => _useOneMarker; set => SetProperty(ref _useOneMarker, value); }
        public SectionHeightReference SectionHeightReference { get => _sectionHeightReference; set => SetProperty(ref _sectionHeightReference, value); }
        public double AbsoluteSectionHeight { get => _absoluteSectionHeight; set => SetLength(ref _absoluteSectionHeight, value, nameof(AbsoluteSectionHeight)); }
        public double RelativeSectionHeight { get => _relativeSectionHeight; set => SetLength(ref _relativeSectionHeight, value, nameof(RelativeSectionHeight)); }
        public double OffsetBottom { get => _offsetBottom; set => SetLength(ref _offsetBottom, value, nameof(OffsetBottom)); }
        public double OffsetLeft { get => _offsetLeft; set => SetLength(ref _offsetLeft, value, nameof(OffsetLeft)); }
        public double OffsetRight { get => _offsetRight; set => SetLength(ref _offsetRight, value, nameof(OffsetRight)); }
        public double DistanceBeforeBoundary { get => _distanceBeforeBoundary; set => SetLength(ref _distanceBeforeBoundary, value, nameof(DistanceBeforeBoundary)); }
        public double FarClipOffset { get => _farClipOffset; set => SetLength(ref _farClipOffset, value, nameof(FarClipOffset)); }
        public double BoundLineTolerance { get => _boundLineTolerance; set => SetLength(ref _boundLineTolerance, value, nameof(BoundLineTolerance)); }

        internal override bool TryGetModelSettings(out IModelSettings modelSettings)
        {
            modelSettings = HasErrors ? null : new SectionViewSettings
            {
                SectionOrElevation = SectionOrElevation,
                SectionType = SelectedSectionType?.Name,
                ElevationType = SelectedElevationType?.Name,
                Phase = SelectedPhase?.Name,
                Scale = Scale,
                ViewDetailLevel = (int)DetailLevel,
                ViewTemplateId = SelectedViewTemplate?.Id ?? -1,
                UseOneMarker = UseOneMarker,
                SectionHeightReference = SectionHeightReference,
                AbsoluteSectionHeight = AbsoluteSectionHeight,
                RelativeSectionHeight = RelativeSectionHeight,
                OffsetBottom = OffsetBottom,
                OffsetLeft = OffsetLeft,
                OffsetRight = OffsetRight,
                DistanceBeforeBoundary = DistanceBeforeBoundary,
                FarClipOffset = FarClipOffset,
                BoundLineTolerance = BoundLineTolerance
            };
            return modelSettings != null;
        }
    }

    public class CalloutViewTabViewModel : ViewTabViewModel
    {
        private ModelObject _selectedCalloutType;
        private double _offsetFromBoundary;
        private CallOutShape _callOutShape;
        private bool _isCallOutDependent;

        public CalloutViewTabViewModel(CalloutViewSettings settings, ModelData data)
            : base(data.Phases, data.CalloutViewTemplates, settings.Phase, settings.ViewTemplateId, settings.Scale, settings.ViewDetailLevel)
        {
            CalloutTypes = data.CalloutTypes;
            _selectedCalloutType = GetValidObject(Named(settings.CallOutType), CalloutTypes);
            _offsetFromBoundary = settings.OffsetFromBoundary;
            _callOutShape = (CallOutShape)settings.CallOutShape;
            _isCallOutDependent = settings.IsCallOutDependent;
        }

        public List<ModelObject> CalloutTypes { get; }
        public Array CallOutShapes => Enum.GetValues(typeof(CallOutShape));
        public ModelObject SelectedCalloutType { get => _selectedCalloutType; set => SetProperty(ref _selectedCalloutType, value); }
        public double OffsetFromBoundary { get => _offsetFromBoundary; set => SetLength(ref _offsetFromBoundary, value, nameof(OffsetFromBoundary)); }
        public CallOutShape CallOutShape { get => _callOutShape; set => SetProperty(ref _callOutShape, value); }
        public bool IsCallOutDependent { get => _isCallOutDependent; set => SetProperty(ref _isCallOutDependent, value); }

        internal override bool TryGetModelSettings(out IModelSettings modelSettings)
        {
            modelSettings = HasErrors ? null : new CalloutViewSettings
            {
                CallOutType = SelectedCalloutType?.Name,
                Phase = SelectedPhase?.Name,
                OffsetFromBoundary = OffsetFromBoundary,
                Scale = Scale,
                ViewTemplateId = SelectedViewTemplate?.Id ?? -1,
                ViewDetailLevel = (int)DetailLevel,
                CallOutShape = (int)CallOutShape,
                IsCallOutDependent = IsCallOutDependent
            };
            return modelSettings != null;
        }
    }

    /// <summary>
    /// The parts of a view name, picked from the parameters of rooms, spaces and the project, or
    /// typed as text, and the separator between them.
    /// </summary>
    public class NamingTabViewModel : SettingsTabViewModel
    {
        private string _separator;
        private NamingParameter _selectedParameter;

        public NamingTabViewModel(NamingConfigurationSettings settings, ModelData data)
        {
            AvailableParameters = data.NamingParameters;
            NamingParameters = new ObservableCollection<NamingParameter>(settings.NamingParameters ?? new List<NamingParameter>());
            _separator = settings.Separator;
        }

        public List<NamingParameter> AvailableParameters { get; }
        public ObservableCollection<NamingParameter> NamingParameters { get; }
        public NamingParameter SelectedParameter { get => _selectedParameter; set => SetProperty(ref _selectedParameter, value); }

        public string Separator
        {
            get => _separator;
            set
            {
                ClearErrors(nameof(Separator));
                _separator = value;
                OnPropertyChanged();
                if (!Validate(nameof(Separator), value))
                    AddError(nameof(Separator), (object)(LangDictQV.CanNotContains + " " + RoomProConstants.InvalidViewNameChars));
            }
        }

        [BindableMethod]
        public void AddParameter(NamingParameter parameter)
        {
            if (parameter != null) NamingParameters.Add(parameter);
        }

        [BindableMethod]
        public void AddText(string text)
        {
            if (!string.IsNullOrEmpty(text) && Validate(nameof(Separator), text)) NamingParameters.Add(new NamingParameter(text));
        }

        [BindableMethod]
        public void RemoveParameter(NamingParameter parameter) => NamingParameters.Remove(parameter);

        public override bool Validate(string propertyName, object value) =>
            value is not string text || text.IndexOfAny(RoomProConstants.InvalidViewNameChars.ToCharArray()) < 0;

        internal override bool TryGetModelSettings(out IModelSettings modelSettings)
        {
            modelSettings = HasErrors ? null : Fill(new NamingConfigurationSettings());
            return modelSettings != null;
        }

        protected T Fill<T>(T settings) where T : NamingConfigurationSettings
        {
            settings.NamingParameters = NamingParameters.ToList();
            settings.Separator = Separator;
            return settings;
        }
    }

    /// <summary>
    /// Naming of sections and elevations: the parts, then the compass value of each side
    /// (DoCardinal, values checked once the tab has loaded) or a count from StartValue, whose
    /// characters must suit the count style.
    /// </summary>
    public class SectionNamingConfigurationTabViewModel : NamingTabViewModel
    {
        private readonly SectionsSettingsViewModel _owner;
        private bool _doCardinal;
        private ClockOrder _clockOrder;
        private CountStyle _countStyle;
        private SortingDirections _direction;
        private string _startValue;

        public SectionNamingConfigurationTabViewModel(SectionNamingConfigurationSettings settings, ModelData data, SectionsSettingsViewModel owner)
            : base(settings, data)
        {
            _owner = owner;
            _doCardinal = settings.DoCardinal;
            _clockOrder = settings.ClockOrder;
            _countStyle = settings.CountStyle;
            _direction = settings.Direction;
            _startValue = settings.StartValue;
            CardinalDirections = CardinalDirectionValuesViewModel.Create(
                CardinalDirectionNamingSettings.FromSaved(settings.CardinalDirectionNamingSettings),
                LangDictQV.CanNotContains + " " + RoomProConstants.InvalidViewNameChars);
            CardinalDirections.ValidationStateChanged += (_, _) => OnPropertyChanged(nameof(HasErrors));
        }

        public CardinalDirectionValuesViewModel CardinalDirections { get; }
        public Array ClockOrders => Enum.GetValues(typeof(ClockOrder));
        public Array CountStyles => Enum.GetValues(typeof(CountStyle));
        public Array Directions => Enum.GetValues(typeof(SortingDirections));

        public bool DoCardinal
        {
            get => _doCardinal;
            set
            {
                if (!SetProperty(ref _doCardinal, value)) return;
                OnPropertyChanged(nameof(HasErrors));
                _owner?.ApplyWindowHeight(value);
            }
        }

        public ClockOrder ClockOrder { get => _clockOrder; set => SetProperty(ref _clockOrder, value); }
        public SortingDirections Direction { get => _direction; set => SetProperty(ref _direction, value); }

        public CountStyle CountStyle
        {
            get => _countStyle;
            set
            {
                if (SetProperty(ref _countStyle, value)) StartValue = _startValue;
            }
        }

        public string StartValue
        {
            get => _startValue;
            set
            {
                ClearErrors(nameof(StartValue));
                _startValue = value;
                OnPropertyChanged();
                if (!Validate(nameof(StartValue), value))
                    AddError(nameof(StartValue), (object)(CountStyle == CountStyle.Number ? LangDictQV.OnlyNumericCharacters : LangDictQV.OnlyAlphabeticCharacters));
            }
        }

        public override bool HasErrors => base.HasErrors || DoCardinal && CardinalDirections.HasErrors;

        public override bool Validate(string propertyName, object value)
        {
            if (propertyName != nameof(StartValue)) return base.Validate(propertyName, value);
            var text = value as string;
            return !string.IsNullOrEmpty(text) && (CountStyle == CountStyle.Number
                ? int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out _)
                : text.All(char.IsLetter));
        }

        internal override bool TryGetModelSettings(out IModelSettings modelSettings)
        {
            modelSettings = HasErrors ? null : Fill(new SectionNamingConfigurationSettings
            {
                DoCardinal = DoCardinal,
                CardinalDirectionNamingSettings = CardinalDirections.BuildSettings(),
                ClockOrder = ClockOrder,
                CountStyle = CountStyle,
                Direction = Direction,
                StartValue = StartValue
            });
            return modelSettings != null;
        }
    }

    /// <summary>
    /// The parameter values the new views get, one row per view parameter.
    /// </summary>
    public class ParametersTabViewModel : SettingsTabViewModel
    {
        public ParametersTabViewModel(ParametersSettings settings, ModelData data)
        {
            ParameterNames = data.ViewParameterNames;
            Parameters = new ObservableCollection<ParameterSettingInfo>(settings?.ParameterSettingInfos ?? new List<ParameterSettingInfo>());
        }

        public List<string> ParameterNames { get; }
        public ObservableCollection<ParameterSettingInfo> Parameters { get; }

        [BindableMethod]
        public void AddParameter(string parameterName)
        {
            if (!string.IsNullOrEmpty(parameterName) && Parameters.All(p => p.ParameterName != parameterName))
                Parameters.Add(new ParameterSettingInfo { ParameterName = parameterName, ParameterValue = string.Empty });
        }

        [BindableMethod]
        public void RemoveParameter(ParameterSettingInfo parameter) => Parameters.Remove(parameter);

        public override bool Validate(string propertyName, object value) => true;

        internal override bool TryGetModelSettings(out IModelSettings modelSettings)
        {
            modelSettings = new ParametersSettings { ParameterSettingInfos = Parameters.ToList() };
            return true;
        }
    }
}
