/*
 * Resolves named Enterprise Library databases and holds the connections and transactions that
 * data-access code shares through one process-wide instance. Database names come from per-role
 * fields, from a registry that maps connection enums to configuration names, or from fixed names
 * in GetDatabase. DBInstance turns any of them into a Database, optionally rewriting the password
 * and, in offline mode, switching to a local database when the remote server cannot be reached.
 * Three transaction channels keep their own state: a primary connection and transaction, a second
 * pair bound to the Database set through DB2, and per-Database tables of connections and
 * transactions. Each channel expects a begin call before its commit, rollback or end call, and
 * those calls clear the state so the next begin starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.Util
{
    /// <summary>
    /// Only instance creation is locked; the connection and transaction fields below are plain
    /// instance fields shared by every caller of GetInstance, so callers on several threads that
    /// use one channel act on the same objects.
    /// </summary>
    public sealed class ConnectionManager
    {
        #region Members

        #region Singleton
        /// <summary>
        /// Created by the first GetInstance call and not reset anywhere in this class.
        /// </summary>
        private static ConnectionManager instance = null;
        private static readonly Object padlock = new Object();  // lo necesitaremos para asegurarnos la exclusividad cuando estemos creando la instancia única; 

        public static bool OfflineActivityDetected = false;

        /// <summary>
        /// Whether the latest DBInstance call, made with offline mode enabled, found the remote
        /// server unreachable; DBInstance updates it on each such call and StartOfflineOperations
        /// resets it to inactive.
        /// </summary>
        public static Enums.EnumOfflineStates ActualOfflineState
        {
            get
            {
                return _ActualOfflineState;
            }
            set
            {
                _ActualOfflineState = value; 
            }
        }

        /// <summary>
        /// Whether offline switching is allowed at all; only OfflineEnabled makes DBInstance probe
        /// the remote server before resolving a name.
        /// </summary>
        public static Enums.EnumOfflineStates OfflineOperationsMode
        {
            get
            {
                return _OfflineOperationsMode; 
            }
            set
            {
                _OfflineOperationsMode = value; 
            }
        }
        
        /// <summary>
        /// Static, so the offline mode and state are shared by everything in the process rather
        /// than held per instance.
        /// </summary>
        private static Enums.EnumOfflineStates _ActualOfflineState; 
        private static Enums.EnumOfflineStates _OfflineOperationsMode;
        #endregion

        /// <summary>
        /// Database name (connection DefaultDB) to the default
        /// </summary>
        string mDefaultDB = "";
        /// <summary>
        /// Database name (connection CurrentDB) to the default
        /// </summary>
        string mCurrentDB = "";
        /// <summary>
        /// Database name (connection ConfigDB) to the default
        /// </summary>
        string mConfigDB = "";
        /// <summary>
        /// Database name (connection DestinationDB) to the default
        /// </summary>
        string mDestinationDB = "";
        /// <summary>
        /// Database name (connection DestinationDB2) to the default
        /// </summary>
        string mDestinationDB2 = "";
        /// <summary>
        /// Database name (connection ObrotraDB) to the default
        /// </summary>
        string mKSIDB = "";

        /// <summary>
        /// Database name (connection KAlertsDB) to the default
        /// </summary>
        string mKAlertsDB = "";

        /// <summary>
        /// Configuration name for the KConsole role; like the other name fields, an empty value
        /// makes the matching DB…Instance method fall back to a registered name or to the current
        /// database.
        /// </summary>
        string mKConsoleDB = "";

        /// <summary>
        /// Connection string that aid to create new connections to a database
        /// </summary>
        System.Data.Common.DbConnection mDbConnection = null;
        /// <summary>
        /// Connection string that aid to create transaction to a database
        /// </summary>
        System.Data.Common.DbTransaction mDbTransaction = null;
        /// <summary>
        /// Connection string that aid to create new connections to a database
        /// </summary>
        System.Data.Common.DbConnection mDbConnection2 = null;
        /// <summary>
        /// Connection string that aid to create transaction to a database
        /// </summary>
        System.Data.Common.DbTransaction mDbTransaction2 = null;
        /// <summary>
        /// Base datos Auxiliar para otra conexion a bases de datos
        /// </summary>
        Database auxDB = null;
        /// <summary>
        /// Base datos Auxiliar para otra conexion a bases de datos
        /// </summary>
        Database auxDB2 = null;
        /// <summary>
        /// Command Timeout
        /// </summary>
        private int mCommandTimeout = 30;
        /// <summary>
        /// Default Command Timeout
        /// </summary>
        public int DefaultCommandTimeOut = 30;
        /// <summary>
        /// Clear Conection pool TSQL
        /// </summary>
        public Boolean ClearSQLPools = false;

        /// <summary>
        /// When non-empty, GetDataBase sets the Password key of every database returned by
        /// DBInstance to this value.
        /// </summary>
        public string DBPass = string.Empty;

        #region Beta Variables

        /// <summary>
        /// hConnection and hTransaction back the per-Database channel and are keyed by the Database
        /// object passed in; myDatabases maps an EnumConnection to a configuration name.
        /// </summary>
        private System.Collections.Hashtable hConnection = new System.Collections.Hashtable();  // Hashtable For Open Db Connections
        private System.Collections.Hashtable hTransaction = new System.Collections.Hashtable(); // Hashtable For Active Db Transacations
        private System.Collections.Hashtable myDatabases = new System.Collections.Hashtable(); // Hashtable For Registered Databases

        #endregion //Beta Variables

        #endregion //members

        #region constructor/dispose
        /// <summary>Constructor</summary>
        private ConnectionManager()
        {
        }
        #endregion //constructor/dispose

        #region Connections
  
        //Devuelve la instancia
        public static ConnectionManager GetInstance()
        {
            // The lock turns the null check and the creation into one step, so two threads calling
            // first at once still share one instance; every later call also takes the lock.
            lock (padlock)
            {
                if (instance == null)
                    instance = new ConnectionManager(); return instance;
            }
        }

        /// <summary>
        /// Both branches reset the live state to inactive, so an earlier offline switch is
        /// forgotten until the next DBInstance probe.
        /// </summary>
        public static void StartOfflineOperations(bool offlineMode)
        {
            if (offlineMode)
            {
                OfflineOperationsMode = Enums.EnumOfflineStates.OfflineEnabled;
                ActualOfflineState = Enums.EnumOfflineStates.OfflineStateInactive;

            }
            else
            {
                OfflineOperationsMode = Enums.EnumOfflineStates.OfflineDisabled;
                ActualOfflineState = Enums.EnumOfflineStates.OfflineStateInactive;
            }
        }

        /// <summary>
        /// Reads the state left by the latest DBInstance call; it only becomes active while offline
        /// mode is enabled and the probe fails.
        /// </summary>
        public static bool IsOfflineStateActive()
        {
            if (ActualOfflineState == Enums.EnumOfflineStates.OfflineStateActive)
                return true;
            else
                return false; 
        }

        public static bool IsOfflineFunctionalityEnabled()
        {
            if (OfflineOperationsMode == Enums.EnumOfflineStates.OfflineEnabled)
                return true;
            else
                return false;
        }
        // 1.-) Database instances

        //   --> Current Instance 
        public Database DBInstance()
        {
            // A set field wins over the registry; the registry is consulted only while the field
            // is empty, and the same rule holds for each DB…Instance method below.
            if (String.IsNullOrEmpty(mCurrentDB) && myDatabases.ContainsKey(Enums.EnumConnection.CurrentDB))
                return GetDatabase(Enums.EnumConnection.CurrentDB);
            else 
                return DBInstance(mCurrentDB);
        }

        //   --> Default Instance
        public Database DBDefaultInstance()
        {
            // With mDefaultDB empty and nothing registered, DBInstance("") is called and returns
            // the current database, not a separate default.
            if (String.IsNullOrEmpty(mDefaultDB) && myDatabases.ContainsKey(Enums.EnumConnection.DefaultDB))
                return GetDatabase(Enums.EnumConnection.DefaultDB);
            else
                return DBInstance(mDefaultDB);
        }

        //   --> Config Instance
        public Database DBConfigInstance()
        {
            if (String.IsNullOrEmpty(mConfigDB) &&  myDatabases.ContainsKey(Enums.EnumConnection.ConfigDB))
                return GetDatabase(Enums.EnumConnection.ConfigDB);
            else
                return DBInstance(mConfigDB);
        }

        //   --> Destination Instance
        public Database DBDestinationInstance()
        {
            if (String.IsNullOrEmpty(mDestinationDB) && myDatabases.ContainsKey(Enums.EnumConnection.DestinationDB))
                return GetDatabase(Enums.EnumConnection.DestinationDB);
            else
                return DBInstance(mDestinationDB);
        }

        //   --> Destination2 Instance
        public Database DBDestination2Instance()
        {
            if (String.IsNullOrEmpty(mDestinationDB2) && myDatabases.ContainsKey(Enums.EnumConnection.DestinationDB2))
                return GetDatabase(Enums.EnumConnection.DestinationDB2);
            else
                return DBInstance(mDestinationDB2);
        }

        //   --> OBROTRA Instance
        public Database DBKSIInstance()
        {
            // Unlike GetDatabase(KSIDB) without a registration, an empty mKSIDB does not fall back
            // to a fixed configuration name; it reaches the current database through
            // DBInstance("").
            if (String.IsNullOrEmpty(mKSIDB) && myDatabases.ContainsKey(Enums.EnumConnection.KSIDB))
                return GetDatabase(Enums.EnumConnection.KSIDB);
            else
                return DBInstance(mKSIDB);
        }

        //   --> KAlerts Instance
        public Database DBKAlertsInstance()
        {
            if (string.IsNullOrEmpty(mKAlertsDB) && myDatabases.ContainsKey(Enums.EnumConnection.KAlertsDB))
                return GetDatabase(Enums.EnumConnection.KAlertsDB);
            else
                return DBInstance(mKAlertsDB);
        }

        //   --> KConsole Instance
        public Database DBKConsoleInstance()
        {
            if (string.IsNullOrEmpty(mKConsoleDB) && myDatabases.ContainsKey(Enums.EnumConnection.KConsoleDB))
                return GetDatabase(Enums.EnumConnection.KConsoleDB);
            else
                return DBInstance(mKConsoleDB);
        }

        /// <summary>Database Instance</summary>
        /// <param name="sNameInstance">Instance name</param>
        /// <returns>Database Instance</returns>
        public Database DBInstance(string sNameInstance)
        {

            // A null or empty name means the current instance. On first use, current is taken from
            // default, and default is taken from the OBROTRA name when empty. These assignments
            // persist. Example: default "" and OBROTRA "X" leave default = current = "X".
            if (sNameInstance == null || sNameInstance.Length == 0) // If No name indicated, get the current instance name
            {
                if (mCurrentDB == null || mCurrentDB.Length == 0) // Si no esta cargada la configuracion, cargarla y usarla para futuras llamadas a CurrentInstance
                {
                    if (String.IsNullOrEmpty(mDefaultDB))
                    {
                        mDefaultDB = mKSIDB;
                    }
                    mCurrentDB = mDefaultDB;
                }
                sNameInstance = mCurrentDB;
            }
            // With ClearSQLPools set, every resolution empties all SqlClient pools, which also
            // touches pooled connections used by other code; errors from the clear are ignored so
            // resolution continues.
            if (ClearSQLPools)
            {
                // Clearing SQL Connections
                try { System.Data.SqlClient.SqlConnection.ClearAllPools(); }
                catch { }
            }


            // Stays null when anything below throws, so callers get null rather than an exception
            // for an unknown name or a failed probe.
            Database db = null; // Resultant Instance
            try
            {
                // With offline mode enabled, each resolution probes the server first, so every
                // DBInstance call also costs a network check.
                if (OfflineOperationsMode == Enums.EnumOfflineStates.OfflineEnabled)
                {
                    string ipaddress = DBUtils.IPAddressGet();
                    
                    // A value of zero or less from the setting takes the built-in port below.
                    int port = Converter.ToInt(AppConfigManager.GetConfigIfExists(String.Empty, "SQLTCPPort"));

                    if (port <= 0)
                        port = 31001;

                    bool remoteConnEnabled = TCPClient.RemoteConnAvailable(ipaddress, port);


                    // On a failed probe, the requested name is replaced by the local sync
                    // configuration whatever was asked for, so every role resolves to the same
                    // local database while offline.
                    if (!remoteConnEnabled)
                    {
                        sNameInstance = "SyncLocalDB";
                        ActualOfflineState = Enums.EnumOfflineStates.OfflineStateActive;
                    }
                    else
                    {
                        // A successful probe clears the offline state, so the next call again
                        // resolves the requested name.
                        ActualOfflineState = Enums.EnumOfflineStates.OfflineStateInactive;
                    }
                }

                // The factory reads the named entry from configuration; GetDataBase then applies
                // DBPass when it is set.
                db = GetDataBase(DatabaseFactory.CreateDatabase(sNameInstance));

                
            }
            catch { } // En caso de no poder se devolvera Null

            return db;
        }

        /// <summary>
        /// Returns the Database unchanged when DBPass is empty; otherwise it builds a
        /// GenericDatabase over the same provider factory with the Password key set or added.
        /// Example: "Server=s;User ID=u;Password=a" with DBPass "b" yields a connection string
        /// whose Password is "b", with the other keys kept.
        /// </summary>
        private Database GetDataBase(Database db)
        {
            if (!string.IsNullOrEmpty(DBPass))
            {
                // Cogemos la conexión y le ponemos contraseña.
                var connection = new System.Data.Common.DbConnectionStringBuilder() { ConnectionString = db.ConnectionString };

                connection["Password"] = DBPass;

                db = new GenericDatabase(connection.ConnectionString, db.DbProviderFactory);
            }

            return db;
        }

        /// <summary>Test connectivity</summary>
        /// <returns>Result of the tests</returns>
        public bool ConnectionCanOpen()
        {
            // An empty name makes the overload test the current database.
            return ConnectionCanOpen("");
        }
        /// <summary>Test connectivity of the specified data base</summary>
        /// <param name="sDataBase">Name of DB to test</param>
        /// <returns>Result of the tests</returns>
        public bool ConnectionCanOpen(string sDataBase)
        {
            DbConnection cn = null;
            bool bCanOpen;

            try
            {
                // Obtener la base de datos
                Database db;
                // A null DBInstance result ends in a NullReferenceException at CreateConnection,
                // which the catch logs and turns into false.
                if (sDataBase != null && sDataBase.Length > 0)
                    db = DBInstance(sDataBase);
                else
                    db = DBInstance();
                // Comprobar que se puede realizar la conexión
                cn = db.CreateConnection();
                cn.Open();
                if (cn.State == ConnectionState.Open) // La conexion debe estar abierta
                {
                    // Beginning and rolling back an empty transaction checks that the server
                    // accepts transactions on this connection, not only that Open succeeded;
                    // nothing is written.
                    DbTransaction tx = cn.BeginTransaction();
                    tx.Rollback();
                    cn.Close();
                    bCanOpen = true;
                }
                else
                    bCanOpen = false;
            }
            catch (Exception e)
            {
                // Every failure is logged with its message, stack trace and inner exception, then
                // reported as false rather than thrown.
                Logger.append(e.Message + "\n" + e.StackTrace + "\n" + e.InnerException, Logger.ALL);
                bCanOpen = false;
            }
            finally
            {
                // Closes the connection when the test failed after Open, so the probe does not
                // leave it open.
                if (cn != null && cn.State == ConnectionState.Open)
                { cn.Close(); }
                cn = null;

            }
            return bCanOpen;
        }







        // 2.-) Default methods for Connections and Transactions
        /// <summary>Property for register a database connection</summary>
        /// <see cref="Microsoft.Practices.EnterpriseLibrary.Data.Database"/>
        /// <seealso cref="System.Data.Common"/>
        /// <returns>Conexión</returns>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                return mDbConnection;
            }
            // Connection and Transaction are stored independently; BeginTransaction reuses them
            // only while the transaction's connection and this connection are both open.
            set
            {
                mDbConnection = value;
            }
        }
        /// <summary>Property for register a transaction</summary>
        /// <see cref="Microsoft.Practices.EnterpriseLibrary.Data.Database"/>
        /// <seealso cref="System.Data.Common"/>
        /// <returns>Transacción</returns>
        public System.Data.Common.DbTransaction Transaction
        {
            get
            {
                return mDbTransaction;
            }
            set
            {
                mDbTransaction = value;
            }
        }
        /// <summary>Get Server Instance</summary>
        /// <returns>Server Instance seeked in connection</returns>
        public string GetServerInstance()
        {
            string sInstance;
            try
            {
                // When no shared connection exists, one is created from the current database and
                // kept in mDbConnection, so this getter also sets up the primary channel's
                // connection.
                if (mDbConnection == null)
                    mDbConnection = DBInstance().CreateConnection();
                string sConnection = mDbConnection.ConnectionString.Trim().ToLower();
                int iStart = 0;
                // The text is lowercased, so key matching ignores case and the result is
                // lowercase; "data source=" is preferred over "server=", and the last occurrence
                // is used. Example: "Server=SRV\INST;Database=x" gives "srv\inst".
                if (sConnection.Contains("data source="))
                    iStart = sConnection.LastIndexOf("data source=") + 12;
                else
                    iStart = sConnection.LastIndexOf("server=") + 7;
                // The value must be followed by ';': when it is the final entry with no trailing
                // semicolon, IndexOf gives -1, Substring throws, and the catch returns an empty
                // string.
                sInstance = sConnection.Substring(iStart, sConnection.IndexOf(";", iStart) - iStart);
            }
            catch { sInstance = ""; }
            return sInstance;
        }
        /// <summary>Get a collection with information of actual ObrotraDB server</summary>
        /// <returns>Collection with server data; Data Source, Initial Catalog, Integrated Security, User ID</returns>
        public System.Collections.Hashtable GetServerInfo()
        {
            System.Collections.Hashtable hInfo = new System.Collections.Hashtable();
            try
            {
                // A new, unopened connection for the OBROTRA database is read; the shared
                // connection and its transaction are left as they are.
                DbConnection cn = DBInstance(OBROTRADataBase).CreateConnection();
                // Segments are split on ';' and then '='; empty segments, such as the one after a
                // trailing ';', are skipped, keys are trimmed and uppercased, and values are
                // trimmed. Example: "Data Source=s; User ID=u;" gives DATA SOURCE=s and USER ID=u.
                // A segment without '=' or a repeated key throws inside the loop, and the whole
                // result becomes null.
                string[] aConnection = cn.ConnectionString.Split(';');
                string[] aData = null;
                foreach (string sData in aConnection)
                {
                    if (sData != "")
                    {
                        sData.Trim();
                        aData = sData.Split('=');
                        hInfo.Add(aData[0].Trim().ToUpper(), aData[1].Trim());
                    }
                }
            }
            catch (Exception) { hInfo = null; }
            return hInfo;
        }
        /// <summary>Función para devolver la cadena de conexión</summary>
        /// <param name="sConnection">Cadena de conexión</param>
        /// <returns>Collection with server data; Data Source, Initial Catalog, Integrated Security, User ID</returns>
        public System.Collections.Hashtable GetConnInfo(string sConnection)
        {
            System.Collections.Hashtable hInfo = new System.Collections.Hashtable();
            try
            {
                // Same parsing rules as GetServerInfo, applied to the given string; a null string
                // throws at Split and yields null.
                string[] aConnection = sConnection.Split(';');
                string[] aData = null;
                foreach (string sData in aConnection)
                {
                    if (sData != "")
                    {
                        sData.Trim();
                        aData = sData.Split('=');
                        hInfo.Add(aData[0].Trim().ToUpper(), aData[1].Trim());
                    }
                }
            }
            catch { hInfo = null; }
            finally { }
            return hInfo;
        }
        /// <summary>Get Connection String</summary>
        /// <param name="sDatabaseName">Name of database</param>
        /// <returns>Connection string</returns>
        public string GetConnectionString(string sDatabaseName)
        {
            // Creates an unopened connection only to read its connection string, which includes
            // any DBPass rewrite; an unresolvable name throws NullReferenceException here instead
            // of returning null.
            return DBInstance(sDatabaseName).CreateConnection().ConnectionString;
        }
        /// <summary>Auxiliary database</summary>
        public Database DB
        {
            get
            {
                return auxDB;
            }
            // Also set by BeginTransaction(db); DBIsOLEDB reads it.
            set
            {
                auxDB = value;
            }
        }
        /// <summary>Get Connection</summary>
        /// <returns></returns>
        public System.Data.Common.DbConnection GetConnection()
        {
            // Each call stores a new, unopened connection for the current database and leaves
            // mDbTransaction alone, so the next BeginTransaction sees this connection is not open
            // and commits any earlier transaction before starting a new one.
            mDbConnection = DBInstance().CreateConnection();
            return mDbConnection;
        }
        /// <summary>Iniciar una transacción</summary>
        /// <seealso cref="Microsoft.Practices.EnterpriseLibrary.Data.Database.CreateConnection"/>
        /// <see cref="System.Data.Common.DbConnection"/>
        /// <seealso cref="System.Data.Common.DbTransaction"/>
        /// <seealso cref="System.Data.IsolationLevel"/>
        /// <returns>Transacción</returns>
        public System.Data.Common.DbTransaction BeginTransaction(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Obtener la base de datos
            auxDB = db;
            // A null db keeps the current shared connection, so BeginTransaction(null) acts like
            // BeginTransaction() apart from clearing DB.
            if (auxDB != null)
            {
                if (mDbConnection != null)
                {
                    // Any transaction still pending on the old connection ends when it is closed
                    // here, so commit its work before switching databases.
                    if (mDbConnection.State != ConnectionState.Closed)
                    {
                        mDbConnection.Close();
                        mDbConnection.Dispose();
                    }
                    mDbConnection = null;
                }
                mDbConnection = auxDB.CreateConnection();
            }

            return BeginTransaction();
        }
        public System.Data.Common.DbTransaction BeginTransaction()
        {
            // The current transaction is reused only when it exists, is bound to a connection, and
            // both that connection and mDbConnection are open; any other case starts a new one.
            // Repeated calls therefore return the same object while the channel stays open.
            if (mDbTransaction == null || mDbTransaction.Connection == null || mDbTransaction.Connection.State != ConnectionState.Open || mDbConnection == null || mDbConnection.State != ConnectionState.Open)
            {
                if (mDbConnection == null)
                    mDbConnection = DBInstance().CreateConnection();
                if (mDbConnection.State != ConnectionState.Open)
                    mDbConnection.Open();
                // Si ya esxisite transaccion commit y dispose sobre ella
                try
                {
                    // A stale transaction is committed, not rolled back; Rollback is tried only if
                    // Commit throws, and all errors are ignored so a new transaction can still
                    // start.
                    if (mDbTransaction != null)
                    {
                        try { if (mDbTransaction != null) mDbTransaction.Commit(); }
                        catch
                        {
                            try { if (mDbTransaction != null) mDbTransaction.Rollback(); }
                            catch
                            {
                                // la transaccion estaba desconectada o elñ commit falló porque ya se habia liberado
                            }
                        }
                        try { if (mDbTransaction != null) mDbTransaction.Dispose(); }
                        catch { }
                    }
                    // RepeatableRead is tried first; a provider that rejects it gets the default
                    // isolation level, and a failure there is swallowed as well, leaving the
                    // method to return whatever mDbTransaction holds.
                    mDbTransaction = mDbConnection.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                }
                catch { try { mDbTransaction = mDbConnection.BeginTransaction(); } catch { } }
            }
            return mDbTransaction;
        }

        /// <summary>
        /// Drops the transaction reference without Commit, Rollback or Dispose, then closes the
        /// connection; nothing happens when there is no connection, even if a transaction is set.
        /// </summary>
        public void EndTransaction()
        {
            if (mDbConnection != null)
            {
                if (mDbTransaction != null)
                    mDbTransaction = null;
                if (mDbConnection.State != ConnectionState.Closed)
                    mDbConnection.Close();
                mDbConnection = null;
            }
        }
        /// <summary>Iniciar una transacción</summary>
        /// <seealso cref="Microsoft.Practices.EnterpriseLibrary.Data.Database.CreateConnection"/>
        /// <see cref="System.Data.Common.DbConnection"/>
        /// <seealso cref="System.Data.Common.DbTransaction"/>
        /// <seealso cref="System.Data.IsolationLevel"/>
        /// <returns>Transacción</returns>
        public System.Data.Common.DbTransaction GetTransaction()
        {
            // Unlike BeginTransaction, this needs mDbConnection to be set already (through
            // GetConnection, Connection or BeginTransaction) and returns an existing transaction
            // without checking whether its connection is still open.
            if (mDbTransaction == null)
            {
                if (mDbConnection.State == ConnectionState.Closed)
                    mDbConnection.Open();
                try
                {
                    mDbTransaction = mDbConnection.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                }
                catch { mDbTransaction = mDbConnection.BeginTransaction(); }
            }
            return mDbTransaction;
        }
        /// <summary>Allow all changes</summary>
        public void CommitTransaction()
        {
            // Commit runs before Close; if Commit throws, the connection stays open and both
            // fields keep their values. mDbConnection must be non-null even when there is no
            // transaction.
            if (mDbTransaction != null) mDbTransaction.Commit();
            mDbConnection.Close();
            try
            {
                if (mDbTransaction != null)
                    mDbTransaction.Dispose();
            }
            catch { }

            mDbTransaction = null;
            mDbConnection = null;
        }
        /// <summary>Reject all changes done since listed the last time a BeginTransaction base</summary>
        public void RollBackTransaction()
        {

            // Each step swallows its own errors, so this can be called after a failed command or
            // on an already closed channel and still leaves both fields null.
            try { if (mDbTransaction != null) mDbTransaction.Rollback(); }
            catch { }
            try { if (mDbTransaction != null) mDbTransaction.Dispose(); }
            catch { }
            mDbTransaction = null;

            if (mDbConnection != null)
            {
                if (mDbConnection.State != ConnectionState.Closed) mDbConnection.Close();
            }
            // Anularlo igualmente , esten cerrados o no
            if (mDbTransaction != null) mDbTransaction.Dispose();
            mDbConnection = null;
        }
        /// <summary>Close all connections</summary>
        public void EndConnection()
        {
            // Only mDbConnection is cleared; mDbTransaction keeps its reference, so the next
            // BeginTransaction goes through its stale-transaction path before starting a new one.
            if (mDbTransaction != null) mDbTransaction.Dispose();
            if (mDbConnection != null)
            {
                if (mDbConnection.State != ConnectionState.Closed) mDbConnection.Close();
            }
            // Anularlo igualmente , esten cerrados o no
            mDbConnection = null;
        }
        //  Con lo sonexiones 2
        /// <summary>Property for register a database connection</summary>
        /// <see cref="Microsoft.Practices.EnterpriseLibrary.Data.Database"/>
        /// <seealso cref="System.Data.Common"/>
        /// <returns>Database</returns>
        public Database DB2
        {
            get
            {
                return auxDB2;
            }
            // Must be set, directly or through BeginTransaction2(db), before GetConnection2 or
            // BeginTransaction2(); CommitTransaction2, RollBackTransaction2 and EndConnection2
            // clear it again.
            set
            {
                auxDB2 = value;
            }
        }
        /// <summary>Property for register a database connection2</summary>
        /// <see cref="Microsoft.Practices.EnterpriseLibrary.Data.Database"/>
        /// <seealso cref="System.Data.Common"/>
        /// <returns>Connection</returns>
        public System.Data.Common.DbConnection GetConnection2()
        {
            // Stores a new, unopened connection from auxDB2; a null auxDB2 throws
            // NullReferenceException.
            mDbConnection2 = auxDB2.CreateConnection();
            return mDbConnection2;
        }
        /// <summary>Iniciar una transacción2</summary>
        /// <see cref="Microsoft.Practices.EnterpriseLibrary.Data.Database"/>
        /// <seealso cref="System.Data.Common"/>
        /// <returns>Transacción</returns>
        public System.Data.Common.DbTransaction BeginTransaction2(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Obtener la base de datos
            auxDB2 = db;
            return BeginTransaction2();
        }
        /// <summary>
        /// Unlike BeginTransaction, each call creates a new connection and transaction from auxDB2
        /// and does not reuse the existing pair, so each call should be followed by
        /// CommitTransaction2, RollBackTransaction2 or EndConnection2 before the next one.
        /// </summary>
        public System.Data.Common.DbTransaction BeginTransaction2()
        {
            // Obtener la base de datos
            mDbConnection2 = auxDB2.CreateConnection();
            // Comprobar que se puede realizar la conexión
            if (mDbConnection2.State != ConnectionState.Open)
                mDbConnection2.Open();
            try
            {
                // Same isolation fallback as the primary channel, but a failure of the
                // default-level attempt propagates to the caller.
                mDbTransaction2 = mDbConnection2.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
            }
            catch { mDbTransaction2 = mDbConnection2.BeginTransaction(); }
            return mDbTransaction2;
        }
        /// <summary>Iniciar una transacción2</summary>
        /// <seealso cref="Microsoft.Practices.EnterpriseLibrary.Data.Database.CreateConnection"/>
        /// <see cref="System.Data.Common.DbConnection"/>
        /// <seealso cref="System.Data.Common.DbTransaction"/>
        /// <seealso cref="System.Data.IsolationLevel"/>
        /// <returns>Transacción</returns>
        public System.Data.Common.DbTransaction GetTransaction2()
        {
            // Needs mDbConnection2 to be set already by GetConnection2 or BeginTransaction2; an
            // existing transaction is returned as it is.
            if (mDbTransaction2 == null)
            {
                if (mDbConnection2.State == ConnectionState.Closed)
                    mDbConnection2.Open();
                try
                {
                    mDbTransaction2 = mDbConnection2.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                }
                catch { mDbTransaction2 = mDbConnection2.BeginTransaction(); }
            }
            return mDbTransaction2;
        }
        public System.Data.Common.DbTransaction Transaction2
        {
            get
            {
                return mDbTransaction2;
            }
            set
            {
                mDbTransaction2 = value;
            }
        }
        /// <summary>Allow all changes</summary>
        public void CommitTransaction2()
        {
            // A Commit failure propagates before the fields are cleared, leaving the connection
            // open and the state intact. On success, the connection, transaction and bound
            // database are all cleared, so the next BeginTransaction2 needs a Database again.
            if (mDbTransaction2 != null) mDbTransaction2.Commit();
            mDbConnection2.Close(); mDbTransaction2 = null; mDbConnection2 = null; auxDB2 = null;
        }
        /// <summary>Reject all changes done since listed the last time a BeginTransaction base</summary>
        public void RollBackTransaction2()
        {
            // Same rule as CommitTransaction2: a Rollback failure propagates and leaves the state
            // as it was, and mDbConnection2 must be non-null.
            if (mDbTransaction2 != null) mDbTransaction2.Rollback();
            mDbConnection2.Close(); mDbTransaction2 = null; mDbConnection2 = null; auxDB2 = null;
        }
        /// <summary>Close all connections</summary>
        public void EndConnection2()
        {
            // Each step is null-checked, so this can end the second channel in any state; the
            // transaction is disposed, not explicitly rolled back.
            if (mDbTransaction2 != null)
            {
                mDbTransaction2.Dispose();
                mDbTransaction2 = null;
            }
            if (mDbConnection2 != null)
            {
                if (mDbConnection2.State != ConnectionState.Closed) mDbConnection2.Close();
                mDbConnection2 = null;
            }
            auxDB2 = null;
        }

        // 3.-) Memory Connections (Temporal)

        public System.Data.Common.DbConnection GetConn(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Keyed by the Database object itself, so callers must pass the same instance to
            // BeginTrans, CommitTrans and the end methods; each key gets one connection, created
            // unopened on first use.
            if (!hConnection.ContainsKey(db))
            {
                hConnection.Add(db, db.CreateConnection());
            }
            return (System.Data.Common.DbConnection)(hConnection[db]);
        }
        public System.Data.SqlClient.SqlConnection GetSQLConn(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Shares the table with GetConn; the cast throws InvalidCastException when the stored
            // connection is not a SqlConnection, for example one from an OLE DB database.
            if (!hConnection.ContainsKey(db))
            {
                hConnection.Add(db, db.CreateConnection());
            }
            return (System.Data.SqlClient.SqlConnection)(hConnection[db]);
        }
        public System.Data.Common.DbTransaction BeginTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Holds at most one transaction per Database; later calls return the stored one
            // without checking whether its connection is still open.
            if (!hTransaction.ContainsKey(db))
            {
                System.Data.Common.DbConnection cn = GetConn(db);
                if (cn.State != ConnectionState.Open) cn.Open();
                try
                {
                    // RepeatableRead is tried first, then the default level when the provider
                    // refuses it; a failure of the default-level attempt propagates.
                    hTransaction.Add(db, cn.BeginTransaction(System.Data.IsolationLevel.RepeatableRead));
                }
                catch { hTransaction.Add(db, cn.BeginTransaction()); }
            }
            return (System.Data.Common.DbTransaction)(hTransaction[db]);
        }
        public System.Data.Common.DbTransaction GetTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Same as BeginTrans, so asking for a transaction starts one when none is stored.
            return BeginTrans(db);
        }
        public void CommitTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Does nothing unless a connection is stored for db; a stored transaction is
            // committed, then the connection is closed and both entries are removed. A Commit
            // failure propagates with both entries still in place.
            if (hConnection.ContainsKey(db))
            {
                System.Data.Common.DbConnection cn = (System.Data.Common.DbConnection)(hConnection[db]);
                if (hTransaction.ContainsKey(db))
                {
                    System.Data.Common.DbTransaction tr = (System.Data.Common.DbTransaction)(hTransaction[db]);
                    tr.Commit(); tr = null; hTransaction.Remove(db);
                }
                if (cn.State == ConnectionState.Open) cn.Close(); cn = null;
                hConnection.Remove(db);
            }
        }
        public void RollBackTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Same flow as CommitTrans, using Rollback instead of Commit.
            if (hConnection.ContainsKey(db))
            {
                System.Data.Common.DbConnection cn = (System.Data.Common.DbConnection)(hConnection[db]);
                if (hTransaction.ContainsKey(db))
                {
                    System.Data.Common.DbTransaction tr = (System.Data.Common.DbTransaction)(hTransaction[db]);
                    tr.Rollback(); tr = null; hTransaction.Remove(db);
                }
                if (cn.State == ConnectionState.Open) cn.Close(); cn = null;
                hConnection.Remove(db);
            }
        }
        public void EndTrans(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Removes the transaction entry without Commit or Rollback and closes the connection,
            // so pending work is not committed here.
            if (hConnection.ContainsKey(db))
            {
                System.Data.Common.DbConnection cn = (System.Data.Common.DbConnection)(hConnection[db]);
                if (hTransaction.ContainsKey(db))
                {
                    System.Data.Common.DbTransaction tr = (System.Data.Common.DbTransaction)(hTransaction[db]);
                    tr = null; hTransaction.Remove(db);
                }
                if (cn.State == ConnectionState.Open) cn.Close(); cn = null;
                hConnection.Remove(db);
            }
        }
        public void EndConn(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            // Closes and removes only the connection entry; a transaction stored for db stays in
            // hTransaction, and BeginTrans keeps returning it.
            if (hConnection.ContainsKey(db))
            {
                System.Data.Common.DbConnection cn = (System.Data.Common.DbConnection)(hConnection[db]);
                if (cn.State == ConnectionState.Open) cn.Close(); cn = null;
                hConnection.Remove(db);
            }
        }

        //......Getter & Setter
        public string DefaultDataBase
        {
            get
            {
                return mDefaultDB;
            }
            set
            {
                mDefaultDB = value;
            }
        }
        public string CurrentDataBase
        {
            get
            {
                return mCurrentDB;
            }
            // These names change what the DB…Instance methods and DBInstance("") resolve; setting
            // the current name to empty makes the next DBInstance("") derive it from the default
            // again.
            set
            {
                mCurrentDB = value;
            }
        }
        public string ConfigDataBase
        {
            get
            {
                return mConfigDB;
            }
            set
            {
                mConfigDB = value;
            }
        }
        public string DestinationDataBase
        {
            get
            {
                return mDestinationDB;
            }
            set
            {
                mDestinationDB = value;
            }
        }
        public string Destination2DataBase
        {
            get
            {
                return mDestinationDB2;
            }
            set
            {
                mDestinationDB2 = value;
            }
        }
        public string OBROTRADataBase
        {
            get
            {
                return mKSIDB;
            }
            // mKSIDB is also copied into the default name by DBInstance when no default is set.
            set
            {
                mKSIDB = value;
            }
        }
        public string KAlertsDataBase
        {
            get
            {
                // Every read of this name also writes it to the console.
                Console.WriteLine("CM:" + mKAlertsDB);
                return mKAlertsDB;
            }
            set
            {
                mKAlertsDB = value;
            }
        }
        public string KConsoleDataBase
        {
            get
            {
                return mKConsoleDB;
            }
            set
            {
                mKConsoleDB = value;
            }
        }

        /// <summary>
        /// Each of these name-based checks resolves the database through GetEnumProvider, so a read
        /// runs DBInstance, including pool clearing and the offline probe; an empty name gives
        /// false.
        /// </summary>
        public bool DefaultDataBaseIsOLEDB
        {
            get
            {
                return this.GetEnumProvider(mDefaultDB) == Enums.EnumDataProvider.OleDB;
            }
        }
        public bool CurrentDataBaseIsOLEDB
        {
            get { return this.GetEnumProvider(mCurrentDB) == Enums.EnumDataProvider.OleDB; }
        }
        public bool ConfigDataBaseIsOLEDB
        {
            get { return this.GetEnumProvider(mConfigDB) == Enums.EnumDataProvider.OleDB; }
        }
        public bool DestinationDataBaseIsOLEDB
        {
            get { return this.GetEnumProvider(mDestinationDB) == Enums.EnumDataProvider.OleDB; }
        }
        public bool DestinationDataBase2IsOLEDB
        {
            get { return this.GetEnumProvider(mDestinationDB2) == Enums.EnumDataProvider.OleDB; }
        }
        /// <summary>
        /// DBIsOLEDB and DB2IsOLEDB inspect the stored Database objects directly and give false
        /// when none is set.
        /// </summary>
        public bool DBIsOLEDB
        {
            get { return this.GetEnumProvider(auxDB) == Enums.EnumDataProvider.OleDB; }
        }
        public bool DB2IsOLEDB
        {
            get { return this.GetEnumProvider(auxDB2) == Enums.EnumDataProvider.OleDB; }
        }


        /// <summary>
        /// Starts at 30; this class stores the value for its callers.
        /// </summary>
        public int CommandTimeOut
        {
            get { return mCommandTimeout; }
            set { mCommandTimeout = value; }
        }
        #endregion

        #region Auxiliares

        /// <summary>
        /// A null name is not treated as empty and resolves the current database; DBInstance runs
        /// up to twice per call, and an unresolvable name throws NullReferenceException.
        /// </summary>
        public Enums.EnumDataProvider GetEnumProvider(string dbName)
        {
            if (dbName != "")
            {
                // The provider is recognised from the factory's type name text: for example,
                // SqlClientFactory uppercases to text containing SQLCLIENT and gives SQLServer;
                // text matching neither gives Unknown.
                if (DBInstance(dbName).DbProviderFactory.ToString().ToUpper().Contains("OLEDB"))
                {
                    return Enums.EnumDataProvider.OleDB;
                }
                else if (DBInstance(dbName).DbProviderFactory.ToString().ToUpper().Contains("SQLCLIENT"))
                {
                    return Enums.EnumDataProvider.SQLServer;
                }
                else
                {
                    return Enums.EnumDataProvider.Unknown;
                }
            }
            else
            {
                return Enums.EnumDataProvider.Unknown;
            }
        }
        /// <summary>
        /// Same matching on an existing Database without resolving a name; null gives Unknown.
        /// </summary>
        public Enums.EnumDataProvider GetEnumProvider(Database db)
        {
            if (db != null)
            {

                if (db.DbProviderFactory.ToString().ToUpper().Contains("OLEDB"))
                {
                    return Enums.EnumDataProvider.OleDB;
                }
                else if (db.DbProviderFactory.ToString().ToUpper().Contains("SQLCLIENT"))
                {
                    return Enums.EnumDataProvider.SQLServer;
                }
                else
                {
                    return Enums.EnumDataProvider.Unknown;
                }
            }
            else
            {
                return Enums.EnumDataProvider.Unknown;
            }
        }


        /// <summary>
        /// Registering again overwrites the earlier name for that enum; registered names take
        /// priority in GetDatabase and fill in for empty fields in the DB…Instance methods.
        /// </summary>
        public void AddDatabase(Enums.EnumConnection connection, string dbConfigName)
        {
            if (!myDatabases.ContainsKey(connection))
            {
                myDatabases.Add(connection, dbConfigName);
            }
            else
            {
                myDatabases[connection] = dbConfigName;
            }
        }

        public Database GetDatabase(Enums.EnumConnection connection, bool bOnlyFromEnumerator)
        {
            // A registered name always wins. With bOnlyFromEnumerator, an unregistered connection
            // gives null. Otherwise a fixed configuration name or a named-instance method is used,
            // and any other value uses the connection string of its own name.
            if (myDatabases.ContainsKey(connection))
            {
                // The stored configuration name goes straight to DBInstance, so a name that does
                // not resolve gives null here.
                return DBInstance(myDatabases[connection].ToString());
            }
            else if (bOnlyFromEnumerator)
            {
                return null;
            }
            else
            {
                switch (connection)
                {
                    case Enums.EnumConnection.DefaultDB:
                        return DBDefaultInstance();
                    case Enums.EnumConnection.CurrentDB:
                        return DBInstance();
                    case Enums.EnumConnection.ConfigDB:
                        return DBConfigInstance();
                    case Enums.EnumConnection.DestinationDB:
                        return DBDestinationInstance();
                    case Enums.EnumConnection.DestinationDB2:
                        return DBDestination2Instance();
                    case Enums.EnumConnection.KSIDB:
                        return DBInstance("OBROTRA01");
                    case Enums.EnumConnection.KAlertsDB:
                        return DBInstance("KALERTS");
                    case Enums.EnumConnection.KConsoleDB:
                        return DBInstance("KCONSOLE");
                    // Several enum values share one configuration name, so they resolve to the
                    // same database unless they are registered separately with AddDatabase.
                    case Enums.EnumConnection.FensatiaGestMaster:
                    case Enums.EnumConnection.Master:
                    case Enums.EnumConnection.KGMaster:
                    case Enums.EnumConnection.Products:
                    case Enums.EnumConnection.KG_ENCRYPTION:
                        return DBInstance("FensatiaGestMaster");
                    case Enums.EnumConnection.KSMS:
                        return DBInstance("KSMS");
                    case Enums.EnumConnection.FensatiaGestDB:
                        return DBInstance("FensatiaGest002");
                    case Enums.EnumConnection.KImport:
                        return DBInstance("KImport");
                    default:
                        // Any other name is the connection string of that name (null when none).
                        return DBInstance(connection.ToString());
                }
            }
        }
        public Database GetDatabase(Enums.EnumConnection connection)
        {
            // Registry first, then the fixed mapping in the switch.
            return GetDatabase(connection, false);
        }
        public string GetDatabaseName(Enums.EnumConnection connection)
        {
            // Reports registered names only; fixed names from GetDatabase's switch are not
            // returned, so an unregistered enum gives an empty string.
            if (myDatabases.ContainsKey(connection))
            {
                return myDatabases[connection].ToString();
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Checks TCP reachability of a fixed host and port, independent of the configured
        /// databases: it waits up to 500 ms for the connect, writes the result to debug and console
        /// output and returns it. Any exception, including one from the DNS lookup done after the
        /// socket closes, yields false.
        /// </summary>
        public static bool ConnectionTest()
        {

            String host = "10.0.0.115";
            Int32 port = 1433;

            Int32 timeout = 500;
            bool flag = false;
            try
            {
                IAsyncResult result;
                using (System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp))
                {
                    result = socket.BeginConnect(host, port, null, null);

                    // WaitOne returns false on timeout; EndConnect runs only after a completed
                    // wait and throws if the connection was refused, which lands in the catch.
                    flag = result.AsyncWaitHandle.WaitOne(timeout, true);
                    if (flag)
                        socket.EndConnect(result);
                    socket.Close();
                }

                System.Net.IPHostEntry hostEntry = System.Net.Dns.Resolve(host);

                System.Net.IPAddress ipAddress = hostEntry.AddressList[0];
                System.Diagnostics.Debug.WriteLine(Converter.ToStr(flag));
                Console.WriteLine(Converter.ToStr(flag));
                return flag;
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine(Converter.ToStr(flag));
                Console.WriteLine(Converter.ToStr(flag));
                return false;
            }
        }

        #endregion
    }
}
