/*
 * The semi-transparent preview of the dragged item that follows the cursor during a category
 * drag: the item drawn with the drag template, placed on the adorner layer at the offsets
 * CategoryDragDropBehaviour gives it. Written from that caller.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AlneNex.One.ParaManager.UI
{
    public class DraggedAdorner : Adorner
    {
        private readonly ContentPresenter _contentPresenter;
        private readonly AdornerLayer _adornerLayer;
        private double _left;
        private double _top;

        public DraggedAdorner(object dragDropData, DataTemplate dragDropTemplate, UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        {
            _adornerLayer = adornerLayer;
            _contentPresenter = new ContentPresenter { Content = dragDropData, ContentTemplate = dragDropTemplate, Opacity = 0.7 };
            IsHitTestVisible = false;
            _adornerLayer.Add(this);
        }

        public void SetOffsets(double left, double top)
        {
            _left = left;
            _top = top;
            _adornerLayer.Update(AdornedElement);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _contentPresenter.Measure(constraint);
            return _contentPresenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index) => _contentPresenter;

        protected override int VisualChildrenCount => 1;

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_left, _top));
            return result;
        }

        public void Detach()
        {
            _adornerLayer.Remove(this);
        }
    }
}
