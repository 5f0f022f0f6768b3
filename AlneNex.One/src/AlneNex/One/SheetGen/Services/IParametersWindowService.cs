/*
 * Shows a parameters window for a sheet type derived from SheetModelBase.
 */
namespace AlneNex.One.SheetGen.Services;
public interface IParametersWindowService<TSheet> where TSheet : SheetModelBase
{
    bool? ShowWindow();
}
