/*
 * Runs a hidden tray form that submits pending documents for one company at a time, every 30
 * seconds, and reports failures. On Load it reads kamaegest.ini into the application config, loads
 * the company list from the master database, moves the company named by the first command-line
 * argument to the front, loads it, makes a first submission pass and then advances to the next
 * company. Each timer tick repeats submit-then-advance, so each pass works on the company loaded
 * at the end of the previous one. The shared Error object carries the code and texts returned by
 * FaturaUtil.GetPendingInvoice into trataErro, whose handlers record the message in the database
 * and show a balloon. The preTratamento flag they set decides whether the error form shows the
 * credential fields.
 */
using OBROTRA.BusinessEntities.Empresa;
using OBROTRA.BusinessEntities.Opcoes;
using OBROTRA.BusinessObjects.Document;
using GaldeVio;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using System;
using System.Linq;
using System.Windows.Forms;
using OBROTRA.Windows.Forms;
using OBROTRA.DataAccess.Documento;

namespace RenraTor
{
    public partial class frmEfactura : FormBase
    {
        /// <summary>
        /// Receives the command-line arguments from Main. Only the first element is read, as the
        /// database name of the company to load first.
        /// </summary>
        public string[] DatabaseName { get; set; }
        /// <summary>
        /// Company list read by getEmpresas. ordenaEmpresas reorders it in place, and
        /// EmpresaCurrente indexes into it.
        /// </summary>
        public EmpresaInfo[] empresas { get; set; }

        /// <summary>
        /// Shared error state. GetPendingInvoice replaces it with each result from
        /// FaturaUtil.GetPendingInvoice, so a handler that reads it sees the latest submission's
        /// code, Problem and Solution. An ErrorCode of "0" means no error and keeps the submission
        /// loop running.
        /// </summary>
        private DocumentSendError Error = new DocumentSendError();
        /// <summary>
        /// Set by ordenaEmpresas to the number of companies.
        /// </summary>
        public int NumEmpresas { get; set; }
        /// <summary>
        /// Database name of the company to move to index 0. It stays null when no argument was
        /// given.
        /// </summary>
        public string firstDatabase { get; set; }
        /// <summary>
        /// True after the handlers for codes 1, 2, 4, 5, 6, 9 and -4. It makes the error form show
        /// the credential panel and use the taller height.
        /// </summary>
        public Boolean preTratamento { get; set; }
        /// <summary>
        /// Index in empresas of the loaded company. TrocaEmpresa advances it and wraps it back to
        /// zero.
        /// </summary>
        public int EmpresaCurrente { get; set; }

        /// <summary>
        /// Result of the last trataErro call. It is false only when the code hit the default case,
        /// and mostraFormInfo shows nothing unless it is true.
        /// </summary>
        private bool error;
        /// <summary>
        /// Error dialog that is filled and shown on a tray click. Each timer tick replaces it with
        /// a new instance.
        /// </summary>
        private frmErrorStatus form;


        #region Construtor e Destrutor

        public frmEfactura()
        {
            try
            {
                // Starts with code "0" so the first GetPendingInvoice loop is allowed to run.
                Error.ErrorCode = "0";
                form = new frmErrorStatus();

                // The notify icon and timer exist only after this call, so the steps below must
                // follow it.
                InitializeComponent();

                notifyIconEFatura.Visible = true;
                notifyIconEFatura.BalloonTipText = "Serviço EFatura Fensatia-RT";
                notifyIconEFatura.ShowBalloonTip(10000);
                // Clicking the balloon and clicking the tray icon both open the same error form.
                // The MouseClick handler reuses this EventArgs method, because MouseEventArgs
                // derives from EventArgs.
                notifyIconEFatura.BalloonTipClicked +=
                    new System.EventHandler(this.notifyIconEFatura_BalloonTipClicked);

                notifyIconEFatura.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconEFatura_BalloonTipClicked);

                MessageToLog("Serviço EFatura arrancou - " + DateTime.Now.ToShortDateString());
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentativa de iniciar o serviço: " + e.Message);
                Error.Problem = ">> Falhou a tentativa de iniciar o serviço: " + e.Message;
                showError();
            }
        }
        #endregion
        #region Métodos Funcionais

