/*
 * What the edits, the family type search and the window ask of the view model (written from
 * ParameterManager, CommandEvent, the search's completion callback and OneParameterUI): the chosen
 * parameter and rows, the document, the window, the progress callback, and the refresh after an
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.OneParameter.Core.ExternalEvents;
using AlneNex.One.OneParameter.Enums;

namespace AlneNex.One.OneParameter.ViewModel
{
    public partial class ViewModelOneParameter
    {
        /// <summary>
        /// The window that shows this view model; it owns the group warning of an edit.
        /// </summary>
        private Window _mainWindow;

        /// <summary>
        /// Takes the window that shows this view model and gives it the tool's caption.
        /// </summary>
        public void BindCaptions(Window window)
        {
            _mainWindow = window;
            window.Title = Core.Config.Application.Name;
        }

        internal Window GetMainWindow() => _mainWindow;

        internal Document GetDocument() => RevitDoc;

        /// <summary>
        /// The rows the edits act on: those selected in the list of matching elements.
        /// </summary>
        internal List<ElementVM> GetElementVms() => SelectedMatchingElements;

        internal ParameterDefinition GetSelectedParameterDefinition() => CurrentParameterInformation?.ParameterDefinition;

        internal ParameterSource GetSelectedParameterSource() => GetSelectedParameterDefinition().ParameterSource;

        /// <summary>
        /// The progress bar's step report, called with the index of the row done; null without a
        /// progress bar.
        /// </summary>
        internal Delegate GetApiUpdateProgressBarDelegate() =>
            ProgressBar == null ? null : new Action<int>(ProgressBar.ShowProgress);

        /// <summary>
        /// After an edit the list of matching elements is announced again, so its rows show their
        /// new values.
        /// </summary>
        internal void UpdateElementStates() => OnPropertyChanged(nameof(MatchingElements));

        /// <summary>
        /// The family types the search found become the matching elements.
        /// </summary>
        private void OnFamilyParametersProcessed(FamilyParameterExternalEvent processor) =>
            MatchingElements = processor.ElementVM;
    }
}
