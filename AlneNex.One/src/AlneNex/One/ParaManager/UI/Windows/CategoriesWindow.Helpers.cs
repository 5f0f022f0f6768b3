/*
 * The rest of the categories window: the names its code reads groups and categories by, the
 * category groups the user saves (kept in a file of the tool's folder), the theme it is attached
 * to, and the small helpers of its handlers. Written from the window's code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.UIUtils.Theming;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace AlneNex.One.ParaManager.Models
{
    public partial class CategoryGroup
    {
        public string GroupName
        {
            get => Name;
            set => Name = value;
        }

        public List<CategoryInfo> CategoriesRevit
        {
            get => Categories;
            set => Categories = value;
        }

        /// <summary>A group the window builds itself: it is not saved and cannot be deleted.</summary>
        public bool isGroupEnabled
        {
            get => IsPredefined;
            set => IsPredefined = value;
        }

        public int index
        {
            get => (int)ID;
            set => ID = value;
        }

        public bool isSelected { get; set; }
    }

    public partial class CategoryInfo
    {
        public bool? isSelected
        {
            get => IsChecked;
            set => IsChecked = value;
        }

        public bool haveParent => IsSubCategory;

        /// <summary>The category's first discipline; Undefined when none is known.</summary>
        public CategoryDiscipline revitDiscipline => Disciplines != null && Disciplines.Count > 0 ? Disciplines[0] : CategoryDiscipline.Undefined;
    }
}

namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class CategoriesWindow
    {
        private void ShowConfigurationError(Exception ex) => Support.SessionState.LoggerInstance.LogError(ex);
    }

    internal static class CatFilterInP
    {
        internal static string Type => nameof(Type);
    }

    internal static class StringMatcher
    {
        internal static bool ContainsIgnoreCase(string text, string query) =>
            text != null && text.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    internal static class RevitTaskDialog
    {
        internal static void ShowWarning(string message) => TaskDialog.Show("ParaManager", message);
    }

    internal static class ThemeAware
    {
        internal static void Attach(Window window, Style theme) => window.Style = theme;
    }

    internal static class MainManager
    {
        /// <summary>The theme the add-in's windows follow.</summary>
        internal static Style changeableTheme => WindowTheme.WindowStyle;
    }

    internal static class WindowOwnerExtensions
    {
        /// <summary>Opens the dialog over the window, with its icon.</summary>
        internal static void SetWindowIcon(this Window dialog, Window owner)
        {
            dialog.Owner = owner;
            dialog.Icon = owner.Icon;
        }
    }

    /// <summary>The category groups the user saved, by name and the ids of their categories.</summary>
    internal static class ParameterGroupFilters
    {
        private class SavedGroup
        {
            public string Name { get; set; }
            public List<long> CategoryIds { get; set; }
        }

        private static string FilePath => Path.Combine(Support.SessionState.CurrentFolderHandler.AlneNexAppSubFoldersPath, "CategoryGroups.json");

        internal static bool SaveCategoryGroups(List<CategoryGroup> groups)
        {
            try
            {
                var saved = groups.Select(g => new SavedGroup { Name = g.GroupName, CategoryIds = g.CategoriesRevit.Select(c => c.Id).ToList() }).ToList();
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(saved));
                return true;
            }
            catch (Exception ex)
            {
                Support.SessionState.LoggerInstance.LogError(ex);
                return false;
            }
        }

        /// <summary>The saved groups, their categories taken from the session's list; null when none were saved.</summary>
        internal static List<CategoryGroup> GetCategoryGroups()
        {
            if (!File.Exists(FilePath)) return null;
            var saved = JsonConvert.DeserializeObject<List<SavedGroup>>(File.ReadAllText(FilePath)) ?? new List<SavedGroup>();
            var categories = Support.SessionState.Categories ?? new List<CategoryInfo>();
            return saved.Select(g => new CategoryGroup
            {
                GroupName = g.Name,
                CategoriesRevit = categories.Where(c => g.CategoryIds.Contains(c.Id)).ToList()
            }).ToList();
        }
    }
}
