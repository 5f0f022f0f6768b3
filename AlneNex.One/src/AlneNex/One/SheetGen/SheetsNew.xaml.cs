/*
 * Window code-behind that closes on the cancel button or when a SheetsNewHost message arrives
 * through the shared event aggregator. After rendering, it puts the grid's current row on screen,
 * focuses it and starts editing it.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.Delegates;
using AlneNex.One.UIBehaviours;
using Support;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlneNex.One.SheetGen
{
	public partial class SheetsNew : AlneNexWindow
	{
		#region Constructors

		public SheetsNew()
		{
			InitializeComponent();
			EventAggregator.Instance.Subscribe<SheetsNewHost>(this, TimerFinished);
		}

		#endregion

		#region Events

		public event TaskFinishedHandler TaskFinished;

		#endregion

		#region Event Handlers

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void Window_ContentRendered(object sender, EventArgs e)
		{
			// With no current item there is no row to focus or edit, so the handler stops here.
			if (SheetsGrid.CurrentItem == null)
				return;

			// Scrolling first puts the row on screen before focus moves into it.
			SheetsGrid.ScrollIntoView(SheetsGrid.CurrentItem);
			SheetsGrid.UpdateLayout();

			var row = (DataGridRow)SheetsGrid.ItemContainerGenerator.ContainerFromItem(SheetsGrid.CurrentItem);
			if (row == null)
				return;

			var setFocus = row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

			SheetsGrid.BeginEdit();
		}

		#endregion

		#region Methods

		/// <summary>
		/// The message contents are not read; its arrival alone closes the window.
		/// </summary>
		private void TimerFinished(SheetsNewHost args)
		{
			Close();
			EventAggregator.Instance.Unsubscribe<SheetsNewHost>(this);
		}

		#endregion
	}
}
