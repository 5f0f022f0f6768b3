/*
 * Lets the user pick one colour and writes it to the XyzColor of every instance in the list, then
 * closes the window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core.Models;

namespace AlneNex.One.ReOrdering.Core.ViewModels;

public class ColorizeRowViewModel : ViewModelBase
{
    private Color _color;
    private double colorLightness;
    private readonly List<Instance> _collections;

    public ColorizeRowViewModel(List<Instance> collections, Window wnd)
    {
        // Only a single instance seeds the picker with its current XyzColor. With several
        // instances, Color keeps its default.
        if (collections.Count == 1)
            Color = collections.First().Color;

        Window = wnd;
        _collections = collections;
    }

    /// <summary>
    /// The dialog this view model closes when the colour is applied.
    /// </summary>
    public Window Window { get; }

    public CommandBase ApplyCommand => new ActionCommand(DoApply, DoEvaluateApply);

    public Color Color
    {
        get => _color;
        set
        {
            _color = value;
            OnPropertyChanged(() => Color);
        }
    }

    public double ColorLightness
    {
        get => colorLightness;
        set
        {
            colorLightness = value;
            OnPropertyChanged(() => ColorLightness);
        }
    }

    /// <summary>
    /// Always returns true, so the apply command is never disabled.
    /// </summary>
    private bool DoEvaluateApply(object G)
    {
        return true;
    }

    private void DoApply()
    {
        if (_collections != null)
        {
            var dbColor = Color;
            // Every instance receives the same colour value.
            _collections.ForEach(instance => instance.Color = dbColor);
        }

        // The window closes even when there is no list to update.
        Window.Close();
    }
}