        /// <summary>
        /// Método que tenta ir buscar as empresas a submeter
        /// </summary>
        public void getEmpresas()
        {
            try
            {

                // Points the user connection at the master database so the company list can be
                // read from there.
                LoadConfig("FensatiaGestMaster");

                if (!OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().ConsegueLigarDB(
                        ConnectionManager.GetInstance().GetDatabaseName(EnumConnection.FensatiaGestUtilizadores)))
                {
                    Error.Problem = "Não é possivel estabelecer ligação à Base de Dados!";
                    showError();
                }
                else
                {
                    // Replaces the company array only when the connection test succeeds. On
                    // failure empresas keeps its previous value, which is null on the first run.
                    empresas = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.getEmpresasInfo().ToArray();
                }
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a obter as Bases de Dados: " + e.Message);
                Error.Problem = ">> Falhou o acesso à Base de Dados: " + e.Message;
                showError();
            }
        }


        /// <summary>
        /// Metodo que mostra uma balloon tip com os erros retornados do serviço
        /// </summary>
        public void showError()
        {
            try
            {

                // Puts the current Error.Problem text in the balloon for 10 seconds.
                notifyIconEFatura.Visible = true;
                notifyIconEFatura.BalloonTipText = Error.Problem;
                notifyIconEFatura.ShowBalloonTip(10000);
                // Stops the timer so no new cycle runs while an error is pending. form_FormClosed
                // restarts it when the error form is closed.
                tmrFatura.Stop();
                form.FormClosed += new FormClosedEventHandler(form_FormClosed);
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a mostrar erro " + e.Message);
                Error.Problem = ">> Falhou a mostrar Erro: " + e.Message;
                showError();
            }
        }

        /// <summary>
        /// Método que pressupoem o carregamento da primeira empresa
        /// para ser carregada de acordo com a informação
        /// preenchida no chamador.
        /// </summary>
        public void ordenaEmpresas()
        {
            try
            {
                Int32 cont = 0;
                // Swaps the first company whose NomeBaseDados equals firstDatabase with the one at
                // index 0. Example: with [A,B,C] and a match on C, cont is 2, empresas[2] becomes
                // A and empresas[0] becomes C, giving [C,B,A]. With no match the order stays the
                // same. Writing to array elements inside foreach is allowed, and the loop stops
                // right after the swap.
                foreach (EmpresaInfo emp in empresas)
                {
                    if (emp.NomeBaseDados == firstDatabase)
                    {
                        empresas[cont] = empresas[0];
                        empresas[0] = emp;
                        break;
                    }
                    cont++;
                }

                // A null empresas throws here or in the loop above, and the catch reports it.
                NumEmpresas = empresas.Count();
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a ordenar empresas: " + e.Message);
                Error.Problem = ">> Falhou a ordenar empresas: " + e.Message;
                showError();
            }
        }


        /// <summary>
        /// Este método define a empresa de carregamento 
        /// com base no preenchimento das configurações do serviço. 
        /// </summary>
        public void setEmpresa()
        {
            try
            {
                // Without arguments firstDatabase keeps its earlier value, null by default, so
                // only a company with a null database name would be moved.
                if (null != DatabaseName && DatabaseName.Length > 0)
                {
                    firstDatabase = DatabaseName[0];
                }

                ordenaEmpresas();

                // The first company loaded is always index 0, which is the one just moved to the
                // front.
                EmpresaCurrente = 0;
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a definir a base de dados: " + e.Message);
                Error.Problem = ">> Falhou a definir a base de dados: " + e.Message;
                showError();
            }
        }


