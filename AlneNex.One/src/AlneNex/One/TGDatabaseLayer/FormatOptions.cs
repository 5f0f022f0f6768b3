/*
 * Holds one print format choice, whether output is black and white, as a model whose setter goes
 * through its base class.
 */
namespace AlneNex.One.TGDatabaseLayer
{
    using AlneNex.One.Commons.Models;

    /// <summary>
    /// Represents the format options for the SheetAndNamedRange.
    /// </summary>
    public class FormatOptions : ModelBase
    {
        /// <summary>
        /// Backing field of <see cref="BlackAndWhite"/>.
        /// </summary>
        private bool _blackAndWhite;

        /// <summary>
        /// Represents whether the color is printable or the black and white printing is set.
        /// </summary>
        public bool BlackAndWhite
        {
            get => this._blackAndWhite;
            // Passing the field by ref lets SetProperty perform the store itself.
            set => this.SetProperty(ref this._blackAndWhite, value);
        }
    }
}
