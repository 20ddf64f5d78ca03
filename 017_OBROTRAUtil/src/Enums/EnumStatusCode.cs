namespace OBROTRA.Util.Enums
{
    /// <summary>
    /// State of a task of the SAF-T wizard (007). The value is also the index of the task's image
    /// in the wizard's status image list, and the name builds the key of its status text.
    /// </summary>
    public enum EnumStatusCode
    {
        Pending = 0,
        Running = 1,
        Success = 2,
        Warning = 3,
        Error = 4
    }
}
