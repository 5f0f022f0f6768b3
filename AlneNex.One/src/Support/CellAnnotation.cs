/*
 * Holds the values for one annotation on a cell: its input type, a text position, four numeric
 * points, a font alignment code, a line width, a border line style kept in two forms, and image
 * placement data. Every member is a plain read-write property with no checks, so any value is
 * stored as given, including negative widths or null references. This class never keeps the two
 * border style properties in step.
 */
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.StyleMapping;

namespace Support
{
    internal class CellAnnotation : CellElementBase
    {
        private InputTypes typeName;
        private double textXPosition;
        private double textYPosition;
        /// <summary>
        /// The four points are independent doubles that start at zero; nothing here orders or
        /// validates them.
        /// </summary>
        private double point1;
        private double point2;
        private double point3;
        private double point4;
        /// <summary>
        /// Stored as a raw int, so any integer is accepted, not only valid alignment codes.
        /// </summary>
        private int fontAlignment;
        private double lineWidth;
        /// <summary>
        /// CellBorderLineStyle and OriginalBorderLineStyle are set separately, and changing one
        /// leaves the other as it was.
        /// </summary>
        private BorderLinestyles cellBorderLineStyle;
        private ExcelLineStyleInfo originalBorderLineStyle;

        private ImagePlacement cellImageInfo;

        public InputTypes TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        public double TextXPosition
        {
            get { return textXPosition; }
            set { textXPosition = value; }
        }
        public double TextYPosition
        {
            get { return textYPosition; }
            set { textYPosition = value; }
        }
        public double Point1
        {
            get { return point1; }
            set { point1 = value; }
        }
        public double Point2
        {
            get { return point2; }
            set { point2 = value; }
        }
        public double Point3
        {
            get { return point3; }
            set { point3 = value; }
        }
        public double Point4
        {
            get { return point4; }
            set { point4 = value; }
        }
        public int FontAlignment
        {
            get { return fontAlignment; }
            set { fontAlignment = value; }
        }
        public double LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }
        public BorderLinestyles CellBorderLineStyle
        {
            get { return cellBorderLineStyle; }
            set { cellBorderLineStyle = value; }
        }
        public ExcelLineStyleInfo OriginalBorderLineStyle
        {
            get { return originalBorderLineStyle; }
            set { originalBorderLineStyle = value; }
        }
        public ImagePlacement CellImageInfo
        {
            get { return cellImageInfo; }
            set { cellImageInfo = value; }
        }
    }
}
