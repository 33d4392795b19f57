/*
 * Represents a non-negative span of hours and minutes, with minutes always kept in 0–59 and hours
 * left unbounded. Every constructor ends in the (hours, minutes) constructor or the double one,
 * and both call Normalize, which carries excess minutes into hours and throws on negative input.
 * Equality, ordering, hashing and the int conversion all work on TotalMinutes. Subtraction works
 * in minutes, so a result below zero raises ArgumentException instead of wrapping. The string
 * constructor reads two-digit hours at positions 0–1 and minutes at 3–4, and it ignores the
 * separator character.
 */
using System;

namespace ReflectionIT
{
    /// <summary>
    /// Structure to store a time, i.e. hours and minutes.
    /// </summary>
    public struct Time : IComparable
    {
        /// <summary>
        /// Hours are not capped at 23: 20:00 + 05:00 gives 25:00, so callers that need a clock must
        /// wrap the value themselves.
        /// </summary>
        private int _hours;
        /// <summary>
        /// Normalize keeps this field in 0–59 after every construction.
        /// </summary>
        private int _minutes;

        /// <summary>
        /// Construct a Time based on a String.
        /// </summary>
        /// <param name="time">
        /// Time in format hh:mm, e.g. "13:22". Invalid input will throw an exception.
        /// </param>
        public Time(String time)
            : this(Convert.ToInt32(time.Substring(0, 2)), Convert.ToInt32(time.Substring(3, 2)))
        {
        }

        /// <summary>
        /// Construct a Time based on a number of minutes only.
        /// </summary>
        /// <remarks>
        /// This contructor handles e.g. (int) 121 => time = 02:01 (2 hours and 1 minute).
        /// </remarks>
        /// <param name="minutes">
        /// Number of minutes which is to be calculated into hours and minutes.
        /// </param>
        public Time(int minutes)
            : this(0, minutes)
        {
        }

        /// <summary>
        /// Construct a Time based on hours and minutes.
        /// </summary>
        /// <param name="hours">
        /// Number of hours.
        /// </param>
        /// <param name="minutes">
        /// Number of minutes, in the range [0..59]. The constructor will calculate the corresponding number
        /// of hours based on the number of minutes entered. Hence e.g. value combination (3, 80) results in
        /// Time value "04:20" (4 hours and 20 minutes).
        /// </param>
        public Time(int hours, int minutes)
        {
            _hours = hours;
            _minutes = minutes;
            // Normalize must run after both fields are set: (3, 80) carries 80 / 60 = 1 hour and
            // keeps 80 % 60 = 20, giving 04:20.
            Normalize();
        }

        /// <summary>
        /// Construct a Time based on a decimal amount of hours, e.g. 2.5 = 150 minutes = 02:30.
        /// </summary>
        /// <remarks>
        /// Whole hours are truncated; the remaining minutes are rounded to the nearest minute.
        /// </remarks>
        /// <param name="hours">
        /// Decimal amount corresponding to the number of hours.
        /// </param>
        public Time(double hours)
        {
            // The cast truncates toward zero, so 2.5 gives 2 hours, and -1.5 gives -1, which later
            // fails in Normalize.
            _hours = (int)hours;
            // Convert.ToInt32 rounds to the nearest integer, with ties going to even. For 2.5 this
            // leaves 0.5 × 60 = 30 minutes. For 1.999 it leaves 59.94, which rounds to 60, and
            // Normalize carries that to 02:00.
            _minutes = Convert.ToInt32(60.0 * (hours - _hours));
            Normalize();
        }

        //
        // Time static properties.
        //
        /// <summary>
        /// Gets Time corresponding to the current date and time on the computer
        /// </summary>
        public static Time Now
        {
            get
            {
                // Seconds are dropped, so the value is the current minute of the day.
                DateTime now = DateTime.Now;
                return new Time(now.Hour, now.Minute);
            }
        }

        //
        // Operator overloads.
        //

        /// <summary>
        /// Overload operator '+' for a Time parameter, e.g. newTime = 12:55 + 01:10 for an end result of 14:05.
        /// </summary>
        public static Time operator +(Time lhs, Time rhs)
        {
            // The fields are added separately and the constructor normalizes the sum: 12:55 +
            // 01:10 gives (13, 65), which becomes 14:05.
            return new Time(lhs._hours + rhs._hours , lhs._minutes + rhs._minutes);
        }

        /// <summary>
        /// Overload operator '+' for an Integer parameter.
        /// </summary>
        public static Time operator +(Time t1, int _minutes)
        {
            // The int becomes a Time first, so a negative minute count throws before any addition
            // takes place.
            return t1 + new Time(_minutes);
        }

