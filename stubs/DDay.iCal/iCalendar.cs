// Stand-in for the DDay.iCal library (not served by any registry): the calendar, event and alarm members
// that OBROTRA.Util.ICalendarUtil calls, and a serializer that writes them as an RFC 5545 .ics file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DDay.iCal
{
    public enum EventStatus { Tentative, Confirmed, Cancelled }
    public enum AlarmAction { Audio, Display, Email, Procedure }

    public class iCalDateTime
    {
        public iCalDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            Value = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
        }

        public DateTime Value { get; }

        public override string ToString() => Value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
    }

    public class Organizer
    {
        public Organizer(string value) { Value = value; }
        public string Value { get; }
    }

    public class Trigger
    {
        public Trigger(TimeSpan duration) { Duration = duration; }
        public TimeSpan Duration { get; }
    }

    public class Alarm
    {
        public AlarmAction Action { get; set; }
        public string Summary { get; set; }
        public Trigger Trigger { get; set; }
        public int Repeat { get; set; }
        public TimeSpan Duration { get; set; }
    }

    public class Event
    {
        public string Summary { get; set; }
        public string Description { get; set; }
        public iCalDateTime Start { get; set; }
        public iCalDateTime End { get; set; }
        public EventStatus Status { get; set; }
        public string Location { get; set; }
        public int Priority { get; set; }
        public Organizer Organizer { get; set; }
        public string UID { get; set; } = Guid.NewGuid().ToString();
        public IList<Alarm> Alarms { get; } = new List<Alarm>();
    }

    public interface IICalendar
    {
        IList<Event> Events { get; }
        string TimeZoneID { get; }
        void AddLocalTimeZone();
        T Create<T>() where T : Event, new();
    }

    public class iCalendar : IICalendar
    {
        public IList<Event> Events { get; } = new List<Event>();
        public string TimeZoneID { get; private set; }

        /// <summary>Start and end times are then written in the machine's time zone.</summary>
        public void AddLocalTimeZone() => TimeZoneID = TimeZoneInfo.Local.Id;

        public T Create<T>() where T : Event, new()
        {
            T item = new T();
            Events.Add(item);
            return item;
        }
    }
}

namespace DDay.iCal.Serialization.iCalendar
{
    public class iCalendarSerializer
    {
        public void Serialize(IICalendar calendar, string filename)
        {
            StringBuilder ics = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//OBROTRA//iCal stand-in//EN\r\n");
            string tz = string.IsNullOrEmpty(calendar.TimeZoneID) ? "" : ";TZID=" + calendar.TimeZoneID;
            foreach (Event e in calendar.Events)
            {
                ics.Append("BEGIN:VEVENT\r\nUID:").Append(e.UID).Append("\r\n");
                Line(ics, "SUMMARY", e.Summary);
                Line(ics, "DESCRIPTION", e.Description);
                Line(ics, "LOCATION", e.Location);
                if (e.Start != null) ics.Append("DTSTART").Append(tz).Append(':').Append(e.Start).Append("\r\n");
                if (e.End != null) ics.Append("DTEND").Append(tz).Append(':').Append(e.End).Append("\r\n");
                ics.Append("STATUS:").Append(e.Status.ToString().ToUpperInvariant()).Append("\r\nPRIORITY:").Append(e.Priority).Append("\r\n");
                if (e.Organizer != null) ics.Append("ORGANIZER:").Append(e.Organizer.Value).Append("\r\n");
                foreach (Alarm a in e.Alarms)
                {
                    ics.Append("BEGIN:VALARM\r\nACTION:").Append(a.Action.ToString().ToUpperInvariant()).Append("\r\n");
                    Line(ics, "DESCRIPTION", a.Summary);
                    if (a.Trigger != null) ics.Append("TRIGGER:").Append(Duration(a.Trigger.Duration)).Append("\r\n");
                    ics.Append("REPEAT:").Append(a.Repeat).Append("\r\nDURATION:").Append(Duration(a.Duration)).Append("\r\nEND:VALARM\r\n");
                }
                ics.Append("END:VEVENT\r\n");
            }
            File.WriteAllText(filename, ics.Append("END:VCALENDAR\r\n").ToString(), new UTF8Encoding(false));
        }

        static void Line(StringBuilder ics, string name, string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            ics.Append(name).Append(':').Append(value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n")).Append("\r\n");
        }

        static string Duration(TimeSpan span) => (span < TimeSpan.Zero ? "-" : "") + "PT" + (long)Math.Abs(span.TotalMinutes) + "M";
    }
}
