/*
 * Shows category and message pairs in a grid: each tuple becomes a MessageModel with Item1 as
 * category and Item2 as message. The OK button closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.WindowControl;
using Support;

namespace AlneNex.RoomPro.UI.Windows
{
    #region UPDATE_ERRORSREPORTWINDOW
    /// <summary>
    /// Interaction logic for ErrorsReportWindow.xaml
    /// </summary>
    public partial class ErrorsReportWindow : AlneNexWindow
    {
        #region Contructors

        public ErrorsReportWindow(List<Tuple<string, string>> reportItems)
        {
            #region UPDATE_ERRORSREPORTWINDOW

            var messages = new ObservableCollection<MessageModel>(
                from i in reportItems
                select new MessageModel {Number = i.Item1, Message = i.Item2});

            DataContext = this;
            InitializeComponent();

            // ReportGrid only exists once InitializeComponent has run, so the items are bound
            // after it.
            ReportGrid.ItemsSource = messages;

            #endregion
        }

        #endregion

        #region EventHandlers

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }

    #endregion
}
