namespace OBROTRA.UserProcess
{
    /// <summary>
    /// The user's own settings object handed out by UserConfigManager.DeserializeConfig.
    /// </summary>
    public class Configuration
    {
    }
}
