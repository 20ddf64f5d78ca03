/*
 * Maps document series rows returned by DocumentoDataAccess into Serie objects and sends updates
 * back through it. SerieGetAll reads every row into a list. SerieGetByID reads only the first row
 * and fills extra columns that SerieGetAll leaves unset. Both skip any column holding DBNull, so
 * that property keeps whatever the Serie constructor or its type default gives it. Every column
 * named here must exist in the result set, because GetOrdinal throws when a name is missing.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.DataAccess.Documento;

namespace OBROTRA.BusinessEntities.Documento
{
    public class SerieBusinessRules
    {
        /// <summary>
        /// Returns an empty list, not null, when the query yields no rows. Letra, FraseCobranca,
        /// FraseIVA, FormatoNumeracao and ResetNumeracao are not read here, so objects in this list
        /// carry defaults for them.
        /// </summary>
        public static List<Serie> SerieGetAll()
        {
            List<Serie> listSerie = new List<Serie>();

            // The using block disposes the reader after the loop, and also when a cast throws
            // partway through a row.
            using (IDataReader dataReader = DocumentoDataAccess.SerieGetAll())
            {
                while (dataReader.Read())
                {
                    var obj = new Serie();

                    // GetInt32 and GetString throw on DBNull, so each read is guarded; a null
                    // SerieID, for example, leaves obj.SerieID at its default.
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("SerieID")))
                        obj.SerieID = dataReader.GetInt32(dataReader.GetOrdinal("SerieID"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("TipoDocumentoID")))
                        obj.TipoDocumentoID = dataReader.GetInt32(dataReader.GetOrdinal("TipoDocumentoID"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Nome")))
                        obj.Nome = dataReader.GetString(dataReader.GetOrdinal("Nome"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumPrimeira")))
                        obj.NumPrimeira = dataReader.GetInt32(dataReader.GetOrdinal("NumPrimeira"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumOriginais")))
                        obj.NumOriginais = dataReader.GetInt32(dataReader.GetOrdinal("NumOriginais"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumDuplicados")))
                        obj.NumDuplicados = dataReader.GetInt32(dataReader.GetOrdinal("NumDuplicados"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumTriplicados")))
                        obj.NumTriplicados = dataReader.GetInt32(dataReader.GetOrdinal("NumTriplicados"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Slogan")))
                        obj.Slogan = dataReader.GetString(dataReader.GetOrdinal("Slogan"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("ObsDef")))
                        obj.ObsDef = dataReader.GetString(dataReader.GetOrdinal("ObsDef"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("TextoAssinatura")))
                        obj.TextoAssinatura = dataReader.GetString(dataReader.GetOrdinal("TextoAssinatura"));

                    listSerie.Add(obj);
                }
            }
            return listSerie;
        }

        /// <summary>
        /// Returns null when no row matches idSerie; any rows after the first are ignored.
        /// </summary>
        public static Serie SerieGetByID(int idSerie)
        {
            // The return inside the using block still disposes the reader before the Serie reaches
            // the caller.
            using (IDataReader dataReader = DocumentoDataAccess.SerieGetByID(idSerie))
            {
                if (dataReader.Read())
                {
                    var obj = new Serie();
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("SerieID")))
                        obj.SerieID = dataReader.GetInt32(dataReader.GetOrdinal("SerieID"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("TipoDocumentoID")))
                        obj.TipoDocumentoID = dataReader.GetInt32(dataReader.GetOrdinal("TipoDocumentoID"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Nome")))
                        obj.Nome = dataReader.GetString(dataReader.GetOrdinal("Nome"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumPrimeira")))
                        obj.NumPrimeira = dataReader.GetInt32(dataReader.GetOrdinal("NumPrimeira"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumOriginais")))
                        obj.NumOriginais = dataReader.GetInt32(dataReader.GetOrdinal("NumOriginais"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumDuplicados")))
                        obj.NumDuplicados = dataReader.GetInt32(dataReader.GetOrdinal("NumDuplicados"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("NumTriplicados")))
                        obj.NumTriplicados = dataReader.GetInt32(dataReader.GetOrdinal("NumTriplicados"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Slogan")))
                        obj.Slogan = dataReader.GetString(dataReader.GetOrdinal("Slogan"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("ObsDef")))
                        obj.ObsDef = dataReader.GetString(dataReader.GetOrdinal("ObsDef"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("TextoAssinatura")))
                        obj.TextoAssinatura = dataReader.GetString(dataReader.GetOrdinal("TextoAssinatura"));

                    // The columns from here on are read only by SerieGetByID.
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("Letra")))
                        obj.Letra = dataReader.GetString(dataReader.GetOrdinal("Letra"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("FraseCobranca")))
                        obj.FraseCobranca = dataReader.GetString(dataReader.GetOrdinal("FraseCobranca"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("FraseIVA")))
                        obj.FraseIVA = dataReader.GetString(dataReader.GetOrdinal("FraseIVA"));

                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("FormatoNumeracao")))
                        obj.FormatoNumeracao = dataReader.GetInt32(dataReader.GetOrdinal("FormatoNumeracao"));

                    // The column is read with GetByte and widened to int, so it has to be stored
                    // as a byte-sized type; a stored 3 comes out as the int 3.
                    if (!dataReader.IsDBNull(dataReader.GetOrdinal("ResetNumeracao")))
                        obj.ResetNumeracao = (int)dataReader.GetByte(dataReader.GetOrdinal("ResetNumeracao"));

                    return obj;
                }
                else return null;
            }
        }


        /// <summary>
        /// Hands the whole Serie to DocumentoDataAccess.DocumentSerieUpdate; no check is made here
        /// before the call.
        /// </summary>
        public static void Update(Serie obj)
        {
            DocumentoDataAccess.DocumentSerieUpdate(obj);
        }


    }
}
