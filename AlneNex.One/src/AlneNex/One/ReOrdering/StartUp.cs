/*
 * Registers the reordering dialogs in the shared DI container as transient, so each resolve builds
 * a new window instance. ConfigureServices must run before any of these interfaces is resolved.
 */
using AlneNex.Commons.Profiles.UI.ValidationRules;
using AlneNex.One.Commons.Container;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.UI.Windows;
using AlneNex.One.ReOrdering.UI.Windows;
using Support;

namespace AlneNex.One.ReOrdering;

public class StartUp
{
    public StartUp() { }

    /// <summary>
    /// The container's fluent return value is discarded, because only the registrations matter.
    /// </summary>
    public void ConfigureServices() =>
        _ = ContainerHolder.Container
            .RegisterTransient<INewName, NewNameWindow>()
            .RegisterTransient<ISaveRule, SaveRuleWindow>()
            .RegisterTransient<ICreateRule, RulesWindow>()
            .RegisterTransient<IOrderManually, OrderManually>()
            .RegisterTransient<IOrderManually, OrderManually>()
            .RegisterTransient<IProgressWindow, ProgressWindow>()
            .RegisterTransient<IExportFinished, ExportFinished>()
            .RegisterTransient<IApplyColorToViewsProgress, ApplyingColorProgressWindow>()
            .RegisterTransient<IApplyToViewsWindow, ApplyToViewsWindow>()
            ;
}
