/*
 * The marker entries SubItems puts before a list of views: the entry that selects all of them, the
 * one that deletes all of them, and the graphic shown after either.
 */
namespace AlneNex.One.QuickViews.Models;

public class SelectAll
{
    public string Name => AlneNex.One.LanguageDictionary.LangDictQV.OpenAll;
}

public class DeleteAll
{
    public string Name => AlneNex.One.LanguageDictionary.LangDictQV.DeleteAll;
}

public class Graphic
{
}
