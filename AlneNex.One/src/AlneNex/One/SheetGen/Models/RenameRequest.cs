/*
 * Carries the four text inputs of a rename: a prefix, a suffix, and a search text with its
 * replacement. All four stay settable after construction.
 */
namespace AlneNex.One.SheetGen.Models;
public class RenameRequest
{
    public RenameRequest(string prefix, string suffix, string replace, string replaceWith)
    {
        Prefix = prefix;
        Suffix = suffix;
        Replace = replace;
        ReplaceWith = replaceWith;
    }

    public string Prefix { set; get; }
    public string Suffix { set; get; }
    public string Replace { set; get; }
    public string ReplaceWith { set; get; }
}
