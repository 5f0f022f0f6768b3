/*
 * Completion callbacks: ExecutionFinished, whose delete flag defaults to false, and
 * ExcutionFailed.
 */
namespace AlneNex.One.SheetGen.Models.Interfaces;
public interface IExecutable
{
    void ExecutionFinished(bool isDelete = false);

    void ExcutionFailed();
}
