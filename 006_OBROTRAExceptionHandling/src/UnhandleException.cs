/*
 * Installs process-wide handlers for exceptions that escape Windows Forms threads or the
 * application domain, and sends both to one method. That method first logs the exception through
 * ExceptionManager.Log under a policy name. It then picks a short message and a numbered list of
 * steps for a few recognised cases and passes them to ExceptionManager.Publish. The parent
 * assembly is resolved once and cached in a static field, and is set on ExceptionSettings only for
 * the length of each Publish call. Nothing runs until AddHandler is called, and each further call
 * subscribes both handlers again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace OBROTRA.ExceptionHandling
{
    public class UnhandleException
    {
        public static void AddHandler()
        {
            // Fills the assembly cache during setup, so handler calls later only read the cached
            // value.
            ParentAssembly();
            // ThreadException covers exceptions thrown on Windows Forms message-loop threads, and
            // UnhandledException on the domain covers the rest.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomain_UnHandledException);
        }

        /// <summary>
        /// Resolves the assembly lazily and caches it. GetEntryAssembly returns null when the
        /// process was started from unmanaged code, so the calling assembly is used as the fallback
        /// in that case.
        /// </summary>
        private static Assembly ParentAssembly()
        {
            if (_objParentAssembly == null)
            {
                if (Assembly.GetEntryAssembly() == null)
                {
                    _objParentAssembly = Assembly.GetCallingAssembly();
                }
                else
                {
                    _objParentAssembly = Assembly.GetEntryAssembly();
                }
            }
            return _objParentAssembly;
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception, "UI Policy");
        }

        private static void AppDomain_UnHandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so a thrown value that is not an Exception is
            // ignored here, without being logged or published.
            if (e.ExceptionObject is Exception)
            {
                HandleException((Exception)e.ExceptionObject, "Unhandled Policy");
            }
        }
        
        /// <summary>
        /// Returns normally only after a Publish call. It rethrows when Log reports true, and when
        /// Log itself throws, rethrows after publishing that failure. The pair strMessage and
        /// strMessageDetailed chosen by the branches below is what reaches the final Publish call.
        /// </summary>
        private static void HandleException(Exception objEx, string policy)
        {
            // Holds the result of Log. When it is true, the exception is rethrown and no message
            // is selected or published.
            bool TratadoPeloUltraGuard = false;
            string strMessage = "Foi registado um erro genérico.";
            string strMessageDetailed = string.Empty;

            try
            {
                // The finally block restores the default cursor whether logging succeeds or
                // throws.
                Cursor.Current = Cursors.WaitCursor;
                TratadoPeloUltraGuard = ExceptionManager.Log(objEx, policy);
            }
            catch (Exception ex)
            {
                // If logging fails, the logging failure is published with this message and the
                // still-empty detailed text, and the original exception is then rethrown, so the
                // case selection below never runs.
                strMessage = "Ocorreu um erro enquanto registava um erro genérico.";

                // The parent assembly is set only around Publish and cleared right after, the same
                // pattern used at the end of the method.
                ExceptionSettings.ParentAssembly = ParentAssembly();
                ExceptionManager.Publish(strMessage, strMessageDetailed, ex, true);
                ExceptionSettings.ParentAssembly = null;

                throw objEx;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (TratadoPeloUltraGuard == true)
            {
                throw objEx;
            }
            else if (objEx is System.Data.SqlClient.SqlException)
            {
                // Only numbers -1 and -2 replace the text. Any other SqlException number leaves
                // the switch with the initial generic message and an empty detailed text, unlike
                // the final else branch, which fills both.
                switch (((System.Data.SqlClient.SqlException)objEx).Number)
                {
                    case -1: //-- Timeout ao fazer a ligação ao servidor
                        {
                            //-- Especifica a mensagem do erro
                            StringBuilder strErrorMessage = new StringBuilder();
                            // The short message and the steps are built in separate StringBuilder
                            // instances. The first becomes strMessage and the second becomes
                            // strMessageDetailed.
                            strErrorMessage.Append("O seu posto não está a conseguir comunicar com o servidor.");
                            strMessage = strErrorMessage.ToString();

                            //-- Especifica as notas úteis para ultrapassar a questão
                            strErrorMessage = new StringBuilder();
                            strErrorMessage.Append("1. Verifique se tem rede: veja na rede se consegue ver outros computadores. ");
                            // Each step may be split over several Append calls and ends with
                            // AppendLine, so every numbered step ends with a line break and
                            // becomes one line of the detailed text.
                            strErrorMessage.AppendLine("Se não consegue é porque está sem rede pelo que contacte o seu informático;");

                            strErrorMessage.Append("2. Se consegue ver outros computadores na rede e existem outros computadores que ");
                            strErrorMessage.Append("conseguem entrar no KamaeLei, copie o ficheiro obrotra.exe.config que existe na directoria ");
                            strErrorMessage.Append("do programa num dos computadores onde funciona, para o seu computador na mesma ");
                            strErrorMessage.AppendLine("directoria. Ao fazer esta operação deverá ter o KamaeLei fechado.");

                            strErrorMessage.AppendLine("3. Se nenhum computador consegue entrar no KamaeLei, reinicie o servidor;");
                            
                            strErrorMessage.Append("4. Se nenhum computador consegue entrar no KamaeLei, verifique se no servidor ");
                            strErrorMessage.Append("consegue entrar no KamaeLei. Caso sim, provavelmente o ficheiro de configuração ");
                            strErrorMessage.Append("dos computadores foi alterado. Copie o ficheiro obrotra.exe.config que existe na directoria ");
                            strErrorMessage.Append("do programa no servidor onde funciona, para o seu computador na mesma directoria. ");
                            strErrorMessage.AppendLine("Ao fazer esta operação deverá ter o KamaeLei fechado.");

                            strErrorMessage.Append("5. Se nenhum dos itens acima ajudou a ultrapassar a questão contacte-nos");
                            strErrorMessage.AppendLine(", mas clique primeiro no botão \"Enviar Relatório\";");

                            strMessageDetailed = strErrorMessage.ToString();

                            break;
                        }
                    case -2: //-- Timeout ao executar um comando
                        {
                            //-- Especifica a mensagem do erro
                            StringBuilder strErrorMessage = new StringBuilder();
                            strErrorMessage.Append("O servidor onde se encontra a base de dados não conseguiu processar em tempo útil os dados e enviar para o seu posto.");
                            strMessage = strErrorMessage.ToString();

                            //-- Especifica as notas úteis para ultrapassar a questão
                            strErrorMessage = new StringBuilder();
                            strErrorMessage.AppendLine("1. Volte a tentar, dado que poderá ser temporário;");
                            strErrorMessage.AppendLine("2. Reiniciar o servidor para que este liberte recursos;");

                            strErrorMessage.Append("3. Verificar se existe algum programa pendurado no servidor");
                            strErrorMessage.AppendLine(", como actualizações, sessões remotas ou outras que estejam a ocupar memória;");

                            strErrorMessage.AppendLine("4. Aumentar a memória física do servidor;");

                            strErrorMessage.Append("5. Se nenhum dos itens acima ajudou a ultrapassar a questão contacte-nos");
                            strErrorMessage.AppendLine(", mas clique primeiro no botão \"Enviar Relatório\"");
                            strMessageDetailed = strErrorMessage.ToString();


                            break;
                        }
                }
            }
            else if (objEx is System.UnauthorizedAccessException)
            {
                //-- Especifica a mensagem do erro
                StringBuilder strErrorMessage = new StringBuilder();
                // The is test also matches types derived from UnauthorizedAccessException.
                strErrorMessage.Append("O ficheiro ao qual está a aceder tem permissões que não lhe permite aceder.");
                strMessage = strErrorMessage.ToString();

                //-- Especifica as notas úteis para ultrapassar a questão
                strErrorMessage = new StringBuilder();
                strErrorMessage.Append("1. Copie o ficheiro para o seu ambiente de trabalho e faça a operação ");
                strErrorMessage.AppendLine("novamente apontando para o ambiente de trabalho;");

                strErrorMessage.Append("2. Se nenhum dos itens acima ajudou a ultrapassar a questão contacte-nos");
                strErrorMessage.AppendLine(", mas clique primeiro no botão \"Enviar Relatório\"");

                strMessageDetailed = strErrorMessage.ToString();
            }
            else if ((objEx is ArgumentException) && objEx.StackTrace.Contains("CheckInvalidPathChars"))
            {
                //-- Especifica a mensagem do erro
                StringBuilder strErrorMessage = new StringBuilder();
                // Reached only when the exception is an ArgumentException and its stack trace text
                // contains that method name. Other ArgumentExceptions fall through to the final
                // else branch.
                strErrorMessage.Append("O nome do ficheiro ou da pasta contém caracteres inválidos.");
                strMessage = strErrorMessage.ToString();

                //-- Especifica as notas úteis para ultrapassar a questão
                strErrorMessage = new StringBuilder();
                strErrorMessage.Append("1. O nome do ficheiro ou da pasta contém caracteres inválidos. ");
                strErrorMessage.Append("Utilize um nome diferente. Entre os caracteres inválidos incluem-se ");
                strErrorMessage.Append("os seguintes: # % & * : ~ \" # % & * : < > ? / \\ { | }. O nome não pode ");
                strErrorMessage.AppendLine("começar ou terminar com um ponto e não pode conter pontos consecutivos.");

                strErrorMessage.Append("2. Se nenhum dos itens acima ajudou a ultrapassar a questão contacte-nos");
                strErrorMessage.AppendLine(", mas clique primeiro no botão \"Enviar Relatório\"");

                strMessageDetailed = strErrorMessage.ToString();
            }
            else
            {
                //-- Especifica a mensagem do erro
                StringBuilder strErrorMessage = new StringBuilder();
                // Fallback for every type not matched above, including exceptions that are not
                // SqlException but wrap one.
                strErrorMessage.Append("O software detectou uma situação que não consta da lista de situações conhecidas.");
                strMessage = strErrorMessage.ToString();

                //-- Especifica as notas úteis para ultrapassar a questão
                strErrorMessage = new StringBuilder();
                strErrorMessage.AppendLine("1. Experimente fechar o programa e voltar a tentar a operação;");

                strErrorMessage.Append("2. Se tentou já fazer o que está em 1: contacte-nos, ");
                strErrorMessage.AppendLine(", mas clique primeiro no botão \"Enviar Relatório\"");

                strMessageDetailed = strErrorMessage.ToString();
            }
        
            //-- DevExpress & Genéricas
            ExceptionSettings.ParentAssembly = ParentAssembly();
            // Publishes the message pair selected above together with the original exception. This
            // call omits the extra true argument passed when publishing a logging failure.
            ExceptionManager.Publish(strMessage, strMessageDetailed, objEx);
            // Reset so the assembly stays set on ExceptionSettings only while Publish runs.
            ExceptionSettings.ParentAssembly = null;
        }

        /// <summary>
        /// Null until the first ParentAssembly call, then fixed for the rest of the process.
        /// </summary>
        private static Assembly _objParentAssembly = null;
    }
}
