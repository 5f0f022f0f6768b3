// Replacement for netDxf (outside library, not served): a drawing layer with its colour.
namespace netDxf.Tables
{
    public class Layer
    {
        public Layer(string name) => Name = name;

        /// <summary>A new layer "0", the layer every drawing has.</summary>
        public static Layer Default => new Layer("0");

        public string Name { get; }
        public AciColor Color { get; set; } = AciColor.Default;
    }
}
