/*
 * Holds one stored file with its binary contents, classification, check-out state, review state,
 * metadata list and display-only fields. The constructor prepares the metadata list, timestamps
 * and review button flags. ToString shows the file's Name. PropNames gives symbolic names for many
 * properties.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.File
{
    public class objFile
    {
        public int IDFile { get; set; }
        public string Name { get; set; }
        public int IDFileClassification { get; set; }
        public int IDFileType { get; set; }
        public int IDFileExtension { get; set; }
        public string Description { get; set; }
        public string FileURL { get; set; }
        /// <summary>
        /// HaveBinary, File and BinarySize are set on their own. HaveBinary stays false even when
        /// File holds bytes, unless a caller sets it.
        /// </summary>
        public bool HaveBinary { get; set; }
        public byte[] File { get; set; }
        public int BinarySize { get; set; }
        public string SizeFormated { get; set; }
        public int IDFileEntry { get; set; }
        public int IDWRuleSet { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public byte[] FileIcon { get; set; }
        /// <summary>
        /// The check-out properties are independent settable values. Setting CheckOut does not set
        /// CheckOutByUser or CheckOutDate.
        /// </summary>
        public bool CheckOut { get; set; }
        public bool Deleted { get; set; }
        public int IDFileControl { get; set; }
        public int CheckOutByUser { get; set; }
        public DateTime CheckOutDate { get; set; }
        public string MachineName { get; set; }
        public string FileFullPath { get; set; }
        public bool IsModel { get; set; }
        public bool IsAutoFill { get; set; }

        public int IDFileModelStatus { get; set; }

        /// <summary>
        /// ClassificationNumber is nullable, unlike the other ints here, so an unset value reads as
        /// null, not 0.
        /// </summary>
        public int? ClassificationNumber { get; set; }
        public string Category { get; set; }
        public string Classification { get; set; }
        public DateTime Date { get; set; }
        public int IDStatus { get; set; }
        /// <summary>
        /// IDEntityReviewer is a string, not an int, so more than one reviewer id could share it in
        /// a format callers agree on.
        /// </summary>
        public string IDEntityReviewer { get; set; }
        public string NotesReview { get; set; }
        public int Version { get; set; }
        public int IDFileCompilation { get; set; }

        /// <summary>
        /// The constructor sets both button flags to true. Sel keeps its default of false.
        /// </summary>
        public bool ButtonSendReviewActive { get; set; }
        public bool ButtonApproveRejectActive { get; set; }
        public bool Sel { get; set; }

        /// <summary>
        /// Image is a System.Drawing.Image, which is disposable, and this class never disposes it.
        /// </summary>
        public Image Image { get; set; }

        public List<objFileMetaData> MetaData { get; set; }

        /// <summary>
        /// SaveBinAllwaysToBD starts false in a new instance.
        /// </summary>
        public bool SaveBinAllwaysToBD { get; set; }

        /// <summary>
        /// CreateDate takes the local clock when the object is built. ModifyDate is set to MinValue
        /// to mark the file as not yet modified. MetaData starts empty, so Add calls work at once.
        /// </summary>
        public objFile()
        {
            MetaData = new List<objFileMetaData>();
            CreateDate = System.DateTime.Now;
            ModifyDate = DateTime.MinValue;
            ButtonSendReviewActive = true;
            ButtonApproveRejectActive = true;
        }

        /// <summary>
        /// These string and flag properties are not filled by the constructor and stay null or
        /// false until set.
        /// </summary>
        public string FileType
        { get; set; }
        public string Extension
        { get; set; }
        public string sModifiedByUser
        { get; set; }
        public string sCreatedByUser
        { get; set; }
        public string sCheckOutByUser
        { get; set; }
        public string tmpLocalFilePath
        { get; set; }
        public bool CheckOutSession
        { get; set; }
        public string FileApplication
        { get; set; }
        public string FileOpenArguments
        { get; set; }
        public int IDFileCategory
        { get; set; }
        public string Keywords
        { get; set; }

        /// <summary>
        /// Returning Name means any code that formats the object as text shows the file name. A
        /// file with no Name gives null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// The member names are spelled like the properties they refer to, so renaming such a
        /// property also means renaming its member here to keep lookups by name working.
        /// </summary>
        public enum PropNames
        {
            IDFile, Name, IDFileClassification, IDFileType, IDFileExtension, Description, FileURL, HaveBinary, File,
            BinarySize, SizeFormated, IDFileEntry, IDWRuleSet, CreatedByUser, CreateDate, ModifiedByUser, ModifyDate,

            FileIcon, CheckOut, Deleted, IDFileControl, CheckOutByUser, CheckOutDate, MachineName, FileFullPath, IsModel, IsAutoFill,
            IDFileModelStatus, Extension, sModifiedByUser, sCreatedByUser, FileType,

            IDFileCategory, Keywords, Category, Classification, FileTypeName

        }
    }
}
