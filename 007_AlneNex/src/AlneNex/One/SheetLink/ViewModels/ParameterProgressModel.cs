/*
 * Applies a per-category step to a list of categories under a progress window, one category at a
 * time. Before the loop, a value derived from the categories goes to SingletonHolder1115.coxq.
 * Each processed category advances the progress by one at Render priority. When
 * SingletonHolder33.corb returns true for the window, the loop stops and every other category is
 * passed to StaticHolder0892.cnoh with false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Threading;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using AlneNex.One.Commons;
using AlneNex.One.Commons.IntegratorEventMessages;
using AlneNex.One.Commons.UI.Commanding;
using AlneNex.One.Commons.UI.UserControls;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Resources.Images;
using AlneNex.One.SheetLink.Core.Base;
using AlneNex.One.SheetLink.Core.SetFromLines;
using AlneNex.One.SheetLink.Core.SetFromLines.ViewModels;
using AlneNex.One.SheetLink.Extensions;
using AlneNex.One.SheetLink.Interfaces;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Windows;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.SheetLink.Enums;
using System.Windows.Controls;
using Support;

namespace AlneNex.One.SheetLink.ViewModels
{
    public class ParameterProgressModel : ProgressModel
    {
        #region Constructor

        private readonly ir _model;
        private readonly List<CategoryCollection> _categories;
        private readonly Document _document;
        internal ParameterProgressModel(Document document, ir model, List<CategoryCollection> categories)
        {
            _model = model;
            _categories = categories;
            _document = document;
            wpm.cpyu(this, xdi.crcx());
        }
        #endregion

        public override void RunProcess()
        {
            ProgressWindow window = aawm.cyqj(WindowFinder.bjum(this));
            try
            {
                SingletonHolder1115.coxq(this, wso.cqfj(_categories));
                // Progress starts at 1 and is posted after each category, so three categories send
                // 1, 2 and 3.
                int progress = 1;
                foreach (var category in _categories)
                {
                    if (!SingletonHolder33.corb(window))
                    {
                        soa.chow(_model, category, _document);
                        // Render priority lets the dispatcher draw each update ahead of
                        // lower-priority queued work.
                        InstanceHolder0795.crnd(this, progress++, DispatcherPriority.Render);
                    }
                    else
                    {
                        // Reference inequality leaves out only the current category, and the break
                        // that follows means the remaining categories are never processed.
                        foreach (var other in _categories
                        .Where(c => c != category))
                        {
                            StaticHolder0892.cnoh(other, false);
                        }
                        break;
                    }
                }
                // Runs after the loop even when it was stopped early, but is skipped when an
                // exception is thrown.
                SingletonHolder2295.cphx(this);
            }
            catch (Exception ex)
            {
                // The exception is logged with the value used as the plugin version and is not
                // rethrown, so the caller sees RunProcess return normally.
                Holder1654.LogError(SharedInstance104.azqs(), ex);
            }
        }
    }
}
