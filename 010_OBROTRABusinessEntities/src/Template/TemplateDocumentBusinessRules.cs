/*
 * Gives access to document templates, their categories and their classifications, mostly by
 * passing calls straight to TemplateDocumentDataAccess. TemplateDocumentGet is the exception: it
 * loads the header and then fetches its lines in a second call.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.DataAccess.Template;

namespace OBROTRA.BusinessEntities.Template
{
    public class TemplateDocumentBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Returns an empty TemplateDocument rather than null when the id is not found, so callers
        /// can read properties without a null check. Lines are loaded only for a found document,
        /// using the id carried by the loaded record.
        /// </summary>
        public static TemplateDocument TemplateDocumentGet(int idTemplateDocument)
        {
            TemplateDocument templateDocument = new TemplateDocument();
            TemplateDocument templateDocumentTemp = TemplateDocumentDataAccess.TemplateDocumentGet(idTemplateDocument);
            if (templateDocumentTemp != null)
            {
                templateDocument = templateDocumentTemp;
                templateDocument.TemplateDocumentLine = TemplateDocumentDataAccess.TemplateDocumentLineGet(templateDocument.IDTemplateDocument);
            }
            return templateDocument;
        }

        public static System.Data.DataSet TemplateDocumentAll(string cultureKey)
        {
            System.Data.DataSet dt = TemplateDocumentDataAccess.TemplateDocumentAll(cultureKey);
            return dt;
        }

        public static void TemplateDocumentSave(TemplateDocument templateDocument, int idUser)
        {
            TemplateDocumentDataAccess.TemplateDocumentSave(templateDocument, idUser);
        }

        public static void TemplateDocumentDelete(int idTemplateDocument)
        {
            TemplateDocumentDataAccess.TemplateDocumentDelete(idTemplateDocument);
        }

        public static List<Category> CategoryGetAll()
        {
            return TemplateDocumentDataAccess.CategoryGetAll();
        }

        public static List<Classification> ClassificationGetAll()
        {
            return TemplateDocumentDataAccess.ClassificationGetAll();
        }
    }
}
