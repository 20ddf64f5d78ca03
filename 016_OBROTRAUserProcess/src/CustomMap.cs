namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Custom maps named in the configuration file that ConfigControls.AddCustomMapEnable marks
    /// for translation.
    /// </summary>
    public enum CustomMap
    {
    }
}
