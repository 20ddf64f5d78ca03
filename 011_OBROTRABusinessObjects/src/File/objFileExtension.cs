/*
 * Holds a file extension and its icon. FileIcon is an array of nullable bytes, so each element can
 * itself be null, unlike in a plain byte[].
 */
using System;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileExtension
    {
        public int IDFileExtension { get; set; }
        public string FileExtension { get; set; }
        public Nullable<byte>[] FileIcon { get; set; }
    }
}
