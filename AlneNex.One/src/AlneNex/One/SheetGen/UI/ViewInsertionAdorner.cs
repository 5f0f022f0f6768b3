/*
 * Marks where a dragged view will land with a rounded outline; the constructor adds it to the
 * given adorner layer and Detach removes it.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace AlneNex.One.SheetGen.UI;

public class ViewInsertionAdorner : Adorner
{
    private readonly AdornerLayer _adornerLayer;
    private static readonly Pen insertionPen;

    static ViewInsertionAdorner()
    {
        insertionPen = new Pen(new SolidColorBrush(Color.FromRgb(241, 199, 120)), 2);
        insertionPen.Freeze();
    }

    public ViewInsertionAdorner(UIElement adornedElement, AdornerLayer adornerLayer) : base(adornedElement)
    {
        _adornerLayer = adornerLayer;
        // Ignores hit tests so the marker never blocks drops on elements beneath it.
        IsHitTestVisible = false;
        _adornerLayer.Add(this);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var bounds = new Rect(AdornedElement.RenderSize);

        // Subtracting (-1, 3) from the bottom-left moves the point 1 right and 3 up, so for a
        // 100x20 element the outline starts at (1, 17) and spans another 100x20, lying mostly
        // below the element.
        var offset = bounds.BottomLeft - new Point(-1, 3);
        var insertionRect = new Rect(
            new Point(offset.X, offset.Y),
            bounds.Size
        );

        drawingContext.DrawRoundedRectangle(null, insertionPen, insertionRect, 3, 3);
    }

    public void Detach()
    {
        _adornerLayer.Remove(this);
    }
}
