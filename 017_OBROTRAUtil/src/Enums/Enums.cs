using System;
using System.ComponentModel;

namespace OBROTRA.Util.Enums
{
    public enum EnumAgrementPKIFrequency
    {
        CurrentFrequency = 1,
        PreviousFrequency = 2
    }

    public enum EnumAgrementPKIPeriod
    {
        Accumulated = 1,
        PreviousMonth = 2,
        CurrentYear = 3,
        PreviousYear = 4
    }

    public enum EnumAlertContext
    {
        Dossier = 1,
        RelatoriosGerais = 2,
        RelatoriosPersonalizados = 3,
        Cliente = 4,
        Tempos = 5,
        Tarefas = 6,
        Documentos = 7,
        Processo = 8,
        Avença = 9,
        Pagamentos = 10,
        Despesas = 11,
        Geral = 12
    }

    public enum EnumAlertSetup
    {
        NewCustomer = 1,
        NewFolder = 2,
        MonthlyReminderTimes = 3,
        WeeklyReportTimes = 4,

        /// <summary>
        /// Values 5 to 7 must move together: they are only implemented as one package per sub-area,
        /// so enabling or changing one without the others breaks that package.
        /// </summary>
        TasksNotInvoiced = 5, // os 3 têm de andar a par porque só estão imnplementados como um pacote para cada sub-area (negociable por area variável e area variavel por defeito)
        TasksNotInvoicedByLawer = 6,
        TasksNotInvoicedDetailledByLawer = 7,
        TasksInvoicedAndNotChargedByLawer = 8,

        ReceiptsIssued = 9,

        CustomerCreditExceeded = 10,

        InactivityFolder = 11,
        Profitability = 12,
        FeePlafondExceeded = 13,
        ExpensesPlafondExceeded = 14,
        HoursValueFolderDown = 15,

        InactivityTeam = 16,

        Deadline = 17,

        GeneralReports = 18,
        CustomReports = 19,

        InvoiceDue = 20,
        MonthlyReportsTimesWorked = 21,
        WeeklyReportsTimesWorked = 22,
        MonthlyReportsTimesWorkedResume = 23,
        WeeklyReportsTimesWorkedResume = 24,
        ReportTaskCustomer = 25,
        ReportFolderCustomer = 26,
        ReportCasesCustomer = 27,
        DueInvoiceCustomer = 28,
        CurrentRealCountCustomer = 29,

        Prescription = 30,
        PendestsTasks = 31,
        AssignedTasks = 32,
        CustomersWithExceedNotBilledCredit = 33,

        Agreement = 34,
        AgreementLimitHours = 35,
        AgreementLimitFolders = 36,
        AgreementLimitCases = 37,
        AgreementLimitActiveCases = 38,

        Payments = 39,
        Expenses = 40,
        General = 41,
        FolderProfitability = 42,
        DocumentTemplate = 43,
        CaseAgreementPayment = 44,

        /// <summary>
        /// Value 45 is not used; numbers here are stored values, so gaps must not be filled by
        /// renumbering.
        /// </summary>
        HoursNotCharged = 46,
        RevisionNegotiationAgreement = 47,
        NumberHoursExpected = 48,

        CaseChangeStatus = 49,
        CaseChangeRiskValue = 50,
        DueInvoiceLawyer = 51,
        DueInvoiceCustomerImediate = 52
    }

    public enum EnumAlertStatus
    {
        Activo = 1,
        EmProgresso = 2,
        Adiado = 3,
        Concluido = 4,
        Inactivo = 5
    }

    public enum EnumAlertaTabelaOrigem
    {
        PagamentoPrestacao = 1,
        Processo = 2
    }

    public enum EnumAlertaTipo
    {
        Qualquer = 0,                       // Qualquer

        PagamentoPrestacaoDocumento = 1,
        PagamentoPrestacaoProcesso = 2,

        ProcessoTaxaJusticaInicial = 3,
        ProcessoTaxaJusticaSubsquente = 4,
        ProcessoTaxaOficialJustica = 5,
        ProcessoTaxaSolicExecucao = 6,
        ProcessoTaxaCustasFinais = 7,
        ProcessoTaxaImpostoSelo = 8,
        ProcessoTaxaExecutiva = 9
    }

    public enum EnumAlertsCustomers
    {
        AlertRealCurrentAccount = 1,
        AlertDueInvoices = 2,
        AlertFoldersReport = 3,
        AlertCasesReport = 4,
        AlertTasksReport = 5
    }

    public enum EnumAplication
    {
        FensatiaLei = 1,
        FensatiaGest = 2,
        KHCC = 3,
        PRA = 4,
        KLReports = 5,
        KLTarefas = 6,
        FensatiaLeiHybrid = 7,
        KCount = 8,
        KWordAddin = 9,
        KOutAddin = 10,
        KReminder = 11,
        KPDFAddin = 12,
        TimeSheetWeb = 13,
        Mobile = 14,
        KLPOS = 15,
        FensatiaLeiWeb = 16,
        KExcelAddin = 17,
        KPowerPointAddin = 18,
        KSendTo = 19,
        MigrationScripts = 20,
        KLWebINSS = 21,

        // Names the callers use (the same value where a name stands for an existing member).
        CB = 22,
        EH = 23,
        EToTeams = 24,
        EdocClientWebLogin = 25,
        EdocCorporateWebLogin = 26,
        FA = 27,
        FO = 28,
        GTResponsive = 29,
        KJ = 30,
        KL = 31,
        MW = 32,
        PC = 33,
        RC = 34,
        SGF = 35,
        SS = 36,
        ToTeams = 37,
        WEB = 38,
        Webkamae = 39
    }

    public enum EnumAppConfiguration
    {
        Portugal = 0,
        Angola = 1,
        Mocambique = 2
    }

    public enum EnumAvaiableGraphs
    {
        ColumnChart = 1,
        BarChart = 2,
        PieChart3D = 3,
        PyramidChart3D = 4,
        LineChart = 5
    }

    public enum EnumCaseCourtPlayers
    {        
        /// <summary>
        /// Values are hierarchical: a three-digit group such as 303 owns the five-digit children
        /// that start with it, as in 30301 to 30306 under 303.
        /// </summary>
        Players = 3,

        Customers = 301,

        /// <summary>
        /// Parent 302 is not declared here although both Versus values carry its prefix.
        /// </summary>
        VersusRepresentation = 30201,

        Versus = 30202,

        Judicial = 303,

        CourtHouse = 30301,

        Witness = 30302,

        Expert = 30303,
       
        Judge = 30304,

        Manager = 308,

        Other = 306,

        Responsible = 304,

        Office = 309,

