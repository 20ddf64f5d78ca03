/*
 * Loads an assembly from a file path and creates an instance of a named form on a separate
 * lowest-priority thread. The form is discarded and any error ignored, so its loading and
 * construction code has already run before the caller needs it.
 */
using System;

using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace OBROTRA.Util
{
   public class Jitter
   {
      public static void BeginPreJit(string assemblyPath, string formFullName)
      {
         Thread lMyThread = new Thread(()=>{
                                    PreJitForm(assemblyPath, formFullName);
                                 });
         lMyThread.Name = "PreJittingThread";
         // Windows Forms controls need a single-threaded apartment.
         lMyThread.SetApartmentState(ApartmentState.STA);
         lMyThread.Priority = ThreadPriority.Lowest;
         lMyThread.Start();
      }

      static void PreJitForm(string assemblyPath, string formFullName)
      {
         try
         {
            Assembly lAssembly = Assembly.LoadFile(assemblyPath);
            Form lForm = (Form) lAssembly.CreateInstance(formFullName);
         }
         catch
         {
            // Just Swallow an Exception. THIS IS NOT A SERIOUS ERROR
         }
      }
   }
}
