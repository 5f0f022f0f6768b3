/*
 * The selection tabs' labels and messages (written from their callers), whose texts the code hides:
 * each gives its own name.
 */
namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    public static class locals_helper
    {
        public static class locals
        {
            public static string status_details => nameof(status_details);
            public static string label_hide_selection_only => nameof(label_hide_selection_only);
            public static string resetViewBasesFilterText_header => nameof(resetViewBasesFilterText_header);
            public static string label_ids_with_line_break => nameof(label_ids_with_line_break);
            public static string label_select_prompt => nameof(label_select_prompt);
            public static string model_all_word => nameof(model_all_word);
            public static string label_architecture => nameof(label_architecture);
            public static string label_structural => nameof(label_structural);
            public static string label_hvac => nameof(label_hvac);
            public static string label_electrical => nameof(label_electrical);
            public static string label_plumbing => nameof(label_plumbing);
            public static string label_infrastructure => nameof(label_infrastructure);
            public static string label_other => nameof(label_other);
        }
    }
}