        /// <summary>
        /// Método que tenta ligar à base de dados
        /// </summary>
        public void tentaLigarBD()
        {
            try
            {

                // Tests the connection registered by the last LoadConfig. Only on success are the
                // company's options read and stored in the application context.
                if (!OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().ConsegueLigarDB(
                        ConnectionManager.GetInstance().GetDatabaseName(EnumConnection.FensatiaGestUtilizadores)))
                {
                    Error.Problem = "Não é possivel estabelecer ligação à Base de Dados!";
                    showError();
                }
                else
                {
                    var opcoes = OBROTRA.BusinessEntities.Opcoes.OpcoesBusinessRules.Get();
                    OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().Opcoes = opcoes;
                }

            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar ligar à base de dados: " + e.Message);
                Error.Problem = ">> Falhou a tentar ligar à base de dados" + e.Message;
                showError();
            }
        }


        /// <summary>
        /// Método de inicialização do serviço em que é feita a leitura das 
        /// configurações e efectuada a primeira tentativa de submissão
        /// sem esperar os intervalos de tempo definidos no Timer
        /// </summary>
        private void frmEfactura_Load(object sender, EventArgs e)
        {
            try
            {

                // Must run before getEmpresas, because it writes the connection strings from
                // kamaegest.ini into the config that the database calls read.
                GetConnetionFromKG();
            
                getEmpresas();
              
                setEmpresa();


                // Throws when empresas is null or empty. The catch below then reports the error,
                // and the timer is never started.
                CarregaEmpresa(empresas[0]);

                // Ticks are raised through the message loop, so none fires while this handler is
                // still running.
                tmrFatura.Enabled = true;
                tmrFatura.Interval = 30000;
                tmrFatura.Tick += new EventHandler(this.tmrFatura_Tick);

               // First submission pass runs right away rather than after 30 seconds. It works on
               // empresas[0], and TrocaEmpresa then moves to index 1, or stays at 0 when there is
               // one company.
               StartSendPendingInvoice();

                TrocaEmpresa();


                // Starts the timer even if showError stopped it during the first pass.
                tmrFatura.Start();
            }
            catch (Exception ex)
            {
                MessageToLog(">> Falhou a tentar inicializar: " + ex.Message);
                Error.Problem = ">> Falhou a tentar inicializar" + ex.Message;
                showError();
            }
        }


