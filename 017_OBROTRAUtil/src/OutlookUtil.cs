using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Office.Interop.Outlook;
using System.Globalization;
using Microsoft.Win32;

using OBROTRA.Util;

namespace OBROTRA.Util
{
    /// <summary>
    /// Utilities available for Outlook Email, task and calendar
    /// </summary>
    public static class OutlookUtil
    {

        #region Utilities

        /// <summary>
        /// Checks if the machine has outlook installed
        /// </summary>
        /// <returns>True=outlook is installed. </returns>
        public static bool IsOutlookInstalled()
        {
            RegistryKey subKey = null;

            // A registered ProgID is taken as proof of installation, with no need to start
            // Outlook.
            Type officeType = Type.GetTypeFromProgID("Outlook.Application", false);

            if (officeType == null)
            {
                // *** Use registry which will give us the highest installed version of Office installed

                try
                {
                    // *** Get the node of the registry that list all installed products
                    subKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office", false);
                    if (subKey != null)
                    {
                        // Subkeys under Office are named by version, for example "12.0", and are
                        // parsed with en-US number rules so the "." reads as a decimal point
                        // whatever the local culture is.
                        double highestVersion = 0;
                        double version = 0;

                        // *** enumerate the list of enstalled products to get the highest (latest) version)
                        string[] names = subKey.GetSubKeyNames();
                        for (int i = 0; i < names.Length; i++)
                        {
                            // reset the vars
                            version = 0;

                            try
                            {
                                // *** Note: This is safe-guarded by try/catch
                                // *** Some subkeys are not version numbers
                                // *** which blows the number conversion below
                                version = Convert.ToDouble(names[i], CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
                            }
                            catch
                            {
                                // ** Do nothing, we're just trying to get the highest version installed number
                            }

                            if (version > highestVersion)
                                highestVersion = version;
                        }

                        // *** Close the subkey as we don't need it anymore
                        subKey.Close();

                        // *** Note we're not considering installed but non-functioning versions
                        // *** here. If the entry is in the key, we'll consider it installed.
                        if (highestVersion != 0)
                            officeType = Type.GetTypeFromProgID("Outlook.Application." +
                                                highestVersion.ToString().Replace(",", "."), false);
                    }
                }
                catch
                {
                    if (subKey != null)
                        subKey.Close();
                }
            }

            // *** Try reading the Outlook.Application key from HKEY_CLASSES_ROOT
            if (officeType == null)
            {
                // The key opened here does not change officeType, so the code goes on to the
                // fallback that creates an instance.
                subKey = Registry.ClassesRoot.OpenSubKey("Outlook.application");
            }

            // *** Worst case scenario - just try to create an instance
            if (officeType == null)
            {
                // As a last resort this starts an Outlook instance, which is costly and is not
                // released here.
                Microsoft.Office.Interop.Outlook.Application outlook = GetOutlookApplication();
                return outlook != null;
            }

            return true;
        }

        /// <summary>
        /// Returns Outlook version
        /// </summary>
        /// <returns>Outlook version</returns>
        public static int GetOutlookVersion()
        {
            RegistryKey subKey = null;
            try
            {
                subKey = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer", false);
                if (subKey != null)
                {
                    // If the CurVer default value is missing, this falls back to
                    // "Outlook.Application.9", which gives version 9.
                    string s = subKey.GetValue("", "Outlook.Application.9").ToString();
                    subKey.Close();

                    // look for .XX to account for Office 2007's .12
                    int lnAt = s.LastIndexOf(".");
                    if (lnAt > -1)
                    {
                        // Keeps the text after the last dot, for example "Outlook.Application.12"
                        // gives 12. Text that is not a number throws and ends in the default of 9.
                        s = s.Remove(0, lnAt + 1);
                        return Convert.ToInt32(s);
                    }
                }
            }
            catch (System.Exception)
            {
                if (subKey != null)
                    subKey.Close();
            }

            return 9;  // *** version 9 is the default
        }

        /// <summary>
        /// Returns a valid Outlook application object or NULL
        /// </summary>
        /// <returns>Outlook Application Object</returns>
        public static Microsoft.Office.Interop.Outlook.Application GetOutlookApplication()
        {
            try
            {
                // Any failure to create the COM object, such as Outlook not being registered,
                // returns null rather than throwing. Callers that use the result straight away
                // will then get a NullReferenceException.
                return new Microsoft.Office.Interop.Outlook.ApplicationClass();
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #endregion

        #region Appointment


        /// <summary>
        /// Create a new appointment item
        /// </summary>
        /// <returns>Outlook Appointment</returns>
        public static AppointmentItem GetAppoitment()
        {
            Microsoft.Office.Interop.Outlook.Application o = GetOutlookApplication();
            return (AppointmentItem)o.CreateItem(OlItemType.olAppointmentItem);
        }

        /// <summary>
        /// Add an e-mail recipient
        /// </summary>
        /// <param name="oAppointment">appointment</param>
        /// <param name="EmailToAdd"> email</param>
        public static void AddAppointmentRecipient(AppointmentItem oAppointment, string EmailToAdd)
        {
            // An address is added only if it passes OBROTRAValidator. An invalid address is
            // ignored without any error.
            if (OBROTRAValidator.isValidEmail(EmailToAdd))
                oAppointment.Recipients.Add(EmailToAdd);
        }


        /// <summary>
        /// Save appointment
        /// </summary>
        /// <param name="oAppointment">Appointment item</param>
        public static string SaveAppointment(AppointmentItem oAppointment)
        {
            int VersionOutlookInstalled = OutlookUtil.GetOutlookVersion();
            // For version 12 and later, the property is added with AddToFolderFields and
            // DisplayFormat set to true. For older versions those arguments are left as Missing.
            if (VersionOutlookInstalled >= 12)
            {
                ItemProperty itemProperty = oAppointment.ItemProperties.Add("GlobalID", OlUserPropertyType.olText, true, true);
                // The item is saved once before the GUID is written and once after, so the caller
                // gets back the value the item holds.
                oAppointment.Save();

                Guid id = Guid.NewGuid();
                itemProperty.Value = id.ToString();
                oAppointment.Save();
                return id.ToString();
            }
            else
            {
                ItemProperty itemProperty = oAppointment.ItemProperties.Add("GlobalID", OlUserPropertyType.olText, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                oAppointment.Save();

                Guid id = Guid.NewGuid();
                itemProperty.Value = id.ToString();
                oAppointment.Save();

                return id.ToString();
            }
        }


        /// <summary>
        /// Retrieve appointments between dates
        /// </summary>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <param name="maxAppointments">max number of appointments</param>
        /// <returns> XmlNode into which to append the XML fragment.</returns>
        public static System.Xml.XmlNode GetAppointmentsBetweenDates(DateTime startDate, DateTime endDate, int? maxAppointments)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode appointments = doc.CreateNode(XmlNodeType.Element, "OutAppointment", null);
            XmlElement XMLappointment;

            Microsoft.Office.Interop.Outlook.Items restrictedItems = null;
            Microsoft.Office.Interop.Outlook.RecurrencePattern rp = null;
            Microsoft.Office.Interop.Outlook.Exceptions excs = null;
            Microsoft.Office.Interop.Outlook.AppointmentItem modifiedInstance = null;

            if (IsOutlookInstalled())
            {
                Microsoft.Office.Interop.Outlook.Application outlook = OutlookUtil.GetOutlookApplication();
                Microsoft.Office.Interop.Outlook.MAPIFolder folder = outlook.GetNamespace("mapi").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
                Microsoft.Office.Interop.Outlook.Items items = folder.Items;

                Microsoft.Office.Interop.Outlook.AppointmentItem a;

                bool found = false;

                List<string> exceptDate = new List<string>();
                List<Microsoft.Office.Interop.Outlook.AppointmentItem> listApp;

                string p;
                DateTime d1;
                DateTime d2;

                // Walks one calendar day at a time, inclusive of endDate's day. startDate is the
                // loop variable itself, so times of day on it are kept and only its Date part is
                // compared.
                for (; startDate.Date <= endDate.Date && !(maxAppointments <= 0); startDate = startDate.AddDays(1))
                {
                    listApp = new List<Microsoft.Office.Interop.Outlook.AppointmentItem>();

                    // The Restrict filter uses ToShortDateString, so it is built in the current
                    // culture's short date format and covers exactly one day, from midnight up to
                    // the next midnight, plus every recurring master, whose own start may lie on
                    // an earlier day.
                    p = "([Start] >= '" + startDate.ToShortDateString() + "' AND [Start] < '" + startDate.Date.AddDays(1).ToShortDateString() + "') OR [IsRecurring] = True";
                    restrictedItems = items.Restrict(p);

                    // With IncludeRecurrences false, a recurring series shows up as its master
                    // item. The code below finds the instance for this day through the exceptions
                    // or GetOccurrence.
                    restrictedItems.IncludeRecurrences = false;

                    foreach (object o in restrictedItems)
                    {
                        a = (AppointmentItem)o;

                        if (a.IsRecurring)
                        {
                            found = false;
                            rp = a.GetRecurrencePattern();
                            excs = rp.Exceptions;

                            // A modified occurrence that falls on this day is listed in place of
                            // the master. Deleted exceptions are skipped here, though the master
                            // is still added when nothing else is found.
                            foreach (Microsoft.Office.Interop.Outlook.Exception exc in excs)
                            {
                                if (!exc.Deleted && exc.AppointmentItem.Start.Date.Equals(startDate.Date))
                                {
                                    listApp.Add(exc.AppointmentItem);
                                    found = true;
                                }
                            }

                            if (!found)
                                listApp.Add(a);

                            continue;
                        }
                        else
                        {
                            listApp.Add(a);
                        }
                    }

                    // Orders the day's items by time of day only, since the date part of a master
                    // or exception can belong to a different day.
                    listApp.Sort(delegate(Microsoft.Office.Interop.Outlook.AppointmentItem oApp1, Microsoft.Office.Interop.Outlook.AppointmentItem oApp2)
                    {
                        if (oApp2.Start.TimeOfDay > oApp1.Start.TimeOfDay)
                            return -1;
                        if (oApp2.Start.TimeOfDay == oApp1.Start.TimeOfDay)
                            return 0;
                        return 1;
                    });

                    foreach (Microsoft.Office.Interop.Outlook.AppointmentItem item in listApp)
                    {
                        a = item;

                        // For today, items whose start time has already passed are dropped.
                        if (startDate.Date == DateTime.Now.Date && a.Start.TimeOfDay < DateTime.Now.TimeOfDay)
                            continue;

                        modifiedInstance = a;
                        // The output times are this day's date plus the item's time of day. For
                        // example, a series begun on 1 March at 09:30 and seen on 5 March gives 5
                        // March 09:30. The end keeps the item's own duration after that start.
                        d1 = startDate.Date.Add(modifiedInstance.Start.TimeOfDay);
                        d2 = d1.Add(modifiedInstance.End - modifiedInstance.Start);

                        if (modifiedInstance.IsRecurring)
                        {
                            rp = modifiedInstance.GetRecurrencePattern();

                            try
                            {
                                // If there is no occurrence at d1 (for example it was deleted or
                                // moved), GetOccurrence throws and the item is left out of the
                                // XML.
                                modifiedInstance = rp.GetOccurrence(d1);
                            }
                            catch
                            {
                                continue;
                            }
                        }

                        XMLappointment = doc.CreateElement("Appointment");
                        XMLappointment.SetAttribute("StartTime", d1.ToString());
                        XMLappointment.SetAttribute("EndTime", d2.ToString());
                        // Subject is read from a, the master or exception, rather than from the
                        // occurrence looked up above.
                        XMLappointment.SetAttribute("Subject", a.Subject);

                        appointments.AppendChild(XMLappointment);

                        // A null maxAppointments stays null after the decrement and the comparison
                        // is false, so there is no limit. With a value of n, the loops stop after
                        // n appointments in total, since the variable is shared across days.
                        if (--maxAppointments <= 0)
                        {
                            break;
                        }
                    }
                }


                // Only the last rp, excs, restrictedItems and modifiedInstance are released below.
                // The COM objects from earlier iterations are left for the runtime to free.
                if (outlook != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(outlook);


                if (folder != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);


                if (items != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(items);
            }

            if (rp != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rp);

            if (excs != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excs);

            if (restrictedItems != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(restrictedItems);

            if (modifiedInstance != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(modifiedInstance);

            return appointments;
        }

        #endregion

        #region Email

        /// <summary>
        /// Create a new e-mail item
        /// </summary>
        /// <returns>Outlook Email</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem GetEmail()
        {
            Microsoft.Office.Interop.Outlook.Application o = GetOutlookApplication();
            return (Microsoft.Office.Interop.Outlook.MailItem)o.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
        }

        /// <summary>
        /// Add an e-mail recipient
        /// </summary>
        /// <param name="oEmail">email</param>
        /// <param name="EmailToAdd"> email</param>
        public static void AddEMailRecipient(MailItem oEmail, string EmailToAdd)
        {
            if (OBROTRAValidator.isValidEmail(EmailToAdd))
                oEmail.Recipients.Add(EmailToAdd);
        }

        /// <summary>
        /// Add a set of e-mail recipients
        /// </summary>
        /// <param name="oEmail">email</param>
        /// <param name="EmailsInString"></param>
        public static void AddEMailRecipientInString(MailItem oEmail, string EmailsInString)
        {
            // With ";" present, each trimmed piece is checked on its own. Empty pieces, for
            // example from a trailing ";", fail the check and are skipped.
            if (EmailsInString.Contains(";"))
            {
                string[] words = EmailsInString.Split(';');

                foreach (string word in words)
                {
                    if (OBROTRAValidator.isValidEmail(word.Trim()))
                        oEmail.Recipients.Add(word.Trim());
                }
            }
            else
            {
                if (OBROTRAValidator.isValidEmail(EmailsInString.Trim()))
                    oEmail.Recipients.Add(EmailsInString.Trim());
            }
        }

        #endregion

        #region Task

        /// <summary>
        /// Create a new task item
        /// </summary>
        /// <returns>Outlook Task</returns>
        public static TaskItem GetTask()
        {
            Microsoft.Office.Interop.Outlook.Application o = GetOutlookApplication();
            return (TaskItem)o.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem);
        }

        /// <summary>
        /// Save Task to Outlook
        /// </summary>
        /// <param name="oTask">Outlook Task</param>
        /// <returns>Task Id</returns>
        public static string SaveTask(TaskItem oTask)
        {
            int VersionOutlookInstalled = OutlookUtil.GetOutlookVersion();
            if (VersionOutlookInstalled >= 12)
            {
                // Same two-step save as SaveAppointment. The GUID string returned is the one
                // stored in GlobalID.
                ItemProperty itemProperty = oTask.ItemProperties.Add("GlobalID", OlUserPropertyType.olText, true, true);
                oTask.Save();

                Guid id = Guid.NewGuid();
                itemProperty.Value = id.ToString();
                oTask.Save();
                return id.ToString();
            }
            else
            {
                ItemProperty itemProperty = oTask.ItemProperties.Add("GlobalID", OlUserPropertyType.olText, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                oTask.Save();

                Guid id = Guid.NewGuid();
                itemProperty.Value = id.ToString();
                oTask.Save();

                return id.ToString();
            }
        }

        public static void AddTaskRecipient(TaskItem oTask, string EmailToAdd)
        {
            if (OBROTRAValidator.isValidEmail(EmailToAdd))
                oTask.Recipients.Add(EmailToAdd);
        }

        #endregion

        /// <summary>
        /// Add a user property to an Outlook Folder.
        /// </summary>
        /// <param name="oFolder">Outlook Folder.</param>
        /// <param name="PropertyName">Property Name.</param>
        public static void AddUserPropertyToOutlook(Microsoft.Office.Interop.Outlook.MAPIFolder oFolder, string PropertyName)
        {
            oFolder.UserDefinedProperties.Add(PropertyName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, System.Type.Missing, System.Type.Missing);
        }


        /// <summary>
        /// Delete an Outlook Task or Appointment
        /// </summary>
        /// <param name="OutlookItem">Task or Appointment</param>
        public static void DeleteOutlookItem(object OutlookItem)
        {
            // *** Handle Task or Appointment
            if (OutlookItem is Microsoft.Office.Interop.Outlook.TaskItem)
            {
                ((Microsoft.Office.Interop.Outlook.TaskItem)OutlookItem).Delete();
            }
            else if (OutlookItem is Microsoft.Office.Interop.Outlook.AppointmentItem)
            {
                ((Microsoft.Office.Interop.Outlook.AppointmentItem)OutlookItem).Delete();
            }
        }

        /// <summary>
        /// Check if a given email is in a recipients collection
        /// </summary>
        /// <param name="sEmail">email</param>
        /// <param name="RecipientsColletion">recipients colletion</param>
        /// <returns>true=found</returns>
        public static bool EmailInItemRecipients(string sEmail, Microsoft.Office.Interop.Outlook.Recipients RecipientsColletion)
        {
            bool bEmailInItem = false;

            if (string.IsNullOrEmpty(sEmail) == false)
            {
                // MAPI property tag for the SMTP address. It is used when AddressEntry.Address
                // holds an Exchange-style address instead of SMTP.
                const string PR_SMTP_ADDRESS =
                    "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

                foreach (Microsoft.Office.Interop.Outlook.Recipient oRecipient in RecipientsColletion)
                {
                    // The comparison is exact, ordinal and case-sensitive.
                    if (oRecipient.AddressEntry.Address == sEmail)
                    {
                        bEmailInItem = true;
                        break;
                    }
                    else
                    {
                        try
                        {
                            Microsoft.Office.Interop.Outlook.PropertyAccessor pa = oRecipient.PropertyAccessor;

                            // GetProperty throws when the recipient lacks the property. The empty
                            // catch then moves on to the next recipient.
                            string x500Address = pa.GetProperty(PR_SMTP_ADDRESS).ToString();

                            if (x500Address == sEmail)
                            {
                                bEmailInItem = true;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // An empty or null email counts as found.
                bEmailInItem = true;
            }

            return bEmailInItem;
        }

    }

}
