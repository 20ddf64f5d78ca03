using System;
using System.Collections;
using System.IO;
using System.Net;

namespace OBROTRA.Util
{
    /// <summary>File and folder helpers. Checks answer false instead of throwing.</summary>
    public static class FileManager
    {
        /// <summary>The document library folder URL of the current file, empty when none.</summary>
        public static string FolderURL
        {
            get { return folderURL; }
            set { folderURL = value; }
        }

        static string folderURL = string.Empty;

        public static bool FicheiroExiste(string path)
        {
            return File.Exists(path);
        }

        /// <summary>True when the folder exists; with create, a missing folder is created first.</summary>
        public static bool PastaExiste(string path, bool create = false)
        {
            if (string.IsNullOrEmpty(path)) return false;
            if (!Directory.Exists(path) && create) Directory.CreateDirectory(path);
            return Directory.Exists(path);
        }

        /// <summary>Copies, overwriting the destination; false when the copy fails.</summary>
        public static bool CopyFile(string source, string destination)
        {
            try
            {
                File.Copy(source, destination, true);
                return true;
            }
            catch (Exception e)
            {
                Logger.append(e.Message, Logger.ALL);
                return false;
            }
        }

        /// <summary>Moves the file into the Backup folder beside it, under the given name.</summary>
        public static void MoveFilesToFolderBackup(string source, string backupName)
        {
            string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(source)), "Backup");
            PastaExiste(folder, true);
            string destination = Path.Combine(folder, backupName);
            if (File.Exists(destination)) File.Delete(destination);
            File.Move(source, destination);
        }

        public static void DeleteFiles(string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Deletes every file the table holds as a value. A failure is added to errors and the rest go on;
        /// with removeDeleted the deleted entries leave the table. True when all were deleted.
        /// </summary>
        public static bool DeleteFiles(Hashtable files, bool removeDeleted, ref ArrayList errors)
        {
            bool ok = true;
            foreach (object key in new ArrayList(files.Keys))
            {
                string path = Converter.ToStr(files[key]);
                try
                {
                    DeleteFiles(path);
                    if (removeDeleted) files.Remove(key);
                }
                catch (Exception e)
                {
                    errors.Add(path + ": " + e.Message + " ");
                    ok = false;
                }
            }
            return ok;
        }

        public static byte[] FileRead(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static string FileRead(FileInfo file)
        {
            using (StreamReader reader = file.OpenText())
                return reader.ReadToEnd();
        }

        public static void FileChangeReadOnly(string path, bool readOnly)
        {
            if (!File.Exists(path)) return;
            FileAttributes attributes = File.GetAttributes(path);
            File.SetAttributes(path, readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
        }

        /// <summary>True when the file exists and another process holds it open.</summary>
        public static bool FileInUse(string path)
        {
            if (!File.Exists(path)) return false;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>Downloads url into the local file; false when the download fails.</summary>
        public static bool FileGetFromHttp(string url, string localPath)
        {
            try
            {
                using (WebClient client = new WebClient())
                    client.DownloadFile(url, localPath);
                return true;
            }
            catch (Exception e)
            {
                Logger.append(e.Message, Logger.ALL);
                if (File.Exists(localPath) && new FileInfo(localPath).Length == 0) File.Delete(localPath);
                return false;
            }
        }

        /// <summary>Writes the content to name+extension in the temporary folder and returns its path; read-only unless access allows writing.</summary>
        public static string CreateFile(string name, byte[] content, string extension, FileAccess access)
        {
            string path = Path.Combine(Path.GetTempPath(), OBROTRAValidator.GetValidFileName(name) + extension);
            FileChangeReadOnly(path, false);
            File.WriteAllBytes(path, content);
            FileChangeReadOnly(path, (access & FileAccess.Write) == 0);
            return path;
        }

        /// <summary>The size in bytes, 0 when the file does not exist.</summary>
        public static long FileSize(string path)
        {
            return File.Exists(path) ? new FileInfo(path).Length : 0;
        }

        public static string FileSizeFormat(long size)
        {
            return size.SizeSuffix();
        }

        /// <summary>True when a file can be created and deleted in the folder.</summary>
        public static bool HaveFilePermissionsInFolder(string folder)
        {
            try
            {
                string probe = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
