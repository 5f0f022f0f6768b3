/*
 * Service contracts of the sheet manager that the view models take from the container: sheet and
 * placeholder model creators and parameter services, and the create and parameters windows.
 */

namespace AlneNex.One.SheetGen.Services;

public interface ISheetInfoCreator : ISheetModelCreator<SheetInfo>
{
}

public interface IPlaceholderSheetCreator : ISheetModelCreator<PlaceholderSheet>
{
}

public interface ISheetInfoParameterService : ISheetParameterService<SheetInfo>
{
}

public interface ICreateSheetWindowsService : ICreateWindowsService<SheetInfo>
{
}

public interface ICreatePlaceholderWindowsService : ICreateWindowsService<PlaceholderSheet>
{
}

public interface ISheetParametersWindowService : IParametersWindowService<SheetInfo>
{
}

public interface IPlaceholderParametersWindowService : IParametersWindowService<PlaceholderSheet>
{
}