        /// <summary>
        /// Team sits under the Judicial prefix 303 with a high child number, apart from the court
        /// roles 30301 to 30306.
        /// </summary>
        Team = 30399,

        Insurer = 310,

        ExecutionAgent = 30305,

        InsolvencyAdmin = 30306,

        Parties = 311,

        // Names the callers use (the same value where a name stands for an existing member).
        CaseVersusSubTypeRepresentation = VersusRepresentation,
        CaseVersusSubTypeVersus = Versus,
        Customer = Customers,
        Experts = Expert,
        Judges = Judge,
        LawSuitParties = Customers,
        Others = Other,
        PlayerTypeOthers = 30400,
        PlayerTypeRepresentation = 30401,
        PlayerTypeWitnesses = 30402,
        Service = 30403,
        VersusCode = 30404,
        VersusRepid = 30405,
        Witnesses = Witness
    }

    public enum EnumCheckOptionsTypeList
    {
        FolderUniqueKLAgreement = 1,
        FolderRemoveKLAgreement = 2,
        FolderChangeKLAgreement = 3,
        KLAgreementSetInactive = 4,
        KLAgreementRemoveFolder = 5
    }

    public enum EnumConnection
    {
        /// <summary>
        /// A connection defined as default.
        /// </summary>
        DefaultDB = 0,

        /// <summary>
        /// The current connection to the database. 
        /// This connection can assume various definitions.
        /// </summary>
        CurrentDB = 1,

        /// <summary>
        /// The configurations database associated with the "current" connection.
        /// If the current connection is in read one could be useful to have a specific op rights and so on.
        /// </summary>
        ConfigDB = 2,

        /// <summary>
        /// A destination to a charge.
        /// </summary>
        DestinationDB = 3,

        /// <summary>
        /// A destination to a charge.
        /// </summary>
        DestinationDB2 = 4,
        
        /// <summary>
        /// Values from 5 onward name specific databases, unlike 0 to 4, which describe a
        /// connection's role.
        /// </summary>
        KSIDB = 5,

        KAlertsDB = 6,

        KConsoleDB = 7,

        FensatiaGestMaster = 8,
        
        KSMS = 9,

        FensatiaGestDB = 10,

		KAMAEPRODUCAO = 11,
		KAMAEGEST002 = 12,
		KAMAEGEST003 = 13,
		KImport = 14,

        // Names the callers use. CurrentDB stands for the company database being processed (007 registers it as
        // GestEmpresaDAL/Backup, 014 as FensatiaGestUtilizadores); KSIDB for the OBROTRA database. The master names
        // (Master, KGMaster, Products, KG_ENCRYPTION) resolve like FensatiaGestMaster in ConnectionManager.GetDatabase.
        BDBrisator10 = 15,
        Backup = CurrentDB,
        BackupService = 16,
        Billing = 17,
        Clients = 18,
        ConnectionSPSBilling = CurrentDB,
        DBApplication = KSIDB,
        DBKG = CurrentDB,
        DbKG = CurrentDB,
        Default = CurrentDB,
        EFATURA = 21,
        FensatiaGestUtilizadores = CurrentDB,
        GestEmpresaConfig = 22,
        GestEmpresaDAL = CurrentDB,
        GestEmpresaHelper = CurrentDB,
        KB = 23,
        KG = CurrentDB,
        KGDW = 24,
        KGMaster = 25,
        KG_ENCRYPTION = 26,
        KG_SVR = 27,
        KSIAPI = KSIDB,
        KnowledgeGarden = CurrentDB,
        KoalaGestaoProd_Logs = 29,
        LocalProduto = 30,
        MainDB = CurrentDB,
        Master = 31,
        OBROTRA = KSIDB,
        OBROTRAGalicia = 32,
        OBROTRA_DB = CurrentDB,
        Products = 33,
        Remote = 34,
        RemoteKGConnection = CurrentDB,
        Replica = 35,
        Scripts = CurrentDB,
        SupplierKG = CurrentDB
    }

    public enum EnumContaCorrenteItemTipo
    {
        Documento = 1,
        Honorario = 2,
        Despesa = 3
    }

    public enum EnumContaCorrenteTipo
    {
        Real = 1,
        /// <summary>
        /// Values are not contiguous (1, 4, 11, 12, 13); they are stored codes and must keep these
        /// numbers.
        /// </summary>
        Contabilistica = 4,
        Global = 11,
        Despesas = 12,
        Honorarios = 13
    }

    public enum EnumCultures
    {
        /// <summary>
        /// No explicit values, so ptPT is 0; inserting a member before the end shifts every later
        /// value.
        /// </summary>
        ptPT,
        enUS,
        enGB
    }

    public enum EnumDashboardKey
    {
        Undefined = 0,

        BillingByCompanyGlobal = 1,
        BillingByCompanyFee = 2,
        BillingByCompanyServiceAgreement = 3,
        
        BillingByManagerGlobal = 4,
        BillingByManagerFee = 5,
        BillingByManagerServiceAgreement = 6,
        
        BillingByType = 7,
        
        CustomerCapturingNewGlobal = 8,
        CustomerCapturingNewCompany = 9,
        CustomerCapturingNewParticular = 10,
        CustomerTypeWeightParticular = 11,
        CustomerTypeWeightCompany = 12,
        
        CustomerBySource = 13,
        
        CustomerCoverageRateGlobal = 14,
        CustomerCoverageRateManager = 15,
        CustomerCoverageRateJurist = 16,

        // Names the callers use (the same value where a name stands for an existing member).
        None = Undefined
    }

    public enum EnumDataProvider
    {
        Unknown = 0,

        /// <summary>
        /// Implicit values: Access is 1, SQLServer 2, OleDB 3.
        /// </summary>
        Access,

        SQLServer,

        OleDB
    }

    public enum EnumDeadlineStatus
    {
        /// <summary>
        /// Values start at 73 rather than 1, so they are codes shared with stored data, not ordinal
        /// positions.
        /// </summary>
        Pending = 73,
        Delayed = 74,
        Done = 75
    }

    public enum EnumDocumentSerie
    {
        None = 0,
        Invoice = 1,
        /// <summary>
        /// Numbers match the EnumDocumentType codes for the same kind of document (7, 52, 59, 60),
        /// so the two enums must change together.
        /// </summary>
        InvoiceWithPayment = 7,
        InvoicePaymentCash = 12,
        InvoiceProvision = 52,
        InvoiceFee = 59,
        InvoiceExpense = 60
    }

    public enum EnumDocumentState
    {
        NotIssued = 0,
        /// <summary>
        /// Implicit values: Issued is 1 and Annul is 2.
        /// </summary>
        Issued,
        Annul
    }

