/*
 * The rest of ModifyInfo: the names the rename dialog and the view models use for its suffix,
 * find text and match test, and the choice to strip a prefix already there before adding it.
 * Written from those callers.
 */
namespace AlneNex.One.ParaManager.Models
{
    public partial class ModifyInfo
    {
        public string Suffix
        {
            get => Sufix;
            set => Sufix = value;
        }

        public string ReplaceText
        {
            get => Replace;
            set => Replace = value;
        }

        /// <summary>True when the find text matches part of the name.</summary>
        public bool IsMatch(string name) => !string.IsNullOrEmpty(Replace) && HasMatch(name);

        /// <summary>Strip the prefix's length from every name before the prefix is added again.</summary>
        public bool Reset { get; set; }
    }
}
