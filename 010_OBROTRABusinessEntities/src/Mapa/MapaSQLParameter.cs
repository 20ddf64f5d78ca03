/*
 * Holds one parameter of a MapaSQL query, its data type and how its input control is shown,
 * together with a typed list of such parameters. GetMapaSQLColletion creates each instance and
 * copies in every column that is not NULL. It then sets TableName from the owning query and does
 * not set ParamValue. For any NULL column, the value left is the one the constructor set.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Mapa
{
    public class MapaSQLParameter
    {
        #region Private Fields

        /// <summary>
        /// Backing fields; each property below reads and writes its field directly, with no checks.
        /// </summary>
        private int parameterID;
        private int mapaSQLID;
        private string paramName;
        private string columnName;
        private int paramLenght;
        private int displayOrder;
        private string controlLabel;
        private int controlWidth;
        private string paramSQL;
        private Util.Enums.EnumOBROTRADataType dataType;
        private Util.Enums.EnumOBROTRAControlType controlType;
        private string tableName;
        private string paramValue;

        #endregion

        #region Public Properties
        /// <summary>
        /// ID Parameter (PK)
        /// </summary>
        public int IDParameter
        {
            // The loader fills this from the IDMapaSQLParam column.
            get { return parameterID; }
            set { parameterID = value; }
        }

        /// <summary>
        /// Query ID (FK)
        /// </summary>
        public int IDMapaSQL
        {
            // Set from the parameter row's own IDMapaSQL column, which is the same key the loader
            // used to query the parameters of the owning MapaSQL.
            get { return mapaSQLID; }
            set { mapaSQLID = value; }
        }

        /// <summary>
        /// Param Name (i.e.: '@SCS_INI')
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        /// <summary>
        /// Column that binds with parameter
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// Param len
        /// </summary>
        public int ParamLenght
        {
            get { return paramLenght; }
            set { paramLenght = value; }
        }

        /// <summary>
        /// Order of apperance 
        /// </summary>
        public int DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }

        /// <summary>
        /// Label place near parameter control
        /// </summary>
        public string ControlLabel
        {
            get { return controlLabel; }
            set { controlLabel = value; }
        }

        /// <summary>
        /// Control width int pixels
        /// </summary>
        public int ControlWidth
        {
            get { return controlWidth; }
            set { controlWidth = value; }
        }

        /// <summary>
        /// SQL character expression that returns a list of options
        /// </summary>
        public string ParamSQL
        {
            get { return paramSQL; }
            set { paramSQL = value; }
        }

        /// <summary>
        /// Represents parameter data type
        /// </summary>
        public Util.Enums.EnumOBROTRADataType DataType
        {
            // Loaded by a plain cast from the IDKSIDataType column.
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// Represents parameter control type i.e.: Datetimepicker or Combobox
        /// </summary>
        public Util.Enums.EnumOBROTRAControlType ControlType
        {
            // Loaded by a plain cast from IDKSIControlType, so any integer is accepted, including
            // one with no named member.
            get { return controlType; }
            set { controlType = value; }
        }

        public string ParamValue
        {
            // Starts as an empty string and is not filled by GetMapaSQLColletion, so it holds a
            // value only after a caller assigns one.
            get { return paramValue; }
            set { paramValue = value; }

        }
        #endregion

        #region Public Properties

        public string TableName
        {
            // Copied from the owning MapaSQL's trimmed TableName when the parameter is built, so
            // all parameters of one query carry the same value.
            get { return tableName; }
            set { tableName = value; }

        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of MapaSQLParameter
        /// </summary>
        public MapaSQLParameter()
        {
            // IDs start at -1, so a parameter whose ID columns were NULL reports -1 rather than 0.
            // Strings start empty, not null.
            parameterID = -1;
            mapaSQLID = -1;
            paramName = "";
            columnName = "";
            paramLenght = 0;
            displayOrder = 0;
            controlLabel = "";
            controlWidth = 0;
            paramSQL = "";
            // The data type defaults to Number and the control type to None, and a parameter left
            // at None is skipped by MapaSQLCollection.CountParameterControls.
            dataType = OBROTRA.Util.Enums.EnumOBROTRADataType.Number;
            controlType = OBROTRA.Util.Enums.EnumOBROTRAControlType.None;
            tableName = "";
            paramValue = "";
        }
        #endregion
    }


    /// <summary>
    /// Typed list of MapaSQLParameter on top of CollectionBase. Add returns the zero-based index at
    /// which the parameter was stored, and the indexer casts the stored object back to
    /// MapaSQLParameter on read.
    /// </summary>
    public class MapaSQLParameterCollection : System.Collections.CollectionBase
    {				

        //Constructor

        public MapaSQLParameterCollection() 
        {
        }

        /// <summary>
        /// Public Methods
        /// </summary>
        public int Add(MapaSQLParameter parameter) 
        {    
            return List.Add(parameter); 
        }     

        public void Insert(int index, MapaSQLParameter parameter) 
        {    
            List.Insert(index,parameter); 
        }
        public void Remove(MapaSQLParameter parameter) 
        {    
            List.Remove(parameter); 
        }    
        public bool Contains(MapaSQLParameter parameter) 
        {   
            return List.Contains(parameter);    
        } 

        public MapaSQLParameter this[int index] 
        {    
            get { return ((MapaSQLParameter)List[index]); }
            set { List[index] = value; }
        }
    }
}
