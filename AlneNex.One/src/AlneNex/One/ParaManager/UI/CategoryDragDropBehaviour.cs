/*
 * Turns any control into a drag source or drop target through attached properties, and routes
 * every event to one shared instance whose fields hold the state of the single drag in progress. A
 * left press arms the drag. A move past the system drag distance starts a blocking DragDrop call,
 * and for its duration the top window also listens so the floating preview keeps following the
 * cursor. A hovered target gets a frame, and a drop onto a parameter row replaces that parameter's
 * selected categories with those matching the source's and may flag it as modified.
 */
using AlneNex.One.ParaManager.Core.Models.Enums;

using AlneNex.One.ParaManager.Models;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace AlneNex.One.ParaManager.UI
{
    public partial class CategoryDragDropBehaviour
    {
        /// <summary>
        /// Press position in top-window coordinates; both the drag-distance test and the preview
        /// offset are measured from it.
        /// </summary>
        private Point _mDragStart;
        /// <summary>
        /// Grab point relative to the drag source's top-left corner, so the preview keeps the same
        /// spot under the cursor.
        /// </summary>
        private Vector _mDraggedOffset;
        /// <summary>
        /// Non-null from a press until the drag ends or the button is released; OnMouseMove starts
        /// a drag only while it is set.
        /// </summary>
        private object _mDraggedItem;
        private DraggedAdorner _mDraggedAdornerDrag;
        private CategoryInsertionAdorner _mInsertionAdorner;
        private Window _mTopWindow;
        private Control _mDragSource;
        private Control _mDropTarget;
        private static CategoryDragDropBehaviour _instance;
        /// <summary>
        /// Custom format name under which the dragged item travels; GetData with this name yields
        /// null for data from other drag sources, and that null is what rejects them.
        /// </summary>
        private readonly DataFormat dragDropControlFormat = DataFormats.GetDataFormat("DragDropControl");

        /// <summary>
        /// Lazily created single instance shared by every attached control, so only one drag is
        /// tracked at a time and the handlers removed below are the same delegates that were added.
        /// </summary>
        private static CategoryDragDropBehaviour Instance
        {
            get
            {
                CategoryDragDropBehaviour categoryDragDropBehaviour = _instance;
                if (categoryDragDropBehaviour == null)
                {
                    categoryDragDropBehaviour = new CategoryDragDropBehaviour();
                    _instance = categoryDragDropBehaviour;
                }
                return categoryDragDropBehaviour;
            }
        }

        public static readonly DependencyProperty IsDropRejectFromOthersProperty =
            DependencyProperty.RegisterAttached("IsDropRejectFromOthers",
                                            typeof(bool),
                                            typeof(CategoryDragDropBehaviour),
                                            new FrameworkPropertyMetadata());

        public static readonly DependencyProperty IsDropRejectFromSelfProperty =
            DependencyProperty.RegisterAttached("IsDropRejectFromSelf",
                                            typeof(bool),
                                            typeof(CategoryDragDropBehaviour),
                                            new FrameworkPropertyMetadata());

        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource",
                                            typeof(bool),
                                            typeof(CategoryDragDropBehaviour),
                                                new PropertyMetadata(false, OnIsDragSourceChanged));

        /// <summary>
        /// Adding the preview mouse handlers is what makes a control draggable; objects that are
        /// not a Control are ignored.
        /// </summary>
        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = d as Control;
            if (uiElement != null)
            {
                var newValue = (bool) e.NewValue;
                if (newValue)
                {
                    uiElement.PreviewMouseLeftButtonDown += Instance.OnMouseLeftButtonDown;
                    uiElement.PreviewMouseLeftButtonUp += Instance.OnMouseLeftButtonUp;
                    uiElement.PreviewMouseMove += Instance.OnMouseMove;
                }
                else
                {
                    uiElement.PreviewMouseLeftButtonDown -= Instance.OnMouseLeftButtonDown;
                    uiElement.PreviewMouseLeftButtonUp -= Instance.OnMouseLeftButtonUp;
                    uiElement.PreviewMouseMove -= Instance.OnMouseMove;
                }
            }
        }

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget",
                                            typeof(bool),
                                            typeof(CategoryDragDropBehaviour),
                                                new PropertyMetadata(false, OnIsDropTargetChanged));

        /// <summary>
        /// Enabling also sets AllowDrop, since WPF raises no drag events on a control without it;
        /// disabling reverses both.
        /// </summary>
        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = d as Control;
            if (uiElement != null)
            {
                var newValue = (bool) e.NewValue;
                if (newValue)
                {
                    uiElement.AllowDrop = true;
                    uiElement.PreviewDragEnter += Instance.OnDragEnter;
                    uiElement.PreviewDragOver += Instance.OnDragOver;
                    uiElement.PreviewDragLeave += Instance.OnDragLeave;
                    uiElement.PreviewDrop += Instance.OnDrop;
                }
                else
                {
                    uiElement.AllowDrop = false;
                    uiElement.PreviewDragEnter -= Instance.OnDragEnter;
                    uiElement.PreviewDragOver -= Instance.OnDragOver;
                    uiElement.PreviewDragLeave -= Instance.OnDragLeave;
                    uiElement.PreviewDrop -= Instance.OnDrop;
                }
            }
        }

        /// <summary>
        /// Template read from the drag source to render the floating preview of the dragged
        /// DataContext.
        /// </summary>
        public static readonly DependencyProperty DragDropTemplateProperty
          = DependencyProperty.RegisterAttached("DragDropTemplate",
                                         typeof(DataTemplate),
                                         typeof(CategoryDragDropBehaviour),
                                         new FrameworkPropertyMetadata());

        public static bool GetIsDropRejectFromOthers(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDropRejectFromOthersProperty);
        }

        public static void SetIsDropRejectFromOthers(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropRejectFromOthersProperty, value);
        }

        public static bool GetIsDropRejectFromSelf(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDropRejectFromSelfProperty);
        }

        public static void SetIsDropRejectFromSelf(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropRejectFromSelfProperty, value);
        }

        public static bool GetIsDragSource(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDragSourceProperty);
        }

        public static void SetIsDragSource(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDragSourceProperty, value);
        }

        public static bool GetIsDropTarget(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsDropTargetProperty);
        }

        public static void SetIsDropTarget(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDropTargetProperty, value);
        }

        public static DataTemplate GetDragDropTemplate(DependencyObject obj)
        {
            return (DataTemplate) obj.GetValue(DragDropTemplateProperty);
        }

        public static void SetDragDropTemplate(DependencyObject obj, DataTemplate value)
        {
            obj.SetValue(DragDropTemplateProperty, value);
        }

        /// <summary>
        /// Records the source, its window and the press point but leaves the event unhandled, so
        /// ordinary clicks and selection still work.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _mDragSource = (Control) sender;
            _mTopWindow = Window.GetWindow(_mDragSource);
            _mDragStart = e.GetPosition(_mTopWindow);

            _mDraggedItem = _mDragSource.DataContext;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_mDraggedItem != null)
            {
                var currentPosition = e.GetPosition(_mTopWindow);

                if (AreClose(_mDragStart, currentPosition))
                {
                    // Example: a press at (120,40) in the window, with the source's top-left at
                    // (100,30), gives an offset of (20,10).
                    _mDraggedOffset = _mDragStart - _mDragSource.TranslatePoint(new Point(0, 0), _mTopWindow);

                    var data = new DataObject(dragDropControlFormat.Name, _mDraggedItem);
                    var oldAllowDrop = _mTopWindow.AllowDrop;

                    // The window accepts drops for the drag's duration so its handlers see the
                    // cursor over areas that are not targets; the previous AllowDrop value is
                    // restored afterwards.
                    _mTopWindow.AllowDrop = true;
                    _mTopWindow.DragEnter += OnTopDragEnter;
                    _mTopWindow.DragOver += OnTopDragOver;
                    _mTopWindow.DragLeave += OnTopDragLeave;
                    // DoDragDrop blocks until the drop completes or is cancelled, so the cleanup
                    // below runs only after the whole drag is over.
                    var effects = DragDrop.DoDragDrop(sender as DependencyObject, data, DragDropEffects.Move);

                    DetachDraggedAdorner();
                    _mTopWindow.AllowDrop = oldAllowDrop;
                    _mTopWindow.DragEnter -= OnTopDragEnter;
                    _mTopWindow.DragOver -= OnTopDragOver;
                    _mTopWindow.DragLeave -= OnTopDragLeave;

                    // Clearing the item disarms the drag, so further moves without a new press
                    // start nothing.
                    _mDraggedItem = null;
                }
            }
        }

        /// <summary>
        /// A release before the drag distance is reached cancels the armed drag.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _mDraggedItem = null;
        }

        /// <summary>
        /// Remembers the hovered control as the drop target; UpdateDragEffects clears it again when
        /// the data lacks this format, and then no frame is created.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            _mDropTarget = (Control) sender;

            var draggedItem = e.Data.GetData(dragDropControlFormat.Name);
            UpdateDragEffects(e);

            if (draggedItem != null)
            {
                var currentPosition = e.GetPosition(_mTopWindow);
                UpdateDraggedAdornerLocation(currentPosition);
                CreateInsertionAdorner();
            }

            // Marking the preview event handled also marks its bubbling pair, so the window's
            // DragEnter handler does not reset the effect to None over a target.
            e.Handled = true;
        }

        /// <summary>
        /// Runs repeatedly while hovering; it moves the preview and repaints the existing frame
        /// without recreating it.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            var draggedItem = e.Data.GetData(dragDropControlFormat.Name);
            UpdateDragEffects(e);

            if (draggedItem != null)
            {
                var currentPosition = e.GetPosition(_mTopWindow);
                UpdateDraggedAdornerLocation(currentPosition);
                UpdateInsertionAdorner();
            }

            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            // A null target means UpdateDragEffects rejected the data on entry or hover, so
            // nothing is copied.
            if (_mDropTarget == null)
            {
                _mDropTarget = null;
                e.Effects = DragDropEffects.None;
                return;
            }

            var draggedItem = e.Data.GetData(dragDropControlFormat.Name);
            if (draggedItem == null)
            {
                e.Handled = true;
                return;
            }

            // Drops onto a whole list copy nothing; only a control whose DataContext is a
            // ParameterInfo receives categories, and only from a ParameterInfo source.
            if (!(_mDropTarget is ItemsControl))
            {
                var targetParameter = _mDropTarget.DataContext as ParameterInfo;
                if (targetParameter != null)
                {
                    var sourceParameter = draggedItem as ParameterInfo;
                    if (sourceParameter != null)
                    {
                        try
                        {
                            CopyCategories(targetParameter, sourceParameter);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Both adorners are removed once the data check passes, so the frame and preview do
            // not linger after the drop.
            DetachDraggedAdorner();
            DetachInsertionAdorner();
            e.Handled = true;
        }

        /// <summary>
        /// Rewrites the target's selection in place: everything is cleared, then each target
        /// category is selected when any source category satisfies ItemCaptureClosure.Matches for
        /// it; categories only the source has are never added.
        /// </summary>
        private static void CopyCategories(ParameterInfo target, ParameterInfo source)
        {
            // Dropping a parameter on itself leaves its selection and state untouched.
            if (target == source)
            {
                return;
            }

            // Snapshot taken before clearing, so the new selection can be compared with the old
            // one.
            var previouslySelected = target.Categories.Where(c => c.IsSelected == true).ToList();
            target.Categories.ForEach(c => c.IsSelected = false);

            foreach (var category in target.Categories)
            {
                var capture = new ItemCaptureClosure();
                capture.Item = category;
                capture.Item.IsSelected = source.Categories.Any(capture.Matches);
            }

            var nowSelected = target.Categories.Where(c => c.IsSelected == true).ToList();
            // State moves only from Existing to Modified. Example: old {A,B} and new {A,C} have
            // equal counts, but C is not in the old list, so the parameter becomes Modified; old
            // {A,B} and new {B,A} match fully and stay Existing.
            if (previouslySelected.Count == nowSelected.Count)
            {
                foreach (var category in nowSelected)
                {
                    var check = new ItemCheckClosure();
                    check.Item = category;
                    if (!previouslySelected.Any(check.Matches) && target.UpdateState == UpdateStates.Existing)
                    {
                        target.UpdateState = UpdateStates.Modified;
                        break;
                    }
                }
            }
            else if (target.UpdateState == UpdateStates.Existing)
            {
                // A different count always means the selection changed, for example old {A,B} and
                // new {A}.
                target.UpdateState = UpdateStates.Modified;
            }

            // Called on every path past the self-drop check, including when the selection did not
            // change.
            target.RefreshAssignedCategories();
        }

        /// <summary>
        /// Only the frame is removed here; the preview stays because the window's handlers keep
        /// moving it.
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            var draggedItem = e.Data.GetData(dragDropControlFormat.Name);

            if (draggedItem != null)
            {
                DetachInsertionAdorner();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Runs only where no target handled the preview event; forcing the effect to None shows
        /// the no-drop cursor there.
        /// </summary>
        private void OnTopDragOver(object sender, DragEventArgs e)
        {
            var currentPosition = e.GetPosition(_mTopWindow);
            UpdateDraggedAdornerLocation(currentPosition);
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Removes the preview whenever a DragLeave reaches the window; the next position update
        /// creates a new one because the field is then null.
        /// </summary>
        private void OnTopDragLeave(object sender, DragEventArgs e)
        {
            DetachDraggedAdorner();
            e.Handled = true;
        }

        private void OnTopDragEnter(object sender, DragEventArgs e)
        {
            var currentPosition = e.GetPosition(_mTopWindow);
            UpdateDraggedAdornerLocation(currentPosition);
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Data without this format clears the target and sets no effect; data that has it leaves
        /// the effects offered by the source, here Move.
        /// </summary>
        private void UpdateDragEffects(DragEventArgs e)
        {
            var draggedData = e.Data.GetData(dragDropControlFormat.Name);
            if (!DropDataAllowed(draggedData))
            {
                _mDropTarget = null;
                e.Effects = DragDropEffects.None;
            }
        }

        private bool DropDataAllowed(object draggedData)
        {
            return draggedData != null;
        }

        /// <summary>
        /// Creates the preview lazily on first use, then positions it. With the earlier offset
        /// (20,10) and press (120,40), a cursor at (150,60) gives x = 30 + 20 = 50 and y = 20 + 10
        /// = 30.
        /// </summary>
        private void UpdateDraggedAdornerLocation(Point point) {
            if (_mDraggedAdornerDrag == null) {
                var layer = AdornerLayer.GetAdornerLayer(_mDragSource);
                _mDraggedAdornerDrag = new DraggedAdorner(_mDraggedItem, GetDragDropTemplate(_mDragSource), _mDragSource, layer);
            }
            var x = (point.X - _mDragStart.X) + _mDraggedOffset.X;
            var y = (point.Y - _mDragStart.Y) + _mDraggedOffset.Y;
            _mDraggedAdornerDrag.SetOffsets(x, y);
        }

        private void DetachDraggedAdorner() {
            if (_mDraggedAdornerDrag != null) {
                _mDraggedAdornerDrag.Detach();
                _mDraggedAdornerDrag = null;
            }
        }

        private void CreateInsertionAdorner() {
            // A frame is created only when the entry passed the data check and the target is still
            // set.
            if (_mDropTarget != null) {
                var layer = AdornerLayer.GetAdornerLayer(_mDropTarget);
                _mInsertionAdorner = new CategoryInsertionAdorner(_mDropTarget, layer);
            }
        }

        private void UpdateInsertionAdorner() {
            if (_mInsertionAdorner != null) {
                // InvalidateVisual makes the frame redraw at the target's current size.
                _mInsertionAdorner.InvalidateVisual();
            }
        }

        private void DetachInsertionAdorner() {
            if (_mInsertionAdorner != null) {
                _mInsertionAdorner.Detach();
                _mInsertionAdorner = null;
            }
        }

        /// <summary>
        /// True once the cursor has moved at least the system drag distance on either axis; a
        /// purely horizontal move of the minimum horizontal distance is enough to start the drag.
        /// </summary>
        private static bool AreClose(Point point1, Point point2) {
            return Math.Abs(point2.X - point1.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(point2.Y - point1.Y) >= SystemParameters.MinimumVerticalDragDistance;
        }

        private sealed partial class ItemCaptureClosure
        {
            /// <summary>
            /// Category compared by Matches; the loops above create a new closure for each
            /// category.
            /// </summary>
            public CategoryInfo Item;
        }

        private sealed partial class ItemCheckClosure
        {
            public CategoryInfo Item;
        }
    }
}
