/*
 * The profile bar above a tool's tab (written from its callers): a list of saved profiles with add
 * and save buttons. The tool loads the bar's settings, hears when the chosen profile changes or the
 * user asks to add or save one, and hands the bar the profile's content to keep under its name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AlneNex.One.Commons.Profiles
{
    public class ProfileUserControl : UserControl
    {
        private readonly ComboBox profiles = new ComboBox { MinWidth = 160 };
        private readonly TextBox nameBox = new TextBox { MinWidth = 120 };
        private readonly Dictionary<string, string> contents = new Dictionary<string, string>();

        public ProfileUserControl()
        {
            var add = new Button { Content = "Add" };
            var save = new Button { Content = "Save" };
            add.Click += (s, e) => AddProfile?.Invoke(this, e);
            save.Click += (s, e) => SaveProfile?.Invoke(this, e);
            profiles.SelectionChanged += (s, e) => ProfileChanged?.Invoke(this, new RoutedEventArgs());
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(profiles);
            panel.Children.Add(nameBox);
            panel.Children.Add(add);
            panel.Children.Add(save);
            Content = panel;
        }

        public event RoutedEventHandler ProfileChanged;
        public event RoutedEventHandler AddProfile;
        public event RoutedEventHandler SaveProfile;

        /// <summary>
        /// Asked before a profile is kept: an empty answer accepts it, any other text is the reason
        /// it is refused.
        /// </summary>
        public Func<Profile, string> ValidationProfile { get; set; }

        /// <summary>
        /// Keeps the given settings under the name typed in the bar (or the chosen profile's name,
        /// or the settings themselves when the bar has no name yet) and lists that name.
        /// </summary>
        public void LoadProfileSettings(string settings)
        {
            var name = !string.IsNullOrWhiteSpace(nameBox.Text) ? nameBox.Text : GetCurrentSelectedProfile() ?? settings;
            var error = ValidationProfile?.Invoke(new Profile { FilterName = name, ProfileData = settings });
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error);
                return;
            }
            if (!contents.ContainsKey(name))
                profiles.Items.Add(name);
            contents[name] = settings;
            nameBox.Text = string.Empty;
        }

        public bool IsProfileSelected() => profiles.SelectedItem != null;

        public string GetCurrentSelectedProfile() => profiles.SelectedItem as string;

        /// <summary>
        /// The settings kept under the chosen profile.
        /// </summary>
        public string SelectedProfileData =>
            GetCurrentSelectedProfile() is string name && contents.TryGetValue(name, out var content) ? content : null;
    }
}
