using System;
using OBROTRA.BusinessObjects.Text;
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess;
using System.Data;

namespace OBROTRA.BusinessEntities.Text
{
    /// <summary>
    /// This class is a thin pass-through: every method hands its arguments unchanged to the text
    /// data layer.
    /// </summary>
    public class TextBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Get all text
        /// </summary>
        /// <returns>Returns a DataSet</returns>
        public static DataSet GetAll()
        {
            return OBROTRA.DataAccess.Text.TextDataAccesscs.GetAll();
        }

        /// <summary>
        /// Get item by idText
        /// </summary>
        /// <param name="idText">id of the item</param>
        /// <returns>Returns the loaded obj</returns>
        public static OBROTRA.BusinessObjects.Text.Text Get(int idText)
        {
            // The data layer builds the Text object itself, so nothing is mapped at this level.
            return OBROTRA.DataAccess.Text.TextDataAccesscs.Get(idText);
        }

        /// <summary>
        /// Insert into db
        /// </summary>
        /// <param name="text">Object to be inserted into the database</param>
        /// <param name="idText">Id into the database</param>
        public static void Insert(OBROTRA.BusinessObjects.Text.Text text, int idText)
        {
            // Both the object and a separate id are passed, so the id given here is what
            // identifies the record in the database.
            OBROTRA.DataAccess.Text.TextDataAccesscs.Insert(text, idText);
        }

        /// <summary>
        /// Update db now
        /// </summary>
        /// <param name="text">Object to update in the database</param>
        /// <param name="idText">Id into the database</param>
        public static void Update(OBROTRA.BusinessObjects.Text.Text text, int idText)
        {
            OBROTRA.DataAccess.Text.TextDataAccesscs.Update(text, idText);
        }

        /// <summary>
        /// Delete methods
        /// </summary>
        public static void Delete(OBROTRA.BusinessObjects.Text.Text text)
        {
            OBROTRA.DataAccess.Text.TextDataAccesscs.Delete(text);
        }
        /// <summary>
        /// This overload deletes by identifier alone, for callers that have no loaded object.
        /// </summary>
        public static void Delete(int idText)
        {
            OBROTRA.DataAccess.Text.TextDataAccesscs.Delete(idText);
        }
    }
}
