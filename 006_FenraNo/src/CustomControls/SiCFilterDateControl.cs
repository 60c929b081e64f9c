using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Filter of a list by dates: the dates picked in its calendar (template part PART_Calendar).
    /// </summary>
    [TemplatePart(Name = "PART_Calendar", Type = typeof(Calendar))]
    public class SiCFilterDateControl : Control
    {
        private Calendar _calendar;

        static SiCFilterDateControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFilterDateControl), new FrameworkPropertyMetadata(typeof(SiCFilterDateControl)));
        }

        /// <summary>
        /// Raised when the picked dates change.
        /// </summary>
        public event EventHandler FilterDateRangeChanged;

        /// <summary>
        /// The picked dates; none while the calendar is not there.
        /// </summary>
        public IEnumerable<DateTime> FilterDateRange
        {
            get { return _calendar != null ? _calendar.SelectedDates : new DateTime[0]; }
        }

        /// <summary>
        /// Unpicks all dates, so the filter lets every date pass.
        /// </summary>
        public void ResetDateFilter()
        {
            if (_calendar != null && _calendar.SelectedDates.Count > 0)
            {
                _calendar.SelectedDates.Clear();
            }
            else
            {
                OnFilterDateRangeChanged();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_calendar != null)
            {
                _calendar.SelectedDatesChanged -= Calendar_SelectedDatesChanged;
            }
            _calendar = GetTemplateChild("PART_Calendar") as Calendar;
            if (_calendar != null)
            {
                _calendar.SelectedDatesChanged += Calendar_SelectedDatesChanged;
            }
        }

        protected virtual void OnFilterDateRangeChanged()
        {
            FilterDateRangeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            OnFilterDateRangeChanged();
        }
    }
}
