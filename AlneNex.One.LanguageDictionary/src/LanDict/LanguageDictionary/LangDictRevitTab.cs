/*
 * Exposes two tooltip texts as static properties, each looked up again through TextResources.GetResourceByKey
 * with a fixed key on every read.
 */
using App.Metadata;

namespace AlneNex.One.LanDict.LanguageDictionary;

public static class LangDictRevitTab
{
    public static string SectionBoxToolTip => TextResources.GetResourceByKey("Common-Revit-Panel-SectionBoxTip");

    public static string ViewAlignerToolTip => TextResources.GetResourceByKey("Common-Revit-Panel-ViewAlignerTip");
}
