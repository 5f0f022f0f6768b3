/*
 * A mutable pair of double coordinates U and V; both new UV() and default(UV) give (0, 0).
 */
namespace AlneNex.Revit.SheetsAndViews.Models
{
    public struct UV
    {
        public UV(double u = 0.0, double v = 0.0)
        {
            this._u = u;
            this._v = v;
        }

        private double _u;
        private double _v;

        public double U { readonly get => this._u; set => this._u = value; }
        public double V { readonly get => this._v; set => this._v = value; }
    }
}
