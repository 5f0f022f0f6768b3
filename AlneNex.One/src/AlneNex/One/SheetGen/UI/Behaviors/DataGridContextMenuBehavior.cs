/*
 * Opens one of two context menus from resources when the user right-clicks a DataGrid: a header
 * menu over column headers and a row menu elsewhere. The behavior hooks the grid's tunneling
 * right-button event while attached and unhooks it on detach. The menus are looked up by the keys
 * held in its two dependency properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Logs;
using AlneNex.One.Commons.UI.UserControls;
using Microsoft.Xaml.Behaviors;

namespace AlneNex.One.SheetGen.UI.Behaviors
{
    public class DataGridContextMenuBehavior : Behavior<DataGrid>
    {
        public static readonly DependencyProperty RowContextMenuKeyProperty =
            DependencyProperty.Register(
                nameof(RowContextMenuKey),
                typeof(string),
                typeof(DataGridContextMenuBehavior));

        public static readonly DependencyProperty HeaderContextMenuKeyProperty =
            DependencyProperty.Register(
                nameof(HeaderContextMenuKey),
                typeof(string),
                typeof(DataGridContextMenuBehavior));

        public string RowContextMenuKey
        {
            get => (string)GetValue(RowContextMenuKeyProperty);
            set => SetValue(RowContextMenuKeyProperty, value);
        }

        public string HeaderContextMenuKey
        {
            get => (string)GetValue(HeaderContextMenuKeyProperty);
            set => SetValue(HeaderContextMenuKeyProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseRightButtonDown -= OnPreviewMouseRightButtonDown;
            base.OnDetaching();
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (AssociatedObject is null)
                {
                    return;
                }
                var depObj = (DependencyObject)e.OriginalSource;

                string key = string.Empty;

                // Climbs the visual tree to the nearest row or column header. If neither encloses
                // the click, for example on empty grid space, the loop ends with null, and that
                // case also gets the row menu.
                while (depObj is not null && depObj is not (DataGridRow or DataGridColumnHeader))
                {
                    depObj = VisualTreeHelper.GetParent(depObj);
                }

                if (depObj is DataGridColumnHeader)
                {
                    key = HeaderContextMenuKey;
                }
                else if (depObj is null || depObj is DataGridRow)
                {
                    key = RowContextMenuKey;
                }
                else
                {
                    return;
                }

                // TryFindResource searches the grid, its ancestors and the application resources.
                // If the key names no ContextMenu, nothing opens and the event stays unhandled, so
                // default right-click processing continues. Marking the event handled after
                // opening keeps that processing from also acting on the click.
                if (AssociatedObject.TryFindResource(key) is ContextMenu menu)
                {
                    menu.PlacementTarget = AssociatedObject;
                    menu.Placement = PlacementMode.MousePoint;
                    menu.IsOpen = true;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the tree walk or the lookup is logged instead of escaping the
                // input handler.
                GeneralFunction.GetService<ICustomLogger>()?.Error(ex);
            }
        }
    }
}
