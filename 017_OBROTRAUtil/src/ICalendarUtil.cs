/*
 * Builds an iCalendar document holding one event with optional display alarms, using the DDay.iCal
 * library, and writes it to an .ics file in an ICalendar folder under the user's Personal folder.
 * The calendar must exist before the event: reading iCal or calling CreateCalendar sets it, and
 * only then does CalEvent create the event. So AddEvent and AddAlarm come after that, and
 * SaveCalendar comes last.
 */
using System;
using System.IO;
using DDay.iCal;

namespace OBROTRA.Util
{
	public class ICalendarUtil
	{
		private const string fileExtension = ".ics";
		/// <summary>
		/// Ends in a backslash, so SaveCalendar appends the file name directly.
		/// </summary>
		private readonly string BaseDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\ICalendar\\";

		private IICalendar myICal;
		private Event myEvent;
		private Alarm myAlarm;
		private string filename;
		private string filepath;

		public IICalendar iCal
		{
			get
			{
				if(myICal == null)
				{myICal = CreateCalendar();}
				return myICal;
			}
			set
			{
				myICal = value;
			}
		}

		public Event CalEvent
		{
			get
			{
				// Stays null while no calendar exists, so touching the event before the calendar
				// yields null.
				if(myEvent == null && myICal != null)
				{
					myEvent = myICal.Create<Event>();
				}
				return myEvent;
			}
			set
			{
				myEvent = value;
			}
		}

		public Alarm EventAlarm
		{
			get
			{
				if(myAlarm == null)
				{
					myAlarm = new Alarm();
				}
				return myAlarm;
			}
			set
			{
				myAlarm = value;
			}
		}

		public string FileName
		{
			get
			{
				return filename;
			}
		}

		public string FullPath
		{
			get
			{
				return filepath;
			}
		}

		public string FileExtension
		{
			get { return fileExtension; }
		}

		public string GUID
		{
			get 
			{ 
				if (this.CalEvent == null)
				{
					return string.Empty; 
				} else
				{
					return CalEvent.UID;
				}
			}
		}
		public ICalendarUtil()
		{
			myICal = null;
			myEvent = null;
			myAlarm = null;
		}

		public IICalendar CreateCalendar()
		{
			myICal = new iCalendar();

			myICal.AddLocalTimeZone();
			return myICal;
		}

		public void AddEvent(string sSummary, string sDescription, DateTime dtSart, DateTime dtEnd, string sLocation, string sOrganizerEmail)
		{
			CalEvent.Summary = sSummary;
			CalEvent.Description = sDescription;
			// Copies the date and time to whole seconds; milliseconds are dropped.
			CalEvent.Start = new iCalDateTime(dtSart.Year, dtSart.Month, dtSart.Day, dtSart.Hour, dtSart.Minute, dtSart.Second);				
			CalEvent.End = new iCalDateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, dtEnd.Hour, dtEnd.Minute, dtEnd.Second);
			CalEvent.Status = EventStatus.Confirmed;
			CalEvent.Location = sLocation;
			CalEvent.Priority = 7;
			if (!string.IsNullOrEmpty(sOrganizerEmail))
			{
				CalEvent.Organizer = new Organizer("MAILTO:" + sOrganizerEmail);
			}
			// Each call assigns a new UID, which the GUID property returns.
			CalEvent.UID = System.Guid.NewGuid().ToString();
		}

		public void AddAlarm(string sTitle, int iBeforeMinutes, int iIntervalMinutes)
		{
			Alarm alarm = new Alarm();
			alarm.Action = AlarmAction.Display;
			alarm.Summary = sTitle;						
			// The negative offset makes the alarm fire before the event start; with Repeat 2 and
			// Duration, as iCalendar defines them, before 15 and interval 5 give displays at 15,
			// 10 and 5 minutes before.
			alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-iBeforeMinutes ));
			alarm.Repeat = 2;
			alarm.Duration = TimeSpan.FromMinutes(iIntervalMinutes);
			CalEvent.Alarms.Add(alarm);			
		}

		public void SaveCalendar(string filepath, IICalendar iCal)
		{				
			DDay.iCal.Serialization.iCalendar.iCalendarSerializer serializer = 
				new DDay.iCal.Serialization.iCalendar.iCalendarSerializer(); 
			serializer.Serialize(iCal, filepath);
		}

		public string SaveCalendar(string sFileName)
		{	
			if (string.IsNullOrEmpty(sFileName))
			{
				if (!string.IsNullOrEmpty(this.CalEvent.Summary))
				{
					sFileName = OBROTRAValidator.GetValidFileName(this.CalEvent.Summary);
				} else
				{
					return string.Empty;
				}				
			} else
			{
				sFileName = OBROTRAValidator.GetValidFileName(sFileName);
			}

			// Se E utilizado o filename com extensão ele vai repetir as extenções
			filename = sFileName;
			// Strips a trailing .ics so it is not doubled: "Meeting.ics" becomes "Meeting" and the
			// path ends in Meeting.ics.
			if (filename.EndsWith(fileExtension))
			{
				filename = filename.Substring(0, filename.LastIndexOf(fileExtension));
			}
			filepath = BaseDirectory + filename + fileExtension;
			FileManager.PastaExiste(BaseDirectory, true);

			// Writes the myICal field directly rather than going through the lazy iCal getter.
			this.SaveCalendar(filepath, myICal);
			return filepath;
		}
	}
}