        /// <summary>
        /// Overload operator '-' for a Time parameter, e.g. newTime = 12:55 - 01:10 for an end result of 11:45.
        /// </summary>
        public static Time operator -(Time lhs, Time rhs)
        {
            // Works in whole minutes: 775 − 70 = 705, which becomes 11:45. If rhs is later than
            // lhs, the negative count throws ArgumentException.
            return new Time(lhs.TotalMinutes() - rhs.TotalMinutes());
        }

        /// <summary>
        /// Overload operator '-' for an Integer parameter.
        /// </summary>
        public static Time operator -(Time lhs, int _minutes)
        {
            // 00:30 − 45 gives -15 minutes and throws.
            return new Time(lhs.TotalMinutes() - _minutes);
        }

        /// <summary>
        /// Overload operator '++' to increment a Time value with one minute, e.g. "00:12" becomes "00:13".
        /// </summary>
        public static Time operator ++(Time t1)
        {
            // Goes through the int addition, so the minute carries: 00:59 becomes 01:00.
            return t1 + 1;
        }

        /// <summary>
        /// Overload operator '--' to decrement a Time value with one minute, e.g. "00:12" becomes "00:11".
        /// </summary>
        public static Time operator --(Time t1)
        {
            // Decrementing 00:00 yields -1 minute and throws.
            return t1 - 1;
        }

        /// <summary>
        /// Overload operator '==' for a Time parameter, performs an Equals compare.
        /// </summary>
        public static bool operator ==(Time lhs, Time rhs)
        {
            // A normalized value has only one form for each minute count, so comparing totals
            // gives the same result as comparing fields.
            return (lhs.Compare(rhs) == 0);
        }

        /// <summary>
        /// Overload operator '!=' for a Time parameter, performs an Equals compare.
        /// </summary>
        public static bool operator !=(Time lhs, Time rhs)
        {
            return !(lhs.Compare(rhs) == 0);
        }

        /// <summary>
        /// Overload operator '<' for a Time parameter, performs a Smaller Than compare.
        /// </summary>
        public static bool operator <(Time lhs, Time rhs)
        {
            return (lhs.Compare(rhs) < 0);
        }

        /// <summary>
        /// Overload operator '>' for a Time parameter, performs a Greater Than compare.
        /// </summary>
        public static bool operator >(Time lhs, Time rhs)
        {
            return (lhs.Compare(rhs) > 0);
        }

        /// <summary>
        /// Overload operator '<=' for a Time parameter, performs a Smaller Than Equals compare.
        /// </summary>
        public static bool operator <=(Time lhs, Time rhs)
        {
            return (lhs.Compare(rhs) <= 0);
        }

        /// <summary>
        /// Overload operator '>=' for a Time parameter, performs a Greater Than Equals compare.
        /// </summary>
        public static bool operator >=(Time lhs, Time rhs)
        {
            return (lhs.Compare(rhs) >= 0);
        }

        /// <summary>
        /// Overload operator '(Time)' (explicit) to convert an Integer value to a Time object.
        /// </summary>
        /// <remarks>
        /// Because no data is lost, an explicit (instead of an implicit) conversion was chosen.
        /// </remarks>
        public static explicit operator Time (int _minutes)
        {
            // Goes through Normalize, so 121 gives 02:01 and a negative int throws.
            return new Time(0, _minutes);
        }

        /// <summary>
        /// Overload operator '()' (explicit) to convert a Float value to a Time object.
        /// </summary>
        /// <remarks>
        /// The Float value is first converted to an Integer (rounding down fractional parts),
        /// e.g. explicit conversion of 234.78 results in 03:54 being returned, as 234.78 => 234 => 3 hours and 54 minutes.
        /// </remarks>
        public static explicit operator Time(float _minutes)
        {
            // Truncation toward zero means -0.5 becomes 0 and yields 00:00 instead of throwing.
            return new Time(0, (int)_minutes);
        }

        /// <summary>
        /// Overload operator '(int)' (implicit) to convert a Time object to in Integer.
        /// </summary>
        /// <remarks>
        /// Because no data is lost, an implicit (instead of an explicit) conversion was chosen.
        /// </remarks>
        public static implicit operator int(Time t1)
        {
            // TotalMinutes keeps both fields, so 02:35 converts to 155 with nothing lost.
            return t1.TotalMinutes();
        }

        /// <summary>
        /// Overload operator '(float)' to convert a Time object to a Float.
        /// </summary>
        /// <remarks>
        /// As the Float value will have resolution of 1 minute, an explicit (instead of an implicit) conversion was chosen.
        /// </remarks>
        public static explicit operator float(Time t1)
        {
            return t1.TotalMinutes();
        }

        /// <summary>
        /// Overload operator '(string)' to convert a Time object to a String.
        /// </summary>
        /// <remarks>
        /// Because the Time object already had a ToString override, an implicit (instead of an explicit) conversion
        /// is possible.
        /// </remarks>
        public static implicit operator string(Time t1)
        {
            return t1.ToString();
        }

