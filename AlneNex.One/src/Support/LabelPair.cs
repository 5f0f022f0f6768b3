/*
 * A mutable label and value pair held in public fields.
 */
namespace Support
{
    internal class LabelPair
    {
        public string label;
        public string value;

        public LabelPair()
        {
        }
    }
}
