/*
 * Business rules for stored files. The code records file rows with their metadata links and
 * uploads content to a document library through the SPSUtil helpers. It also runs a
 * check-out/check-in cycle that copies a file's binary to a local path and reads it back. Most
 * methods delegate to FileDataAccess; those that begin a transaction on the ConnectionManager
 * singleton commit or roll it back, and Update, CheckOut, FileControlUpdate and
 * GenerateClassificationNumber join that ambient transaction when one is open. Many results come
 * back through an OBROTRAMessage whose Code is 0 on success. InsertUpload chains name validation,
 * metadata checks, insert, upload and URL-or-binary storage in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using OBROTRA.BusinessObjects.File;
using OBROTRA.DataAccess.File;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessEntities.Case;

namespace OBROTRA.BusinessEntities.File
{
    /// <summary>
    /// Every member is static. The reader helpers GetDRInt32, GetDRString, GetDRBoolean and
    /// GetDRDate are not defined here and are reached through BaseBusinessRules.
    /// </summary>
    public class FileBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Evaluated again on every access by asking the ConnectionManager singleton for its
        /// database instance. It is passed together with the ambient transaction wherever a
        /// data-access call must run on that transaction, and BinaryToFile also uses it.
        /// </summary>
        private static Database _dbOBROTRA { get { return ConnectionManager.GetInstance().DBKSIInstance(); } }

        /// <summary>
        /// Result table that ValidateFileName fills with one row per file it rejects for a
        /// duplicate name or renames. While it is null, name validation is skipped entirely. Being
        /// static, it is shared by every caller in the process, so a batch caller sets it before
        /// the batch and reads it afterwards.
        /// </summary>
        public static DataTable dtResult { get; set; }
        /// <summary>
        /// Selects what ValidateFileName does on a name clash in the target KOUT register. True
        /// takes the name the data layer proposes; false rejects the file and records an error row.
        /// It is static and process-wide like dtResult.
        /// </summary>
        public static bool Rename { get; set; }

        /// <summary>
        /// Gravar invormação relativa a um ficheiro lido de uma pasta no disco e carrega-lo na TemporaryDocumentLibrary.
        /// </summary>
        /// <param name="spsFiles">Parametros do SPS (SiteWeb, DocumentLibrary)</param>
        /// <param name="oFile">Ficheiro Lido do disco</param>
        public static string InsertUpload(EnumFileManagerModo FileManagerModo, OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile)
        {
            // Defaults bCheckSiteWeb to true, so the library list is checked for existence before
            // the binary is detached from the object.
            return InsertUpload(FileManagerModo, spsFiles, oFile, true);
        }

        public static string InsertUpload(EnumFileManagerModo FileManagerModo, OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile, bool bCheckSiteWeb)
        {
            // Defaults bGenerateClassificationNumber to false.
            return InsertUpload(FileManagerModo, spsFiles, oFile, bCheckSiteWeb, false);
        }

        public static string InsertUpload(EnumFileManagerModo FileManagerModo, OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile, bool bCheckSiteWeb, bool bGenerateClassificationNumber)
        {
            // Defaults bOnFailRemoveFile to false, so a failed upload keeps the new row and stores
            // the content in the database instead.
            return InsertUpload(FileManagerModo, spsFiles, oFile, bCheckSiteWeb, bGenerateClassificationNumber, false);
        }

        /// <summary>
        /// Returns an empty string on success and an error text otherwise. A name rejected by
        /// ValidateFileName also returns empty, and the reason is only in dtResult. The row is
        /// inserted before the upload because UploadFile sends IDFile to the library.
        /// FileManagerModo is a by-value parameter, so reassigning it only steers the rest of this
        /// call.
        /// </summary>
        public static string InsertUpload(EnumFileManagerModo FileManagerModo, OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile, bool bCheckSiteWeb, bool bGenerateClassificationNumber, bool bOnFailRemoveFile)
        {
            string sError = string.Empty;

            // Set just before the insert and cleared at the end of the success path. The
            // last-chance cleanup in the catch deletes the row only while this is still true and
            // IDFile is positive.
            bool ficheiroGuardado = false;

            // Holds the content once it is detached from oFile.File. This lets it be uploaded and,
            // on failure, put back on the object for a database update.
            Byte[] binFile = null;
            objFileMetaData oMetaFolder = null;
            bool verified = false;
            bool bUpdateFileDB = false;
            bool bRemoveFileDB = false;

            try
            {
                // False means the name clashes in the KOUT register while Rename is off. The
                // caller then gets an empty string and finds the error row in dtResult.
                if (!ValidateFileName(oFile)) { return sError; }

                verified = false;
                // In library mode the target URL must belong to the file's KOUT register. Example:
                // a KOUT entry with IDRegister 42 requires SiteWeb to contain \Folder42\, and the
                // enclosing backslashes stop a \Folder4\ site from passing. No metadata or no KOUT
                // entry fails the check; a null spsFiles or empty SiteWeb passes it.
                if (FileManagerModo == EnumFileManagerModo.DOCUMENT_LIBRARY)
                {
                    if (spsFiles != null && !string.IsNullOrEmpty(spsFiles.SiteWeb))
                    {
                        if (oFile.MetaData.Count > 0)
                        {
                            oMetaFolder = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KOUT.GetHashCode(); });
                            if (oMetaFolder != null)
                            {
                                if (spsFiles.SiteWeb.Contains("\\Folder" + oMetaFolder.IDRegister.ToString() + "\\"))
                                {
                                    verified = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        verified = true;
                    }
                    if (!verified)
                    {
                        // This text is a literal, whereas the case check below goes through the
                        // resource lookup with a fallback text.
                        sError = "Msg_Error_MetadataInconsistentFolderAndURL: ERRO de inconsistência: O URL usado pertence a um site de um Dossier que não se encontra associdao ao ficheiro.";
                    }
                }
                else
                {
                    verified = true;
                }
                if (verified)
                {
                    // Rejects a file whose KPRG entry belongs to a different KOUT register from
                    // the one attached; see MetadataFolderAndCaseConsistent.
                    verified = MetadataFolderAndCaseConsistent(oFile.MetaData);
                    if (!verified)
                    {
                        sError = DBUtils.GetResourceString("Msg_Error_MetadataInconsistentFolderAndCase", "Inconsistência: O ficheiro está associado a um Processo sem estar associado ao respectivo Dossier.");
                    }
                }
                if (verified)
                {
                    // Only library mode detaches the binary. If the list check fails, the mode
                    // drops to BINARY_CLASS for the rest of the call: the content stays on
                    // oFile.File, goes in with the row, and no upload happens.
                    if ((FileManagerModo != EnumFileManagerModo.BINARY_CLASS) && (FileManagerModo == EnumFileManagerModo.DOCUMENT_LIBRARY))
                    {
                        if (!bCheckSiteWeb || OBROTRA.SPSUtil.ListUtil.ListExists(spsFiles.SiteWeb, spsFiles.DocumentLibrary))
                        {
                            binFile = oFile.File;
                            // Unless SaveBinAllwaysToBD is set, File is cleared so the row is
                            // inserted from an object carrying no content. binFile keeps the bytes
                            // for the upload.
                            if (!oFile.SaveBinAllwaysToBD)
                            {
                                oFile.File = null;
                            }
                        }
                        else
                        {
                            FileManagerModo = EnumFileManagerModo.BINARY_CLASS;
                        }
                    }


                    //Guardar Ficheiro
                    oFile.Name = OBROTRA.Util.OBROTRAValidator.GetValidSPSFileName(oFile.Name);

                    ficheiroGuardado = true;

                    // With metadata, Insert runs in a transaction and skips its own folder/case
                    // check, which was already done above. Without metadata it is a plain insert.
                    // Either way Insert throws instead of returning a non-positive ID, and the
                    // catch below handles that.
                    if (oFile.MetaData.Count > 0)
                    {
                        oFile.IDFile = Insert(oFile, true, false);
                    }
                    else
                    {
                        oFile.IDFile = Insert(oFile, false);
                    }
                    //End Guardar Ficheiro

                    if (FileManagerModo == EnumFileManagerModo.DOCUMENT_LIBRARY)
                    {
                        // The library fields need text names, so a missing name is looked up from
                        // its ID. Lookup errors are swallowed and leave the name empty.
                        if (oFile.IDFileCategory > 0 && string.IsNullOrEmpty(oFile.Category))
                        {
                            try
                            {
                                oFile.Category = FileCategoryBusinessRules.GetCategoryByID(oFile.IDFileCategory);
                            }
                            catch { }
                        }
                        // A null or single-space value becomes empty because UploadFile calls
                        // ToString on Category and Classification, which would throw on null.
                        if (string.IsNullOrEmpty(oFile.Category) || oFile.Category == " ") { oFile.Category = string.Empty; }

                        if (oFile.IDFileClassification > 0 && string.IsNullOrEmpty(oFile.Classification))
                        {
                            try
                            {
                                oFile.Classification = FileClassificationBusinessRules.GetClassificationByID(oFile.IDFileClassification);
                            }
                            catch { }
                        }
                        if (string.IsNullOrEmpty(oFile.Classification) || oFile.Classification == " ") { oFile.Classification = string.Empty; }


                        // UploadFile writes the library's answer into FileURL. An empty URL is its
                        // only failure signal, and the reason is then read from spsFiles.Message.
                        UploadFile(spsFiles, oFile, binFile);

                        // On upload failure, bOnFailRemoveFile picks one of two recoveries: remove
                        // the new row, or update it with the binary so the file lives only in the
                        // database. The returned error is prefixed InvalidSite-.
                        if (string.IsNullOrEmpty(oFile.FileURL))
                        {
                            bRemoveFileDB = bOnFailRemoveFile;
                            bUpdateFileDB = !bOnFailRemoveFile;
                            sError = "InvalidSite-" + spsFiles.Message;
                        }
                    }

                    //Actualizar URL Ficheiro na classe Ficheiro
                    if (FileManagerModo == EnumFileManagerModo.DOCUMENT_LIBRARY)
                    {
                        // After a successful upload the URL is written onto the row inserted
                        // earlier.
                        if (!string.IsNullOrEmpty(oFile.FileURL))
                        {
                            BusinessEntities.File.FileBusinessRules.UpdateFileURL(oFile.IDFile, oFile.FileURL);
                        }
                        else
                        {
                            bRemoveFileDB = bOnFailRemoveFile;
                            bUpdateFileDB = !bOnFailRemoveFile;
                        }
                    }
                    //End Actualizar URL Ficheiro

                    if (bUpdateFileDB)
                    {
                        // Restores the detached bytes and saves the row again. The creator and
                        // creation date are copied into the modified fields so the update carries
                        // the original upload's attribution.
                        oFile.File = binFile;
                        FileManagerModo = EnumFileManagerModo.BINARY_CLASS;
                        oFile.ModifiedByUser = oFile.CreatedByUser;
                        oFile.ModifyDate = oFile.CreateDate;
                        Update(oFile);
                    }

                    if (bRemoveFileDB)
                    {
                        // Runs instead of the update above when bOnFailRemoveFile is set.
                        FileBusinessRules.Remove(oFile.IDFile);
                    }

                    if (bGenerateClassificationNumber)
                    {
                        // Needs the row ID, so it must come after the insert. It joins an open
                        // transaction if one exists.
                        oFile.ClassificationNumber = GenerateClassificationNumber(oFile.IDFile);
                    }

                    // The row is complete here, so the catch must no longer treat it as
                    // half-saved.
                    ficheiroGuardado = false;
                    oFile = null;
                }
            }
            catch (Exception e)
            {
                // Logs the failure, then returns message, source and stack trace as the error text
                // instead of rethrowing.
                OBROTRA.Util.Logger.append("FileBR.InsertUpload()" + e.Message, Logger.ALL);
                sError = e.Message + Environment.NewLine + e.Source + Environment.NewLine + e.StackTrace;
                try
                {
                    // First recovery step. It removes the row when asked to. Otherwise, when a row
                    // exists but its content was detached and not stored back, it puts the bytes
                    // back on the object and updates the row so the content is kept.
                    if (bOnFailRemoveFile)
                    {
                        Remove(oFile.IDFile);
                    }
                    else if ((oFile != null) && (oFile.IDFile > 0) && (oFile.File == null) && (binFile != null))
                    {
                        oFile.File = binFile;
                        FileManagerModo = EnumFileManagerModo.BINARY_CLASS;
                        oFile.ModifiedByUser = oFile.CreatedByUser;
                        oFile.ModifyDate = oFile.CreateDate;
                        Update(oFile);
                    }
                }
                catch
                {
                    try
                    {
                        // If the first recovery throws, the row is removed or deleted only while
                        // ficheiroGuardado is still true. Errors here are swallowed and the
                        // earlier error text is returned.
                        if (ficheiroGuardado && oFile != null && oFile.IDFile > 0)
                        {
                            if (bOnFailRemoveFile)
                            {
                                Remove(oFile.IDFile);
                            }
                            else
                            {
                                ficheiroGuardado = false;
                                Delete(oFile.IDFile);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return sError;
        }

        /// <summary>
        /// Builds the library item's fields from the metadata, then uploads binFile under Name plus
        /// Extension and stores the returned URL in FileURL. Example: KINS, KOUT and KPRG entries
        /// with registers 7, 42 and 310 send IDEntity=7, IDKLFolder=42 and IDKLCase=310, along with
        /// IDFile, Category and Classification. A missing entry sends no ID field and an empty
        /// description. With no metadata no fields are added. Category and Classification must not
        /// be null.
        /// </summary>
        public static void UploadFile(OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile, Byte[] binFile)
        {
            //Dados para a Document Library
            if (oFile.MetaData.Count > 0)
            {
                string sEntityDescription = "";
                string sFolderDescription = "";
                string sCaseDescription = "";

                //Entity
                objFileMetaData oMetaEntity = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KINS.GetHashCode(); });
                //Folder
                objFileMetaData oMetaFolder = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KOUT.GetHashCode(); });
                //Case
                objFileMetaData oMetaCase = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KPRG.GetHashCode(); });

                if (oMetaEntity != null)
                {
                    sEntityDescription = oMetaEntity.RegisterDescription;
                }
                if (oMetaFolder != null)
                {
                    sFolderDescription = oMetaFolder.RegisterDescription;
                }
                if (oMetaCase != null)
                {
                    sCaseDescription = oMetaCase.RegisterDescription;
                }

                // The three descriptions are passed in KINS, KOUT, KPRG order. IDFile must already
                // hold the ID returned by the insert.
                spsFiles.AddDefaultMetaData(oFile.Name, sEntityDescription, sFolderDescription, sCaseDescription);
                spsFiles.AddFieldInformation("IDFile", oFile.IDFile.ToString());

                if (oMetaEntity != null)
                {
                    spsFiles.AddFieldInformation("IDEntity", oMetaEntity.IDRegister.ToString());
                }
                if (oMetaFolder != null)
                {
                    spsFiles.AddFieldInformation("IDKLFolder", oMetaFolder.IDRegister.ToString());
                }
                if (oMetaCase != null)
                {
                    spsFiles.AddFieldInformation("IDKLCase", oMetaCase.IDRegister.ToString());
                }

                spsFiles.AddFieldInformation("Category", oFile.Category.ToString());
                spsFiles.AddFieldInformation("Classification", oFile.Classification.ToString());
            }
            //End Dados para a Document Library

            oFile.FileURL = spsFiles.UploadFile(binFile, oFile.Name + oFile.Extension);
        }

        /// <summary>
        /// Attaches the file to KOUT register idKLFolder and inserts it; returns the new IDFile.
        /// </summary>
        public static int InsertIntoFolder(objFile oFile, int idKLFolder)
        {
            return InsertIntoRegister(oFile, idKLFolder, EnumWClass.KOUT);
        }

        /// <summary>
        /// This method do not verify if exits KLFolder or KLCase. It is MANDATORY to introduce some KLFolder
        /// </summary>
        public static int InsertIntoRegister(objFile oFile, int idRegister, EnumWClass eClass)
        {

            // Appends one metadata entry and inserts the file in a transaction without the
            // folder/case consistency check, because the third Insert argument is false. Each call
            // appends another entry to the same list, and the method throws if the insert fails.
            objFileMetaData oMetaData = new objFileMetaData();
            oMetaData.IDWClass = eClass.GetHashCode();
            oMetaData.IDRegister = idRegister;


            oFile.MetaData.Add(oMetaData);



            return Insert(oFile, true, false);
        }

        /// <summary>
        /// The consistency check follows bWithMetaData: it is on when metadata is written and
        /// unused otherwise.
        /// </summary>
        public static int Insert(objFile oFile, bool bWithMetaData)
        {
            return Insert(oFile, bWithMetaData, bWithMetaData);
        }

        /// <summary>
        /// Returns the new IDFile or throws; any ret of zero or less ends in an exception. With
        /// metadata, the row and its metadata are inserted on one ambient transaction. The row goes
        /// first because the metadata needs its ID. A false metadata result rolls back and the
        /// method then throws. Without metadata a single insert runs outside any transaction.
        /// </summary>
        public static int Insert(objFile oFile, bool bWithMetaData, bool bCheckMetadataFoldeAndCase)
        {
            int ret = -1;
            bool MetaDataInserted = false;

            if (bWithMetaData)
            {
                try
                {
                    // Fails before a transaction is opened, so nothing needs rolling back.
                    if (bCheckMetadataFoldeAndCase && (!MetadataFolderAndCaseConsistent(oFile.MetaData)))
                    {
                        throw new Exception("ERRO de inconsistência: O ficheiro esta associado a um Processo sem estar associado ao respectivo Dossier.");
                    }
                    ConnectionManager.GetInstance().BeginTransaction();

                    ret = OBROTRA.DataAccess.File.FileDataAccess.Insert(_dbOBROTRA, oFile, ConnectionManager.GetInstance().Transaction);

                    if (ret > 0)
                    {
                        // The metadata insert reads IDFile from oFile, so it must be set before
                        // that call.
                        oFile.IDFile = ret;
                        MetaDataInserted = BusinessEntities.File.FileMetadataBusinessRules.Insert(oFile, true);
                    }

                    if (MetaDataInserted)
                    {
                        ConnectionManager.GetInstance().CommitTransaction();
                    }
                    else
                    {
                        ConnectionManager.GetInstance().RollBackTransaction();
                        ret = -1;
                    }
                }
                catch
                {
                    // Any failure inside, including a thrown metadata insert, rolls back both
                    // inserts and propagates.
                    ConnectionManager.GetInstance().RollBackTransaction();
                    ret = -1;
                    throw;
                }
            }
            else
            {
                ret = OBROTRA.DataAccess.File.FileDataAccess.Insert(oFile);
            }

            if (ret <= 0) { throw new Exception("ERRO: Falhou a gravar o ficheiro na Base de Dados."); }


            return ret;
        }

        public static int Insert(objFile oFile)
        {
            // A non-transactional insert that returns the raw data-access result, which may be
            // zero or negative without an exception. Metadata is inserted only after a positive
            // ID.
            int ret = FileDataAccess.Insert(oFile);
            if (ret > 0)
            {
                oFile.IDFile = ret;
                FileMetadataBusinessRules.Insert(oFile);

            }
            return ret;
        }

        /// <summary>
        /// Saves edits to a file and its metadata in one transaction. Returns false with code -1
        /// when another session holds the check-out (CheckOut set, CheckOutSession not) or when the
        /// case/folder metadata disagrees; both checks run before any transaction opens.
        /// sMetaDataRemovedInClause is an in-clause of metadata to delete. Pass string.Empty to
        /// delete nothing, since Equals on a null reference throws.
        /// </summary>
        public static bool Update(objFile oFile, string sMetaDataRemovedInClause, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            bool Ok = false;
            try
            {
                if (oFile.CheckOut && (!oFile.CheckOutSession))
                {
                    oMessage.Code = -1;
                    oMessage.Key = "Msg_Error_FileEditDenied";
                    oMessage.Text = "Não pode alterar o ficheiro porque deu saída para outro utilizador.";
                    return Ok;
                }
                if (!MetadataFolderAndCaseConsistent(oFile.MetaData))
                {
                    oMessage.Code = -1;
                    oMessage.Key = "Msg_Error_MetadataInconsistentFolderAndCase";
                    oMessage.Text = "ERRO de inconsistência: O ficheiro esta associado a um Processo sem estar associado ao respectivo Dossier.";
                    return Ok;
                }
                ConnectionManager.GetInstance().BeginTransaction();

                // Joins the transaction just opened, because Update checks
                // ConnectionManager.Transaction.
                Ok = Update(oFile);

                if (!Ok)
                {
                    oMessage.Code = -1;
                    oMessage.Key = "Msg_Error_FileEditDenied";
                    oMessage.Text = "Não pode alterar o ficheiro porque deu saída para outro utilizador.";
                    Ok = false;

                    ConnectionManager.GetInstance().CommitTransaction();
                }
                else
                {
                    // Metadata is re-inserted with the true flag. A false result rolls back the
                    // row update as well.
                    Ok = FileMetadataBusinessRules.Insert(oFile, true);

                    if (!Ok)
                    {
                        ConnectionManager.GetInstance().RollBackTransaction();
                    }
                    else
                    {
                        // Removal runs last, after the inserts, and only when the clause is
                        // non-empty.
                        if (!sMetaDataRemovedInClause.Equals(string.Empty))
                        {
                            FileMetadataBusinessRules.DeleteInClause(sMetaDataRemovedInClause);
                        }
                        
                        ConnectionManager.GetInstance().CommitTransaction();
                        Ok = true;
                    }
                }
            }
            catch
            {
                // Rolls back whatever row and metadata work was done, then rethrows.
                ConnectionManager.GetInstance().RollBackTransaction();
                Ok = false;
                throw;
            }
            return Ok;
        }

        /// <summary>
        /// Writes the row on the ambient transaction when one is open, otherwise on its own
        /// connection. Success means the data-access call returned exactly 0; any other value gives
        /// false.
        /// </summary>
        public static bool Update(objFile oFile)
        {
            int retValue;
            if (ConnectionManager.GetInstance().Transaction != null)
            {
                retValue = OBROTRA.DataAccess.File.FileDataAccess.Update(_dbOBROTRA, oFile, ConnectionManager.GetInstance().Transaction);
            }
            else
            {
                retValue = OBROTRA.DataAccess.File.FileDataAccess.Update(oFile);
            }
            return retValue == 0;
        }

        /// <summary>
        /// Stores the library URL on an existing row. Both upload paths call it once UploadFile has
        /// returned a URL.
        /// </summary>
        public static void UpdateFileURL(int iIDFile, string sFileURL)
        {
            OBROTRA.DataAccess.File.FileDataAccess.UpdateFileURL(iIDFile, sFileURL);
        }

        public static void UpdateFileBinaryAndURL(int iIDFile, string sFileURL, byte[] File, int iBinarySize)
        {
            OBROTRA.DataAccess.File.FileDataAccess.UpdateFileBinaryAndURL(iIDFile, sFileURL, File, iBinarySize);
        }

        /// <summary>
        /// InsertUpload's last-chance cleanup uses this when bOnFailRemoveFile is off and Remove
        /// when it is on.
        /// </summary>
        public static void Delete(int iIDFile)
        {
            OBROTRA.DataAccess.File.FileDataAccess.Delete(iIDFile);
        }

        public static void Remove(int iIDFile)
        {
            OBROTRA.DataAccess.File.FileDataAccess.Remove(iIDFile);
        }

        /// <summary>
        /// Shortcut for the KOUT register.
        /// </summary>
        public static List<objFile> GetAllByFolder(int idKLFolder, bool bIncludeDeleted)
        {
            return GetAllByRegister(idKLFolder, EnumWClass.KOUT, bIncludeDeleted);
        }
        /// <summary>
        /// This method do not verify if exits KLFolder or KLCase. It is MANDATORY to introduce some KLFolder
        /// </summary>
        public static List<objFile> GetAllByRegister(int idRegister, EnumWClass eWClass, bool bIncludeDeleted)
        {
            // Each row becomes a new objFile, with columns named after objFile.PropNames plus
            // CreatedByUserName and ModifiedByUserName for display names. No rows give an empty
            // list, not null. The reader is disposed when the loop ends.
            List<objFile> ret = new List<objFile>();

            using (IDataReader rInfo = FileDataAccess.GetAllByRegister(idRegister, eWClass.GetHashCode(), bIncludeDeleted))
            {
                while (rInfo.Read())
                {
                    objFile file = new objFile();

                    file.IDFile = GetDRInt32(rInfo, objFile.PropNames.IDFile.ToString());
                    file.Name = GetDRString(rInfo, objFile.PropNames.Name.ToString());
                    file.IDFileClassification = GetDRInt32(rInfo, objFile.PropNames.IDFileClassification.ToString());
                    file.IDFileType = GetDRInt32(rInfo, objFile.PropNames.IDFileType.ToString());
                    file.Description = GetDRString(rInfo, objFile.PropNames.Description.ToString());
                    file.FileURL = GetDRString(rInfo, objFile.PropNames.FileURL.ToString());
                    file.HaveBinary = GetDRBoolean(rInfo, objFile.PropNames.HaveBinary.ToString());
                    file.BinarySize = GetDRInt32(rInfo, objFile.PropNames.BinarySize.ToString());
                    file.IDFileEntry = GetDRInt32(rInfo, objFile.PropNames.IDFileEntry.ToString());
                    file.IDWRuleSet = GetDRInt32(rInfo, objFile.PropNames.IDWRuleSet.ToString());
                    file.IDFileExtension = GetDRInt32(rInfo, objFile.PropNames.IDFileExtension.ToString());
                    file.Extension = GetDRString(rInfo, objFile.PropNames.Extension.ToString());
                    file.CreatedByUser = GetDRInt32(rInfo, objFile.PropNames.CreatedByUser.ToString());
                    // The user-name columns are read by literal name because they are not
                    // objFile.PropNames members.
                    file.sCreatedByUser = GetDRString(rInfo, "CreatedByUserName");
                    file.CreateDate = GetDRDate(rInfo, objFile.PropNames.CreateDate.ToString());
                    file.ModifiedByUser = GetDRInt32(rInfo, objFile.PropNames.ModifiedByUser.ToString());
                    file.ModifyDate = GetDRDate(rInfo, objFile.PropNames.ModifyDate.ToString());
                    file.sModifiedByUser = GetDRString(rInfo, "ModifiedByUserName");

                    file.FileType = GetDRString(rInfo, objFile.PropNames.FileTypeName.ToString());

                    file.IDFileCategory = GetDRInt32(rInfo, objFile.PropNames.IDFileCategory.ToString());
                    file.Keywords = GetDRString(rInfo, objFile.PropNames.Keywords.ToString());
                    file.Deleted = GetDRBoolean(rInfo, objFile.PropNames.Deleted.ToString());

                    file.Category = GetDRString(rInfo, objFile.PropNames.Category.ToString());
                    file.Classification = GetDRString(rInfo, objFile.PropNames.Classification.ToString());

                    ret.Add(file);
                }
            }

            return ret;
        }

        public static System.Data.DataSet GetAllByMetaData(objFileMetaData oMetaDataContext)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllByMetaData(oMetaDataContext);
        }

        /// <summary>
        /// Defaults to page 1 with page size 0 and discards the counts. The data layer decides what
        /// size 0 means.
        /// </summary>
        public static List<objFile> GetListByMetaDataOrUser(objFileMetaData oMetaDataContext, int idUser)
        {
            int i = 0, j = 0;
            return GetListByMetaDataOrUser(oMetaDataContext, idUser, 1, 0, out i, out j);
        }

        /// <summary>
        /// Fills one objFile per row of the first result set. Paging totals come from a second
        /// result set; if it has several rows, the last row's RowTotal and PageTotal win. Without a
        /// second set, registerCount is the number of files read and pageTotal is 1; e.g. 23 rows
        /// give 23 and 1. Both outputs start at 0, so an empty second set leaves them at 0.
        /// </summary>
        public static List<objFile> GetListByMetaDataOrUser(objFileMetaData oMetaDataContext, int idUser, int pageCurrent, int pageSize, out int registerCount, out int pageTotal)
        {
            List<objFile> ret = new List<objFile>();
            registerCount = 0;
            pageTotal = 0;

            using (IDataReader reader = FileDataAccess.GetListByMetaDataOrUser(oMetaDataContext, idUser, pageCurrent, pageSize))
            {
                while (reader.Read())
                {
                    objFile oFile = new objFile();
                    oFile.IDFile = GetDRInt32(reader, "IDFile");
                    oFile.Name = GetDRString(reader, "Name");
                    oFile.Description = GetDRString(reader, "Description");
                    oFile.FileURL = GetDRString(reader, "FileURL");
                    oFile.IDFileEntry = GetDRInt32(reader, "IDFileEntry");
                    oFile.CreatedByUser = GetDRInt32(reader, "CreatedByUser");
                    oFile.sCreatedByUser = GetDRString(reader, "CreatedByUserName");
                    oFile.CreateDate = GetDRDate(reader, "CreateDate");
                    oFile.sModifiedByUser = GetDRString(reader, "ModifiedByUserName");

                    oFile.IDFileClassification = GetDRInt32(reader, "IDFileClassification");
                    oFile.IDFileExtension = GetDRInt32(reader, "IDFileExtension");
                    oFile.IDWRuleSet = GetDRInt32(reader, "IDWRuleSet");
                    oFile.HaveBinary = GetDRBoolean(reader, "HaveBinary");
                    oFile.BinarySize = GetDRInt32(reader, "BinarySize");

                    oFile.ModifiedByUser = GetDRInt32(reader, "ModifiedByUser");
                    oFile.ModifyDate = GetDRDate(reader, "ModifyDate");
                    oFile.FileType = GetDRString(reader, "FileType");
                    oFile.IDFileCategory = GetDRInt32(reader, "IDFileCategory");
                    oFile.Keywords = GetDRString(reader, "KeyWords");
                    oFile.Extension = GetDRString(reader, "Extension");

                    oFile.Date = GetDRDate(reader, "Date");

                    // The icon is copied only when the column is not DBNull, so a file without an
                    // icon keeps FileIcon as initialised.
                    if (reader["FileIcon"] != DBNull.Value)
                    {
                        oFile.FileIcon = ((byte[])reader["FileIcon"]);
                    }

                    // A zero or negative BinarySize leaves SizeFormated unset.
                    if (oFile.BinarySize > 0)
                    {
                        oFile.SizeFormated = FileManager.FileSizeFormat(oFile.BinarySize);
                    }

                    ret.Add(oFile);

                }

                // NextResult must come after the first set is fully read, because it moves the
                // reader past any unread rows.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        registerCount = GetDRInt32(reader, "RowTotal");
                        pageTotal = GetDRInt32(reader, "PageTotal");

                    }
                }
                else
                {
                    registerCount = ret.Count;
                    pageTotal = 1;
                }
            }

            return ret;
        }

        public static System.Data.DataSet GetFileByIDDS(int idFile)
        {
            return FileDataAccess.GetFileByIDDS(idFile);
        }
        public static System.Data.DataSet GetAllCheckOutByUser(int IDUser)
        {
            return FileDataAccess.GetAllCheckOutByUser(IDUser);
        }

        /// <summary>
        /// The first overload passes -1 for the category, an empty keyword string, and null for
        /// both IsAutoFill and the description.
        /// </summary>
        public static System.Data.DataSet GetFileSearch(string sName, int iIDFileTye, int iIDFileClassification, string sCustomerField, string sCustomer, string sFolderField, string sFolder, string sCaseField, string sCase, int iItemIDWClass, string sItemField, string sItem, string sUser, DateTime dtmStartDate, DateTime dtmEndDate, bool bModels, int? iIDFileModelStatus)
        {
            return GetFileSearch(sName, iIDFileTye, iIDFileClassification, sCustomerField, sCustomer, sFolderField, sFolder, sCaseField, sCase, iItemIDWClass, sItemField, sItem, sUser, dtmStartDate, dtmEndDate, bModels, iIDFileModelStatus, -1, string.Empty, (bool?)null, (string)null);
        }

        /// <summary>
        /// Passes the caller's IsAutoFill with -1 category, empty keywords and an empty
        /// description.
        /// </summary>
        public static System.Data.DataSet GetFileSearch(string sName, int iIDFileTye, int iIDFileClassification, string sCustomerField, string sCustomer, string sFolderField, string sFolder, string sCaseField, string sCase, int iItemIDWClass, string sItemField, string sItem, string sUser, DateTime dtmStartDate, DateTime dtmEndDate, bool bModels, int? iIDFileModelStatus, bool? IsAutoFill)
        {
            return GetFileSearch(sName, iIDFileTye, iIDFileClassification, sCustomerField, sCustomer, sFolderField, sFolder, sCaseField, sCase, iItemIDWClass, sItemField, sItem, sUser, dtmStartDate, dtmEndDate, bModels, iIDFileModelStatus, -1, string.Empty, IsAutoFill, string.Empty);
        }

        /// <summary>
        /// Passes the caller's category, keywords and description with a null IsAutoFill.
        /// </summary>
        public static System.Data.DataSet GetFileSearch(string sName, int iIDFileTye, int iIDFileClassification, string sCustomerField, string sCustomer, string sFolderField, string sFolder, string sCaseField, string sCase, int iItemIDWClass, string sItemField, string sItem, string sUser, DateTime dtmStartDate, DateTime dtmEndDate, bool bModels, int? iIDFileModelStatus, int idFileCategory, string keywords, string sFileDescription)
        {
            return GetFileSearch(sName, iIDFileTye, iIDFileClassification, sCustomerField, sCustomer, sFolderField, sFolder, sCaseField, sCase, iItemIDWClass, sItemField, sItem, sUser, dtmStartDate, dtmEndDate, bModels, iIDFileModelStatus, idFileCategory, keywords, null, sFileDescription);
        }

        public static System.Data.DataSet GetFileSearch(string sName, int iIDFileTye, int iIDFileClassification, string sCustomerField, string sCustomer, string sFolderField, string sFolder, string sCaseField, string sCase, int iItemIDWClass, string sItemField, string sItem, string sUser, DateTime dtmStartDate, DateTime dtmEndDate, bool bModels, int? iIDFileModelStatus, int idFileCategory, string keywords, bool? IsAutoFill, string sFileDescription)
        {
            // The DataSet passes through DBUtils.DSTranslate with the names FileEmailModelStatus
            // and Status before it is returned.
            DataSet ds = OBROTRA.Util.DBUtils.DSTranslate(OBROTRA.DataAccess.File.FileDataAccess.GetFileSearch(sName, iIDFileTye, iIDFileClassification, sCustomerField, sCustomer, sFolderField, sFolder, sCaseField, sCase, iItemIDWClass, sItemField, sItem, sUser, dtmStartDate, dtmEndDate, bModels, iIDFileModelStatus, idFileCategory, keywords,IsAutoFill,sFileDescription), "FileEmailModelStatus", "Status");

            return ds;
        }

        /// <summary>
        /// Prepares how the client should open a file. Files with a FileURL get a quoted URL in
        /// FileOpenArguments; for URLs ending in .doc/.docx or .xls/.xlsx, FileApplication is set
        /// to the executable named below. A binary-only file goes through its existing session,
        /// CheckOut, or a read-only local copy. A file with neither a URL nor a binary returns
        /// false with nothing set.
        /// </summary>
        public static bool FileOpen(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage, string MachineName, bool bDoCheckOut)
        {
            bool Ok = false;
            string MyArguments = "";
            try
            {
                if (!string.IsNullOrEmpty(oFile.FileURL))
                {

                    // Example: a URL ending in .docx with bDoCheckOut false yields /h, a space and
                    // the URL in double quotes; with bDoCheckOut true the switch is left out.
                    // EndsWith is case-sensitive here, so .DOCX takes the generic branch.
                    if (oFile.FileURL.EndsWith(".doc") || oFile.FileURL.EndsWith(".docx"))
                    {
                        if (!bDoCheckOut)
                        {
                            MyArguments = "/h ";
                        }
                        MyArguments += "\"" + oFile.FileURL + "\"";
                        oFile.FileOpenArguments = MyArguments;
                        oFile.FileApplication = "Winword.exe";
                    }
                    else if (oFile.FileURL.EndsWith(".xls") || oFile.FileURL.EndsWith(".xlsx"))
                    {
                        if (!bDoCheckOut)
                        {
                            MyArguments = "/r ";
                        }
                        MyArguments += "\"" + oFile.FileURL + "\"";
                        oFile.FileOpenArguments = MyArguments;
                        oFile.FileApplication = "Excel.exe";
                    }
                    else
                    {
                        // Other URLs get only the quoted URL, and FileApplication keeps whatever
                        // value it already had.
                        MyArguments += "\"" + oFile.FileURL + "\"";
                        oFile.FileOpenArguments = MyArguments;
                    }
                    Ok = true;
                }
                else if (oFile.HaveBinary)
                {
                    if (oFile.CheckOutSession)
                    {
                        Ok = true;
                    }
                    else if (bDoCheckOut)
                    {
                        Ok = CheckOut(oFile, IDUser, oMessage, MachineName);
                    }
                    else
                    {
                        Ok = GetBinaryByID(oFile, IDUser, oMessage, MachineName);
                    }
                    // A non-zero code clears tmpLocalFilePath so the caller has no path to open.
                    // Ok can still be true, because GetBinaryByID reports local-copy failures only
                    // through the message.
                    if (oMessage.Code != 0)
                    {
                        oFile.tmpLocalFilePath = "";
                    }
                }

            }
            catch
            {
                // Clears every output the caller might use to open the file, then rethrows.
                oFile.FileOpenArguments = "";
                oFile.FileApplication = "";
                Ok = false;
                oFile.tmpLocalFilePath = "";
                throw;
            }
            return Ok;
        }

        /// <summary>
        /// Checks a binary-only file out to a local file on this machine, inside a transaction. It
        /// needs a positive IDFile and IDUser, HaveBinary, no FileURL and a machine name; otherwise
        /// it returns false and leaves oMessage untouched. A fresh check-out writes the content to
        /// a new local file and records its path on the file-control row. A -1 refusal is turned
        /// into success when the same user holds the check-out on the same machine and the recorded
        /// file still exists.
        /// </summary>
        public static bool CheckOut(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage, string MachineName)
        {
            bool Ok = false;
            if ((oFile.IDFile > 0) && (oFile.HaveBinary) && (string.IsNullOrEmpty(oFile.FileURL)) && (!string.IsNullOrEmpty(MachineName)) && (IDUser > 0))
            {
                try
                {
                    oFile.CheckOutSession = false;
                    ConnectionManager.GetInstance().BeginTransaction();
                    Ok = CheckOut(oFile, IDUser, oMessage);

                    // The three-argument CheckOut loads File on success. A null File means there
                    // is nothing to write, so no local copy is made.
                    if ((Ok) && (oFile.File != null))
                    {
                        oFile.tmpLocalFilePath = OBROTRA.Util.FileManager.CreateFile(oFile.Name, oFile.File, oFile.Extension, FileAccess.ReadWrite);
                        if (!string.IsNullOrEmpty(oFile.tmpLocalFilePath))
                        {
                            // Storing the machine and path is what lets later sessions recognise
                            // this check-out as their own; see SetCheckOutSession and
                            // GetBinaryByID.
                            FileControlUpdate(oFile.IDFileControl, MachineName, oFile.tmpLocalFilePath);
                        }

                        oFile.MachineName = MachineName;
                        oFile.FileFullPath = oFile.tmpLocalFilePath;
                        oFile.CheckOutSession = true;

                        // The local copy is made writable so it can be edited before check-in.
                        OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, false);
                    }
                    else if ((oMessage.Code == -1) && (oFile.CheckOutByUser == IDUser) && (oFile.MachineName == MachineName))
                    {
                        if (OBROTRA.Util.FileManager.FicheiroExiste(oFile.FileFullPath))
                        {
                            oMessage.Code = 0;
                            oMessage.Key = string.Empty;
                            oMessage.Text = string.Empty;
                            Ok = true;
                            oFile.CheckOutSession = true;
                            oFile.tmpLocalFilePath = oFile.FileFullPath;
                            OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, false);
                        }
                        else
                        {
                            oFile.CheckOutSession = false;
                        }
                    }


                    // Committed whether the check-out succeeded, was reused or was refused; only
                    // an exception rolls back.
                    ConnectionManager.GetInstance().CommitTransaction();
                }
                catch
                {
                    ConnectionManager.GetInstance().RollBackTransaction();
                    throw;
                }
            }
            return Ok;
        }

        public static bool CheckOut(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            // Runs on the ambient transaction when one is open, otherwise on its own connection.
            // It copies the result row into oMessage and oFile and returns true only when
            // MessageCode is 0. With no rows, oMessage keeps its previous Code. On a negative code
            // the holder's name, machine and path are read so callers can show who holds the file
            // or reuse their own check-out.
            if (ConnectionManager.GetInstance().Transaction != null)
            {
                using (IDataReader rInfo = FileDataAccess.CheckOut(_dbOBROTRA, oFile.IDFile, IDUser, ConnectionManager.GetInstance().Transaction))
                {
                    while (rInfo.Read())
                    {
                        oMessage.Code = int.Parse(rInfo["MessageCode"].ToString());
                        oMessage.Key = rInfo["MessageKey"].ToString();
                        oMessage.Text = rInfo["MessageText"].ToString();

                        if (rInfo["IDFileControl"] != DBNull.Value)
                        {
                            oFile.IDFileControl = int.Parse(rInfo["IDFileControl"].ToString());
                        }
                        if (rInfo["CheckOut"] != DBNull.Value)
                        {
                            oFile.CheckOut = bool.Parse(rInfo["CheckOut"].ToString());
                        }
                        if (rInfo["File"] != DBNull.Value)
                        {
                            oFile.File = ((Byte[])rInfo["File"]);
                        }
                        if (rInfo["ModifiedByUser"] != DBNull.Value)
                        {
                            oFile.ModifiedByUser = int.Parse(rInfo["ModifiedByUser"].ToString());
                        }
                        if (rInfo["ModifyDate"] != DBNull.Value)
                        {
                            oFile.ModifyDate = DateTime.Parse(rInfo["ModifyDate"].ToString());
                        }
                        // Only this transactional branch copies the modifier fields into the
                        // CheckOutBy fields when CheckOut is set.
                        if (oFile.CheckOut)
                        {
                            oFile.sCheckOutByUser = oFile.sModifiedByUser;
                            oFile.CheckOutDate = oFile.ModifyDate;
                            oFile.CheckOutByUser = oFile.ModifiedByUser;
                        }

                        if (oMessage.Code < 0)
                        {
                            if (rInfo["UserName"] != DBNull.Value)
                            {
                                oFile.sModifiedByUser = rInfo["UserName"].ToString();
                            }
                            if (rInfo["MachineName"] != DBNull.Value)
                            {
                                oFile.MachineName = rInfo["MachineName"].ToString();
                            }
                            if (rInfo["FileFullPath"] != DBNull.Value)
                            {
                                oFile.FileFullPath = rInfo["FileFullPath"].ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                using (IDataReader rInfo = FileDataAccess.CheckOut(oFile.IDFile, IDUser))
                {
                    while (rInfo.Read())
                    {
                        oMessage.Code = int.Parse(rInfo["MessageCode"].ToString());
                        oMessage.Key = rInfo["MessageKey"].ToString();
                        oMessage.Text = rInfo["MessageText"].ToString();

                        if (rInfo["IDFileControl"] != DBNull.Value)
                        {
                            oFile.IDFileControl = int.Parse(rInfo["IDFileControl"].ToString());
                        }
                        if (rInfo["CheckOut"] != DBNull.Value)
                        {
                            oFile.CheckOut = bool.Parse(rInfo["CheckOut"].ToString());
                        }
                        if (rInfo["File"] != DBNull.Value)
                        {
                            oFile.File = ((Byte[])rInfo["File"]);
                        }
                        if (rInfo["ModifiedByUser"] != DBNull.Value)
                        {
                            oFile.ModifiedByUser = int.Parse(rInfo["ModifiedByUser"].ToString());
                        }
                        if (rInfo["ModifyDate"] != DBNull.Value)
                        {
                            oFile.ModifyDate = DateTime.Parse(rInfo["ModifyDate"].ToString());
                        }

                        if (oMessage.Code < 0)
                        {
                            if (rInfo["UserName"] != DBNull.Value)
                            {
                                oFile.sModifiedByUser = rInfo["UserName"].ToString();
                            }
                            if (rInfo["MachineName"] != DBNull.Value)
                            {
                                oFile.MachineName = rInfo["MachineName"].ToString();
                            }
                            if (rInfo["FileFullPath"] != DBNull.Value)
                            {
                                oFile.FileFullPath = rInfo["FileFullPath"].ToString();
                            }
                        }
                    }
                }
            }
            return oMessage.Code == 0;
        }

        /// <summary>
        /// Records machine name and local path on the file-control row, on the ambient transaction
        /// when one is open.
        /// </summary>
        public static void FileControlUpdate(int iIDFileControl, string sMachineName, string sFileFullPath)
        {
            if (ConnectionManager.GetInstance().Transaction != null)
            {
                OBROTRA.DataAccess.File.FileDataAccess.FileControlUpdate(_dbOBROTRA, iIDFileControl, sMachineName, sFileFullPath, ConnectionManager.GetInstance().Transaction);
            }
            else
            {
                OBROTRA.DataAccess.File.FileDataAccess.FileControlUpdate(iIDFileControl, sMachineName, sFileFullPath);
            }
        }

        /// <summary>
        /// Releases a check-out. The preconditions run in this order before the database call: -1
        /// when the file is not checked out, -2 when another user holds it and bForceUndoCheckOut
        /// is off, -3 when the file at FileFullPath is in use. When the same user holds it from a
        /// different machine, the force flag is set for the database call.
        /// </summary>
        public static bool UndoCheckOut(objFile oFile, int IDUser, string MachineName, bool bForceUndoCheckOut, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            if (!oFile.CheckOut)
            {
                oMessage.Code = -1;
                oMessage.Key = "Msg_Error_FileNotCkeckOut";
                oMessage.Text = "O ficheiro não deu saida para nenhum utilizador.";
                return false;
            }
            if ((oFile.CheckOutByUser != IDUser) && (!bForceUndoCheckOut))
            {
                oMessage.Code = -2;
                oMessage.Key = "Msg_Error_FileNotCkeckOutByUser";
                oMessage.Text = "O ficheiro não deu saida para o seu utilizador.";
                return false;
            }
            if (OBROTRA.Util.FileManager.FileInUse(oFile.FileFullPath))
            {
                oMessage.Code = -3;
                oMessage.Key = "Msg_Error_FileReadDenied";
                oMessage.Text = "Não é possível ler o ficheiro porque esta ser usado. Verifique se não tem o ficheiro aberto.";
                return false;
            }
            if ((oFile.CheckOutByUser == IDUser) && (oFile.MachineName != MachineName))
            {
                bForceUndoCheckOut = true;
            }

            bool Ok = false;
            try
            {
                Ok = UndoCheckOut(oFile.IDFile, IDUser, bForceUndoCheckOut, oMessage);

                // On success the local copy is marked read-only and then deleted. Without a
                // session, tmpLocalFilePath keeps whatever path it already held when the delete
                // runs.
                if (Ok)
                {
                    oFile.CheckOut = false;
                    if (oFile.CheckOutSession)
                    {
                        oFile.CheckOutSession = false;
                        oFile.tmpLocalFilePath = oFile.FileFullPath;
                        OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, true);
                    }
                    OBROTRA.Util.FileManager.DeleteFiles(oFile.tmpLocalFilePath);
                }
            }
            catch
            {
                Ok = false;
                throw;
            }
            return Ok;
        }

        public static bool UndoCheckOut(int iIDFile, int iIDUser, bool bForceUndoCheckout, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            // Copies the last result row into oMessage; true only when MessageCode is 0, and an
            // empty reader leaves the previous Code in place.
            using (IDataReader rInfo = FileDataAccess.UndoCheckOut(iIDFile, iIDUser, bForceUndoCheckout))
            {
                while (rInfo.Read())
                {
                    oMessage.Code = int.Parse(rInfo["MessageCode"].ToString());
                    oMessage.Key = rInfo["MessageKey"].ToString();
                    oMessage.Text = rInfo["MessageText"].ToString();
                }
            }
            return oMessage.Code == 0;
        }

        public static bool CheckIn(objFile oFile, int IDUser, string MachineName, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            // Defaults keepOriginalFile to false, so after check-in the local copy is moved with
            // MoveFilesToFolderBackup instead of copied.
            return CheckIn(oFile, IDUser, MachineName, oMessage, false);
        }


        /// <summary>
        /// Sends the locally edited copy back to the database. It needs a live session:
        /// CheckOutSession and CheckOut both set. The file at tmpLocalFilePath is read in full with
        /// FileShare.ReadWrite, so the read can coexist with other handles that allow it. An empty
        /// file is refused with -2. On success the flags are cleared and the file is copied or
        /// moved under Name_IDFile plus Extension; e.g. Report, 57 and .docx give Report_57.docx.
        /// </summary>
        public static bool CheckIn(objFile oFile, int IDUser, string MachineName, OBROTRA.Util.OBROTRAMessage oMessage, bool keepOriginalFile)
        {
            bool Ok = false;
            if ((!oFile.CheckOutSession) || (!oFile.CheckOut))
            {
                oMessage.Code = -1;
                oMessage.Key = "Msg_Error_FileNotCkeckOutByUser";
                oMessage.Text = "O ficheiro não deu saida para o seu utilizador.";
                return false;
            }

            try
            {
                FileStream fs = new FileStream(oFile.tmpLocalFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Byte[] Buffer = new Byte[(int)fs.Length];
                fs.Read(Buffer, 0, (int)fs.Length);
                fs.Close();
                oFile.File = Buffer;
            }
            catch (IOException)
            {
                // Only IOException maps to -3. Other exceptions, such as an ArgumentException for
                // an empty path, propagate to the caller.
                oMessage.Code = -3;
                oMessage.Key = "Msg_Error_FileReadDenied";
                oMessage.Text = "Não é possível ler o ficheiro porque esta ser usado. Verifique se não tem o ficheiro aberto.";
                return false;
            }
            if ((oFile.File == null) || (oFile.File.Length == 0))
            {
                oMessage.Code = -2;
                oMessage.Key = "Msg_Error_FileCkeckinEmpty";
                oMessage.Text = "Não pode dar entrada de ficheiro vazio.";
                return false;
            }

            try
            {
                // Sends the content together with the review status, reviewer in-clause and review
                // notes carried on oFile.
                Ok = CheckIn(oFile.IDFile, IDUser, oFile.File, oMessage, oFile.IDStatus, oFile.IDEntityReviewer, oFile.NotesReview);

                if (Ok)
                {
                    oFile.CheckOut = false;
                    if (oFile.CheckOutSession)
                    {
                        oFile.CheckOutSession = false;
                        oFile.tmpLocalFilePath = oFile.FileFullPath;
                        OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, false);
                    }

                    if(keepOriginalFile)
                    {
                        // With keepOriginalFile the edited file stays in place and is copied;
                        // CheckInAllByUser uses this branch.
                        OBROTRA.Util.FileManager.CopyFile(oFile.tmpLocalFilePath, oFile.Name + "_" + oFile.IDFile + oFile.Extension);
                    }
                    else
                    {
                        OBROTRA.Util.FileManager.MoveFilesToFolderBackup(oFile.tmpLocalFilePath, oFile.Name + "_" + oFile.IDFile + oFile.Extension);
                    }
                }
            }
            catch
            {
                Ok = false;
                throw;
            }
            return Ok;
        }

        public static bool CheckIn(int iIDFile, int iIDUser, Byte[] file, OBROTRA.Util.OBROTRAMessage oMessage, int idStatus, string inClauseIDEntityReviewer, string notesReview)
        {
            // Copies the last result row into oMessage; true only when MessageCode is 0.
            using (IDataReader rInfo = FileDataAccess.CheckIn(iIDFile, iIDUser, file, idStatus, inClauseIDEntityReviewer, notesReview))
            {
                while (rInfo.Read())
                {
                    oMessage.Code = int.Parse(rInfo["MessageCode"].ToString());
                    oMessage.Key = rInfo["MessageKey"].ToString();
                    oMessage.Text = rInfo["MessageText"].ToString();
                }
            }
            return oMessage.Code == 0;
        }

        /// <summary>
        /// Same checks and database check-in as CheckIn, but afterwards the local file is neither
        /// copied nor moved, and the stream is disposed by using.
        /// </summary>
        public static bool CheckInFileInUse(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            bool Ok = false;
            if ((!oFile.CheckOutSession) || (!oFile.CheckOut))
            {
                oMessage.Code = -1;
                oMessage.Key = "Msg_Error_FileNotCkeckOutByUser";
                oMessage.Text = "O ficheiro não deu saida para o seu utilizador.";
                return false;
            }

            try
            {
                using (FileStream fs = new FileStream(oFile.tmpLocalFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Byte[] Buffer = new Byte[(int)fs.Length];
                    fs.Read(Buffer, 0, (int)fs.Length);
                    oFile.File = Buffer;
                }

            }
            catch (IOException)
            {
                oMessage.Code = -3;
                oMessage.Key = "Msg_Error_FileReadDenied";
                oMessage.Text = "Não é possível ler o ficheiro porque esta ser usado. Verifique se não tem o ficheiro aberto.";
                return false;
            }
            if ((oFile.File == null) || (oFile.File.Length == 0))
            {
                oMessage.Code = -2;
                oMessage.Key = "Msg_Error_FileCkeckinEmpty";
                oMessage.Text = "Não pode dar entrada de ficheiro vazio.";
                return false;
            }

            try
            {
                Ok = CheckIn(oFile.IDFile, IDUser, oFile.File, oMessage, oFile.IDStatus, oFile.IDEntityReviewer, oFile.NotesReview);
                if (Ok)
                {
                    oFile.CheckOut = false;
                    if (oFile.CheckOutSession)
                    {
                        oFile.CheckOutSession = false;
                        oFile.tmpLocalFilePath = oFile.FileFullPath;
                        OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, false);
                    }
                }
            }
            catch
            {
                Ok = false;
                throw;
            }
            return Ok;
        }

        public static void GetCheckOutByIDFile(objFile oFile)
        {
            // All check-out fields are reset first, so a file with no control row ends up reported
            // as not checked out. Each row read then marks it checked out, and the last row wins
            // if several arrive. IDFileControl and IDUser are parsed without a DBNull test, so
            // those columns must hold values.
            oFile.CheckOut = false;
            oFile.CheckOutSession = false;
            oFile.IDFileControl = 0;
            oFile.CheckOutByUser = 0;
            oFile.sCheckOutByUser = "";
            oFile.MachineName = "";
            oFile.FileFullPath = "";
            using (IDataReader rInfo = OBROTRA.DataAccess.File.FileDataAccess.GetCheckOutByIDFile(oFile.IDFile))
            {
                while (rInfo.Read())
                {
                    oFile.CheckOut = true;
                    oFile.IDFileControl = int.Parse(rInfo["IDFileControl"].ToString());
                    oFile.CheckOutByUser = int.Parse(rInfo["IDUser"].ToString());
                    if (rInfo["UserName"] != DBNull.Value)
                    {
                        oFile.sCheckOutByUser = rInfo["UserName"].ToString();
                    }
                    if (rInfo["MachineName"] != DBNull.Value)
                    {
                        oFile.MachineName = rInfo["MachineName"].ToString();
                    }
                    if (rInfo["FileFullPath"] != DBNull.Value)
                    {
                        oFile.FileFullPath = rInfo["FileFullPath"].ToString();
                    }
                    if (rInfo["CheckOutDate"] != DBNull.Value)
                    {
                        oFile.CheckOutDate = DateTime.Parse(rInfo["CheckOutDate"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the binary and check-out state, then prepares a local file. If this user on this
        /// machine already holds the check-out and the recorded path exists, that file is reused
        /// and made writable. Otherwise the content goes to a new read-only local file. Failures
        /// writing that copy still return true: IOException sets -1 and any other SystemException
        /// sets -2. Other exceptions rethrow.
        /// </summary>
        public static bool GetBinaryByID(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage, string MachineName)
        {
            bool Ok = false;
            try
            {
                oFile.CheckOutSession = false;

                GetBinaryByID(oFile);

                if ((oFile.CheckOut) && (oFile.CheckOutByUser == IDUser) && (oFile.MachineName == MachineName) && (!string.IsNullOrEmpty(oFile.FileFullPath)) && (OBROTRA.Util.FileManager.FicheiroExiste(oFile.FileFullPath)))
                {
                    oFile.CheckOutSession = true;
                    oFile.tmpLocalFilePath = oFile.FileFullPath;
                    OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, false);
                }
                else
                {
                    try
                    {
                        // For .msg files the characters < > : ? * \ / | are stripped from Name
                        // before the local file is created, and oFile keeps the stripped Name
                        // afterwards.
                        if (oFile.Extension == ".msg")
                        {
                            ///Retirar alguns caracters do nome dos emails que podem tornar impossivel de abrir o ficheiro correspondente
                            oFile.Name = oFile.Name.Replace("<", "").Replace(">", "").Replace(":", "").
                                Replace("?", "").Replace("*", "").Replace("\\", "").Replace("/", "").Replace("|", "");
                        }

                        oFile.tmpLocalFilePath = OBROTRA.Util.FileManager.CreateFile(oFile.Name, oFile.File, oFile.Extension, FileAccess.ReadWrite);
                        // The fresh copy is read-only because no check-out backs it, so edits
                        // could not be checked in.
                        OBROTRA.Util.FileManager.FileChangeReadOnly(oFile.tmpLocalFilePath, true);
                       
                    }
                    catch (IOException)
                    {
                        oMessage.Code = -1;
                        oMessage.Key = "Msg_Error_FileAlreadyExists";
                        oMessage.Text = "O ficheiro já existe na sua máquina. Verifique se tem alguma operação sobre o ficheiro pendente.";
                    }
                    catch (SystemException)
                    {
                        oMessage.Code = -2;
                        oMessage.Key = "Msg_Error_FileSystemAccessDenied";
                        oMessage.Text = "O ficheiro já existe na sua máquina e esta ser usado. Verifique se não tem já o ficheiro aberto.";
                    }
                }
                Ok = true;
            }
            catch
            {
                Ok = false;
                throw;
            }
            return Ok;
        }

        public static Byte[] GetDigidocBinaryByID(int iDFileDigidoc)
        {
            // Returns the content stored under iDFileDigidoc, as the data layer gives it.
            return OBROTRA.DataAccess.File.FileDataAccess.GetDigidocBinaryByID(iDFileDigidoc);
        }

        public static void GetBinaryByID(objFile oFile)
        {
            // Fills File, CheckOut and holder details for oFile.IDFile. CheckOut is parsed without
            // a DBNull test, so that column must hold a value. Other columns that are DBNull leave
            // existing values on oFile in place.
            using (IDataReader rInfo = FileDataAccess.GetBinaryByID(oFile.IDFile))
            {
                while (rInfo.Read())
                {
                    oFile.CheckOut = bool.Parse(rInfo["CheckOut"].ToString());

                    if (rInfo["File"] != DBNull.Value)
                    {
                        oFile.File = ((Byte[])rInfo["File"]);
                    }

                    if (rInfo["ModifiedByUser"] != DBNull.Value)
                    {
                        oFile.ModifiedByUser = int.Parse(rInfo["ModifiedByUser"].ToString());
                    }
                    if (rInfo["ModifyDate"] != DBNull.Value)
                    {
                        oFile.ModifyDate = DateTime.Parse(rInfo["ModifyDate"].ToString());
                    }
                    if (rInfo["UserName"] != DBNull.Value)
                    {
                        oFile.sModifiedByUser = rInfo["UserName"].ToString();
                    }
                    if (rInfo["IDFileControl"] != DBNull.Value)
                    {
                        oFile.IDFileControl = int.Parse(rInfo["IDFileControl"].ToString());
                    }
                    if (rInfo["MachineName"] != DBNull.Value)
                    {
                        oFile.MachineName = rInfo["MachineName"].ToString();
                    }
                    if (rInfo["FileFullPath"] != DBNull.Value)
                    {
                        oFile.FileFullPath = rInfo["FileFullPath"].ToString();
                    }
                }
            }
        }

        public static void BinaryToFile(int idFile, string path)
        {
            // Writes the File column of each row for idFile to path, replacing any existing file
            // because FileMode.Create is used. If several rows arrive, each overwrites path, and a
            // row whose File is DBNull writes nothing.
            using (IDataReader rInfo = OBROTRA.DataAccess.File.FileDataAccess.GetBinaryByID(_dbOBROTRA, idFile))
            {
                while (rInfo.Read())
                {
                    if (rInfo["File"] != DBNull.Value)
                    {
                        byte[] barrBufferStream = new byte[8192];
                        long departure;
                        long startIndex = 0;

                        using (MemoryStream stream = new MemoryStream())
                        {
                            // Column 0 is read through GetBytes in 8192-byte chunks into the
                            // memory stream; e.g. 20000 bytes arrive as 8192, 8192 and 3616, and
                            // the loop ends when GetBytes returns 0.
                            while ((departure = rInfo.GetBytes(0, startIndex, barrBufferStream, 0, barrBufferStream.Length)) > 0)
                            {
                                stream.Write(barrBufferStream, 0, (int)departure);
                                startIndex += departure;
                            }

                            using (BinaryWriter binaryWriter = new BinaryWriter(System.IO.File.Open(path, FileMode.Create)))
                            {
                                // The bytes written to disk are taken from the File column as a
                                // whole, converted element by element through IEnumerable.
                                var enumByteArray = (System.Collections.IEnumerable)rInfo["File"];
                                binaryWriter.Write(enumByteArray.OfType<byte>().ToArray());
                                enumByteArray = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the session flag from fields already on oFile, with no database call. The
        /// session is this one only when the file is checked out to IDUser on MachineName and the
        /// recorded local file exists; tmpLocalFilePath then points at that file, otherwise it is
        /// empty.
        /// </summary>
        public static void SetCheckOutSession(objFile oFile, int IDUser, string MachineName)
        {
            oFile.CheckOutSession = false;
            oFile.tmpLocalFilePath = "";
            if ((oFile.CheckOut) && (oFile.CheckOutByUser == IDUser) && (oFile.MachineName == MachineName) && (!string.IsNullOrEmpty(oFile.FileFullPath)) && (OBROTRA.Util.FileManager.FicheiroExiste(oFile.FileFullPath)))
            {
                oFile.CheckOutSession = true;
                oFile.tmpLocalFilePath = oFile.FileFullPath;
            }
        }

        /// <summary>
        /// Refuses with -1 while the file is checked out. Otherwise it deletes through the database
        /// and, on success, removes any local temporary copy that still exists.
        /// </summary>
        public static bool Delete(objFile oFile, int IDUser, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            if (oFile.CheckOut)
            {
                oMessage.Code = -1;
                oMessage.Key = "Msg_Error_FileDeleteCkecked";
                oMessage.Text = "O ficheiro deu saída por isso não pode ser eliminado.";
                return false;
            }

            bool Ok = false;
            try
            {
                Ok = Delete(oFile.IDFile, IDUser, oMessage);

                if ((Ok) && (!string.IsNullOrEmpty(oFile.tmpLocalFilePath)) && (OBROTRA.Util.FileManager.FicheiroExiste(oFile.tmpLocalFilePath)))
                {
                    OBROTRA.Util.FileManager.DeleteFiles(oFile.tmpLocalFilePath);
                }
            }
            catch
            {
                Ok = false;
                throw;
            }
            return Ok;
        }

        public static bool Delete(int iIDFile, int iIDUser, OBROTRA.Util.OBROTRAMessage oMessage)
        {
            // Copies the last result row into oMessage; true only when MessageCode is 0.
            using (IDataReader rInfo = FileDataAccess.Delete(iIDFile, iIDUser))
            {
                while (rInfo.Read())
                {
                    oMessage.Code = int.Parse(rInfo["MessageCode"].ToString());
                    oMessage.Key = rInfo["MessageKey"].ToString();
                    oMessage.Text = rInfo["MessageText"].ToString();
                }
            }
            return oMessage.Code == 0;
        }

        public static int CountCheckOutByUser(int iIDUser)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.CountCheckOutByUser(iIDUser);
        }

        /// <summary>
        /// Releases every check-out held by IDUser, forcing each release. A row whose local file
        /// exists and is in use counts as a failure and is skipped, and exceptions per row are
        /// swallowed as failures. Ok is never reset to true. With bOnErrorContinue true, every row
        /// is visited and any failure makes the result false. With it false, the loop stops after
        /// the first failure. One OBROTRAMessage is shared across all rows.
        /// </summary>
        public static bool UndoCheckOutAllByUser(int IDUser, bool bOnErrorContinue)
        {
            bool Ok = true;
            OBROTRA.Util.OBROTRAMessage oMessage = new Util.OBROTRAMessage();
            objFile oFile;
            DataSet FilesToCheckOut = FileDataAccess.GetAllCheckOutByUser(IDUser);

            foreach (DataRow row in FilesToCheckOut.Tables[0].Rows)
            {
                try
                {
                    oFile = new objFile();
                    oFile.MachineName = row["MachineName"].ToString();
                    oFile.FileFullPath = row["FileFullPath"].ToString();
                    if ((OBROTRA.Util.FileManager.FicheiroExiste(oFile.FileFullPath)) && (OBROTRA.Util.FileManager.FileInUse(oFile.FileFullPath)))
                    {
                        Ok = false;
                    }
                    else
                    {
                        oFile.CheckOut = true;
                        // A row checked out on this machine counts as a session here, so
                        // UndoCheckOut marks its local file read-only before deleting it.
                        if (oFile.MachineName == Environment.MachineName)
                        {
                            oFile.CheckOutSession = true;
                        }
                        else
                        {
                            oFile.CheckOutSession = false;
                        }
                        oFile.tmpLocalFilePath = oFile.FileFullPath;
                        oFile.IDFile = int.Parse(row["IDFile"].ToString());
                        oFile.ModifiedByUser = int.Parse(row["ModifiedByUser"].ToString());
                        // The force flag lets the release through even though CheckOutByUser is
                        // not set on this object.
                        if (!UndoCheckOut(oFile, IDUser, Environment.MachineName, true, oMessage))
                        {
                            Ok = false;
                        }
                    }
                }
                catch
                {
                    Ok = false;
                }
                if ((!Ok) && (!bOnErrorContinue))
                {
                    break;
                }
            }
            return Ok;
        }

        /// <summary>
        /// Checks in every file IDUser has out, but only rows recorded on this machine whose local
        /// file exists and is not in use; any other row counts as a failure. Ok is never reset to
        /// true, and bOnErrorContinue decides whether the loop goes on after a failure, as in
        /// UndoCheckOutAllByUser. The review status, reviewer and notes on each new objFile are
        /// whatever objFile starts with.
        /// </summary>
        public static bool CheckInAllByUser(int IDUser, bool bOnErrorContinue)
        {
            bool Ok = true;
            OBROTRA.Util.OBROTRAMessage oMessage = new Util.OBROTRAMessage();
            objFile oFile;

            DataSet FilesToCheckIn = FileDataAccess.GetAllCheckOutByUser(IDUser);

            foreach (DataRow row in FilesToCheckIn.Tables[0].Rows)
            {
                try
                {
                    oFile = new objFile();
                    oFile.MachineName = row["MachineName"].ToString();
                    oFile.FileFullPath = row["FileFullPath"].ToString();
                    // An empty machine name counts as another machine, since the local path could
                    // not be resolved here.
                    if ((string.IsNullOrEmpty(oFile.MachineName)) || (oFile.MachineName != Environment.MachineName))
                    {
                        Ok = false;
                    }
                    else if ((!OBROTRA.Util.FileManager.FicheiroExiste(oFile.FileFullPath)) || (OBROTRA.Util.FileManager.FileInUse(oFile.FileFullPath)))
                    {
                        Ok = false;
                    }
                    else
                    {
                        oFile.CheckOut = true;
                        oFile.CheckOutSession = true;
                        oFile.tmpLocalFilePath = oFile.FileFullPath;
                        oFile.IDFile = int.Parse(row["IDFile"].ToString());

                        // keepOriginalFile true means CopyFile is used instead of
                        // MoveFilesToFolderBackup after each check-in.
                        if (!CheckIn(oFile, IDUser, Environment.MachineName, oMessage, true))
                        {
                            Ok = false;
                        }
                    }
                }
                catch
                {
                    Ok = false;
                }
                if ((!Ok) && (!bOnErrorContinue))
                {
                    break;
                }
            }
            return Ok;
        }


        public static string GetExtensionFile(int iIDFileExtension)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetExtensionFile(iIDFileExtension);
        }

        public static System.Data.DataSet GetAllFileTag()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileTag();
        }

        public static string GetTagByField(string sField, int iIDWClass)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetTagByField(sField, iIDWClass).Trim();
        }

        public static System.Data.DataSet GetAllFileName()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileName();
        }

        /// <summary>
        /// Returns an open reader; the caller must dispose it.
        /// </summary>
        public static IDataReader GetFileName(string strName)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetFileName(strName);
        }

        public static void UpdateFileModelStatus(int iIDFile, int iIDFileModelStatus, string sNotes, int iIDUser)
        {
            OBROTRA.DataAccess.File.FileDataAccess.UpdateFileModelStatus(iIDFile, iIDFileModelStatus, sNotes, iIDUser);
        }

        public static System.Data.DataSet GetRecentFiles(int idFileType, int iIDUser)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetRecentFiles(idFileType, iIDUser);
        }

        public static System.Data.DataSet GetAllFileDigiDocForProcess()
        {
            // Passes bFileToProcess true; the parameterless GetAllFileDigiDoc below passes false,
            // and the last overload forwards the caller's choice.
            bool bFileToProcess = true;
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileDigiDoc(bFileToProcess);
        }

        public static System.Data.DataSet GetAllFileToImportForProcess()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileToImport();
        }

        public static System.Data.DataSet GetAllFileDigiDoc()
        {
            bool bFileToProcess = false;
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileDigiDoc(bFileToProcess);
        }

        public static System.Data.DataSet GetAllFileDigiDoc(bool bFileToProcess)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileDigiDoc(bFileToProcess);
        }

        public static void UpdateFileDigiDoc(int iIDFileDigiDoc, int iIDFile, string sErrorMessage)
        {
            OBROTRA.DataAccess.File.FileDataAccess.UpdateFileDigiDoc(iIDFileDigiDoc, iIDFile, sErrorMessage);
        }

        public static bool FileIsConsistency(int iIDFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FileIsConsistency(iIDFile);
        }

        /// <summary>
        /// Returns an open reader; the caller must dispose it.
        /// </summary>
        public static System.Data.IDataReader GetFileMinDate(bool bIsModel, int? iIDFileModelSatus)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetFileMinDate(bIsModel, iIDFileModelSatus);
        }

        public static string InsertUploadShKOUT(OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile)
        {
            return InsertUploadShKOUT(spsFiles, oFile, true);
        }
        /// <summary>
        /// Uploads a file whose row already exists, so IDFile must be set. It skips InsertUpload's
        /// name, URL-register and case checks and sends no Category or Classification fields.
        /// Returns null on success, spsFiles.Message when no URL comes back, or only the exception
        /// message. Unlike InsertUpload, it does not fall back to storing the binary in the
        /// database.
        /// </summary>
        public static string InsertUploadShKOUT(OBROTRA.SPSUtil.FileUtil spsFiles, objFile oFile, bool bCheckSiteWeb)
        {
            string sError = null;
            Byte[] binFile = null;
            try
            {
                // Content is detached from oFile.File only when the list exists or bCheckSiteWeb
                // is false. Otherwise binFile stays null when UploadFile is called.
                if ((!bCheckSiteWeb) || OBROTRA.SPSUtil.ListUtil.ListExists(spsFiles.SiteWeb, spsFiles.DocumentLibrary))
                {
                    binFile = oFile.File;
                    oFile.File = null;
                }

                oFile.Name = OBROTRA.Util.OBROTRAValidator.GetValidSPSFileName(oFile.Name);

                if (oFile.MetaData.Count > 0)
                {
                    string sEntityDescription = "";
                    string sFolderDescription = "";
                    string sCaseDescription = "";

                    //Entity
                    objFileMetaData oMetaEntity = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KINS.GetHashCode(); });
                    //Folder
                    objFileMetaData oMetaFolder = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KOUT.GetHashCode(); });
                    //Case
                    objFileMetaData oMetaCase = oFile.MetaData.Find(delegate(objFileMetaData fileMetada) { return fileMetada.IDWClass == EnumWClass.KPRG.GetHashCode(); });


                    if (oMetaEntity != null)
                    {
                        sEntityDescription = oMetaEntity.RegisterDescription;
                    }
                    if (oMetaFolder != null)
                    {
                        sFolderDescription = oMetaFolder.RegisterDescription;
                    }
                    if (oMetaCase != null)
                    {
                        sCaseDescription = oMetaCase.RegisterDescription;
                    }

                    spsFiles.AddDefaultMetaData(oFile.Name, sEntityDescription, sFolderDescription, sCaseDescription);
                    // In this method the arguments to AddFieldInformation are the field name
                    // first, then the value, as in UploadFile.
                    spsFiles.AddFieldInformation("IDFile", oFile.IDFile.ToString());

                    if (oMetaEntity != null)
                    {
                        spsFiles.AddFieldInformation("IDEntity", oMetaEntity.IDRegister.ToString());
                    }
                    if (oMetaFolder != null)
                    {
                        spsFiles.AddFieldInformation("IDKLFolder", oMetaFolder.IDRegister.ToString());
                    }
                    if (oMetaCase != null)
                    {
                        spsFiles.AddFieldInformation("IDKLCase", oMetaCase.IDRegister.ToString());
                    }
                }

                // FileManager.FolderURL is a static setting. When it is non-empty it replaces
                // whatever SiteWeb the caller supplied.
                if (FileManager.FolderURL != string.Empty)
                {
                    spsFiles.SiteWeb = FileManager.FolderURL;
                }
                oFile.FileURL = spsFiles.UploadFile(binFile, oFile.Name + oFile.Extension);
               

                if (string.IsNullOrEmpty(oFile.FileURL))
                {
                    sError = spsFiles.Message;
                }

                //Actualizar URL Ficheiro na classe Ficheiro

                if (!string.IsNullOrEmpty(oFile.FileURL))
                {
                    BusinessEntities.File.FileBusinessRules.UpdateFileURL(oFile.IDFile, oFile.FileURL);
                }
                //End Actualizar URL Ficheiro
                oFile = null;
            }
            catch (Exception e)
            {
                sError = e.Message;
            }
            return sError;
        }

        public static objFile GetFileByID(int idFile)
        {
            // An empty URL with the ID selects by ID.
            return GetFile(idFile, string.Empty);
        }

        public static objFile GetFileByUrl(string url)
        {
            // Passes -1 as the ID so the URL drives the lookup in the data layer.
            return GetFile(-1, url);
        }

        public static objFile GetFile(int idFile, string url)
        {
            // Only the first row is read. With no match, the new objFile comes back with its
            // initial values instead of null. Extension is resolved through a second query on
            // IDFileExtension.
            objFile tmpoFile = new objFile();

            using (IDataReader reader = FileDataAccess.GetFileByID(idFile, url))
            {
                if (reader.Read())
                {
                    tmpoFile.IDFile = GetDRInt32(reader, "IDFile");
                    tmpoFile.HaveBinary = GetDRBoolean(reader, "HaveBinary");
                    tmpoFile.FileURL = GetDRString(reader, "FileURL");
                    tmpoFile.Name = GetDRString(reader, "Name");
                    tmpoFile.Extension = GetExtensionFile(GetDRInt32(reader, "IDFileExtension"));
                    tmpoFile.CreatedByUser = GetDRInt32(reader, "CreatedByUser");

                    // ClassificationNumber is set only when the column is not DBNull, so a file
                    // without one keeps the objFile default.
                    if (!reader.IsDBNull(reader.GetOrdinal("ClassificationNumber")))
                    {
                        tmpoFile.ClassificationNumber = GetDRInt32(reader, "ClassificationNumber");
                    }
                }
            }
            return tmpoFile;
        }


        /// <summary>
        /// Valida se os IDKLCase (ses existir é válida na classe objFileContext) pertence ao IDKLFolder (ses existir é válida na classe objFileContext)
        /// </summary>
        /// <param name="oFileMetaData"></param>
        public static bool MetadataFolderAndCaseConsistent(List<objFileMetaData> oFileMetaData)
        {
            // Takes the first KOUT and first KPRG entries and defers to the integer overload,
            // passing -1 for a missing entry. Null or empty metadata counts as consistent.
            bool bCaseConsistentWithFolder = false;
            objFileMetaData oFileMetaDataFolder = null;
            objFileMetaData oFileMetaDataCase = null;

            if (oFileMetaData != null && (oFileMetaData.Count > 0))
            {
                int idKFolder = -1;
                int idKLCase = -1;

                oFileMetaDataFolder = oFileMetaData.Find(p => p.IDWClass == ((int)EnumWClass.KOUT));
                oFileMetaDataCase = oFileMetaData.Find(p => p.IDWClass == ((int)EnumWClass.KPRG));

                if (oFileMetaDataFolder != null)
                {
                    idKFolder = oFileMetaDataFolder.IDRegister;
                }
                if (oFileMetaDataCase != null)
                {
                    idKLCase = oFileMetaDataCase.IDRegister;
                }

                bCaseConsistentWithFolder = MetadataFolderAndCaseConsistent(idKFolder, idKLCase);
            }
            else
            {
                bCaseConsistentWithFolder = true;
            }

            return bCaseConsistentWithFolder;
        }

        /// <summary>
        /// Valida se os IDKLCase (ses existir é válida na classe objFileContext) pertence ao IDKLFolder (ses existir é válida na classe objFileContext)
        /// </summary>
        /// <param name="iKFolder"></param>
        /// <param name="iKLCase"></param>
        public static bool MetadataFolderAndCaseConsistent(int iKFolder, int iKLCase)
        {
            // Consistent when either ID is not positive, or when the case's stored folder equals
            // iKFolder. Example: folder 42 and case 310 pass only if GetIDKLFolderByIDKLCase(310)
            // returns 42; folder 42 with no case (-1) passes without a lookup.
            bool bCaseConsistentWithFolder = false;

            if (iKLCase <= 0 || iKFolder <= 0)
            {
                bCaseConsistentWithFolder = true;
            }
            else if (iKFolder > 0 && OBROTRA.BusinessEntities.Case.CaseBusinessRules.GetIDKLFolderByIDKLCase(iKLCase) == iKFolder)
            {
                bCaseConsistentWithFolder = true;
            }
            return bCaseConsistentWithFolder;

        }

        public static System.Data.DataSet GetAllFileWithFolderChanged()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetAllFileWithFolderChanged();
        }

        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Int32, String>> GetAutoFillList(int IDFileClassificationSetup,
            int IDFileCategorySetup)
        {
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Int32, String>> autoFillFileList;

            // Each row becomes an IDFile-to-Name pair. An empty result gives an empty list.
            autoFillFileList = new List<KeyValuePair<int, string>>();

            using (IDataReader reader = FileDataAccess.GetAutoFill(IDFileClassificationSetup, IDFileCategorySetup))
            {
                while (reader.Read())
                {
                    autoFillFileList.Add(new KeyValuePair<int, string>(FileBusinessRules.GetDRInt32(reader, "IDFile"),
                        FileBusinessRules.GetDRString(reader, objFile.PropNames.Name.ToString())));
                }
            }
            return autoFillFileList;
        }

        public static bool ValidateFileName(objFile oFile)
        {
            // Uses the first KOUT register on the file. Without one, or while dtResult is null,
            // the name is accepted untouched. With Rename off, a clash such as Report.pdf already
            // in the register adds a row with File Report.pdf and the resource message in Error,
            // and returns false. With Rename on, a different proposed name replaces Name and is
            // recorded in FileRename, and the result is true.
            Int32? idKLFolder = (Int32?)null;
            foreach (objFileMetaData oFileMetada in oFile.MetaData)
            {
                if (oFileMetada.IDWClass == (Int32)EnumWClass.KOUT)
                {
                    idKLFolder = oFileMetada.IDRegister;
                    break;
                }
            }

            if (idKLFolder == null)
                return true;


            if (dtResult == null)
                return true;

            // Columns are added only when absent, so the same table can gather rows over many
            // calls. Status is typed as an image and is not filled here.
            if (!dtResult.Columns.Contains("Status"))
                dtResult.Columns.Add("Status", typeof(System.Drawing.Image));

            if (!dtResult.Columns.Contains("File"))
                dtResult.Columns.Add("File", typeof(string));


            if (Rename)
            {
                if (!dtResult.Columns.Contains("FileRename"))
                    dtResult.Columns.Add("FileRename", typeof(string));
            }
            else
            {
                if (!dtResult.Columns.Contains("Error"))
                    dtResult.Columns.Add("Error", typeof(string));
            }

            if (!Rename)
            {
                // Any positive count from the data layer counts as a clash with an existing name
                // in that register.
                if (OBROTRA.DataAccess.File.FileDataAccess.CheckFileNameExists(idKLFolder, oFile.Name, oFile.Extension) > 0)
                {
                    System.Data.DataRow row = dtResult.NewRow();
                    row["File"] = oFile.Name + oFile.Extension;
                    row["Error"] = string.Format(DBUtils.GetResourceString("Msg_Info_FileWithSameName"), oFile.Name + oFile.Extension);
                    dtResult.Rows.Add(row);
                    return false;
                }
            }
            else
            {
                // The data layer proposes a name; when it equals Name there was no clash and
                // nothing is recorded.
                string name = OBROTRA.DataAccess.File.FileDataAccess.GetNewFileName(idKLFolder, oFile.Name, oFile.Extension);

                if (name != oFile.Name)
                {
                    System.Data.DataRow row = dtResult.NewRow();
                    row["File"] = oFile.Name + oFile.Extension;
                    row["FileRename"] = name + oFile.Extension;
                    dtResult.Rows.Add(row);
                    oFile.Name = name;
                }
            }
            return true;
        }
        
        public static bool FileNameExists(string sFileName)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FileNameExists(sFileName);
        }
        public static int? GenerateClassificationNumber(int idFile)
        {
            // Joins an open ambient transaction when there is one; otherwise runs on its own
            // connection.
            if (ConnectionManager.GetInstance().Transaction != null)
            {
                return OBROTRA.DataAccess.File.FileDataAccess.GenerateClassificationNumber(_dbOBROTRA, idFile, ConnectionManager.GetInstance().Transaction);
            }

            return OBROTRA.DataAccess.File.FileDataAccess.GenerateClassificationNumber(idFile);
        }

        public static IDataReader GetContextByIDFile(int iIDFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetContextByIDFile(iIDFile);
        }

        public static DataSet GetKLFolderAdditionalLabel()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetKLFolderAdditionalLabel();
        }

        public static DataSet GetKLCaseAdditionalLabel()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetKLCaseAdditionalLabel();
        }

        public static DataSet GetURLFiles()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetURLFiles();
        }

        public static void SaveBinary(int iIDFile, byte[] File, int iBinarySize)
        {
            OBROTRA.DataAccess.File.FileDataAccess.SaveBinary(iIDFile, File, iBinarySize);
        }

        public static DataSet GetFilesCourtByIDKLFolder(int IDKLFolder)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetFilesCourtByIDKLFolder(IDKLFolder);
        }

        public static int GetFileControlByFullPath(string fullPath, string machineName, bool checkIn)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetFileControlByFullPath(fullPath, machineName, checkIn);
        }

        public static DataSet GetFileByIDKLFolder(int idKLFolder, int idKLCase, DateTime dateStart, DateTime dateEnd, int idFileCompilation)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetFileByIDKLFolder(idKLFolder, idKLCase, dateStart, dateEnd, idFileCompilation);
        }

        public static DataSet GetSPSFileToCheck()
        {
            return OBROTRA.DataAccess.File.FileDataAccess.GetSPSFileToCheck();
        }

        /// <summary>
        /// Checks that a library item's case field matches sCaseReference and records the outcome
        /// as exists, case-OK and case-fixed. A match records (true, true, null). A mismatch on an
        /// existing item updates its case, checks again and records that result with fixed set to
        /// true. A missing item records (false, null, null). Returns empty when done, a fixed text
        /// for an empty reference, or Erro: plus the exception message.
        /// </summary>
        public static string CheckSPSFileCase(int iIDFile, string sFileName, string sFolderURL, string sCaseReference)
        {
            if (string.IsNullOrEmpty(sCaseReference))
            {
                return "Missing new Case Reference";
            }

            bool bFileExists = false;
            string idFileInView = string.Empty;
            try
            {

                if (FileCaseMatch(sFileName, sFolderURL, sCaseReference, out bFileExists, out idFileInView))
                {
                    UpdateSPSFileChecked(iIDFile, bFileExists, true, null);
                }
                else
                {
                    if (bFileExists)
                    {
                        OBROTRA.SPSUtil.ListUtil.UpdateFileCase(sFolderURL,
                                                            sCaseReference,
                                                            idFileInView,
                                                            OBROTRA.SPSUtil.ListUtil.UserName,
                                                            OBROTRA.SPSUtil.ListUtil.Password);

                        // The second check reads the item again after the update, so the recorded
                        // case flag reflects what the library now holds.
                        if (FileCaseMatch(sFileName, sFolderURL, sCaseReference, out bFileExists, out idFileInView))
                        {
                            UpdateSPSFileChecked(iIDFile, bFileExists, true, true);
                        }
                        else
                        {
                            UpdateSPSFileChecked(iIDFile, bFileExists, false, true);
                        }
                    }
                    else
                    {
                        UpdateSPSFileChecked(iIDFile, bFileExists, null, null);
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro:" + ex.Message;
            }
        }

        /// <summary>
        /// Looks the item up by name under sFolderURL with the ListUtil credentials, and any
        /// non-empty result means it exists. ows_Processo and the reference are compared after
        /// trimming and upper-casing, so " abc-12 " matches "ABC-12", and a missing value compares
        /// as empty. On a mismatch ows_ID is returned so the caller can update that item.
        /// </summary>
        private static bool FileCaseMatch(string sFileName, string sFolderURL, string sCaseReference, out bool bFileExists, out string idFileInView)
        {
            bFileExists = false;
            idFileInView = string.Empty;
            System.Collections.Hashtable ht = SPSUtil.ListUtil.GetFileInfoDocumentLibrary(sFileName,
                                                                                sFolderURL,
                                                                                SPSUtil.ListUtil.UserName,
                                                                                SPSUtil.ListUtil.Password);
            if (ht != null && ht.Count > 0)
            {
                bFileExists = true;

                string CaseNumber = string.Empty;
                if (ht.ContainsKey("ows_Processo") &&
                    ht["ows_Processo"] != null)
                {
                    CaseNumber = ht["ows_Processo"].ToString().Trim().ToUpper();
                }
                if (CaseNumber == sCaseReference.Trim().ToUpper())
                {
                    return true;
                }
                else
                {
                    idFileInView = ht["ows_ID"].ToString();
                }
            }
            return false;
        }
        private static void UpdateSPSFileChecked(int iIDFile, bool? bFileExists, bool? bCaseOK, bool? bCaseFixed)
        {
            // Null is passed for any outcome that was not determined.
            OBROTRA.DataAccess.File.FileDataAccess.UpdateSPSFileChecked(iIDFile, bFileExists, bCaseOK, bCaseFixed);

        }

        //Filesto Review
        /// <summary>
        /// Vai buscar o número de ficheiros por rever
        /// </summary>
        /// <param name="idEntity">IDEntity do utilizador da sessão</param>
        /// <returns>Número de ficheiros a rever</returns>
        public static int FilesToReviewCheck(int idEntity)
        {
            // Returns the data layer's count unchanged.
            return OBROTRA.DataAccess.File.FileDataAccess.FilesToReviewCheck(idEntity);
        }

        /// <summary>
        /// Vai buscar os ficheiros de um determinado status a determinada entidade para review
        /// </summary>
        /// <param name="inClauseIDStatus">IDStatus</param>
        /// <param name="idEntity">IDEntity do User da Sessão</param>
        public static DataSet FilesToReviewGet(string inClauseIDStatus, int idEntity)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FilesToReviewGet(inClauseIDStatus, idEntity);
        }

        /// <summary>
        /// Actualiza o estado do ficheiro para review
        /// </summary>
        /// <param name="idFile">ID do ficheiro</param>
        /// <param name="idStatus">Novo status do ficheiro</param>
        /// <param name="notesReview">Notas</param>
        /// <param name="idUser">IDUser da sessão.</param>
        public static bool FileReviewChangeStatus(int idFile, int idStatus, string notesReview, int idUser)
        {
            // Returns the data layer's result with no further checks on status or user.
            return OBROTRA.DataAccess.File.FileDataAccess.FileReviewChangeStatus(idFile, idStatus, notesReview, idUser);
        }

        /// <summary>
        /// Último status do ficheiro
        /// </summary>
        public static int FilesToReviewGetStatus(int idFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FilesToReviewGetStatus(idFile);
        }

        /// <summary>
        /// A versão do ficheiro
        /// </summary>
        public static int FilesToReviewVersionGet(int idFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FilesToReviewVersionGet(idFile);
        }

        /// <summary>
        /// A entidade que vai rever o ficheiro
        /// </summary>
        public static int FileGetReviewer(int idFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FileGetReviewer(idFile);
        }
        /// <summary>
        /// Retornar a Entity do User que criou o ficheiro
        /// </summary>
        public static int FileGetCreator(int idFile)
        {
            return OBROTRA.DataAccess.File.FileDataAccess.FileGetCreator(idFile);
        }

    }
}