        /// <summary>
        /// Return Time value as formatted string (hh:mm), e.g. 01:01.
        /// </summary>
        public override String ToString()
        {
            // The separator comes from the current UI culture. The text converts back through the
            // string constructor only when the separator is one character long and the hours stay
            // below 100.
            String sep = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator;
            // {0:00} pads to two digits, so 5 hours and 7 minutes print as 05:07, while hours of
            // 100 or more print in full.
            return String.Format("{0:00}{1}{2:00}", _hours, sep, _minutes);
        }

        /// <summary>
        /// Equals override because of IComparable interface implementation.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // A boxed Time with the same minute count is equal; null or any other type gives false
            // without throwing.
            return (obj is Time && this.Compare((Time)obj) == 0);
        }

        /// <summary>
        /// GetHashCode override because of IComparable interface implementation.
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals, because equal values share the same minute total.
            return TotalMinutes();
        }

        /// <summary>
        /// Compare another Time object with this Time object.
        /// </summary>
        /// <param name="other">
        /// Time object to compare entry with.
        /// </param>
        int Compare(Time other)
        {
            // The totals are widened to Int64 before CompareTo, which returns a negative, zero or
            // positive result.
            Int64 thisNr = TotalMinutes();
            Int64 otherNr = other.TotalMinutes();
            return thisNr.CompareTo(otherNr);
        }

        /// <summary>
        /// IComparable compatible compare function.
        /// </summary>
        /// <param name="other">
        /// Time object to compare entry with.
        /// </param>
        int IComparable.CompareTo(Object other)
        {
            // The unboxing cast throws for a null or non-Time argument.
            return Compare((Time)other);
        }

        /// <summary>
        /// Normalize Time after construction or call to some member functions. This is necessary to avoid the following pitfalls:
        /// <ol>
        /// <li>05:85 is the same time as 06:25, so 05:85 must be normalized to 06:25.
        /// <br/></li>
        /// <li>Negative hours or minutes are rejected with an exception.
        /// </li>
        /// </ol>
        /// </summary>
        void Normalize()
        {
            // The sign check comes before the carry, so a negative minute count is never folded
            // into the hours.
            if ((_minutes < 0) || (_hours < 0))
            {
                // Reject negative values: a Time value like "-3:5" has no clear meaning and is
                // possibly indicative of a wrongly generated negative time value.
                _minutes = 0;
                _hours = 0;
                // Every constructor path ends here, so any arithmetic that would go below 00:00
                // surfaces as this ArgumentException.
                throw new ArgumentException("Time too small");
            }
            // Integer division carries whole hours: 85 minutes adds 1 hour, and the remainder of
            // 25 stays, so 05:85 becomes 06:25.
            _hours += _minutes / 60;
            _minutes = _minutes % 60;            
        }

        //
        // Time elements.
        //
        /// <summary>
        /// Return the Time value in minutes, e.g. Time value "02:35" is returned as 155.
        /// </summary>
        public int TotalMinutes()
        {
            return (_hours * 60 + _minutes);
        }

        //
        // New Time instance, member functions and properties.
        //
        /// <summary>
        /// Return new Time object, with hours added to this object, e.g. Time value "00:12" with 2.5 added returns new Time object "02:42".
        /// </summary>
        /// <param name="value">
        /// Amount of hours to add or subtract by a negative value.
        /// </param>
        public Time AddHours(double value)
        {
            Time newTime = this;
            // A negative amount is turned into a positive Time and subtracted, because the double
            // constructor rejects negative hours. For example, 01:00 with -2 gives 60 − 120 and
            // throws.
            if (value < 0.0)
            {
                newTime = this - new Time(value * -1.0);
            }
            else
            {
                // For 00:12 + 2.5, new Time(2.5) is 02:30, and the sum (2, 42) gives 02:42.
                newTime = this + new Time(value);
            }
            return newTime;
        }

        /// <summary>
        /// Return new Time object, with minutes added to this object.
        /// </summary>
        /// <param name="value">
        /// Integer containing amount of minutes to add or subtract by a negative value.
        /// </param>
        public Time AddMinutes(int value)
        {
            Time newTime = this;
            // Uses the same split as AddHours: 00:10 with -15 gives 10 − 15 and throws, while
            // 00:50 with 20 carries to 01:10.
            if (value < 0)
            {
                newTime = this - new Time(value * -1);
            }
            else
            {
                newTime = this + new Time(value);
            }
            return newTime;
        }

        /// <summary>
        /// Get the current hours setting.
        /// </summary>
        public int Hours
        {
            get
            {
                return _hours;
            }
        }

        /// <summary>
        /// Get the current minutes setting.
        /// </summary>
        public int Minutes
        {
            get
            {
                // Always 0–59, because Normalize runs on every construction.
                return _minutes;
            }
        }
    }
}
