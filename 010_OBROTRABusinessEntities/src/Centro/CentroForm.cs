/*
 * Property bag for a form with integer IDs, text settings and the collection of its fields. The
 * constructor sets every int to -1 and every string to empty, so none starts null; only the
 * setters can change that.
 */
using System;

namespace OBROTRA.BusinessEntities.Centro
{
	/// <summary>
	/// Summary description for CentroForm.
	/// </summary>
	public class CentroForm
	{
		private int iDForm;
		private int iDUtilizador;		
		private string tabela;
		/// <summary>
		/// Held as a string, unlike the integer IDs.
		/// </summary>
		private string iDTabela;
		private string titulo;
		private string cenSqlID;
		/// <summary>
		/// SQL text kept as given; nothing here runs or checks it.
		/// </summary>
		private string sql;
		private CentroCamposCollection formCampos;
		private string listaTitulo;
		private string textoInserir;
		private int iDRegisto;
		
		public CentroForm()
		{
			iDForm = -1;
			iDUtilizador = -1;
			tabela = "";
			iDTabela = "";
			titulo = "";
			cenSqlID = "";
			sql = "";
			// Starts as an empty collection so callers can add fields without a null check.
			formCampos = new CentroCamposCollection();
			listaTitulo = "";
			textoInserir = "";
			iDRegisto = -1;
		}

		public int IDForm
		{
			get
			{
				return iDForm;
			}
			set
			{
				iDForm = value;
			}
		}

		public int IDUtilizador
		{
			get
			{
				return iDUtilizador;
			}
			set
			{
				iDUtilizador = value;
			}
		}

		public string Tabela
		{
			get
			{
				return tabela;
			}
			set
			{
				tabela = value;
			}
		}

		public string IDTabela
		{
			get
			{
				return iDTabela;
			}
			set
			{
				iDTabela = value;
			}
		}

		public string Titulo
		{
			get
			{
				return titulo;
			}
			set
			{
				titulo = value;
			}
		}

		public string CenSqlID
		{
			get
			{
				return cenSqlID;
			}
			set
			{
				cenSqlID = value;
			}
		}

		public string SQL
		{
			get
			{
				return sql;
			}
			set
			{
				sql = value;
			}
		}

		public CentroCamposCollection FormCampos
		{
			get
			{
				return formCampos;
			}
			set
			{
				formCampos = value;
			}
		}

		public string ListaTitulo
		{
			get
			{
				return listaTitulo;
			}
			set
			{
				listaTitulo = value;
			}
		}

		public string TextoInserir
		{
			get
			{
				return textoInserir;
			}
			set
			{
				textoInserir = value;
			}
		}

		public int IDRegisto
		{
			get
			{
				return iDRegisto;
			}
			set
			{
				iDRegisto = value;
			}
		}

		/// <summary>
		/// Not set by the constructor, so it starts false.
		/// </summary>
		public Boolean IsBasicList { get; set; }
	}
}
