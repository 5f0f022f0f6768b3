/*
 * Declares one parameterless Export call, so implementers hold whatever data they export.
 */
namespace AlneNex.One.Commons.Interfaces
{
    public interface IExcelExporter
    {
        void Export();
    }
}