    public enum EnumDocumentStatus
    {
        Divida = 1,
        /// <summary>
        /// Implicit values continue from Divida = 1: Pago 2, ParcialmentePago 3, Anulado 4,
        /// Invobravel 5, Emitido 6, NaoEmitido 7.
        /// </summary>
        Pago,
        ParcialmentePago,
        Anulado,
        Invobravel,

        Emitido,
        NaoEmitido,
    }

    public enum EnumDocumentType
    {
        None = 0,

        // Standard documents
        Invoice = 1,
        /// <summary>
        /// These numbers are stored document type codes; EnumKLTipoDocumento and EnumDocumentSerie
        /// reuse several of them.
        /// </summary>
        Receipt = 2,
        CreditNote = 3,
        BudgetProposal = 4,
        InvoiceReceipt = 7,
        DebitNote = 9,
        ProFormInvoice = 11,
        SaleInvoice = 12,

        // Transitory documents
        OpenBalanceTrans = 19,

        // Contencioso Documents
        SupplierInvoice = 21,
        Payment = 22,
        SupplierInvoiceReceipt = 27,
        SupplierSaleInvoice = 32,
        ReceiptInAdvance = 52,

        // KLegal Documents
        ReleaseNote = 53,
        DischargeReceipt = 54,
        ProvisionNote = 55,
        FeesExpenseNote = 56,
        ReleaseNoteCredit = 57,
        LiquidationNote = 58,
        FeesNote = 59,
        ExpenseNote = 60,
        PropInfoFees = 61,
        NoticeExpenses = 62,
        NoticeAccount = 63,
        CreditNoteAdjustment = 64,
        InvoiceSimplified = 70,
        PaymentToCustomer = 71
    }

    public enum EnumDocumentoEstadoContencioso
    {
        Qualquer = 0,
        /// <summary>
        /// Same codes (49001 to 49005) as EnumKLExecutiveTitleStatus; keep both in step.
        /// NaoProcessado breaks the pattern with 6.
        /// </summary>
        Divida = 49001,
        Pago = 49002,
        ParcialPago = 49003,
        Anulado = 49004,
        Incobravel = 49005,
        NaoProcessado = 6
    }

    public enum EnumDynamicFormType
    {
        EntityAddress = 1,
        BusinessActivity = 2,
        PaymentCondition = 3,
        PaymentMethod = 4,
        TaskCategory = 5,
        ExpenseCategory = 6,
        DeadlineType = 7,
        DeadlineLocalization = 8,
        FileEmailModelType = 9,
        KLCategory = 10,
        KLAgreementType = 11,
        KLNoteQualification = 12,
        KLCaseAdditionalLabel = 13,
        CourtOrganicUnit = 14,
        KLFolderAdditionalLabel = 15,
        MailType = 16,
        KLEpisodeReason = 17,
        FileClassification = 18,
        FileCategory = 19,
        KLCaseAgreementFeasibility = 20,
        KLCaseAgreementSituation = 21,
        WObjectStatus = 22,
        InsuranceBranchPolicy = 23,
        InsuranceProduct = 24,
        KLCaseReason = 25,
        SentenceResult = 26,
        ExpertType = 27,
        LitigationReason = 28,
        LitigationStatus = 29,
        KLInterestType = 30,
        Comarca = 31,
        Tratamento = 32,
        KLCheckListType = 33,
        TipoRetencao = 34,
        KLCategoryIncident = 35,
        KLCaseStatusReason = 36,
        KLCaseResponsability = 37,
        KLComplexity = 38,
        OutsourcingStatus = 39,
        KLFeeCategory = 40,
        KLFolderRisk = 41,
        FiscalSource = 42,
        TemplateDocumentCategory = 43,
        TemplateDocumentClassification = 44
    }

    public enum EnumEntidadeTipo
    {
        Cliente = 1,
        Fornecedor = 2,
        Empresa = 3,
        Produto = 4,
        Documento = 5,
        DocumentoLinha = 6,
        Lote = 7
    }

    public enum EnumEntidadeTipoContencioso
    {
        /// <summary>
        /// Any = 0 is a filter value meaning no restriction, not a stored role.
        /// </summary>
        Any = 0,

        Lawyer = 1,

        Solicitor = 2,

        Trainee = 3,
        
        Supplier = 4,

        Court = 5,

        Candidate = 6,

        Warehouse = 7,

        Versus = 8,

        Witness = 9,

        Employee = 10,

        Bank = 11,

        HolderOfTheBankAccount = 12,

        EntityBiling = 13,

        Customer = 14,

        Responsible = 15,

        Patient = 16,

        Office = 17,

        Manager = 18,

        EntityBilingAll = 19,

        Contact = 20,

        Judge = 21,

        Expert = 22,

        Jurist = 23,

        CustomerPotential = 24,

        Defendant = 25,

        Consultant = 26,

        Insurer = 27,

        InsolvencyAdmin = 28,

        ExecutionAgent = 29,

        Insured = 30,

        Company = 31,

        // Names the callers use (the same value where a name stands for an existing member).
        Adverso = Versus,
        Advogado = Lawyer,
        Beneficiario = 32,
        BusinessProvider = 33,
        Cliente = Customer,
        ClientePotencial = CustomerPotential,
        Consultor_Parceiro = Consultant,
        CredorDeRegresso = 34,
        CustomerContact = 35,
        DIGICAEntity = 36,
        DevedorDeRegresso = 37,
        DialPad = 38,
        Doctor = 39,
        Empresa = Company,
        Empty = Any,
        EntityContact = 40,
        EntityPatient = Patient,
        EntityResponsible = Responsible,
        Firm = 41,
        Fornecedor = Supplier,
        Funcionario = 42,
        Guild = 43,
        Hospital = 44,
        IProtectAttorney = 45,
        Infrastructure = 46,
        InternalAttorney = 47,
        InternalEntity = 48,
        InternalJurist = 49,
        Jurista = Jurist,
        Juíz = Judge,
        Lawsuit = 50,
        LiquidadeDoSeguro = 51,
        MainParty = 52,
        OtherEntity = 53,
        OtherParty = 54,
        OutraEntidade = 55,
        OutsourcingLawyer = 56,
        Paciente = Patient,
        Perito = Expert,
        Prestador = 57,
        ProcessoPrecursor = 58,
        Proprietary = 59,
        Ressarcimento = 60,
        Segurado = Insured,
        Seguradora = Insurer,
        StateFund = 61,
        Sócio = 62,
        Talent = 63,
        TaskForceAttorney = 64,
        Testemunha = Witness,
        Tribunal = Court,
        infrCommonTermsBailout = 65,
        infrCommonTermsRefusal = 66,
        irs = 67,
        paciente = Patient,
        responsável = Responsible
    }

