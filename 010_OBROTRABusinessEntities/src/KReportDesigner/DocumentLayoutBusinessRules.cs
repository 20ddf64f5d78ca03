/*
 * Reads and writes DOCUMENTLAYOUT records through DocumentLayoutDataAccess against the
 * KnowledgeGarden database. Each method resolves the connection string and builds a new data
 * access object for that single call, so no data access state is kept between calls.
 */
using System.Collections.Generic;

using OBROTRA.DataAccess.KReportDesigner;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects.KReportDesigner;


namespace OBROTRA.BusinessEntities.KReportDesigner
{
    public class DocumentLayoutBusinessRules : BaseBusinessRules
    {

        #region Properties
        /// <summary>
        /// Evaluated on every access, so each call asks ConnectionManager for the KnowledgeGarden
        /// database again instead of caching it.
        /// </summary>
        private static Database _dbKG { get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.KnowledgeGarden); } }
        #endregion


        /// <summary>
        /// Obtiene todos los registros de DOCUMENTLAYOUT
        /// </summary>
        public static List<DocumentLayout> Get()
        {
            // The data access object is built from the connection string alone; mapping rows to
            // DocumentLayout objects is left to it.
            DocumentLayoutDataAccess documentlayoutDataAccess = new DocumentLayoutDataAccess(_dbKG.ConnectionString);
            return documentlayoutDataAccess.Get();
        }

        /// <summary>
        /// Inserta un registro en DOCUMENTLAYOUT
        /// </summary>
        public static void Insert(DocumentLayout documentLayout)
        {
            DocumentLayoutDataAccess documentlayoutDataAccess = new DocumentLayoutDataAccess(_dbKG.ConnectionString);
            documentlayoutDataAccess.Insert(documentLayout);
        }

        /// <summary>
        /// Actualiza un registro en DOCUMENTLAYOUT
        /// </summary>
        public static void Update(DocumentLayout documentLayout)
        {
            DocumentLayoutDataAccess documentlayoutDataAccess = new DocumentLayoutDataAccess(_dbKG.ConnectionString);

            documentlayoutDataAccess.Update(documentLayout);
        }


        /// <summary>
        /// Elimina fisicamente el registro de la base de datos
        /// </summary>
        public static void Delete(DocumentLayout documentLayout)
        {
            // Deletion is delegated entirely, and the object passed in is handed over as received.
            DocumentLayoutDataAccess documentlayoutDataAccess = new DocumentLayoutDataAccess(_dbKG.ConnectionString);
            documentlayoutDataAccess.Delete(documentLayout);
        }


    }
}
