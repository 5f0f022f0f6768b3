namespace AlneNex.One.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.2.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseOneMarker {
            get {
                return ((bool)(this["UseOneMarker"]));
            }
            set {
                this["UseOneMarker"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Absolute")]
        public string SectionHeightReference {
            get {
                return ((string)(this["SectionHeightReference"]));
            }
            set {
                this["SectionHeightReference"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3.28084")]
        public double AbsoluteSectionHeight {
            get {
                return ((double)(this["AbsoluteSectionHeight"]));
            }
            set {
                this["AbsoluteSectionHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3.28084")]
        public double RelativeSectionHeight {
            get {
                return ((double)(this["RelativeSectionHeight"]));
            }
            set {
                this["RelativeSectionHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.328084")]
        public double OffsetBottom {
            get {
                return ((double)(this["OffsetBottom"]));
            }
            set {
                this["OffsetBottom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.328084")]
        public double OffsetLeft {
            get {
                return ((double)(this["OffsetLeft"]));
            }
            set {
                this["OffsetLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.328084")]
        public double OffsetRight {
            get {
                return ((double)(this["OffsetRight"]));
            }
            set {
                this["OffsetRight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.328084")]
        public double DistanceBeforeBoundary {
            get {
                return ((double)(this["DistanceBeforeBoundary"]));
            }
            set {
                this["DistanceBeforeBoundary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.656168")]
        public double FarClipOffset {
            get {
                return ((double)(this["FarClipOffset"]));
            }
            set {
                this["FarClipOffset"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.328084")]
        public double BoundLineTolerance {
            get {
                return ((double)(this["BoundLineTolerance"]));
            }
            set {
                this["BoundLineTolerance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ElevationTypeIndex {
            get {
                return ((int)(this["ElevationTypeIndex"]));
            }
            set {
                this["ElevationTypeIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SectionTypeIndex {
            get {
                return ((int)(this["SectionTypeIndex"]));
            }
            set {
                this["SectionTypeIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int SectionScaleIndex {
            get {
                return ((int)(this["SectionScaleIndex"]));
            }
            set {
                this["SectionScaleIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int SectionViewDetailLevelIndex {
            get {
                return ((int)(this["SectionViewDetailLevelIndex"]));
            }
            set {
                this["SectionViewDetailLevelIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SectionPhaseIndex {
            get {
                return ((int)(this["SectionPhaseIndex"]));
            }
            set {
                this["SectionPhaseIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SectionViewTemplateIndex {
            get {
                return ((int)(this["SectionViewTemplateIndex"]));
            }
            set {
                this["SectionViewTemplateIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SectionNamingConfigurationJson {
            get {
                return ((string)(this["SectionNamingConfigurationJson"]));
            }
            set {
                this["SectionNamingConfigurationJson"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ClockOrder {
            get {
                return ((int)(this["ClockOrder"]));
            }
            set {
                this["ClockOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CountStyle {
            get {
                return ((int)(this["CountStyle"]));
            }
            set {
                this["CountStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Direction {
            get {
                return ((int)(this["Direction"]));
            }
            set {
                this["Direction"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string StartValue {
            get {
                return ((string)(this["StartValue"]));
            }
            set {
                this["StartValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SectionParameters {
            get {
                return ((string)(this["SectionParameters"]));
            }
            set {
                this["SectionParameters"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CalloutParameters {
            get {
                return ((string)(this["CalloutParameters"]));
            }
            set {
                this["CalloutParameters"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CalloutViewTemplateIndex {
            get {
                return ((int)(this["CalloutViewTemplateIndex"]));
            }
            set {
                this["CalloutViewTemplateIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int CalloutScaleIndex {
            get {
                return ((int)(this["CalloutScaleIndex"]));
            }
            set {
                this["CalloutScaleIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CalloutViewDetailLevelIndex {
            get {
                return ((int)(this["CalloutViewDetailLevelIndex"]));
            }
            set {
                this["CalloutViewDetailLevelIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CalloutPhaseIndex {
            get {
                return ((int)(this["CalloutPhaseIndex"]));
            }
            set {
                this["CalloutPhaseIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double CalloutOffsetFromBoundary {
            get {
                return ((double)(this["CalloutOffsetFromBoundary"]));
            }
            set {
                this["CalloutOffsetFromBoundary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CalloutViewTypeIndex {
            get {
                return ((int)(this["CalloutViewTypeIndex"]));
            }
            set {
                this["CalloutViewTypeIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CalloutNamingConfigurationJson {
            get {
                return ((string)(this["CalloutNamingConfigurationJson"]));
            }
            set {
                this["CalloutNamingConfigurationJson"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateCallout {
            get {
                return ((bool)(this["CreateCallout"]));
            }
            set {
                this["CreateCallout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateElevationOrSection {
            get {
                return ((bool)(this["CreateElevationOrSection"]));
            }
            set {
                this["CreateElevationOrSection"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SectionOrElevation {
            get {
                return ((int)(this["SectionOrElevation"]));
            }
            set {
                this["SectionOrElevation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedCalloutShape {
            get {
                return ((int)(this["SelectedCalloutShape"]));
            }
            set {
                this["SelectedCalloutShape"] = value;
            }
        }
    }
}