    public enum EnumEntityJuristType
    {
        CapitalPartner = 1,

        IndustryPartner = 2,

        Lawyer = 3,

        Trainee = 4,

        Solicitor = 5,

        Jurist = 6,

        Consultant = 7,

        InsolvencyAdministrator = 8,

        ExecutionAgent = 9,

        // Names the callers use (the same value where a name stands for an existing member).
        Advogado = Lawyer
    }

    public enum EnumExpenseCategorySetup
    {
        ContractImpostoSelo = 1,
        JusticaInicial = 2,
        JusticaSubquente = 3,
        OficialJustica = 4,
        SolicExecucao = 5,
        CustasFinais = 6,
        ImpostoSelo = 7,
        TaxaExecutiva = 8,
        Deslocacoes = 9,
        OutSourcing = 10
    }

    public enum EnumFeature
    {
        RoleSupplier = 1,
        RoleCustomerPotential = 2,
        RoleEmployee = 3,
        RoleContact = 4,
        SaftPT = 5,
        DocsAccountable = 6,
        Balance = 7,
        MenuControlPanel = 8,
        PKI = 9,
        TemplateDocs = 10,
        FolderCaseDepartment = 11,
        FolderSite = 12,
        FolderTeam = 13,

        // Names the callers use (the same value where a name stands for an existing member).
        Biceps = 14,
        business = 15
    }

    public enum EnumFileCategorySetup
    {
        Contracto = 1,
        Requerimento = 2,
        Financeira = 3,
        Dossier = 4
    }

    public enum EnumFileClassificationSetup
    {
        Cartas = 1,
        Etiquetas = 2
    }
    
    /// <summary>
    /// Mecanismo utilizado para submeter um ficheiro para a base de dados / SharePoint
    /// </summary>
    public enum EnumFileEntry
    {
        None = 0,

        /// <summary>
        /// Implicit values: FensatiaLei3 is 1 through Timesheet at 6; 7 and 8 are unused before
        /// KSendTo = 9.
        /// </summary>
        FensatiaLei3,

        WorkSpaceSharePoint,

        AddinWord,

        AddinOutLook,

        AddinExcel,

        Timesheet,

        KSendTo = 9,

        AddinPowerPoint = 10,
    }

    public enum EnumFileManagerModo
    {
        /// <summary>
        /// No explicit values, so None is 0, DataBaseOnly 1 and SharePoint 2.
        /// </summary>
        None,

        DataBaseOnly,

        SharePoint,

        // Names the callers use (the same value where a name stands for an existing member).
        BINARY_CLASS = DataBaseOnly,
        DBKSI = DataBaseOnly,
        DOCUMENT_LIBRARY = SharePoint,
        MOSS2007 = SharePoint
    }

    public enum EnumFileModelStatus
    {
        Aprovado = 1,

        Pendente = 2,

        Reprovado = 3
    }

    public enum EnumFileReview
    {
        None = 0,
        /// <summary>
        /// Values 99001 to 99005 are codes in a shared range; None = 0 means no review.
        /// </summary>
        Waiting = 99001,
        InProgress = 99002,
        Approved = 99003,
        Rejected = 99004,
        Obsolete = 99005       
    }

    public enum EnumFileSizeFormat
    {
        Unknown = 0,
        /// <summary>
        /// Starts at 1, so KB is 2, MB 3 and GB 4; each step is a factor of 1024 relative to the
        /// previous unit.
        /// </summary>
        bytes = 1,
        KB,
        MB,
        GB
    }

    public enum EnumFilterComparisionOperator
    {
        /// <summary>
        /// Matches values that are equal to a specified value.
        /// </summary>
        Equals,

        /// <summary>
        /// Matches values that are not equal to a specified value.
        /// </summary>
        NotEquals,

        /// <summary>
        /// Matches values that are less than a specified value.
        /// </summary>
        LessThan,

        /// <summary>
        /// Matches values that are less than or equal to a specified value.
        /// </summary>
        LessThanOrEqualTo,

        /// <summary>
        /// Matches values that are greater than a specified value.
        /// </summary>
        GreaterThan,

        /// <summary>
        /// Matches values that are greater than or equal to a specified value.
        /// </summary>
        GreaterThanOrEqualTo,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation. 
        /// </summary>
        Like,

        /// <summary>
        /// Performs a case sensitive pattern match comparison operation.
        /// </summary>
        Match,

        /// <summary>
        /// Performs a case insensitive string pattern match comparison operation and 
        /// matches values that do not match a specified string pattern pattern.
        /// </summary>
        NotLike,

        /// <summary>
        /// Performs a case sensitive pattern match comparison operation. 
        /// And matches values that do not match a specified string pattern pattern.
        /// </summary>
        DoesNotMatch,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation 
        /// and matches values that begin with a specified string.
        /// </summary>
        StartsWith,

        /// <summary>
        /// Performs a caseinsensitive pattern match comparison operation 
        /// and matches values that do not begin with a specified string.
        /// </summary>
        DoesNotStartWith,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation 
        /// and matches values that end with a a specified string.
        /// </summary>
        EndsWith,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation 
        /// and matches values that do not end with a specified string.
        /// </summary>
        DoesNotEndWith,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation. 
        /// And matches values that contain a specified string.
        /// </summary>
        Contains,

        /// <summary>
        /// Performs a case insensitive pattern match comparison operation 
        /// and matches values the do not contain a specified string.
        /// </summary>
        DoesNotContain,

        /// <summary>
        /// User defined comparison operator
        /// </summary>
        Custom,

        /// <summary>
        /// Matches values that are not.
        /// </summary>
        IsNot,

        Equal = Equals,

        IGUAL = Equals,

        LikeEquals = Like,
    }

    /// <summary>
    /// Flow types
    /// </summary>
    [Serializable()]
    public enum EnumFlowType
    {
        /// <summary>
        /// Flow to create a new client, then create a new folder
        /// </summary>
        CreateClientThenFolder = 1
    }

    /// <summary>
    /// Defines modo terminal dos formulários
    /// </summary>
    public enum EnumFormMode
    {
        None = 0,

        ContextNormal = 1,

        ContextExtend = 2
    }

    /// <summary>
    /// Defines modo dos formulários das entidades
    /// </summary>
    public enum EnumFormModo
    {
        Criar = 1,

        Editar = 2,

        Eliminar = 3,

        Processar = 4,

        /// <summary>
        /// Modify = 5 sits alongside Editar = 2; both exist as distinct stored values.
        /// </summary>
        Modify = 5
    }

