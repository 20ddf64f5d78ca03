/*
 * Declares plain value types in several namespaces: enums naming control kinds and data input
 * kinds, enums for listing formats, listings and sales grouping, and field-only structs that hold
 * pin records.
 */
using System;

namespace OBROTRA.BusinessEntities.Centro
{

	public enum EnumControlTipo
	{
		TextBox,
		ComboBox,
		CheckBox,
		TextBoxMultiline,
		RichTextBox,
		DateTime,
		Decimal
	}


	//------------------------------------------------------

	public enum EnumDadosTipo
	{
		Qualquer,
		ApenasTexto,
		ApenasDigitos,
		Numero,
		Email,
		URL,
		Moeda,
		DataHora,
		Password,
		Decimal,
		Data
	}
}

namespace OBROTRA.BusinessEntities.Mapa
{
	/// <summary>
	/// Plantilhas a utilizar nas listagens
	/// </summary>
	public enum EnumListagensFormato
	{
		/// <summary>
		/// The values here start at 1, so a default or zero value of this enum matches no named
		/// member.
		/// </summary>
		A4 = 1,
		Talao = 2
	}

	//------------------------------------------------------

	public enum EnumListagens
	{
		MapaEstatisticas = 1,
		FechoDiaVendas = 2,
		FechoDiaResumo = 3
	}

	//------------------------------------------------------

	public enum EnumVendasAgrupamento
	{
		Produto = 1,
		SubFamilia = 2,
		Familia = 3,
		Grupo = 4
	}
}

namespace OBROTRA.BusinessEntities.Pin
{
	public struct PinData
	{
		public int PinID;
		public string Pin;
		public int Principal;
		/// <summary>
		/// Dates are held as strings, so any parsing or format checks fall to the code that fills
		/// or reads these fields.
		/// </summary>
		public string DataInicio;
		public string DataFim;
		public string Chave;
	}

    public struct Pin2Data
    {
        public int Pin2ID;
        public string Pin2;
        public string DataRegisto;
        public string DataUltimoAcesso;
        public string DataLimite;
        public string NomeComputador;
    }
}


namespace OBROTRA.BusinessEntities.PinKL
{
	/// <summary>
	/// This struct has the same fields as PinData in the Pin namespace but is a separate type, so a
	/// value moves between the two only by copying each field.
	/// </summary>
	public struct PinData
	{
		public int PinID;
		public string Pin;
		public int Principal;
		public string DataInicio;
		public string DataFim;
		public string Chave;
	}
}
