/*
 * Holds one search filter; SearchBusinessRules reads only its FieldName, FieldValue and Operator
 * when building queries.
 */
namespace OBROTRA.BusinessEntities.Search
{
    using OBROTRA.Util.Enums;

    public class SearchField
    {
        public EnumOBROTRADataType DataType;
        public string FieldName;
        public string FieldNameInDB;
        public string FieldValue;
        public bool IsString;
        public EnumFilterComparisionOperator Operator;
    }
}