    public enum EnumHistType
    {
        RiskValueChangeReason = 1
    }

    public enum EnumItemLegalType
    {
        AnyType = 0,

        Fee = 1,

        Expense = 2,

        ExpenseDocumented = 3,

        ExpenseUndocumented = 4,

        ExpenseStampDuty = 5,

        Service = 6
    }

    public enum EnumItemSearchModo
    {
        Unknown = 0,
        ItemCatalog = 1,
        ItemLegal = 2,
        ItemCredit = 3,
        RegularizationTax = 4,
        RegularizationTaxCredits = 5,
        DocumentLines = 6
    }

    public enum EnumKLAgreementStatusType
    {
        /// <summary>
        /// Only the inactive status is named, with code 77; other status codes are not listed here.
        /// </summary>
        Inactive = 77
    }

    #region Markers

    public enum EnumKLCaseGroupMarkers
    {
        /// <summary>
        /// The trailing remarks do not match the names; go by the names and values.
        /// </summary>
        Tribunal = 1, //representado concreto
        Representado = 2, //recorrido
        Representante = 3 //abstracto
    }

    #endregion

    #region Processo

    /// <summary>
    /// Processo
    /// </summary>
    public enum EnumKLCaseStatus
    {
        /// <summary>
        /// Fase preliminar
        /// </summary>
        PreLitigation = 4,

        /// <summary>
        /// Values start at 4; 1 to 3 are not defined in this enum.
        /// </summary>
        Civel = 5,

        Criminal = 6,

        Laboral = 7
    }

    /// <summary>
    /// Subtipo processual. É um complemento para o tipo de processo.
    /// </summary>
    public enum EnumKLCaseSubStatus
    {
        Pending = 1,

        Archived = 2,

        Articulated = 3,

        Sanitation = 4,

        Trial = 5,

        Sentence = 6,

        Appeal = 7,

        Survey = 8,

        Instruction = 9,

        Indictment = 10,

        HearingParts = 11,
    }

    /// <summary>
    /// Tipo de processo
    /// </summary>
    public enum EnumKLCaseType
    {
        Juridico = 1,

        Societario = 2,

        Comercial = 3,

        Laboral = 4,

        Injuncao = 5,

        Penal = 6,

        Interno = 7,

        Outro = 8,

        Executivo = 9,

        Civel = 10,

        JulgadoDePaz = 11,

        AcidenteDeTrabalho = 12,

        ContraOrdenacao = 13,

        Hospitalar = 14,

        Indemnizacao = 15,

        Reembolso = 16
    }

    #endregion

    /// <summary>
    /// Categorias de documentos
    /// </summary>
    public enum EnumKLCategorySetup
    {
        Insurer = 1
    }
    public enum EnumKLExecutiveTitleStatus
    {
        /// <summary>
        /// Same numbering as EnumDocumentoEstadoContencioso, with Any = 0 as the filter value.
        /// </summary>
        Any = 0,
        Due = 49001,
        Paid = 49002,
        PartiallyPaid = 49003,
        Canceled = 49004,
        Irrecoverable = 49005
    }

    public enum EnumKLFolderIntRefSuggestion
    {
        /// <summary>
        /// Values 10 to 12 are stored option codes for the internal folder reference format.
        /// </summary>
        optNrCliDotCatYearNrOnYearAndCatCatNrFolder = 10,
        optCatYearNrOnYearAndCat = 11,
        optCatNrOnYearAndCatYear = 12
    }

    public enum EnumKLFolderStatus
    {
        Pending = 1,
        Archived = 2
    }

    public enum EnumKLInvoiceType
    {
        None = 0,
        Invoice = 1,
        exchange = 2,
        Offer = 3,
        Agreement = 4,
        Plafond = 5
    }

    #region License

    public enum EnumKLLicenseLanguage
    {
        /// <summary>
        /// The Description text is the short code for each value; lookups by code depend on these
        /// exact strings.
        /// </summary>
        [Description("pt")]
        PORTUGUESE,

        [Description("br")]
        BRASILIAN,

        [Description("es")]
        SPANISH,

        [Description("fr")]
        FRENCH,

        [Description("en")]
        ENGLISH,

        [Description("tr")]
        TURKISH,

        [Description("zh")]
        CHINESE,

        /// <summary>
        /// UNKNOWN has no Description, so it can never match a code and serves as the fallback.
        /// </summary>
        UNKNOWN,

        // Names the callers use (the same value where a name stands for an existing member).
        Brazilian = BRASILIAN,
        English = ENGLISH,
        French = FRENCH,
        Mandarin = CHINESE,
        NotDefined = UNKNOWN,
        Portuguese = PORTUGUESE,
        Spanish = SPANISH,
        Turkish = TURKISH
    }

    public enum EnumKLLicenseModel
    {
        /// <summary>
        /// Single-letter Description codes; UNKNOWN below is the value when no code matches.
        /// </summary>
        [Description("B")]
        BASE,

        [Description("P")]
        PLUS,

        [Description("L")]
        LAWFIRM,

        UNKNOWN,

        // Names the callers use (the same value where a name stands for an existing member).
        Curriculum = LAWFIRM,
        Mini = PLUS,
        NotDefined = UNKNOWN,
        Standard = BASE
    }

    /// <summary>
    /// Definição de módulos
    /// </summary>
    public enum EnumKLLicenseModule
    {
        /// <summary>
        /// Two-letter module codes held in the Description attribute, case as written.
        /// </summary>
        [Description("Ks")]
        KSYNC,

        [Description("Aw")]
        ADDINWORD,

        [Description("Ao")]
        ADDINOUTLOOK,

        [Description("Ae")]
        ADDINEXCEL,

        [Description("Ap")]
        ADDINPOWERPOINT,
        
        UNKNOWN,

        // Names the callers use (the same value where a name stands for an existing member).
        Academic = ADDINEXCEL,
        Approval = ADDINPOWERPOINT,
        AwardsToGo = ADDINWORD,
        Knowledge = KSYNC,
        NotDefined = UNKNOWN,
        Office = ADDINOUTLOOK
    }

    /// <summary>
    /// Definição de produtos 
    /// </summary>
    public enum EnumKLLicenseProduct
    {
        [Description("KL")]
        KAMAELEI,

        [Description("KG")]
        KAMAEGEST,

        UNKNOWN,

        // Names the callers use (the same value where a name stands for an existing member).
        KG = KAMAEGEST,
        KL = KAMAELEI,
        NotDefined = UNKNOWN
    }

