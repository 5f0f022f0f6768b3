/*
 * A view template offered for the new views; ViewTemplate.none (id -1) stands for no template.
 */
using AlneNex.One.LanguageDictionary;

namespace AlneNex.RoomPro.Models
{
    public class ViewTemplate : ModelObject
    {
        public static readonly ViewTemplate none = new ViewTemplate { Name = LangDictQV.None };

        public string ViewTemplateName => Name;
    }
}
