/*
 * Builds KLConsole objects from the console data source and fills in their tag parameters. A
 * console is fetched either by profile or by id. Once tags are in its Tags collection,
 * GetTagsParameters loads their settings using the collection's names. GetDataBySql passes a SQL
 * text and name-value pairs to KLConsoleDataAccess and returns an open reader, which the caller
 * must dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBROTRA.DataAccess.KLConsole;
using OBROTRA.Util;
using OBROTRA.Util.Enums;


namespace OBROTRA.BusinessEntities.KLConsole
{
    public class KLConsoleBusinessRules : BaseBusinessRules
    {
        public static KLConsole GetHtmlConsole(EnumUserProfile enumUserProfile)
        {
            // When no row is found the returned console is empty rather than null. Only the first
            // row is read.
            KLConsole Console = new KLConsole();

            using (IDataReader idr = KLConsoleDataAccess.GetHtmlConsole(enumUserProfile))
            {
                if (idr.Read())
                {
                    Console.IDCenConsole = GetDRInt32(idr, "IDCenConsola");
                    // The IDProfileSetup integer is cast directly to EnumUserProfile.
                    Console.enumUserProfile = (EnumUserProfile)GetDRInt32(idr, "IDProfileSetup");
                    Console.Title = GetDRString(idr, "Title");
                    Console.Html = GetDRString(idr, "HTML");
                }
            }
            return Console;
        }
        public static KLConsole GetHtmlConsole(int idConsole)
        {
            KLConsole Console = new KLConsole();

            using (IDataReader idr = KLConsoleDataAccess.GetHtmlConsole(idConsole))
            {
                if (idr.Read())
                {
                    // Unlike the profile overload, this overload leaves enumUserProfile at its
                    // default.
                    Console.IDCenConsole = GetDRInt32(idr, "IDCenConsola");
                    Console.Title = GetDRString(idr, "Title");
                    Console.Html = GetDRString(idr, "HTML");
                }
            }
            return Console;
        }
        /// <summary>
        /// GetTagsParameters
        /// </summary>
        /// <param name="console"></param>
        public static void GetTagsParameters(KLConsole console)
        {
            KLConsoleTag tag;
            using (IDataReader idr = KLConsoleDataAccess.GetTagsConsole(console.Tags.GetNames()))
            {

                while (idr.Read())
                {
                    // Each row's Tag value selects the matching entry of console.Tags, and that
                    // entry is filled in place.
                    tag = console.Tags[GetDRString(idr, "Tag")];
                    tag.Tag = GetDRString(idr, "Tag");
                    tag.Format = GetDRString(idr, "Format");
                    tag.Data = GetDRString(idr, "Data");
                    tag.TagToInsert = GetDRString(idr, "TagToInsert");
                    tag.ClassName = GetDRString(idr, "ClassName");
                
                }
            }
        }

        /// <summary>
        /// GetDataBySql
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IDataReader GetDataBySql(string sql, List<KeyValuePair<string, string>> parameters)
        {
            return KLConsoleDataAccess.GetDataBySql(sql, parameters);
        }

    }
}