    /// <summary>
    /// Definição dos estados que podem ser dados pelo java
    /// </summary>
    public enum EnumKLLicenseState
    {
        /// <summary>
        /// No explicit values; order fixes the numbers (DAYSLEFTBASE = 0), so reordering changes
        /// every state's value.
        /// </summary>
        DAYSLEFTBASE,
        DAYSLEFTPLUS,
        DAYSLEFTLAWFIRM,
        USESLEFTBASE,
        USESLEFTPLUS,
        USESLEFTLAWFIRM,
        EXPIRED,
        CORRUPTED,
        NOLICENSE,
        LICENSEDBASE,
        LICENSEDPLUS,
        LICENSEDLAWFIRM,
        LICENSEDRENTBASE,
        LICENSEDRENTPLUS,
        LICENSEDRENTLAWFIRM,
        KLDisabled,
        KLTrialUsed,

        // Names the callers use (the same value where a name stands for an existing member).
        Curriculum_Trial = 17,
        Mini_Trial = 18,
        NotDefined = 19,
        Rent_Curriculum = 20,
        Rent_Mini = 21,
        Rent_Standard = 22,
        Standard_Trial = 23,
        Uses_Curriculum = 24,
        Uses_Mini = 25,
        Uses_Standard = 26,
        Vital_Curriculum = 27,
        Vital_Mini = 28,
        Vital_Standard = 29,
        invalidPin = 30,
        mixedNTC = 31,
        mixedTrialState = 32,
        professionalNAC = 33,
        professionalNTC = 34,
        professionalTC = 35,
        professionalTNC = 36,
        professionalTrialState = 37,
        studentNAC = 38,
        studentNTC = 39,
        studentTC = 40,
        studentTNC = 41,
        studentTrialState = 42
    }

    public enum EnumKLLicenseType
    {
        [Description("T")]
        TRIAL,

        [Description("R")]
        RENTING,

        [Description("V")]
        VITALICIO,

        [Description("U")]
        UTILIZACOES,

        UNKNOWN,

        // Names the callers use (the same value where a name stands for an existing member).
        NotDefined = UNKNOWN,
        Rent = RENTING,
        Trial = TRIAL,
        Uses = UTILIZACOES,
        Vital = VITALICIO
    }

    #endregion

    public enum EnumKLProduto
    {
        /// <summary>
        /// Declared out of numeric order; the values, not the order, are what count (24 to 29).
        /// </summary>
        ProvisionFeesAndExpenses = 27,
        ProvisionExpenses = 28,
        ProvisionFees = 29,
        Services = 26,
        Fees = 25,
        Expenses = 24
    }

    #region Task Status

    public enum EnumKLTaskStatus
    {
        Submetida = 1,
        Pendente = 2,
        Atrasada = 3,
        Concluida = 4
    }

    #endregion

    public enum EnumKLTipoDocumento
    {
        Invoice = 1,
        Receipt = 2,
        NoteCredit = 3,
        InvoiceReceipt = 7,
        NoteDebit = 9,
        ReceiptAdvance = 52,
        ReceiptDischarge = 54,
        NoteProvision = 55,
        SettlementNote = 58,
        /// <summary>
        /// Listed last but with code 21, matching EnumDocumentType.SupplierInvoice.
        /// </summary>
        InvoiceSupplier = 21,
    }

    /// <summary>
    /// Tipo de versão de Lei tratado
    /// </summary>
    public enum EnumKLVersion
    {
        /// <summary>
        /// Implicit values after Unknown = 0: KLPLUS 1, KLBASE 2, KLMINI 3, KLFL 4, KLDALTELIX 5.
        /// </summary>
        Unknown = 0,
        KLPLUS,
        KLBASE,
        KLMINI,
        KLFL,
        KLDALTELIX
    }

    public enum EnumOBROTRAActionType
    {
        /// <summary>
        /// Select = 0, then Insert 1, Delete 2, Update 3, Open 4, Close 5.
        /// </summary>
        Select = 0,
        Insert,
        Delete,
        Update,
        Open,
        Close,

        // Names the callers use (the same value where a name stands for an existing member).
        Inserir = Insert
    }

    public enum EnumOBROTRAConfigurationKeyName
    {
        SPSServerURL = 0,
        SPSDocumentoLibrary = 1,
        SPSFieldCaseName = 2,
        SPSFolderLCID = 3,
        SPSFieldCustomerName = 4,
        SPSFieldFolderName = 5,
        KLInCloud = 6,
        KLHasOutlookAddin = 7
    }


    public enum EnumOBROTRAControlType
    {
        /// <summary>
        /// Implicit values from 0; None is 0.
        /// </summary>
        None,

        TextBox,

        ComboBox,

        CheckBox,

        TextBoxMultiline,

        RichTextBox,

        DateTimePicker
    }

    public enum EnumOBROTRADataType
    {
        /// <summary>
        /// Starts at 1; no member has value 0, so default(EnumOBROTRADataType) is not a named
        /// value.
        /// </summary>
        AnyType = 1,

        Text = 2,

        TextOnly = 3,

        Number = 4,

        DecimalNumber = 5,

        Email = 6,

        URL = 7,

        Currency = 8,

        Date = 9,

        Time = 10,

        DateTime = 11,

        Password = 12,

        Boolean = 13,

        Int = 14,

        Inteiro = Int,

        NVarChar = 15
    }


    #region License

    public enum EnumLicenseState
    {
        /// <summary>
        /// Implicit order fixes the values, starting at LICENSEDPLUS = 0; a different ordering than
        /// EnumKLLicenseState.
        /// </summary>
        LICENSEDPLUS,
        LICENSEDBASE,
        LICENSEDMINI,
        LICENSEDRENTPLUS,
        LICENSEDRENTBASE,
        LICENSEDRENTMINI,
        LICENSEDLAWFIRM,
        DAYSLEFT,
        EXPIRED,
        FILENOTEXISTS,
        CORRUPTED,
        EVALUATION,
        ValidLicense,

        // Names the callers use (the same value where a name stands for an existing member).
        CourtesyPeriod = 13,
        Evaluation = EVALUATION,
        Expired = EXPIRED,
        Free = 14,
        Leasing = 15,
        Locked = 16,
        NotAllowed = 17,
        Purchased = 18,
        Suspended = 19,
        Trial = 20
    }

    #endregion


