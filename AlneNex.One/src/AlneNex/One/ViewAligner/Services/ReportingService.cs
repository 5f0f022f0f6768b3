/*
 * Shows messages, exceptions and lists of align reports to the user in modal windows owned by the
 * window passed to the constructor. Exception reports pass the message, the stack trace and up to
 * three levels of inner-exception messages to an error window. Report lists open a reports window
 * that also receives the plug-in's report file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.ViewAligner.Interfaces;
using AlneNex.One.ViewAligner.ViewModels;

namespace AlneNex.One.ViewAligner.Services;

public class ReportingService : IReportingService
{
	private readonly Window ownerWindow;

	private readonly string pluginName;

	private readonly string reportFileName;

	public ReportingService(Window window, string pluginName, string fileName)
	{
		ownerWindow = window;
		this.pluginName = pluginName;
		reportFileName = fileName;
	}

	public void Report(string message)
	{
		bool dialogResult = new ShowMessage(message) { Owner = ownerWindow }.ShowDialog() == true;
	}

	/// <summary>
	/// Inner messages deeper than the third level are not shown; the three levels are shown one
	/// per line, and a missing level adds nothing. For example, an exception with a single inner
	/// exception shows that inner message alone.
	/// </summary>
	public void Report(Exception ex)
	{
		string message = ex.Message;
		string stackTrace = ex.StackTrace;
		string innerMessage;
		if (ex.InnerException == null)
		{
			innerMessage = "";
		}
		else
		{
			innerMessage = ex.InnerException.Message;
		}
		
		string secondInnerMessage;
		if (ex.InnerException?.InnerException == null)
		{
			secondInnerMessage = "";
		}
		else
		{
			secondInnerMessage = ex.InnerException.InnerException.Message;
		}
		
		string thirdInnerMessage;
		if (ex.InnerException?.InnerException?.InnerException == null)
		{
			thirdInnerMessage = "";
		}
		else
		{
			thirdInnerMessage = ex.InnerException.InnerException.InnerException.Message;
		}
		
		ErrorWindow errorWindow = new ErrorWindow(ex.GetType().Name, ex.GetType().FullName, message, string.Join(Environment.NewLine, innerMessage, secondInnerMessage, thirdInnerMessage).Trim(), stackTrace, pluginName);
		errorWindow.Owner = ownerWindow;
		bool? dialogResult = errorWindow.ShowDialog();
	}

	/// <summary>
	/// An empty list opens no window. Each report is cast to the Report type that the reports
	/// view model takes, with AlignReport giving the columns.
	/// </summary>
	public void Report(List<AlignReport> reports, string title)
	{
		if (reports.Count == 0)
		{
			return;
		}

		ReportsWindow reportsForm = new AlneNex.One.Commons.UI.Windows.ReportsWindow(new ReportsViewModel(reports.Cast<AlneNex.One.Commons.Models.Report>().ToList(), typeof(AlignReport), reportFileName, 1005), false);
		reportsForm.Title = title;
		reportsForm.Owner = ownerWindow;
		bool? dialogResult = reportsForm.ShowDialog();
	}
}