        /// <summary>
        /// Runs when the error form closes and resumes the cycle that showError stopped.
        /// </summary>
        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                tmrFatura.Start();
            }
            catch (Exception ex)
            {
                MessageToLog(">> Falhou a tentar inicializar: " + ex.Message);
                Error.Problem = ">> Falhou a tentar inicializar" + ex.Message;
                showError();
            }
        }

        /// <summary>
        /// Método que verifica a base de dados Opções e retira os valores 
        /// necessários para a assinatura dos Documentos.
        /// </summary>
        /// <param name="empresa">empresa da qual se quer ver os dados</param>
        public void VerificaDadosEmpresa(EmpresaInfo empresa)
        {
            try
            {

                //se não existir guarda informação das opções na empresa
                if (string.IsNullOrEmpty(empresa.NomeEmpresa)
                    || string.IsNullOrEmpty(empresa.NumContribuinte))
                {

                    var opcoes = new OBROTRA.BusinessEntities.Opcoes.Opcoes();
                    opcoes = OpcoesBusinessRules.Get();

                    empresa.NomeEmpresa = opcoes.NomeEmp;
                    empresa.NumContribuinte = OBROTRA.Util.Converter.removeNonNumericCharacter(opcoes.NC);
                }
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar verificar empresa: " + e.Message);
                Error.Problem = ">> Falhou a tentar verificar empresa." + e.Message;
                showError();

            }

        }

        /// <summary>
        /// Método que carrega a empresa respetiva com base no objeto empresa enviado como parametro.
        /// </summary>
        /// <param name="empresa">empresa a carregar</param>
        public void CarregaEmpresa(EmpresaInfo empresa)
        {
            try
            {
                // Order matters here: LoadConfig points the connections at the company's database,
                // tentaLigarBD loads that database's options, and VerificaDadosEmpresa may then
                // read those options to fill in missing company data.
                LoadConfig(empresa.NomeBaseDados);

                tentaLigarBD();

                VerificaDadosEmpresa(empresa);

                MessageToLog("[CarregaEmpresa]: Carregou a empresa " + empresa.NumContribuinte + " - "
                + empresa.NomeEmpresa + " com BD " + empresa.NomeBaseDados);

            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a carregar a empresa: " + e.Message);
                Error.Problem = ">> Falhou a carregar a empresa." + e.Message;
                showError();

            }


        }

        /// <summary>
        /// Método que define a próxima empresa a carregar
        /// e posteriormente a carrega
        /// </summary>
        public void TrocaEmpresa()
        {
            try
            {
                // Round-robin step. With 3 companies the index goes 0→1→2→0. With 1 company
                // Count()-1 is 0, so the same company is reloaded every time.
                if (EmpresaCurrente == empresas.Count() - 1)
                {
                    EmpresaCurrente = 0;
                }
                else
                {
                    EmpresaCurrente += 1;
                }

                CarregaEmpresa(empresas[EmpresaCurrente]);
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou trocar a empresa: " + e.Message);
                Error.Problem = ">> Falhou a trocar a empresa. " + e.Message;
                showError();
            }

        }

        private void tmrFatura_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each cycle starts with a fresh error dialog and resets the code to "0", so a
                // stopped submission loop can run again.
                form = new frmErrorStatus();
                Error.ErrorCode = "0";
                // Submits for the company loaded at the end of the previous cycle, then moves to
                // the next one.
                StartSendPendingInvoice();
                TrocaEmpresa();
               
    
            }
            catch (Exception ex)
            {
                MessageToLog(">> Falhou a iniciar novo ciclo: " + ex.Message);
                Error.Problem = ">> Falhou a iniciar novo ciclo. " + ex.Message;
                showError();
            }
        }

        private void StartSendPendingInvoice()
        {
            try
            {

                // Documents are looked for only when FaturaUtil.verificaPreenchimentoAuto returns
                // true. Otherwise the pass does nothing.
                if (FaturaUtil.verificaPreenchimentoAuto())
                {
                    MessageToLog("tmrCheckInvoice_Tick");
                    GetPendingInvoice();
                }
            }

            catch (Exception e)
            {
                MessageToLog(">> Falhou a iniciar submissão de facturas: " + e.Message);
                Error.Problem = ">> Falhou a iniciar submissão de facturas: " + e.Message;
                showError();
            }
        }

        /// <summary>
        /// Handles unexpected-error codes. It clears preTratamento, so no credential fields are
        /// shown.
        /// </summary>
        public void accaoErroQuatro(Int32? documentoID)
        {
            try
            {
                preTratamento = false;
                // The returned problem text goes into a contact message together with the code.
                // Problem is then replaced by a generic text, so the database entry and the
                // balloon show the generic text, with the original detail kept in Solution.
                if (Error.Problem != "" && Error.Problem != null)
                {
                    string Solution = "Por favor entre em contacto com a Fensatia RT expondo o seguinte detalhe: \n";
                    Solution = Solution + "Codigo Erro: " + Error.ErrorCode + "\n";
                    Solution = Solution + "Mensagem Retornada do Serviço: \n";
                    Solution = Solution + Error.Problem;
                    Error.Solution = Solution;
                }
                Error.Problem = "Ocorreu um erro não previsto ao submeter documento para a AT.";
                produzDescricaoErro(documentoID);
                showError();
                tmrFatura.Interval = 30000;
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar reproduzir um erro: " + e.Message);
                Error.Problem = ">>  Falhou a tentar reproduzir um erro: " + e.Message;
                showError();
            }
        }


        public void produzDescricaoErro(Int32? DocumentoID)
        {
            // This insert sits outside the try, so a database failure here goes to the caller's
            // catch and skips the handler's later steps. The stored text is Problem, a blank line,
            // then Solution.
            DocumentoDataAccess.InsertEfacturaMessage(Error.Problem + Environment.NewLine + Environment.NewLine + Error.Solution, Error.ErrorCode, DocumentoID);

            try
            {
                MessageToLog("[accaoErroUm]: Ao submeter o " + DocumentoID + " ocorreu o seguinte erro " + Error.ErrorCode + " " + Error.Problem + Environment.NewLine + Error.Solution);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles codes about the sender's permissions, its tax number or the system date. It sets
        /// preTratamento, so the error form offers the credential fields.
        /// </summary>
        public void accaoErroTres(Int32? documentoID,string ErrorCode)
        {
            try
            {
                preTratamento = true;
                showError();
                produzDescricaoErro(documentoID);
                tmrFatura.Interval = 30000;
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar reproduzir um erro: " + e.Message);
                Error.Problem = ">>  Falhou a tentar reproduzir um erro: " + e.Message;
                showError();
            }
        }


        /// <summary>
        /// Método que executa a acção a tomar caso no serviço tenha ocorrido o primeiro erro. 
        /// Mostra o texto do erro na balloon tip do serviço e imprime este na last_message da BD da empresa que está a ser
        /// carregada no momento.
        /// </summary>
        public void accaoErroUm(Int32? documentoID, string ErrorCode)
        {
            try
            {
                
                // Handles credential-related codes. It sets a fixed Solution asking the user to
                // check their data, records the full text, and then records Problem a second time
                // under ErrorCode. Failures of that second insert are ignored.
                preTratamento = true;
                Error.Solution = "Por favor confirme os dados do utilizador ";
                produzDescricaoErro(documentoID);
                showError();

                try
                {
                    DocumentoDataAccess.InsertEfacturaMessage(Error.Problem, ErrorCode, documentoID);
                }
                catch (Exception)
                {
                }

                tmrFatura.Interval = 30000;
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar reproduzir um erro: " + e.Message);
                Error.Problem = ">>  Falhou a tentar reproduzir um erro: " + e.Message;
                showError();
            }
        }

        /// <summary>
        /// Método só para tratar dos erros
        /// </summary>
        /// <param name="DocumentoID"></param>
        public Boolean trataErro(Int32? DocumentoID)
        {
            try
            {
                // Assumes an error. Only the default case clears the flag, so an exception in a
                // handler still returns true.
                error = true;

                switch (Error.ErrorCode)
                {
                    case ("-99"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("-98"):
                        accaoErroQuatro(DocumentoID);
                        break;


                    // After handling, this code is reset to "0". GetPendingInvoice then treats the
                    // document as done and moves on to the next one, instead of stopping the loop.
                    case ("-3"):
                        accaoErroQuatro(DocumentoID);
                        Error.ErrorCode = "0";
                        break;

                    case ("-1"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("-2"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("3"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("7"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("8"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("10"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("11"): //Estes erros devem ser tratados e corrigidos no documentos de origem
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("12"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("13"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("99"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("500"):
                        accaoErroQuatro(DocumentoID);
                        break;
                    case ("2"):
                        accaoErroUm(DocumentoID, Error.ErrorCode);
                        break;
                    case ("-4"):
                        Error.Problem = "Entidade emissora não tem permissões para registar documentos com o NIF de emitente indicado.";
                        // The Solution text names the loaded company, found through
                        // EmpresaCurrente.
                        Error.Solution = "Por favor confirme se os dados do utilizador são da empresa " + empresas[EmpresaCurrente].NomeEmpresa + " com contribuinte numero: " + empresas[EmpresaCurrente].NumContribuinte;
                        accaoErroTres(DocumentoID,Error.ErrorCode);
                        break;
                    case ("4"):
                        Error.Solution = "Por favor confirme se os dados do utilizador correspondem à empresa " + empresas[EmpresaCurrente].NomeEmpresa + " com contribuinte numero: " + empresas[EmpresaCurrente].NumContribuinte;
                        accaoErroTres(DocumentoID, Error.ErrorCode);
                        break;
                    case ("5"):
                        Error.Solution = "Por favor confirme se os dados do utilizador correspondem à empresa " + empresas[EmpresaCurrente].NomeEmpresa + " com contribuinte numero: " + empresas[EmpresaCurrente].NumContribuinte;
                        accaoErroTres(DocumentoID, Error.ErrorCode);
                        break;
                    case ("9"):
                        Error.Problem = "data do sistema não acertada!";
                        accaoErroTres(DocumentoID, Error.ErrorCode);
                        break;
                    case ("1"):
                        accaoErroUm(DocumentoID, Error.ErrorCode);
                        break;
                    case ("6"):
                        accaoErroUm(DocumentoID, Error.ErrorCode);
                        break;
                    case ("33"):
                        accaoErroQuatro(DocumentoID);
                        break;

                    // Any code not listed, including "0", counts as no error. A nonzero unlisted
                    // code still stops GetPendingInvoice's loop, because the loop checks
                    // ErrorCode, not this flag.
                    default:
                        preTratamento = false;
                        error = false;
                        break;
                }
            }
            catch (Exception e)
            {

                MessageToLog(">> Falhou a tentar reproduzir um erro: " + e.Message);
                Error.Problem = ">>  Falhou a tentar reproduzir um erro: " + e.Message;
                showError();
            }
            return error;

        }

        /// <summary>
        /// Método que mostra Formulário com informação do erro ocorrido
        /// </summary>
        /// <param name="form">formulário onde é mostrado o erro</param>
        private void mostraFormInfo(frmErrorStatus form)
        {
            try
            {
                // Nothing is shown unless the last trataErro reported an error.
                if (error)
                {


                    // The credential panel is shown only for the handlers that set preTratamento.
                    // The user and password boxes were filled by GetPendingInvoice.
                    if (preTratamento)
                    {

                        form.pnlCredenciais.Visible = true;

                        form.lblPass.Visible = true;
                        form.lblUser.Visible = true;
                        form.txtUser.Visible = true;
                        form.txtPass.Visible = true;

                        form.btnSaveLogin.Visible = true;


                    }

                    form.ShowFormError(Error.Solution, Error.ErrorCode, Error.Problem);

                }
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar abrir formulário de erro " + e.Message);
                Error.Problem = ">>  Falhou a tentar abrir formulário de erro: " + e.Message;
                showError();
            }


        }

        public void GetPendingInvoice()
        {

            try
            {
                ConnectionManager.GetInstance();

                // Null means the loaded company has nothing to submit.
                Int32? doc = DocumentoDataAccess.getDocumentoASubmeter();

                if (doc.HasValue)
                {
                    // Submits documents one by one until one returns a nonzero code or none
                    // remain. A nonzero code ends the loop, because the next pass through the
                    // condition fails.
                    while (Error.ErrorCode == "0" && doc.HasValue)
                    {
                        // Replaces the shared Error with this document's result, which trataErro
                        // reads next.
                        Error = FaturaUtil.GetPendingInvoice(doc, empresas[EmpresaCurrente].NumContribuinte);

                        trataErro(doc);
                        if (Error.ErrorCode != "0")
                        {
                            // Loads the stored submission credentials into the error form, ready
                            // to be edited when the credential panel is shown.
                            form.txtPass.Text = DocumentoDataAccess.getPassEfactura();
                            form.txtUser.Text = DocumentoDataAccess.getUserEfactura();
                        }
                        else
                        {
                            doc = DocumentoDataAccess.getDocumentoASubmeter();
                            if (!doc.HasValue)
                            {
                                // Reached only when every pending document was sent without error.
                                // The count comes from getNumeroDocumentosSubmetidos.
                                notifyIconEFatura.BalloonTipText = "Foram Submetidos " + DocumentoDataAccess.getNumeroDocumentosSubmetidos() + " documentos com Sucesso";
                                notifyIconEFatura.ShowBalloonTip(10000);
                            }
                            else
                            {
                                MessageToLog("[GetPendingInvoice]: Não existe documento para submeter na última empresa carregada.");
                            }
                        }
                    }

                }
                else
                {
                    MessageToLog("[GetPendingInvoice]: Não existe documento para submeter na última empresa carregada.");
                }
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou a tentar obter o próximo documento a submeter " + e.Message);
                Error.Problem = ">>  Falhou a tentar obter o próximo documento a submeter: " + e.Message;
                showError();
            }
        }

        #endregion

        private void frmEfactura_Shown(object sender, EventArgs e)
        {
           
        }
        #region Métodos Não Funcionais

        // Métodos auxiliares à parte funcional da aplicação

        private bool LoadConfig(string sCurrentDatabase)
        {

            // Default database name, used when the argument is null or empty.
            string strAux = "FensatiaGest002";

            if (!string.IsNullOrEmpty(sCurrentDatabase))
            {
                strAux = sCurrentDatabase;
            }

            bool retValue = false;

            try
            {
                MessageToLog("Load Config BD " + strAux);

                // Sets the user connection to the requested database, while the master connection
                // always uses "FensatiaGestMaster". The return value is true only when every call
                // succeeds.
                ConnectionManager.GetInstance().AddDatabase(EnumConnection.FensatiaGestUtilizadores, strAux);

                if (strAux != "FensatiaGest002")
                {
                    AppConfigManager.GetDBNameConnection("FensatiaGest002", "FensatiaGest002", true, strAux);
                }

                ConnectionManager.GetInstance().AddDatabase(EnumConnection.FensatiaGestMaster, "FensatiaGestMaster");
                AppConfigManager.GetDBNameConnection(strAux, strAux, true, EnumConnection.FensatiaGestMaster.ToString());


                retValue = true;
            }
            catch (Exception e)
            {
                MessageToLog(">> Falhou tentativa de carregar dados do ficheiro de configuração: " + e.Message);
                Error.Problem = ">> Falhou tentativa de carregar dados do ficheiro de configuração: " + e.Message;
                showError();
            }

            return retValue;
        }

        private static bool GetConnetionFromKG()
        {
            bool RetVal = false;

            string fileInfo = Environment.CurrentDirectory;
            // Keeps the parent directory, with its trailing backslash. Example: "C:\App\Bin"
            // becomes "C:\App\".
            fileInfo = fileInfo.Substring(0, fileInfo.LastIndexOf(@"\") + 1);

            try
            {
                // Copies kamaegest.ini from the parent directory only when the working directory
                // lacks it. Any copy failure is ignored and handled by the check below.
                if (!FileManager.FicheiroExiste(Environment.CurrentDirectory + @"\kamaegest.ini")
                    && FileManager.FicheiroExiste(fileInfo + @"Kamaegest.ini"))
                {
                    FileManager.CopyFile(fileInfo + "kamaegest.ini",
                        Environment.CurrentDirectory + @"\Kamaegest.ini");
                }
            }
            catch
            {
            }

            // When the file is present, its settings are written into the executable's .config and
            // the config is reloaded. The DoEvents calls let queued window messages run between
            // these steps. It returns false when the file is absent.
            if (FileManager.FicheiroExiste(Environment.CurrentDirectory + @"\kamaegest.ini"))
            {
                OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().ReadFileIni(
                    "kamaegest.ini");
                Application.DoEvents();
                OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().WriteKGConnStrings(Application.ExecutablePath + ".config");
                Application.DoEvents();
                AppConfigManager.RefreshConfig();
                Application.DoEvents();
                RetVal = true;
            }

            return RetVal;
        }

        private void notifyIconEFatura_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                

                // Opens the error form only when its open flag is false. The taller height leaves
                // room for the credential panel.
                if (!form.open)
                {
                    if (preTratamento)
                    {
                        form.Height = 314;
                    }
                    else
                    {
                        form.Height = 267;
                    }
                mostraFormInfo(form);
                }

            }
            catch (Exception ex)
            {

                MessageToLog(">> Falhou a tentar abrir formulário de erro: " + ex.Message);
                Error.Problem = ">> Falhou a tentar abrir formulário de erro: " + ex.Message;
                showError();
            }

        }

        /// <summary>
        /// Static and never throws, so every catch block can log safely before it calls showError.
        /// </summary>
        private static void MessageToLog(string sMessage)
        {
            try
            {
                Logger.append(sMessage,Logger.INFO);
            }
            catch (Exception)
            {
            }

        }

        
        #endregion
    }
}
