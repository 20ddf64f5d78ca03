/*
 * Drives a data import through a staging database. It creates the database and the origin and
 * migration tables, inserts source rows, and runs import steps chosen by a prefix code. It also
 * prepares office team members and assigns them to imported folders. Table creation and row
 * inserts report failure by returning false, while ImportToIntermediateTables and addTeamToFolders
 * rethrow. CreateTableOrigin stores the column layout in the static KImportDataAccess.TableFormat.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using OBROTRA.DataAccess.Case;
using OBROTRA.DataAccess.Folder;
using OBROTRA.DataAccess.Job;
using OBROTRA.DataAccess.KImport;
using OBROTRA.Util;
using System.Linq;
using System.Data.SqlClient;

namespace OBROTRA.BusinessEntities.KImport
{
    public class KImportBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// InsertToTable writes into table TABELA_ORIGEM of database BD_MIGRACAO, and getBDPath
        /// creates BD_MIGRACAO.
        /// </summary>
        public static readonly String TABELA_ORIGEM = "KImportOri";
        public static readonly String BD_MIGRACAO = "KImport";
        public static readonly string baseDir = "sql";

        /// <summary>
        ///  Get the MSMDB path.
        /// </summary>
        public static string getBDPath(String nomebd)
        {
            // The staging database is made in the same folder as OBROTRA01 before the path of the
            // named database is returned.
            String path = Path.GetDirectoryName(KImportDataAccess.getBDPath("OBROTRA01"));

            // Runs on every call, before the requested path is looked up.
            KImportDataAccess.CreateDataBase(path, BD_MIGRACAO);

            return KImportDataAccess.getBDPath(nomebd);
        }

        /// <summary>
        ///  Create table for import by fields name
        /// </summary>
        public static bool CreateTableOrigin(string db, string tb, Dictionary<string, string> col)
        {
            try
            {
                KImportDataAccess.CreateTable(db, tb, col);
                // TableFormat is set only after the table is created, so a failed create leaves
                // the previous layout in place.
                KImportDataAccess.TableFormat = col;
            }
            catch (Exception e)
            {
                Logger.append(e.Message + " From CreateTableOrigin method.", Logger.ALL);
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Create all the migration tables needed.
        /// </summary>
        /// <returns></returns>
        public static bool CreateMigrationTables()
        {
            try
            {
                KImportDataAccess.RunSQLFile(Path.Combine(baseDir, "KImport_01_MigrationTables.sql"));
            }
            catch (Exception)
            {
                // The exception is dropped without logging; callers see only false.
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Insert row to table.
        /// </summary>
        public static bool InsertToTable(DataRow dRow)
        {
            try
            {
                KImportDataAccess.InsertTable(KImportBusinessRules.BD_MIGRACAO, KImportBusinessRules.TABELA_ORIGEM, dRow, true);
            }
            catch (Exception e)
            {
                Logger.append(e.Message + ": InsertToTable method." + dRow, Logger.ALL);
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Run the IntermediateTables building steps.
        /// </summary>
        public static DataSet ImportToIntermediateTables(string fName, string param)
        {
            try
            {
                // The param prefix picks the action, compared case-sensitively. For "run:Step1",
                // the split gives ["run","Step1"] and "Step1" goes to RunStoreProcedure with
                // fName. "ask" returns the query result, "sql" runs fName as a script, and
                // anything else runs it as a SQL file. "run" with no colon throws
                // IndexOutOfRangeException, which is logged and rethrown. Only "ask" returns a
                // DataSet.
                if (param.StartsWith("run"))
                {
                    KImportDataAccess.RunStoreProcedure(fName, (param.Split(new char[] { ':' }))[1]);
                }
                else if (param.StartsWith("ask"))
                {
                    DataSet ds = KImportDataAccess.RunQuery(fName);
                    return ds;
                }
                else if (param.StartsWith("sql"))
                {
                    KImportDataAccess.ExecuteSQLScript(fName);
                }
                else
                {
                    KImportDataAccess.RunSQLFile(fName);
                }
            }
            catch (Exception e)
            {
                Logger.append(e.Message + " \n from ImportToIntermediateTables method, file :" + fName, Logger.ALL);
                throw e;
            }
            return null;
        }

        public static int getLastCase()
        {
            return CaseDataAccess.getLastCaseinFolder(-1);
        }

        public static int getLastFolder() 
        {
            return FolderDataAccess.getLastDBFolder();
        }


        public static DataSet getAvaiableMembersForTeam()
        {
            DataSet _ds = KImportDataAccess.getOfficeTeam();
            // Every member starts with inTeam false; addTeamToFolders later picks only rows set to
            // true.
            _ds.Tables[0].Columns.Add("inTeam", typeof(Boolean));
            _ds.Tables[0].Select().ToList().ForEach(r => { 
                // Role text is replaced by the resource for EntityRole_Role_ plus IDEntityRole;
                // for example, role 2 reads EntityRole_Role_2.
                r.SetField("inTeam", false); 
                //translate Role
                r.SetField("Role", DBUtils.GetResourceString("EntityRole_Role_" + r.Field<Int32>("IDEntityRole")));
            });

            _ds.Tables[0].Columns.Cast<DataColumn>().ToList().ForEach(r =>
            {
                // Captions come from reportColumn_ plus the column name, with the column name
                // passed as the second argument.
                r.Caption = DBUtils.GetResourceString("reportColumn_" + r.ColumnName, r.ColumnName);
            });


            // IDEntityRole stays in the table but its column mapping is set to Hidden.
            _ds.Tables[0].Columns["IDEntityRole"].ColumnMapping = MappingType.Hidden;

            return _ds;
        }

        public static void addTeamToFolders(DataSet folders, DataSet team)
        {
            // A null team adds nothing.
            if (team == null) return;
            var foldersInClause = "";

            try
            {
                // Each folder code is followed by a comma, so codes 12 and 15 give "12,15,". No
                // folders yields an empty string, which is still passed on.
                folders.Tables[0].Select().ToList().ForEach(r => { foldersInClause += r.Field<String>("Codigo do Dossier") + ","; });

                // Each row with inTeam true makes one insert call carrying the whole folder list.
                team.Tables[0].Select("inTeam="+bool.TrueString).ToList().ForEach(r => {
                    KImportDataAccess.insertMemberInFoldersTeam(foldersInClause,r.Field<int>("IDEntity"));
                });
            }
            catch (Exception e) { throw e; }

        }

    }
}