    public enum EnumListaTipo
    {
        None = 0,
        Entidade = 1,
        Documento = 2,
        Dossier = 3,
        Processo = 4,
        Pagamento = 5,
        Alerta = 6,
        Tarefa = 7,
        Despesa = 8,
        Honorario = 9,
        DocumentoKG = 10,
        ContaCorrente = 11,
        Equipa = 12,
        TarefaDetalhe = 13,
        Utilizadores = 14,
        DocumentoKGEmitidos = 15,
        DocumentoKGNaoEmitidos = 16,
        TemplateTask = 17,
        TemplateExpense = 18,
        Deadline = 19,
        Comunicacoes = 20,
        KLAgreement = 21,
        KLNote = 22,
        KLExecutiveTitle = 23,
        Mail = 24,
        SupplierDocDebit = 25,
        CaseActionAnalisys = 26,
        CaseHistory = 27,
        TemplateDeadline = 28,
        FinanceOverdue = 29,
        FinanceNotOverdue = 30,
        FilesCourt = 31,
        DocumentCredit = 32,
        FolderLawfirm = 33,
        TSA = 34,
        TemplateFee = 35,
        Interest = 36,
        Opportunity = 37,
        KLCaseMark = 38,
        ChargingControl = 39
    }

    /// <summary>
    /// Tabelas do sistema para as quais é necessário gerir uma lock
    /// </summary>
    /// <remarks>
    /// +  Ver OBROTRA.BLL.KLMananger.cs
    /// </remarks>
    public enum EnumManagerTable
    {
        /// <summary>
        /// Tables whose records need a lock managed before editing.
        /// </summary>
        KLFolder = 1,
        KLCase = 2,
        KLActivity = 3,
        KLResponsibleHospital = 4
    }

    /// <summary>
    /// Matriz que define os módulos que neste terminal para controlo nos form de entidades
    /// </summary>
    public enum EnumModule
    {
        Entity = 1,
        Folder = 2,
        Report = 3,
        Security = 4,
        Invoice = 5,
        Document = 6,
        Configuration = 7,
        /// <summary>
        /// Values jump from 7 to 58; module codes are stored numbers, not positions.
        /// </summary>
        Alerts = 58,
        Contract = 59,
        KSync = 60,
        MultiCompany = 61,

        // Names the callers use (the same value where a name stands for an existing member).
        JudicialInformationPortal = 62
    }

    /// <summary>
    /// Meses do ano
    /// </summary>
    public enum EnumMonth
    {
        January = 1,

        February = 2,

        March = 3,

        April = 4,

        May = 5,

        June = 6,

        July = 7,

        August = 8,

        September = 9,

        October = 10,

        November = 11,

        December = 12
    }

    public enum EnumOfflineStates
    {
        /// <summary>
        /// OfflineStateActive is 0; the next three take 1, 2 and 3.
        /// </summary>
        OfflineStateActive = 0,

        OfflineStateInactive,

        OfflineDisabled,

        OfflineEnabled,

        // Names the callers use (the same value where a name stands for an existing member).
        Offline = OfflineStateActive
    }
    
    /// <summary>
    /// Operação sobre a BD
    /// </summary>
    public enum EnumOperationDB
    {
        /// <summary>
        /// Desconhecida
        /// </summary>
        None = 0,

        /// <summary>
        /// Inserção
        /// </summary>
        Insert = 1,

        /// <summary>
        /// Actualização
        /// </summary>
        Update = 2,

        /// <summary>
        /// Eliminação
        /// </summary>
        Delete = 3,

        // Names the callers use (the same value where a name stands for an existing member).
        Save = Insert
    }

    /// <summary>
    /// Lista de opções disponíveis para o sistema
    /// </summary>
    public enum EnumOption
    {
        /// <summary>
        /// Values are stored option identifiers; add new options at the end with the next number
        /// (87) and never reuse one.
        /// </summary>
        DefaultDomain = 0,

        OBROTRA_TERM_FOLDERSINGULAR = 1,

        OBROTRA_TERM_FOLDERPLURAL = 2,    

        OBROTRA_TERM_TAXSHORT = 3,

        OBROTRA_TERM_TAXLONG = 4,

        OBROTRA_TERM_VATSHORT = 5,

        OBROTRA_TERM_VATLONG = 6,

        DefaultLanguage = 7,

        CreateFolderWhenNewClient = 8,

        ClientMandatoryForFolder = 9,

        CreateCaseOfTypeWhenCreateFolder = 10,

        AssociateAllTeamWhenCreateFolder = 11,

        IssueProvisionNoteWhenCreateFolder = 12,

        AssociateAllTeamWhenCreateCase = 13,

        AssociateFolderTeamWhenCreateCase = 14,

        CopyFolderDataWhenCreateCase = 15,

        TasksWithPredefinedTitlesOnly = 16,

        ExpensesWithPredefinedTitlesOnly = 17,

        DefaultFolderReference = 18,

        PlannedBudget = 19,

        PlannedHours = 20,

        FeePlafond = 21,

        ExpensePlafond = 22,

        FolderValue = 23,

        HourValue = 24,

        DiscountHourValue = 25,

        CostCenter = 26,

        PerCanvasser = 27,

        AlertFolderInactive = 28,

        /// <summary>
        /// Each Alert option is followed by an AlertType option one higher that holds its alert
        /// type, e.g. 28 and 29.
        /// </summary>
        AlertFolderInactiveAlertType = 29,

        AlertProfit = 30,

        AlertProfitAlertType = 31,

        AlertHoursCharged = 32,

        AlertHoursChargedAlertType = 33,

        AlertExpensesCharged = 34,

        AlertExpensesChargedAlertType = 35,

        AlertTeam = 36,

        AlertTeamAlertType = 37,

        AlertFeePlafond = 38,

        AlertFeePlafondAlertType = 39,

        AlertExpensesPlafond = 40,

        AlertExpensesPlafondAlertType = 41,

        AlertLowValueHour = 42,

        AlertLowValueHourAlertType = 43,

        TasksWithCaseOnly = 44,

        ExpensesWithCaseOnly = 45,

        OfficeCanvasser = 46,

        RefreshHTMLConsoleInterval = 47,

        AddNewTeamMemberToTeamFolder = 48,

        DefaultCaseReference = 49,

        OnlyTeamMemberAccessFolderCase = 50,

        DefaultFolderReferenceIsMandatory = 51,

        DefaultCaseReferenceIsMandatory = 52,

        FolderLastGlobalNumber = 53,

        OnlyAllowTaskLessNumDays = 54,

        AllowTaskLessThanNumDays = 55,

        NewTaskWithLastTitleAndCategory = 56,

        OfficeValueTimeCost = 57,

        PlafondCreditCustomerSingle = 58,

        PlafondCreditCustomerCollective = 59,

        PlafondNotBilledCreditCustomerSingle = 60,

        PlafondNotBilledCreditCustomerCollective = 61,

        OBROTRA_TERM_ReportCustomerHourTitle = 62,

        IsolatedPractice = 63,

        AllowTaskInClosedFolder = 64,

        SetTitleTaskInNotes = 65,

