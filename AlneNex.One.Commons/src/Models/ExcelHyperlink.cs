/*
 * A link written into a cell that has no value: its target address and the text shown.
 */
namespace AlneNex.One.Commons.Models
{
    public class ExcelHyperlink
    {
        private string _address;
        private string _textToDisplay;

        public string Address { get => _address; set => _address = value; }
        public string TextToDisplay { get => _textToDisplay; set => _textToDisplay = value; }
    }
}
