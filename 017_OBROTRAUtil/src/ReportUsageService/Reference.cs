namespace OBROTRA.Util.ReportUsageService {
    using System.CodeDom.Compiler;

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void appCrashCompletedEventHandler(object sender, appCrashCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void clientUpdateCompletedEventHandler(object sender, clientUpdateCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void getMessageCompletedEventHandler(object sender, getMessageCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void sendFeedbackCompletedEventHandler(object sender, sendFeedbackCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceKLAlertCountCompletedEventHandler(object sender, setServiceKLAlertCountCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceKLAlertSMTPCompletedEventHandler(object sender, setServiceKLAlertSMTPCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceKLAlertStatusCompletedEventHandler(object sender, setServiceKLAlertStatusCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceKLBackupCompletedEventHandler(object sender, setServiceKLBackupCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceSPCompletedEventHandler(object sender, setServiceSPCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void setServiceTimeSheetCompletedEventHandler(object sender, setServiceTimeSheetCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void userExitCompletedEventHandler(object sender, userExitCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void userInOutCompletedEventHandler(object sender, userInOutCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void userStillAliveCompletedEventHandler(object sender, userStillAliveCompletedEventArgs e);
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void userUpdateCompletedEventHandler(object sender, userUpdateCompletedEventArgs e);
}
