/*
 * Discipline numbering and the contract for a category row in a filterable list, with its name,
 * check state, filter-pass flag, type tags and numeric id.
 */
using System.Collections.Generic;

namespace AlneNex.One.OneFilter.CommonLibrary.UI.Controls
{
    /// <summary>
    /// Values start at 1, so 0 matches no member.
    /// </summary>
    public enum Disciplines
    {
        Architecture = 1,
        Structure = 2,
        Mechanical = 3,
        Electrical = 4,
        Piping = 5,
        Infrastructure = 6,
        General = 7,
        // The colour tab's discipline filter lists these too; no category carries them yet.
        MEP = 8,
        HVAC = 9,
        StructuralReinforcement = 10
    }

    public interface ICategoryViewModel
    {
        string Name { get; set; }

        bool IsSelected { get; set; }

        bool FilterPassed { get; set; }

        List<string> CategoryType { get; set; }

        long CategoryId { get; set; }

        /// <summary>
        /// Whether the row passed the navigator's last filter run.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Whether the category already exists, for the navigator's hide-existing option.
        /// </summary>
        bool IsExisted { get; set; }

        /// <summary>
        /// The categories listed under this one, when it heads a group.
        /// </summary>
        List<ICategoryViewModel> SubCategories { get; set; }

        /// <summary>
        /// Whether the row stands for a category the user made rather than a built-in one.
        /// </summary>
        bool IsCustomCategory { get; set; }
    }
}
