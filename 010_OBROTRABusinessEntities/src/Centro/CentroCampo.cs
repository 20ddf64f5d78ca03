namespace OBROTRA.BusinessEntities.Centro
{
	/// <summary>
	/// Summary description for CentroCampo.
	/// </summary>
	public class CentroCampo
	{
		#region VARIABLES
		private int campoID;
		private int formID;
		private int ordem;
		private string nome;
		private string campo;
		private string label;
		private int tipo;
		private int comprimento;
		private string sql;
		private string dependente;
		private int obrigatorio;
		private int tipoDados;
		private int locked;
		private bool visible;
		private string defaultValue;
		private string valor;
		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Default constructor
		/// </summary>
		public CentroCampo()
		{
			this.campoID = -1;
			this.formID = -1;
			ordem = 0;
			nome = "";
			campo = "";
			label = "";
			tipo = 0;
			comprimento = 0;
			sql = "";
			dependente = "";
			obrigatorio = 0;
			tipoDados = 0;
			locked = 0;
			this.valor = "";
		}
		#endregion

		#region Getters / Setters
		/// <summary>
		/// The campoID intance variable
		/// </summary>
		public int IDCampo
		{
			set
			{
				campoID = value;
			}
			get
			{
				return campoID;
			}
		}

		/// <summary>
		/// The formID intance variable
		/// </summary>
		public int IDForm
		{
			set
			{
				formID = value;
			}
			get
			{
				return formID;
			}
		}
		/// <summary>
		/// The ordem intance variable
		/// </summary>
		public int Ordem
		{
			set
			{
				ordem = value;
			}
			get
			{
				return ordem;
			}
		}
		/// <summary>
		/// The nome instance variable
		/// </summary>
		public string Nome
		{
			set
			{
				nome = value;
			}
			get
			{
				return nome;
			}
		}

		/// <summary>
		/// The campo instance variable
		/// </summary>
		public string Campo
		{
			set
			{
				campo = value;
			}
			get
			{
				return campo;
			}
		}
		/// <summary>
		/// The label instance variable
		/// </summary>
		public string Label
		{
			set
			{
				label = value;
			}
			get
			{
				return label;
			}
		}
		/// <summary>
		/// The tipo instance variable
		/// </summary>
		public int Tipo
		{
			set
			{
				tipo = value;
			}
			get
			{
				return tipo;
			}
		}
		/// <summary>
		/// The comprimento instance variable
		/// </summary>
		public int Comprimento
		{
			set
			{
				comprimento = value;
			}
			get
			{
				return comprimento;
			}
		}
		/// <summary>
		/// The sql instance variable
		/// </summary>
		public string SQL
		{
			set
			{
				sql = value;
			}
			get
			{
				return sql;
			}
		}
		/// <summary>
		/// The dependente instance variable
		/// </summary>
		public string Dependente
		{
			set
			{
				dependente = value;
			}
			get
			{
				return dependente;
			}
		}
		/// <summary>
		/// The obrigatorio instance variable
		/// </summary>
		public int Obrigatorio
		{
			set
			{
				obrigatorio = value;
			}
			get
			{
				return obrigatorio;
			}
		}
		/// <summary>
		/// The tipoDados instance variable
		/// </summary>
		public int TipoDados
		{
			set
			{
				tipoDados = value;
			}
			get
			{
				return tipoDados;
			}
		}
		/// <summary>
		/// The locked instance variable
		/// </summary>
		public int Locked
		{
			set
			{
				locked = value;
			}
			get
			{
				return locked;
			}
		}
		/// <summary>
		/// The valor instance variable
		/// </summary>
		public string Valor
		{
			set
			{
				valor = value;
			}
			get
			{
				return valor;
			}
		}
		/// <summary>
		/// The Visible instance variable
		/// </summary>
		public bool Visible
		{
			set
			{
				visible = value;
			}
			get
			{
				return visible;
			}
		}
		/// <summary>
		/// The defaultValue instance variable
		/// </summary>
		public string DefaultValue
		{
			set
			{
				defaultValue = value;
			}
			get
			{
				return defaultValue;
			}
		}
		#endregion
	}
}
