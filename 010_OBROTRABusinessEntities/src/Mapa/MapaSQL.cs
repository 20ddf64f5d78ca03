/*
 * Describes one query of a map: its SQL text, order, result table name and the parent table with
 * parent and child key columns, plus a parameter collection and a column-format collection. The
 * constructor sets every string to "" and creates both collections, so they can be read without
 * null checks until a setter replaces them. The query type starts as NaoEditavel.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Mapa
{
	#region MapaSQL

	/*THIS IS A BUSINESS ENTITY*/

	public class MapaSQL
	{
		#region Variables
		/// <summary>
		/// Starts at -1 in the constructor.
		/// </summary>
		int mapaSQLID;
        EnumSQLType sqlType;
		int ordem;
		string sSQL;
		string tableName;
		string parentTable;
		/// <summary>
		/// parentKey and childKey are kept as a pair alongside parentTable; this class does not
		/// check that they are set together.
		/// </summary>
		string parentKey;
		string childKey;
		MapaSQLParameterCollection parameterCollection;
        MapaSQLColumnFormatColletion columnFormatColletion;
		#endregion

		#region Construtor
		/*THIS HOLDS THE DEFAULT VALUES*/
		public MapaSQL()
		{
            mapaSQLID = -1;
            ordem = 0;
            sSQL = "";
            tableName = "";
            parentTable = "";
            parentKey = "";
            childKey = "";
			// Created here so a new query reports no parameters rather than throwing; the
			// ParameterCollection setter can still replace it with null.
			parameterCollection = new MapaSQLParameterCollection();
            columnFormatColletion = new MapaSQLColumnFormatColletion();
            sqlType = EnumSQLType.NaoEditavel;   //NAO EDITAVEL	
		}
		#endregion

		#region Propriedades

		public int IDMapaSQL
		{
			get
			{
				return mapaSQLID;
			} 
			set
			{
				mapaSQLID = value;
			} 
		}

		public int Ordem
		{
			get
			{
				return ordem;
			} 
			set
			{
				ordem = value;
			} 
		}

		public string SQL
		{
			get
			{
				return sSQL;
			} 
			set
			{
				sSQL = value;
			} 
		}

		public string TableName
		{
			get
			{
				return tableName;
			} 
			set
			{
				tableName = value;
			} 

		}

		public string ParentTable
		{
			get
			{
				return parentTable;
			} 

			set
			{
				parentTable = value;
			} 
		}

		public string ParentKey
		{
			get
			{
				return parentKey;
			} 
			set
			{
				parentKey = value;
			} 
		}

		public string ChildKey
		{	
			get
			{
				return childKey;
			} 
            
			set
			{
				childKey = value;
			} 
		}
        
		public MapaSQLParameterCollection ParameterCollection 
		{
			get
			{
				return parameterCollection;
			}

			set
			{
				parameterCollection = value;
			} 			 
		}

        public EnumSQLType MapaSQLType
        {
            get
            {
                return sqlType;
            }

            set
            {
                sqlType = value;
            }
        }

        public MapaSQLColumnFormatColletion ColumnsFormat
        {
            get
            {
                return columnFormatColletion;
            }

            set
            {
                columnFormatColletion = value;
            }
        }

        /// <summary>
        /// The constructor does not set this, so it is 0 until assigned.
        /// </summary>
        public int Level { get; set; }
        

		#endregion
		
    }
	#endregion
}
