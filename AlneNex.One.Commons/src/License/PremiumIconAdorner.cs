/*
 * Adorner that draws one TextBlock, styled by the PremiumTextBlock resource, beside the adorned
 * element. Measure gives the text block's own size. Arrange places it either at the right edge of
 * a ContentPresenter or at a point chosen from the icon position and shifted by the margin.
 */
using AlneNex.One.Commons.ControlExtender;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AlneNex.One.Commons.License
{
    public class PremiumIconAdorner : Adorner
    {
        TextBlock textBlock;
        private readonly Thickness _margin;
        private readonly PremiumIndicatorPoistions _iconPosition = PremiumIndicatorPoistions.Right;

        public PremiumIconAdorner(UIElement adornedElement,  PremiumIndicatorPoistions iconPosition, Thickness margin) : base(adornedElement)
        {
            _iconPosition = iconPosition;
            _margin = margin;
            var fe = adornedElement.GetFrameworkElement();
            // FindResource throws when the key is not found, so the style must be reachable from
            // the adorned element.
            textBlock = new TextBlock() { Style = fe.FindResource("PremiumTextBlock") as Style };
            AddVisualChild(textBlock);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                // Exactly one visual child, the text block, which GetVisualChild returns for every
                // index.
                return 1;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return textBlock;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            textBlock.Measure(constraint);
            return textBlock.DesiredSize;
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Adjust position when a ContentPresenter is the AdornedElement, consider -5px point for the named content presenter

            var contentControl = this.AdornedElement as ContentPresenter;
            if (contentControl != null)
            {
                // For a ContentPresenter, position and margin are ignored: the icon goes at the
                // presenter's desired width and 2 px up. One named contentPresenter moves it 5 px
                // left and lets clicks pass through, e.g. width 120 gives x 115.
                bool isContentPresenter = contentControl.Name == "contentPresenter";

                if (isContentPresenter) textBlock.IsHitTestVisible = false;

                var contPreAdjust = isContentPresenter ? -5 : 0;

                textBlock.Arrange(new Rect(new Point(contentControl.DesiredSize.Width + contPreAdjust, -2), textBlock.DesiredSize));
                return finalSize;
            }


            textBlock.Arrange(new Rect(GetPosition(), textBlock.DesiredSize));
            return finalSize;
        }
        private Point GetPosition()
        {
            var textWidth = textBlock.DesiredSize.Width;
            var textHeight = textBlock.DesiredSize.Height;

            var adornedElementRect = this.AdornedElement.GetRect();
            Point originPoint;
            switch (_iconPosition)
            {
                case PremiumIndicatorPoistions.Left:
                    originPoint = PlaceTextBlockOnAdorner(this.AdornedElement, textBlock, true);
                    break;
                case PremiumIndicatorPoistions.TopRight:
                    // TopRight centres the icon vertically on the top edge at the right corner.
                    // TopLeft does the same with the icon's right edge on the left corner.
                    originPoint = new Point(adornedElementRect.TopRight.X, adornedElementRect.TopRight.Y - (textHeight / 2));
                    break;
                case PremiumIndicatorPoistions.TopLeft:
                    originPoint = new Point(adornedElementRect.TopLeft.X - textWidth, adornedElementRect.TopLeft.Y - (textHeight / 2));
                    break;
                default:
                    originPoint = PlaceTextBlockOnAdorner(this.AdornedElement, textBlock, false);
                    break;
            }

            // Left and Top push right and down, Right and Bottom push left and up; e.g. margin
            // 4,0,0,0 moves the icon 4 px right.
            return new Point(originPoint.X + _margin.Left - _margin.Right, originPoint.Y + _margin.Top - _margin.Bottom);
        }


        /// <summary>
        /// The local named x holds the vertical centre. E.g. a rect at 10,20 of size 100 by 40
        /// gives 10,40 here and 110,40 from GetRightCenter.
        /// </summary>
        public static Point GetLeftCenter(UIElement adornedElement)
        {
            var rect = adornedElement.GetRect();
            var x = rect.Y + rect.Height / 2;
            return new Point(rect.X, x);
        }
        public static Point GetRightCenter(UIElement adornedElement)
        {
            var rect = adornedElement.GetRect();
            var x = rect.Y + rect.Height / 2;
            return new Point(rect.Right, x);
        }


        /// <summary>
        /// Place textBlock on right or left of the Adorner (mainElement Example: ComboBox)
        /// </summary>
        /// <param name="adorner">mainElement (ComboBox)</param>
        /// <param name="textBlock">adornElement (PremiumTextBlock)</param>
        /// <param name="placeOnLeft">False: place on right</param>
        /// <returns></returns>
        public static Point PlaceTextBlockOnAdorner(UIElement adorner, TextBlock textBlock, bool placeOnLeft)
        {
            // Unlike the top cases, this uses ActualWidth and ActualHeight, the sizes from the
            // text block's last arrange. With a 16 by 16 block and the rect above, left placement
            // gives -6,32.
            var mainAdornerRect = placeOnLeft ? GetLeftCenter(adorner) : GetRightCenter(adorner);
            return new Point(mainAdornerRect.X - (placeOnLeft ? textBlock.ActualWidth : 0),
                mainAdornerRect.Y - textBlock.ActualHeight / 2);
        }
    }
}
