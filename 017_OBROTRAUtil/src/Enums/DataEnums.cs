namespace OBROTRA.Util.Enums
{
    /// <summary>
    /// Items a folder transfer moves. The member names are sent as text to spGetCaseInfo and
    /// spRemoveFromCase (@WBOject).
    /// </summary>
    public enum EnumTransferObject
    {
        Client,
        Processo,
        File,
        Task,
        Note,
        Expense,
        Fee,
        Deadline,
        Team,
        Players
    }

    /// <summary>
    /// Workflow classes (WClass.IDWClass). Unknown asks for all classes.
    /// </summary>
    public enum EnumWClass
    {
        Unknown = 0,
        Entity = 1,
        KLFolder = 2,
        KLCase = 3,
        KLCase_KLCaseOutsourcing = 4,
        KINS = Entity,
        KOUT = KLFolder,
        KPRG = KLCase,
        Pasta = KLFolder
    }

    public enum WClassTypeEnum
    {
        CASE = EnumWClass.KLCase
    }

    public enum EntityRoleEnum
    {
        COURT = EnumEntidadeTipoContencioso.Court
    }

    /// <summary>
    /// Case quality (IDKLCaseQuality); also the case status of the responsibles it lists.
    /// </summary>
    public enum EnumCaseQuality
    {
        Judicial = 1,
        NonJudicial = 2
    }

    /// <summary>
    /// ManagerEntityRole.IDManagerEntityRole of the hospital documents.
    /// </summary>
    public enum EnumHCCManagerEntityRole
    {
        RESPONSIBLE = 1,
        PATIENT = 2
    }

    /// <summary>
    /// Type of a map query (MapaSQL.IDMapaSQLType).
    /// </summary>
    public enum EnumSQLType
    {
        NaoEditavel = 0,
        QueryData = 1,
        ExecuteNoQuery = 2,
        ColumnFormat = 3,
        BeginTransaction = 4,
        CommitTransaction = 5,
        RollBack = 6,
        ProcedimentoArmazenado = 7,
        ProcedimentoArmazenadoAcesso = 8,
        Grid = 9
    }

    public enum EnumRegistoEstado
    {
        NaoDividaNaoPendente = 0
    }

    /// <summary>
    /// User profile (IDProfileSetup).
    /// </summary>
    public enum EnumUserProfile
    {
        None = 0
    }

    /// <summary>
    /// User setting keys; UtilizadorBusinessRules keeps only the stored keys named here.
    /// </summary>
    public enum EnumSetting
    {
    }

    /// <summary>
    /// Workflow object type (WObjectType.IDWObjectType), read as a number.
    /// </summary>
    public enum EnumWObjectType
    {
    }

    /// <summary>
    /// Invoice frequency of an agreement, read as a number.
    /// </summary>
    public enum EnumScheduleFrequency
    {
    }

    public enum EnumSchedulePart
    {
    }
}

namespace OBROTRA.Util
{
    public static class Globals
    {
        /// <summary>
        /// Option groups (IDKSIOptionGroup) of spOBROTRAOptionGetAllByGroup.
        /// </summary>
        public enum eOBROTRAOptionGroup
        {
            Terms = 1
        }
    }
}
