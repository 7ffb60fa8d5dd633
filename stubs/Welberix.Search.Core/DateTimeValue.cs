// Stands in for the outside search library Welberix.Search.Core: a date with an optional time, each absolute or relative.
using System;

namespace Welberix.Search.Core
{
    public enum RelativeDateType { None, Today, StartOfWeek, StartOfMonth, StartOfYear }
    public enum RelativeTimeType { None, Now, StartOfMinute, StartOfHour, StartOfDay }
    public enum TimeResolutionType { Seconds, Minutes, Hours }
    public enum DateResolutionType { NumDays, NumMonths, NumWeeks, NumYears }

    public class DateOffset
    {
        public bool Active { get; set; }
        /// <summary>Signed: negative goes back.</summary>
        public int Value { get; set; }
        public DateResolutionType DateResolution { get; set; }
    }

    public class TimeOffset
    {
        public bool Active { get; set; }
        /// <summary>Signed: negative goes back.</summary>
        public int Value { get; set; }
        public TimeResolutionType TimeResolution { get; set; }
    }

    public class DateValue
    {
        private DateTime m_dtAbsolute = DateTime.Today;
        private readonly DateOffset m_dateOffset = new DateOffset();

        /// <summary>Today by default: a date picker refuses dates before 1753.</summary>
        public DateTime Absolute
        {
            get
            {
                return m_dtAbsolute;
            }
            set
            {
                m_dtAbsolute = value;
            }
        }

        public RelativeDateType RelativeDate { get; set; }

        public DateOffset Offset
        {
            get
            {
                return m_dateOffset;
            }
        }
    }

    public class TimeValue
    {
        private readonly TimeOffset m_timeOffset = new TimeOffset();

        public bool Active { get; set; }
        public DateTime Absolute { get; set; }
        public RelativeTimeType RelativeTime { get; set; }

        public TimeOffset Offset
        {
            get
            {
                return m_timeOffset;
            }
        }
    }

    public class DateTimeValue
    {
        private readonly DateValue m_datePart = new DateValue();
        private readonly TimeValue m_timePart = new TimeValue();

        public DateValue DatePart
        {
            get
            {
                return m_datePart;
            }
        }

        public TimeValue TimePart
        {
            get
            {
                return m_timePart;
            }
        }
    }
}