        ChangeCategoryUpdateInternalReference = 66,

        DoNotAllowTaskOver24Hours = 67,

        CreateFolderChangeInternalReference = 68,

        CreateFolderSetDefaultDepartment = 69,

        SetTextLawfirmOnInternalRef = 70,

        OBROTRA_TERM_CASESINGULAR = 71,

        OBROTRA_TERM_CASEPLURAL = 72,

        LauchTasksOtherDepartment = 73,

        ShowSummaryFolderCurrentAccount = 74,

        PathLayoutsPrintDocumentBilling = 75,

        AlertNumberHoursExpected = 76,

        OBROTRA_TERM_DEPARTMENTSINGULAR = 77,

        OBROTRA_TERM_DEPARTMENTPLURAL = 78,

        AlertSuccessFeeToBeBilled = 79,

        RegisterTaskBillingTimeMultiple = 80,

        RegisterTaskBillingTimeMultipleValue = 81,

        BillingDayByDefault = 82,

        BillingDayByDefaultValue = 83,

        DateFormat = 84,

        /// <summary>
        /// Option 85 holds the exchange setting.
        /// </summary>
        ExchangeOlder = 85,

        ModuleMarkActive = 86,

        // Names the callers use (the same value where a name stands for an existing member).
        TEAM_OBJECTIVES = 87
    }
    
    public enum EnumOrder
    {
        First = 1,

        Second = 2,

        Third = 3,

        Fourth = 4,

        Last = 5
    }

    public enum EnumOutlookItemType
    {
        None = 0,

        Appointment,

        Task,

        ICalendar
    }

    /// <summary>
    /// Matriz para o cálculo da performance das entidades
    /// </summary>
    public enum EnumPKIFolder
    {
        /// <summary>
        /// Pesquisar o movimento a monetário nas tarefas contabilizadas à hora
        /// Faturado / n. horas
        /// </summary>
        MetricsValueHour = 1,

        /// <summary>
        /// Pesquisar parâmetros de tarefas: horas debitáveis, horas efetuadas e valor a debitar para diferentes pontos de vista
        /// -- Tarefas
        /// </summary>
        MetricsTask = 2,

        /// <summary>
        /// Pesquisar parâmetros da despesas: horas debitáveis, horas efetuadas e valor a debitar para diferentes pontos de vista
        /// -- Despesas
        /// </summary>
        MetricsExpense = 3,

        /// <summary>
        /// Pesquisar movimento monetário nas tarefas: honorários, despesas, impostos de despacho, desconto, valor pago
        /// -- Lucro = Valor Pago - Despesas - Direitos de despacho
        /// </summary>
        MetricsProfitability = 4,

        /// <summary>
        /// Pesquisar + Despesas + Impostos de despacho
        /// -- Totaliza Clientes por Advogado
        /// </summary>
        MetricsTotalByLawyer = 5,

        // Names the callers use (the same value where a name stands for an existing member).
        Expenses = 6,
        Hours = 7,
        HoursPriceAnalysis = 8,
        Profitability = 9
    }

    public enum EnumPreviousOrNext
    {
        /// <summary>
        /// Values are signed steps, so adding one to a position moves to the next item and
        /// subtracting one moves to the previous item.
        /// </summary>
        Previous = -1,

        None = 0,

        Next = 1
    }

    /// <summary>
    /// Tipo de entidade para os "produtos"
    /// </summary>
    public enum EnumProdutoTipo
    {
        Simple = 1,

        Compound = 2,

        Service = 3
    }

    public enum EnumRecurrence
    {
        // Regras para pagamentos "LogicaPagamentos"
        //O primeiro é tratado de forma diferente

        // Tarefas repetíveis:
        // statusPeriod = Generic data:Task:Day => Dias
        // taskRepetitionInterval = Generico:Número = continuação de dias durante N Dias

        //============================================================= Parametro 1 da Query que alimenta os itens de um pagamento
        /// <summary>
        /// Cada 30 dias
        /// </summary>
        Day = 1, //A - Idx: 0

        /// <summary>
        /// Todos os dias
        /// </summary>
        EveryDay = 2, //D

        //============================================================= Parametro 2 da Query que alimenta os itens de um pagamento
        /// <summary>
        /// Semanas e Dias da Semana, por exemplo a cada 2 semanas ás sextas
        /// </summary>
        weekAndDaysWeek = 3, //E - Idx: 1

        /// <summary>
        /// Número de dias e número de meses sem ligação - Inexistente no Lei
        /// </summary>
        DayAndMonth = 4, //F

        /// <summary>
        /// Quando e Número de meses - 1x/semana de x em x meses
        /// </summary>
        WhenAndMonth = 5, //G - Idx: 2

        /// <summary>
        /// Número de dias e número de meses sem ligação com texto - Deve ser canibalizado pelo número de meses
        /// </summary>
        DayAndMonthInWords = 6, //H

        /// <summary>
        /// Quando e Número de meses com texto - Deve ser canibalizado pelo número de meses
        /// </summary>
        WhenAndMonthInWords = 7, //I

        /// <summary>
        /// Checkbox ao lado da descrição na criação que assinala que o documento tem de ser emitido imediatamente
        /// </summary>
        Immediate = 8, //J

        /// <summary>
        /// Número de dias antes da data do prazo
        /// </summary>
        DaysBeforeDeadline = 9 //K
    }

    /// <summary>
    /// Search contexts. The Search* names are set by ctrlGenericSearch; SearchBusinessRules reads
    /// the same values under the other names.
    /// </summary>
    public enum EnumSearchContext
    {
        SearchFolder,
        SearchTaskModelFolder,
        SearchDeadLineModelFolder,
        SearchExpenseModelFolder,
        SearchCustomer,
        SearchCase,
        SearchCourt,
        SearchContact,
        SearchLawyerSolicitSolicitorJurist,
        SearchOthers,
        SearchEntityGeneric,
        SearchEntity,
        SearchTask,

        Folder = SearchFolder,
        TaskTemplate = SearchTaskModelFolder,
        DeadlineTemplate = SearchDeadLineModelFolder,
        ExpenseTemplate = SearchExpenseModelFolder,
        Customer = SearchCustomer,
        KLCases = SearchCase,
        Attributes = SearchCourt,
        Contact = SearchContact,
        SolicitorJuristLawyer = SearchLawyerSolicitSolicitorJurist,
        OtherSide = SearchOthers
    }

    public enum EnumSearchSubject
    {
        CUSTOMER,
        FOLDER,
        CASE
    }

    public enum EnumSearchCaseShow
    {
        ShowInternalReference,
        ShowJudicialCaseNumber,
        ShowAllRestrict
    }
}
