/*
 * Contract for driving a progress window: show it with a status and maximum count, update the
 * status, report a percent, then signal completion. Cancellation goes through the exposed token
 * source, and the nullable width can be left unset.
 */
using System;
using System.Threading;

namespace AlneNex.One.Commons.UI.Progress
{
	public interface IProgressWindowService
	{
		ContentRenderedDelegate OnContentRendered { get; set; }

		CancellationTokenSource CancellationToken { get; set; }

		double? Width { get; set; }

		void ShowProgressWindow(string status, int maxCount);
		void UpdateStatus(string status, int maxCount);
		void TrackProgress(int percent, string currentStatus = "");
		void OnTaskCompleted();

	}
}
