/*
 * Reads and writes Text records through LINQ to SQL, except GetAll, which runs spTextGetAll. Each
 * Database overload opens a new DataContext on db.ConnectionString, so no entity tracking is
 * shared between calls. For that reason Update and both Deletes load the stored row first, change
 * or remove it through that context, and commit with SubmitChanges. Insert and Update stamp the
 * audit user and the local current time before committing.
 */
using System.Data;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using System.Data.Common;

namespace OBROTRA.DataAccess.Text
{
    public class TextDataAccesscs : BaseDataAccess
    {
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }

        public static DataSet GetAll(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTextGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static BusinessObjects.Text.Text Get(int idText)
        {
            return Get(_dbOBROTRA, idText);
        }

        public static BusinessObjects.Text.Text Get(Database db, int idText)
        {
            // FirstOrDefault returns null when no row has the given IDText, so callers must handle
            // a null result.
            System.Data.Linq.DataContext myDataContext = new System.Data.Linq.DataContext(db.ConnectionString);
            var text = from _text in myDataContext.GetTable<BusinessObjects.Text.Text>() where _text.IDText == idText select _text;

            return text.FirstOrDefault();
        }

        public static void Insert(BusinessObjects.Text.Text text, int idUser)
        {
            Insert(_dbOBROTRA, text, idUser);
        }

        public static void Insert(Database db, BusinessObjects.Text.Text text, int idUser)
        {
            System.Data.Linq.DataContext myDataContext = new System.Data.Linq.DataContext(db.ConnectionString);

            // Audit fields are set on the caller's own object before it is queued, so the caller
            // sees the stamped values afterwards.
            text.CreatedByUser = idUser;
            text.CreateDate = System.DateTime.Now;

            myDataContext.GetTable<BusinessObjects.Text.Text>().InsertOnSubmit(text);
            myDataContext.SubmitChanges();
        }

        public static void Update(BusinessObjects.Text.Text text, int idUser)
        {
            Update(_dbOBROTRA, text, idUser);
        }

        public static void Update(Database db, BusinessObjects.Text.Text text, int idUser)
        {
            System.Data.Linq.DataContext myDataContext = new System.Data.Linq.DataContext(db.ConnectionString);

            // Single throws InvalidOperationException when no row, or more than one, has this
            // IDText, so updating a Text that was never saved fails before anything is written.
            BusinessObjects.Text.Text o = (from oform in myDataContext.GetTable<BusinessObjects.Text.Text>()
                                                          where oform.IDText == text.IDText
                                                          select oform).Single();

            ConvertCollection.PropertiesCopy(text, o);
            // Set after PropertiesCopy, so these audit values are the ones submitted whatever the
            // copy carried over.
            o.ModifiedByUser = idUser;
            o.ModifyDate = System.DateTime.Now;
            
            myDataContext.SubmitChanges();
        }

        public static void Delete(BusinessObjects.Text.Text text)
        {
            Delete(_dbOBROTRA, text);
        }

        private static void Delete(Database db, BusinessObjects.Text.Text text)
        {
            System.Data.Linq.DataContext myDataContext = new System.Data.Linq.DataContext(db.ConnectionString);

            // The row is reloaded through this context because DeleteOnSubmit only accepts
            // entities the context tracks; only text.IDText is used, and Single throws if no row
            // matches.
            BusinessObjects.Text.Text o = (from oform in myDataContext.GetTable<BusinessObjects.Text.Text>()
                                      where oform.IDText == text.IDText
                                      select oform).Single();

            myDataContext.GetTable<BusinessObjects.Text.Text>().DeleteOnSubmit(o);
            myDataContext.SubmitChanges();
        }

        public static void Delete(int idText)
        {
            Delete(_dbOBROTRA, idText);
        }

        private static void Delete(Database db, int idText)
        {
            System.Data.Linq.DataContext myDataContext = new System.Data.Linq.DataContext(db.ConnectionString);

            BusinessObjects.Text.Text o = (from oform in myDataContext.GetTable<BusinessObjects.Text.Text>()
                                      where oform.IDText == idText
                                      select oform).Single();

            myDataContext.GetTable<BusinessObjects.Text.Text>().DeleteOnSubmit(o);
            myDataContext.SubmitChanges();
        }

    }  
}
