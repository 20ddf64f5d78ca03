/*
 * Maps one row of the UserOBROTRASetting table for LINQ to SQL. Each [Column] property maps to the
 * column of the same name, and the key marks row identity for updates and deletes.
 */
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Setting
{
    [Table(Name = "UserOBROTRASetting")]
    public class objUserOBROTRASetting
    {
        [Column(IsPrimaryKey = true)]
        public int IDUserOBROTRASetting { get; set; }
        [Column]
        public int IDUser { get; set; }
        [Column]
        public int IDKSISetting { get; set; }
        [Column]
        public string Value { get; set; }
    }
}
