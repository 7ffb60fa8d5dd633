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
        /// <summary>Today by default: a date picker refuses dates before 1753.</summary>
        public DateTime Absolute { get; set; } = DateTime.Today;
        public RelativeDateType RelativeDate { get; set; }
        public DateOffset Offset { get; } = new DateOffset();
    }

    public class TimeValue
    {
        public bool Active { get; set; }
        public DateTime Absolute { get; set; }
        public RelativeTimeType RelativeTime { get; set; }
        public TimeOffset Offset { get; } = new TimeOffset();
    }

    public class DateTimeValue
    {
        public DateValue DatePart { get; } = new DateValue();
        public TimeValue TimePart { get; } = new TimeValue();
    }
}
