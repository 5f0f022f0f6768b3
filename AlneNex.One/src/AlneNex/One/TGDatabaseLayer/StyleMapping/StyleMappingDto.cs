/*
 * How the spreadsheet's styles become Revit styles. A cell border's Excel line style falls into a
 * weight (BorderLinestyles: hairline, thin, dotted and dashed lines are thin; the medium ones
 * medium; thick and double lines thick), and each weight draws with a Revit line style, by
 * default "Thin Lines", "Medium Lines" and "Wide Lines". A cell's font (name, size, bold, italic)
 * draws with a text note type named after it unless the mapping names another. The mapping is
 * kept with the project's links, and a font met for the first time is added to it.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using Syncfusion.XlsIO;

namespace AlneNex.One.TGDatabaseLayer.StyleMapping
{
    public enum BorderLinestyles
    {
        None,
        Thin,
        Medium,
        Thick
    }

    /// <summary>
    /// One side of a cell as the workbook draws it.
    /// </summary>
    public class ExcelLineStyleInfo
    {
        public ExcelLineStyle LineStyle { get; set; }

        public System.Drawing.Color Color { get; set; }

        public BorderLinestyles Weight => LineStyle switch
        {
            ExcelLineStyle.None => BorderLinestyles.None,
            ExcelLineStyle.Medium or ExcelLineStyle.Medium_dashed or ExcelLineStyle.Medium_dash_dot
                or ExcelLineStyle.Medium_dash_dot_dot or ExcelLineStyle.Slanted_dash_dot => BorderLinestyles.Medium,
            ExcelLineStyle.Thick or ExcelLineStyle.Double => BorderLinestyles.Thick,
            _ => BorderLinestyles.Thin
        };
    }

    public class LineStyleMap : ModelBase
    {
        private string _revitLineStyle;

        public BorderLinestyles Border { get; set; }

        public string RevitLineStyle
        {
            get => _revitLineStyle;
            set => SetProperty(ref _revitLineStyle, value);
        }
    }

    public class TextStyleMap : ModelBase
    {
        private string _revitTextType;

        public string ExcelFont { get; set; }

        public string RevitTextType
        {
            get => _revitTextType;
            set => SetProperty(ref _revitTextType, value);
        }
    }

    public class StyleMappingDto
    {
        public List<LineStyleMap> LineStyles { get; set; } = new List<LineStyleMap>();

        public List<TextStyleMap> TextStyles { get; set; } = new List<TextStyleMap>();

        public static StyleMappingDto CreateDefault()
        {
            var dto = new StyleMappingDto();
            foreach (var border in new[] { BorderLinestyles.Thin, BorderLinestyles.Medium, BorderLinestyles.Thick })
                dto.LineStyles.Add(new LineStyleMap { Border = border, RevitLineStyle = DefaultLineStyle(border) });
            return dto;
        }

        public static string DefaultLineStyle(BorderLinestyles border) => border switch
        {
            BorderLinestyles.Medium => "Medium Lines",
            BorderLinestyles.Thick => "Wide Lines",
            _ => "Thin Lines"
        };

        /// <summary>
        /// The name of a cell font as the mapping keys it: "Arial 10pt Bold Italic".
        /// </summary>
        public static string FontKey(string fontName, double size, bool bold, bool italic) =>
            $"{fontName} {size:0.#}pt{(bold ? " Bold" : string.Empty)}{(italic ? " Italic" : string.Empty)}";

        public string LineStyleFor(BorderLinestyles border)
        {
            var name = LineStyles.FirstOrDefault(l => l.Border == border)?.RevitLineStyle;
            return string.IsNullOrWhiteSpace(name) ? DefaultLineStyle(border) : name;
        }

        public string TextStyleFor(string fontKey)
        {
            var map = TextStyles.FirstOrDefault(t => t.ExcelFont == fontKey);
            if (map == null)
                TextStyles.Add(map = new TextStyleMap { ExcelFont = fontKey, RevitTextType = fontKey });
            return string.IsNullOrWhiteSpace(map.RevitTextType) ? fontKey : map.RevitTextType;
        }
    }
}
