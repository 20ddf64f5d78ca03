/*
 * Wraps one shared KDashServiceUtil behind a lazily created singleton and forwards calls to it for
 * app start, start messages, user exit, feedback, crash reports and usage reports. Every
 * forwarding method first checks the static UserAllowCollectData flag, which starts false, so
 * nothing is forwarded until a caller sets it to true. The static ServiceURL property calls
 * GetInstance before it touches the service so that the underlying object exists.
 * SetCurrentContext stores the client name and user id on that same object for the calls that
 * follow.
 */
using System;
using OBROTRA.DashService;
using OBROTRA.Util;
using OBROTRA.Util.Enums;


namespace OBROTRA.DashService.Client
{
    public sealed class KDashClientManager
    {
        /// <summary>
        /// Created on the first GetInstance call and kept for the rest of the process.
        /// </summary>
        private static KDashClientManager instance = null;
        private static readonly object padlock = new object();

        private KDashClientManager()
        {
            KDashClientService = new KDashServiceUtil();
        }

        public static KDashClientManager GetInstance()
        {
            // The lock makes the null check and the creation one step, so concurrent first callers
            // get the same instance and the constructor runs once.
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new KDashClientManager();
                }
                return instance;
            }
        }

        public void SetCurrentContext(string sClienteName, int idUser)
        {
            KDashClientService.ClienteName = sClienteName;
            KDashClientService.IDUser = idUser;
        }

        public static string ServiceURL
        {
            get
            {
                // Called only for its side effect of creating the service object, which the static
                // field needs before it can be read.
                GetInstance();
                return KDashClientService.URL;
            }
            set
            {
                GetInstance();
                // A null or empty value is ignored, and the previous URL stays in place.
                if (!String.IsNullOrEmpty(value))
                {
                    KDashClientService.URL = value;
                }
            }

        }

        public void StartService(string sAppName, string sAppType, string sAppFileVersion)
        {
            if (UserAllowCollectData)
            {
                KDashClientService.StarService(sAppName, sAppType, sAppFileVersion);
            }
        }

        public void CallServiceSync(string sAppName, string sAppType, string sAppFileVersion)
        {
            if (UserAllowCollectData)
            {
                // Differs from StartService only by passing true as a fourth argument to the same
                // call.
                KDashClientService.StarService(sAppName, sAppType, sAppFileVersion, true);
            }
        }

        public void GetMessageOnStart()
        {
            if (UserAllowCollectData)
            {
                KDashClientService.GetMessageOnStart();
            }
        }

        public void CallUserExit()
        {
            if (UserAllowCollectData)
            {
                KDashClientService.CallUserExit();
            }
        }

        public void CallSendFeedBack(string sMessageCategory, string sMessage)
        {
            if (UserAllowCollectData)
            {
                KDashClientService.CallSendUserMessage(sMessageCategory,sMessage);
            }
        }

        public void CallSendAppCrash(string sException, byte[] printScreen)
        {
            if (UserAllowCollectData)
            {
                KDashClientService.CallSendAppCrash(sException, printScreen);
            }
        }
        public void CallSendAppCrash(string sException, string filePrintScreen)
        {
            if (UserAllowCollectData)
            {
                KDashClientService.CallSendAppCrash(sException, filePrintScreen);
            }
        }

        /// <summary>
        /// Static and forwarded to a static KDashServiceUtil method, so it does not need
        /// GetInstance to have run, but it still obeys the consent flag.
        /// </summary>
        public static void ReportToUsageSend()
        {
            if (UserAllowCollectData)
            {
                KDashServiceUtil.ReportToUsageSend();
            }
        }


        public static void ReportToUsageSave(string Object,EnumOBROTRAActionType enumOBROTRAActionType)
        {
            if (UserAllowCollectData)
            {
                KDashServiceUtil.ReportToUsageSave(Object,enumOBROTRAActionType);    
            }
            
        }

        /// <summary>
        /// Static and set only by the private constructor, so ReportToUsageSend and
        /// ReportToUsageSave reach a null service until GetInstance has run once.
        /// </summary>
        private static KDashServiceUtil KDashClientService = null;
        /// <summary>
        /// Public consent switch read by every forwarding method; while it is false, each of those
        /// calls returns without doing anything.
        /// </summary>
        public static bool UserAllowCollectData = false;
    }
}
