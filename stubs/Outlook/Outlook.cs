// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook; Outlook itself is a host program
// that is not rebuilt). It holds the types and members OBROTRA.Util.OutlookUtil names. Outlook is never installed
// here: creating the application fails as COM activation does on a machine without Outlook.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olTaskItem = 3 }
    public enum OlDefaultFolders { olFolderCalendar = 9 }
    public enum OlUserPropertyType { olText = 1 }

    public interface Application
    {
        object CreateItem(OlItemType itemType);
        NameSpace GetNamespace(string type);
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass() => throw new COMException("Outlook is not installed on this machine.", unchecked((int)0x80040154));
        public object CreateItem(OlItemType itemType) => throw new NotSupportedException();
        public NameSpace GetNamespace(string type) => throw new NotSupportedException();
    }

    public interface NameSpace { MAPIFolder GetDefaultFolder(OlDefaultFolders folder); }

    public interface MAPIFolder
    {
        Items Items { get; }
        UserDefinedProperties UserDefinedProperties { get; }
    }

    public interface UserDefinedProperties { object Add(string name, OlUserPropertyType type, object addToFolderFields, object displayFormat); }

    public interface Items : IEnumerable
    {
        bool IncludeRecurrences { get; set; }
        Items Restrict(string filter);
    }

    public interface ItemProperty { object Value { get; set; } }
    public interface ItemProperties { ItemProperty Add(string name, OlUserPropertyType type, object addToFolderFields, object displayFormat); }

    public interface AddressEntry { string Address { get; } }
    public interface PropertyAccessor { object GetProperty(string schemaName); }

    public interface Recipient
    {
        AddressEntry AddressEntry { get; }
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface Recipients : IEnumerable { Recipient Add(string name); }

    public interface AppointmentItem
    {
        Recipients Recipients { get; }
        ItemProperties ItemProperties { get; }
        DateTime Start { get; }
        DateTime End { get; }
        string Subject { get; }
        bool IsRecurring { get; }
        RecurrencePattern GetRecurrencePattern();
        void Save();
        void Delete();
    }

    public interface RecurrencePattern
    {
        Exceptions Exceptions { get; }
        AppointmentItem GetOccurrence(DateTime startDate);
    }

    public interface Exceptions : IEnumerable { }

    public interface Exception
    {
        bool Deleted { get; }
        AppointmentItem AppointmentItem { get; }
    }

    public interface MailItem { Recipients Recipients { get; } }

    public interface TaskItem
    {
        Recipients Recipients { get; }
        ItemProperties ItemProperties { get; }
        void Save();
        void Delete();
    }
}
