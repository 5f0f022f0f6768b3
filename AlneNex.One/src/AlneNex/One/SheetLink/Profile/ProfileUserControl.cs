/*
 * The profile picker of a SheetLink tab: the profiles of its folder, a name box, "Save" (into the
 * picked profile) and "Save as new". Picking a profile loads it (a legacy one is reported and not
 * read) and runs the tab's ProfileChangedCommand; the buttons run the tab's SaveProfile or
 * AddProfile, which hand the tab's choices back through SaveTemplate or AddNewSetting.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlneNex.One.SheetLink.ViewModels;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.SheetLink.Profile
{
    public class ProfileUserControl : UserControl
    {
        public static readonly DependencyProperty ProfileChangedCommandProperty =
            DependencyProperty.Register(nameof(ProfileChangedCommand), typeof(ICommand), typeof(ProfileUserControl));

        private readonly ComboBox _profiles = new ComboBox { Width = 220, Margin = new Thickness(0, 0, 6, 0) };
        private readonly TextBox _name = new TextBox { Width = 160, Margin = new Thickness(0, 0, 6, 0) };
        private bool _asNew;

        public ProfileUserControl()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 6) };
            panel.Children.Add(_profiles);
            panel.Children.Add(_name);
            panel.Children.Add(Button("Save", false));
            panel.Children.Add(Button("Save as new", true));
            Content = panel;
            _profiles.SelectionChanged += (s, e) => OnProfilePicked();
            Loaded += (s, e) => Refresh();
        }

        /// <summary>The folder the tab's profiles are kept in.</summary>
        public string Folder { get; set; }

        public ICommand ProfileChangedCommand
        {
            get => (ICommand)GetValue(ProfileChangedCommandProperty);
            set => SetValue(ProfileChangedCommandProperty, value);
        }

        public Profile SelectedProfile { get; private set; }

        /// <summary>The text of the picked profile's file.</summary>
        public string ProfileContent => SelectedProfile == null ? null : File.ReadAllText(SelectedProfile.FilePath);

        /// <summary>The settings of the picked profile; null for a legacy one.</summary>
        public TemplateInfo GetCurrentProfile() => SelectedProfile?.Load();

        public void AddNewSetting(TemplateInfo template) => SaveTemplate(template);

        /// <summary>
        /// Writes the settings into the picked profile, or into a new one named in the name box
        /// (after "Save as new", or when none is picked).
        /// </summary>
        public void SaveTemplate(TemplateInfo template)
        {
            var name = _asNew || SelectedProfile == null || SelectedProfile.IsLegacy ? _name.Text.Trim() : SelectedProfile.Name;
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) return;
            var saved = Profile.Save(Folder, name, template);
            Refresh(saved.FilePath);
        }

        private Button Button(string text, bool asNew)
        {
            var button = new Button { Content = text, Padding = new Thickness(8, 2, 8, 2), Margin = new Thickness(0, 0, 6, 0) };
            button.Click += (s, e) =>
            {
                _asNew = asNew;
                BindableMethodBinder.GetCommand(DataContext, asNew ? "AddProfile" : "SaveProfile")?.Execute(this);
            };
            return button;
        }

        private void Refresh(string selectPath = null)
        {
            var profiles = Profile.GetProfiles(Folder);
            SelectedProfile = profiles.FirstOrDefault(p => p.FilePath == selectPath);
            _profiles.ItemsSource = profiles;
            _profiles.SelectedItem = SelectedProfile;
        }

        private void OnProfilePicked()
        {
            if (_profiles.SelectedItem == SelectedProfile) return;
            SelectedProfile = _profiles.SelectedItem as Profile;
            if (SelectedProfile == null) return;
            _name.Text = SelectedProfile.Name;
            if ((DataContext as CategoryBaseModel)?.LoadProfile(SelectedProfile) == null) return;
            ProfileChangedCommand?.Execute(this);
        }
    }
}
