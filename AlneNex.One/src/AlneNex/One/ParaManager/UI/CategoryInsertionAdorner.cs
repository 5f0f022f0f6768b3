/*
 * Draws a 2-pixel frame in a fixed colour around a drop target while a drag hovers over it. The
 * constructor adds the adorner to the given layer and Detach removes it. The frozen pen is shared
 * by all instances, and hit testing is off so the frame never takes the drag events.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace AlneNex.One.ParaManager.UI
{
    public class CategoryInsertionAdorner : Adorner
    {
        private readonly AdornerLayer _mAdornerLayer;
        private static readonly Pen Mpen;
        static CategoryInsertionAdorner()
        {
            var pen = new Pen();
            pen.Brush = new SolidColorBrush(Color.FromRgb(241, 199, 120));
            pen.Thickness = 2;
            Mpen = pen;
            Mpen.Freeze();
        }

        public CategoryInsertionAdorner(UIElement adornedElement, AdornerLayer adornerLayer)
          : base(adornedElement)
        {
            _mAdornerLayer = adornerLayer;
            IsHitTestVisible = false;
            _mAdornerLayer.Add(this);
        }

        /// <summary>
        /// For a 200×30 element the corners become (1,0), (200,0), (200,27) and (1,27): the left
        /// edge is moved in 1 pixel and the bottom raised 3.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect rect = new Rect(AdornedElement.RenderSize);
            Vector vector = rect.BottomLeft - new Point(-1, 3);
            Vector vector2 = rect.TopLeft - new Point(-1, 0);
            Vector vector3 = rect.BottomRight - new Point(0, 3);
            drawingContext.DrawLine(CategoryInsertionAdorner.Mpen, (Point) vector, (Point) vector3);
            drawingContext.DrawLine(CategoryInsertionAdorner.Mpen, rect.TopRight, (Point) vector3);
            drawingContext.DrawLine(CategoryInsertionAdorner.Mpen, (Point) vector2, (Point) vector);
            drawingContext.DrawLine(CategoryInsertionAdorner.Mpen, rect.TopRight, (Point) vector2);
        }

        public void Detach()
        {
            _mAdornerLayer.Remove(this);
        }
    }
}
