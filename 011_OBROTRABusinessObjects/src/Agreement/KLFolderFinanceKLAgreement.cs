/*
 * Maps the KLFolderFinanceKLAgreement table for LINQ to SQL, linking an agreement id to a folder
 * id with an optional end date.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Agreement
{
    [Table(Name = "KLFolderFinanceKLAgreement")]
    public class KLFolderFinanceKLAgreement
    {
        [Column]
        public int? IDKLAgreement { get; set; }

        [Column]
        public int? IDKLFolder { get; set; }

        [Column]
        public DateTime? EndDate { get; set; }

        public KLFolderFinanceKLAgreement()
        {

        }
    }
}
