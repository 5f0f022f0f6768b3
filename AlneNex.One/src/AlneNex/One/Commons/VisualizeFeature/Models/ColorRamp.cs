/*
 * Describes a named colour gradient used to colour model elements, and raises PropertyChanged when
 * Name or Brush is replaced so WPF bindings refresh. A ramp is built either from a list of
 * colours, spread evenly from top to bottom as a vertical linear gradient, or from a brush that is
 * passed in ready-made. StartColor and EndColor take the colour of that brush's lowest-offset and
 * highest-offset stops, or its one colour for a solid brush. The KnownType list lets data-contract
 * serialization handle the concrete brush types behind the abstract Brush property, and the
 * derived colours are left out of serialization.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;

namespace AlneNex.One.Commons.VisualizeFeature.Models;

[Serializable]
[KnownType(typeof(MatrixTransform))]
[KnownType(typeof(Matrix))]
[KnownType(typeof(Color))]
[KnownType(typeof(GradientBrush))]
[KnownType(typeof(SolidColorBrush))]
[KnownType(typeof(LinearGradientBrush))]
public class ColorRamp : INotifyPropertyChanged
{
    public ColorRamp()
    { }

    public ColorRamp(string name, params Color[] colors)
    {
        _name = name;

        var gradientBrush = new LinearGradientBrush();
        // StartPoint and EndPoint are relative to the painted area, so the colour runs from top to
        // bottom.
        gradientBrush.StartPoint = new Point(0.5, 0);
        gradientBrush.EndPoint = new Point(0.5, 1);

        // Stops get evenly spaced offsets. With three colours, segment is 0.5 and the offsets are
        // 0, 0.5 and 1. With a single colour, only the stop at 0 is added before the position
        // advances.
        int colorCount = colors.Count();
        double segment = 1.0 / (colorCount - 1);
        double currentPosition = 0;
        foreach (var color in colors)
        {
            var Stop = new GradientStop(color, currentPosition);
            gradientBrush.GradientStops.Add(Stop);
            currentPosition += segment;
        }
        _brush = gradientBrush;
    }

    public ColorRamp(string name, Brush gradientBrush)
    {
        _name = name;
        _brush = gradientBrush;
    }
    private string _name;

    public string Name
    {
        get { return _name; }
        set { _name = value; OnPropertyChanged("Name"); }
    }
    private Brush _brush;

    public Brush Brush
    {
        get { return _brush; }
        set { _brush = value; _startColor = default; _endColor = default; OnPropertyChanged("Brush"); }
    }

    [IgnoreDataMember]

    private Color _startColor;

    [IgnoreDataMember]
    public Color StartColor
    {
        get
        {
            // The colour is computed on the first read that finds a stop or a solid colour, and it
            // is kept until Brush is replaced. A null brush or another brush type leaves the default colour.
            if (_startColor == default)
            {
                var brush = Brush;
                if (brush as GradientBrush is GradientBrush gradientBrush)
                {
                    _startColor = gradientBrush.GradientStops.OrderBy(stop => stop.Offset).First().Color;
                }
                else if (brush as SolidColorBrush is SolidColorBrush solidColorBrush)
                {
                    _startColor = solidColorBrush.Color;
                }
            }
            return _startColor;
        }
    }

    [IgnoreDataMember]

    private Color _endColor;
    [IgnoreDataMember]
    public Color EndColor
    {
        get
        {
            if (_endColor == default)
            {
                var brush = Brush;
                if (brush as GradientBrush is GradientBrush gradientBrush)
                {
                    _endColor = gradientBrush.GradientStops.OrderByDescending(stop => stop.Offset).First().Color;
                }
                else if (brush as SolidColorBrush is SolidColorBrush solidColorBrush)
                {
                    _endColor = solidColorBrush.Color;
                }
            }
            return _endColor;
        }
    }

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The delegate is copied to a local first, so a handler removed between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    protected void OnPropertyChanged(string name = "")
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
