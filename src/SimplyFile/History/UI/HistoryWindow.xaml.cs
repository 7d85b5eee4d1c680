/*
 * Shows the loaded history entries in a WPF window and lets the user narrow them by a date range
 * and a search text. The rows are loaded once, when the window is created, and each change of
 * filter rebuilds the shown list from that snapshot. The window's size and position are restored
 * from an XML file once its handle exists and written back when it closes. A double-click on a row
 * leaves a command in UserCommand and closes the window so the caller can read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SimplyFile.History.UI
{
    public partial class HistoryWindow : Window
    {
        /// <summary>
        /// Each filter pairs a start and an end function of the current time, and the range is
        /// half-open: for example, "Yesterday" keeps entries from the previous midnight up to, but
        /// not including, today's midnight.
        /// </summary>
        static readonly DateFilter[] filters =
        {
            new DateFilter("Today", DateRangeHelpers.DayStart, DateRangeHelpers.NextDay, false),
            new DateFilter("Yesterday", DateRangeHelpers.StartOfPreviousDay, DateRangeHelpers.DayStart, false),
            new DateFilter("This week", DateRangeHelpers.WeekStart, DateRangeHelpers.StartOfNextWeek, false),
            new DateFilter("Last week", DateRangeHelpers.StartOfPreviousWeek, DateRangeHelpers.WeekStart, false),
            new DateFilter("This month", DateRangeHelpers.StartOfCurrentMonth, DateRangeHelpers.StartOfNextMonth, false),
            new DateFilter("Last month", DateRangeHelpers.StartOfPreviousMonth, DateRangeHelpers.StartOfMonth, false),
            new DateFilter("This year", DateRangeHelpers.StartOfCurrentYear, DateRangeHelpers.StartOfNextYear, false),
            new DateFilter("Last year", DateRangeHelpers.StartOfPreviousYear, DateRangeHelpers.StartOfYear, false),
            new DateFilter("All", DateRangeHelpers.DefaultStart, DateRangeHelpers.NextDay, false)
        };

        /// <summary>
        /// This is a snapshot taken during construction, so entries saved while the window is open
        /// do not show until a new window is created.
        /// </summary>
        readonly IList<Entry> entries = HistoryFacade.LoadEntries();

        internal HistoryWindow(bool search)
        {
            InitializeComponent();
            searchBox.Visibility = search ? Visibility.Visible : Visibility.Collapsed;
            filterBox.ItemsSource = filters;
            // The last item is "All", so the window opens unfiltered by date.
            filterBox.SelectedIndex = filters.Length - 1;
        }

        public string UserCommand { get; private set; }

        static string GetPlacementPath()
        {
            return AppInfo.GetDataFilePath("HistoryWindow.xml", true);
        }

        void Window_SourceInitialized(object sender, EventArgs e)
        {
            this.HideMinMaxButtons();
            string path = GetPlacementPath();
            // SourceInitialized fires after the window handle exists, which the placement call
            // needs; with no file, null is passed and the window keeps its default placement.
            this.SetPlacement(File.Exists(path) ? File.ReadAllText(path) : null);
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            File.WriteAllText(GetPlacementPath(), this.GetPlacement());
        }

        void Filter_Changed(object sender, RoutedEventArgs e)
        {
            DateFilter filter = (DateFilter)filterBox.SelectedItem;
            DateTime now = DateTime.Now;
            // Both bounds come from the same captured time, so the start and end are computed
            // against one instant.
            DateTime start = filter.GetStart()(now);
            DateTime end = filter.GetEnd()(now);
            string text = searchBox.Text;
            // Entry times are compared in local time, matching the local "now" the filters are
            // built from.
            entryList.ItemsSource = entries
                .Where(entry => start <= entry.EntryDateLocal && entry.EntryDateLocal < end)
                .Where(entry => Holds(entry.SenderName, text) || Holds(entry.Subject, text) || Holds(entry.FolderPath, text))
                .ToList();
        }

        static bool Holds(string value, string text)
        {
            // A null field counts as empty, and an empty search text matches at index 0, so an
            // empty box keeps every row.
            return (value ?? string.Empty).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        void EntryList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (entryList.SelectedItem is Entry entry)
            {
                // For example, StoreId "00A7" and FolderId "00F1" give "OpenFolder:00A7:00F1"; a
                // double-click with no selected entry leaves UserCommand null.
                UserCommand = "OpenFolder:" + entry.StoreId + ":" + entry.FolderId;
                Close();
            }
        }
    }
}
