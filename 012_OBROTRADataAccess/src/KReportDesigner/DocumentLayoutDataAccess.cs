namespace OBROTRA.DataAccess.KReportDesigner {

    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using OBROTRA.BusinessObjects.KReportDesigner;

    /// <summary>
    /// A LINQ to SQL context over the DocumentLayout table. Every write method calls SubmitChanges
    /// at once, so each call is its own unit of work.
    /// </summary>
    public class DocumentLayoutDataAccess : DataContext {

        #region Constructors


        /// <summary>
        /// The constructor from the DataContext Class.
        /// </summary>
        public DocumentLayoutDataAccess(string connectionString)
            : base(connectionString) {

        }

        #endregion

        #region Methods



        /// <summary>
        /// Gets all DocumentLayout (KLeX) from the database.
        /// </summary>
        /// <returns>The list of DocumentLayout (KLeX).</returns>
        public List<DocumentLayout> Get() {
            Table<DocumentLayout> _Table = GetTable<DocumentLayout>();
            return (from documentLayout in _Table select documentLayout).ToList();
        }

        /// <summary>
        /// Inserts a new Document Layout in the database.
        /// </summary>
        /// <param name="documentLayout">The new Document Layout.</param>
        public void Insert(DocumentLayout documentLayout) {
            DocumentLayout _DocumentLayout = documentLayout;
            // The passed-in object is the one that gets inserted, so its CreateDate is overwritten
            // on the caller's instance.
            _DocumentLayout.CreateDate = System.DateTime.Now;
            GetTable<DocumentLayout>().InsertOnSubmit(_DocumentLayout);
            this.SubmitChanges();
        }

        /// <summary>
        /// Method to update a existing DocumentLayout in the database.
        /// </summary>
        /// <param name="documentLayout">The DocumentLayout to update.</param>
        public void Update(DocumentLayout documentLayout) {
            // Single throws if the id matches no row or more than one row. Only LayoutFile and
            // ModifyDate are copied from the argument, and its other fields are ignored.
            DocumentLayout _DocumentLayout = GetTable<DocumentLayout>().Single(o => o.IDDocumentLayout == documentLayout.IDDocumentLayout);

            _DocumentLayout.LayoutFile = documentLayout.LayoutFile;
            _DocumentLayout.ModifyDate = System.DateTime.Now;
            this.SubmitChanges();
        }

        /// <summary>
        /// Delete a DocumentLayout from the database.
        /// </summary>
        /// <param name="documentLayout">The Document Layout to delete.</param>
        public void Delete(DocumentLayout documentLayout) {
            // The row is reloaded by id before it is deleted, because the argument is not attached
            // to this context. As with Update, a missing id throws.
            DocumentLayout _DocumentLayout = GetTable<DocumentLayout>().Single(o => o.IDDocumentLayout == documentLayout.IDDocumentLayout);
            GetTable<DocumentLayout>().DeleteOnSubmit(_DocumentLayout);
            this.SubmitChanges();
        }

        #endregion
    }
}
