/*
 * Named numeric codes for modules, add-in save options, document request states, time-statistics
 * indicators and SharePoint field types. Explicit values keep each code fixed even if members are
 * reordered.
 */
namespace OBROTRA.Util.Enums
{
    public enum EnumSaasModule
    {
        Base = 1,
        Invoice = 2,
        WordAddin = 3,
        OfficeLanguage = 4,
        UserLicense = 5
    }

    public enum EnumAddInOptionSaveTask
    {
        NotRecord = 0,
        EasyEntry = 1,
        NormalEntry = 2
    }

    public enum EnumDocumentRequestState
    {
        Pending = 0,
        Approved = 1,
        Rejected = 2,
        Closed = 3,
    }

    public enum EnumPKI
    {
        TimeNumberHoursTotal = 0,
        TimeNumberByLawyer = 1,
        TimeNumberByDepartment = 2,
        TimeNumberByClient = 3,
        TimeNumberByMatter = 4,
        TimeNumberByLawArea = 5,
        TimeNumberByMatterCategory = 6,
        ProducedTimes = 7,
    }

    public enum EnumSharepointDataType
    {
        Unknown = 0,
        Text = 1,
        /// <summary>
        /// Members without an explicit value continue from Text, so Note is 2, Choice 3, Counter 4
        /// and ModStat 5.
        /// </summary>
        Note,
        Choice,
        Counter,
        ModStat,
    }
}
