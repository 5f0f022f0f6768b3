/*
 * Attached properties that run a view-model command when certain keys are pressed in a DataGrid.
 * All state lives in static fields, so every element using these properties shares one command,
 * one key set and one grid. Setting Command moves the PreviewKeyDown handler to that element, and
 * setting Keys replaces the key set for all of them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Support
{
    /// <summary>
    /// A Command attached to a DataGrid that allows binding button keys to Commands in ViewModel.
    /// </summary>
    internal class AttachedKeyCommand
    {
        static private HashSet<string> _keys = new HashSet<string>();
        static private ICommand _command = null;
        static private DataGrid _associatedObject = null;

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(AttachedKeyCommand),
            new PropertyMetadata((ICommand)null, CommandPropertyChanged));
        public static readonly DependencyProperty KeysProperty =
            DependencyProperty.RegisterAttached("Keys", typeof(string), typeof(AttachedKeyCommand),
            new PropertyMetadata("", KeysPropertyChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static string GetKeys(DependencyObject obj)
        {
            return (string)obj.GetValue(KeysProperty);
        }

        public static void SetKeys(DependencyObject obj, string value)
        {
            obj.SetValue(KeysProperty, value);
        }

        static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            _command = e.NewValue as ICommand;
            AttachEventHandler(d);
        }

        static void KeysPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hashSet = new HashSet<string>();
            // Splits on commas and spaces, so "Delete, Back" gives {Delete, Back}. Entries are
            // compared case-sensitively with Key enum names, so "delete" never matches.
            var keyStrings = e.NewValue.ToString().Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < keyStrings.Length; i++)
            {
                var keyString = keyStrings[i];
                hashSet.Add(keyString);
            }
            _keys = hashSet;
        }

        static void AttachEventHandler(DependencyObject d)
        {
            // Unsubscribing the previous grid first means only one grid ever calls HandleKeyDown.
            // An element that is not a DataGrid leaves no grid subscribed.
            if (_associatedObject != null)
            {
                _associatedObject.PreviewKeyDown -= HandleKeyDown;
            }
            _associatedObject = d as DataGrid;
            if (_associatedObject != null)
            {
                _associatedObject.PreviewKeyDown += HandleKeyDown;
            }
        }

        static void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (_keys.Contains(e.Key.ToString()))
            {
                if (_command != null && _command.CanExecute(null))
                {
                    // The command runs with a null parameter, and only when CanExecute allows it.
                    // Marking the key handled first stops the DataGrid's own handling of that key,
                    // such as Delete removing rows. Keys outside the set pass through untouched.
                    e.Handled = true;
                    _command.Execute(null);
                }
            }
        }
    }
}
