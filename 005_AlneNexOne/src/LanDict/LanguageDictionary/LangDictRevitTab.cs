/*
 * Exposes two tooltip texts as static properties, each looked up again through TextResources.fl
 * with a fixed key on every read.
 */
using App.Metadata;

namespace AlneNex.One.LanDict.LanguageDictionary;

public static class LangDictRevitTab
{
    public static string SectionBoxToolTip => TextResources.fl("Common-Revit-Panel-SectionBoxTip");

    public static string ViewAlignerToolTip => TextResources.fl("Common-Revit-Panel-ViewAlignerTip");
}
