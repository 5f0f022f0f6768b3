/*
 * Resets graphic overrides in one transaction on every element with a category in each listed
 * view, or in the active view when Views is null. Execute runs Apply and then raises TaskFinished.
 * While it works, Apply raises ReadProgress with the view's position, the view count and a
 * percentage, about twenty times per view. Failures go to a FailurePreprocessor2 that shares this
 * event's window interceptor. Success becomes true only after a committed transaction. Exceptions
 * are logged rather than thrown, so TaskFinished still fires.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.UIBehaviours.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Support
{
	/// <summary>
	///     Reset overrides
	/// </summary>
	internal sealed class ResetOverridesEvent: ExternalEventInfo
	{
		private static List<Report> _errorReports;
		
		private readonly WindowInterceptor _windowInterceptor;
		public event TaskFinishedHandler TaskFinished;
		public event ReadProgressHandler ReadProgress;

		private bool _success;
		public bool Success
		{
			get { return this._success; }
			set { this._success = value; }
		}

		public WindowInterceptor WindowInterceptor => this._windowInterceptor;
		public List<Report> ErrorReports { get => _errorReports;}

		List<ViewElement> _views;

		public List<ViewElement> Views { get => _views; set => _views = value; }

		public ResetOverridesEvent()
		{
			this.SetName("ReOrdering_ResetOverrides");
		}

		public void Apply(UIApplication app)
		{
			Document doc = app.ActiveUIDocument.Document;
			View view = app.ActiveUIDocument.ActiveView;
			TransactionStatus ts = TransactionStatus.Uninitialized;
			FailurePreprocessor2 failurePreprocessor = null;
			try
			{
				using (Transaction tran = new Transaction(doc, this.GetName()))
				{
					FailureHandlingOptions failureHandlingOptions = tran.GetFailureHandlingOptions();
					failurePreprocessor = new FailurePreprocessor2
					{
						TransactionName = this.GetName(),
						WindowInterceptor = _windowInterceptor
					};
					failureHandlingOptions.SetFailuresPreprocessor(failurePreprocessor);
					tran.SetFailureHandlingOptions(failureHandlingOptions);
					tran.Start();

					IEnumerable<View> allView;
					if (Views != null)
					{
						allView = Views.Select(v => v.Element);
					}
					else
					{
						allView = new List<View>
						{
							view
						};
					}

					// k is the 1-based position of the current view and is passed to ReadProgress
					// along with the total number of views.
					int k = 1;
					foreach (View v in allView)
					{
						// The collector is scoped to the view, so only elements in v that have a
						// category are reset.
						IEnumerable<Element> allEle = new FilteredElementCollector(doc, v.Id).ToElements().Where(t=>t.Category!=null);
						// A fresh OverrideGraphicSettings carries no overrides, so applying it
						// clears whatever the view had set for an element. One instance is reused
						// for every element of the view.
						OverrideGraphicSettings ogs = new OverrideGraphicSettings();

						int i = 1;
						int count = allEle.Count();
						// Progress is reported every limitCount elements. For example, 45 elements
						// give a limitCount of 2, and i = 44 reports 4400/45 = 97 percent. Fewer
						// than 20 elements give 1, so every element reports, and an empty view
						// never enters the loop or divides by count.
						int limitCount = count/20 == 0? 1:count/20;
						foreach (Element ele in allEle)
						{
							if (i % limitCount == 0)
							{
								int per = i*100/count;

								ReadProgressHandler handler = ReadProgress;
								handler?.Invoke(k,allView.Count(), per);
							}

							i++;
							// For a family instance nested in another, its own sub-components are
							// cleared as well.
							if (ele is FamilyInstance
							    && (ele as FamilyInstance).SuperComponent != null)
							{
								var eleIds = ((FamilyInstance) ele).GetSubComponentIds();
								IEnumerable<Element> subElements = eleIds.Select(doc.GetElement);
								foreach (Element subEle in subElements)
								{
									v.SetElementOverrides(subEle.Id, ogs);
								}
							}
							else if (ele.Category.Id.Value == (long) BuiltInCategory.OST_Walls)
							{
								Wall wall = ele as Wall;
								if (wall != null)
								{
									// For curtain walls, each mullion id is read as a
									// FamilyInstance, and the sub-components of each mullion are
									// cleared.
									if (wall.WallType.Kind == WallKind.Curtain)
									{
										IEnumerable<Element> mullions = wall.CurtainGrid.GetMullionIds().SelectMany(mullionId =>
											((FamilyInstance) doc.GetElement(mullionId)).GetSubComponentIds().Select(doc.GetElement));
										foreach (Element mullion in mullions)
										{
											v.SetElementOverrides(mullion.Id, ogs);
										}
									}
								}
							}

							// Every collected element is cleared itself, after any sub-components
							// handled above.
							v.SetElementOverrides(ele.Id, ogs);
						}

						k++;
					}
					
					ts = tran.Commit();
				}
			}
			catch (Exception ex)
			{
				NLog.LogManager.GetCurrentClassLogger().Error(ex);
			}
			finally
			{
				// On an errored or rolled-back commit, the code waits up to 250 on the
				// preprocessor's dialog. Success is left unchanged in that case.
				if (ts == TransactionStatus.Error || ts == TransactionStatus.RolledBack)
				{
					bool? closed = failurePreprocessor.WindowInterceptor?.WaitForClose(250d);
				}
				else if (ts == TransactionStatus.Committed)
				{
					Success = true;
				}
			}
		}

		/// <summary>
		///     Wait to finish
		/// </summary>
		/// <param name="app"></param>
		public override void Execute(UIApplication app)
		{
			Apply(app);

			TaskFinishedHandler handler = TaskFinished;
			if (handler == null)
			{
				return;
			}

			handler();
		}

		public delegate void TaskFinishedHandler();
		
		public delegate void ReadProgressHandler(int index, int count, int percent);
	}
}
