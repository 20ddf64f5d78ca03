/*
 * Holds four integer limits as compile-time constants; callers in other assemblies embed these
 * values, so changing one requires rebuilding them.
 */
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using OBROTRA.DataAccess.License;

namespace OBROTRA.BusinessEntities.License
{
    public class LicenseConstants
    {
        public const int FREE_TASK_LIMIT = 1000;

        public const int FREE_EXPENSE_LIMIT = 500;

        public const int FREE_CLIENT_LIMIT = 50;

        public const int FREE_DEFAULT_LIMIT = 100;
    }

}
