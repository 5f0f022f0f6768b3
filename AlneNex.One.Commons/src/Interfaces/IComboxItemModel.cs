namespace AlneNex.One.Commons.Interfaces
{
    /// <summary>
    /// The dummy item that is able to handle most of the cases.
    /// </summary>
    public interface IComboxItemModel
    {
        /// <summary>
        /// The name parameter for the <see cref="System.Windows.Controls.ComboBox"/>.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Is selected.
        /// </summary>
        bool? IsChecked { get; set; }
    }
}
