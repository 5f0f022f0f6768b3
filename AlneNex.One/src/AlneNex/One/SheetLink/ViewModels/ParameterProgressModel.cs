/*
 * Applies a per-category step to a list of categories under a progress window, one category at a
 * time. Before the loop, the progress maximum becomes the number of categories. Each processed
 * category advances the progress by one at Render priority. When the window has been closed
 * (cancelled), the loop stops and every other category is unselected.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetLink.Core;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Windows;
using Support;

namespace AlneNex.One.SheetLink.ViewModels
{
    public class ParameterProgressModel : ProgressModel
    {
        #region Constructor

        private readonly WorkbookImporter _model;
        private readonly List<CategoryCollection> _categories;
        private readonly Document _document;
        internal ParameterProgressModel(Document document, WorkbookImporter model, List<CategoryCollection> categories)
        {
            _model = model;
            _categories = categories;
            _document = document;
            this.ProgressText = xdi.crcx();
        }
        #endregion

        public override void RunProcess()
        {
            ProgressWindow window = (ProgressWindow)InfoFacade.GetCurrentWindow(this);
            try
            {
                this.Maximum = _categories.Count;
                // Progress starts at 1 and is posted after each category, so three categories send
                // 1, 2 and 3.
                int progress = 1;
                foreach (var category in _categories)
                {
                    if (!window.IsCancelled)
                    {
                        _model.UpdateCategory(category, _document);
                        // Render priority lets the dispatcher draw each update ahead of
                        // lower-priority queued work.
                        this.ShowProgress(progress++, DispatcherPriority.Render);
                    }
                    else
                    {
                        // Reference inequality leaves out only the current category, and the break
                        // that follows means the remaining categories are never processed.
                        foreach (var other in _categories
                        .Where(c => c != category))
                        {
                            other.IsSelected = false;
                        }
                        break;
                    }
                }
                // Runs after the loop even when it was stopped early, but is skipped when an
                // exception is thrown.
                this.TaskMethod();
            }
            catch (Exception ex)
            {
                // The exception is logged with the value used as the plugin version and is not
                // rethrown, so the caller sees RunProcess return normally.
                ExceptionLogger.LogException(SheetLinkContext.GetApplication(), ex);
            }
        }
    }
}
