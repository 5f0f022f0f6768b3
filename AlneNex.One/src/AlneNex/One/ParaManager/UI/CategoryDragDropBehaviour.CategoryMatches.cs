/*
 * The rest of CategoryDragDropBehaviour: the category comparisons its copy step makes. Written
 * from CopyCategories: a target category is taken when the source has it selected, and a selection
 * is unchanged when every category in it was selected before.
 */
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.UI
{
    public partial class CategoryDragDropBehaviour
    {
        private sealed partial class ItemCaptureClosure
        {
            /// <summary>The source category is the same category and is selected.</summary>
            public bool Matches(CategoryInfo sourceCategory) => sourceCategory.IsSelected == true && sourceCategory.Id == Item.Id;
        }

        private sealed partial class ItemCheckClosure
        {
            public bool Matches(CategoryInfo category) => category.Id == Item.Id;
        }
    }
}
