/*
 * Returns every mark as a list, straight from MarkDataAccess.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.Mark;
using OBROTRA.BusinessObjects.Mark;

namespace OBROTRA.BusinessEntities.Mark
{
    public class MarkBusinessRules
    {
        public static List<objMark> GetAll()
        {
            return MarkDataAccess.GetAll();
        }
    }
}
