/*
 * Supplies the annotation symbols category title in Revit's running language. The title is looked
 * up once from a fixed table at construction and exposed through AnnotationSymbolsValue, and the
 * static Instance is what the category navigator reads.
 */
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;

namespace AlneNex.One.OneFilter.CommonLibrary.RevitLocalization
{
    public class RevitLocalization
    {
        private readonly string annotationSymbolsTitle;

        /// <summary>
        /// A LanguageType absent from the table makes the indexer throw KeyNotFoundException.
        /// </summary>
        public RevitLocalization(LanguageType revitLanguageType)
        {
            annotationSymbolsTitle = _annotationSymbolsTitleByLanguageType[revitLanguageType];
        }

        public string AnnotationSymbolsValue
        {
            get
            {
                return this.annotationSymbolsTitle;
            }
        }

        private static readonly Dictionary<LanguageType, string> _annotationSymbolsTitleByLanguageType = new Dictionary<LanguageType, string>
        {
            { LanguageType.English_USA, "Annotation Symbols" },
            { LanguageType.English_GB, "Annotation Symbols" },
            { LanguageType.French, "Symboles d'annotation" },
            { LanguageType.German, "Beschriftungssymbole" },
            { LanguageType.Italian, "Simboli di annotazione" },
            { LanguageType.Japanese, "注釈記号" },
            { LanguageType.Korean, "주석 기호" },
            { LanguageType.Polish, "Symbole Adnotacji" },
            { LanguageType.Spanish, "Símbolos de Anotación" },
            { LanguageType.Chinese_Simplified, "注释符号" },
            { LanguageType.Chinese_Traditional, "註釋符號" },
            { LanguageType.Brazilian_Portuguese, "Símbolos de anotação" },
            { LanguageType.Russian, "cимволы аннотаций" },
            { LanguageType.Czech, "znaky poznámky" }
        };

        /// <summary>
        /// Set from Revit's language when the add-in starts (AlneNexOneApplication), before any
        /// window is built; readers dereference it without a check.
        /// </summary>
        internal static RevitLocalization Instance { get; set; }
    }
}
