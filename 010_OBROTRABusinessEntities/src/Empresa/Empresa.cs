/*
 * Holds one company's identity, address, contact, PIN, country and currency data as plain get/set
 * properties, with no validation or behaviour.
 */
namespace OBROTRA.BusinessEntities.Empresa
{
	/// <summary>
	/// Summary description for EmpresaBusinessRules.
	/// </summary>
	public class Empresa
	{
		private int iDEmpresa;
		private int empresaGrupo;
		private string empresaNome;
		private string empresaBaseDados;
		private string numeroContribuinte;
		private int pinid;
		private string pin;
		private string pin2;
		private string morada;
		private string localidade;
		private string codigoPostal;
		private string codigoPostalLocalidade;
		private string fax;
		private string telefone;
		private string homePage;
		private string email;
		private string logotipo;
		private int pais;
		private int moedaID;

		/// <summary>
		/// Every integer ID starts at -1 and every string at empty, so an unset backing field reads
		/// as -1 or "" rather than 0 or null. The three auto-properties are not set here, so they
		/// start as false and null.
		/// </summary>
		public Empresa()
		{
            iDEmpresa = -1;
			empresaGrupo = -1;
			empresaNome = "";
			empresaBaseDados = "";
			numeroContribuinte = "";
            pinid = -1;
			pin = "";
			pin2 = "";
			morada = "";
			localidade = "";
			codigoPostal = "";
			codigoPostalLocalidade = "";
			telefone = "";
			fax = "";
			homePage = "";
			email = "";
			logotipo = "";
			pais = -1;
			moedaID = -1;
		}

        /// <summary>
        /// CountryIsPT, Country and CountryISO are stored apart from Pais, and nothing here keeps
        /// them consistent with it or with one another.
        /// </summary>
        public bool CountryIsPT { get; set; }

        public string Country { get; set; }

        public string CountryISO { get; set; }

		public int IDEmpresa
		{
			get { return iDEmpresa; }
			set { iDEmpresa = value; }
		}

		public int EmpresaGrupo
		{
			get { return empresaGrupo; }
			set { empresaGrupo = value; }
		}

		public string EmpresaNome
		{
			get { return empresaNome; }
			set { empresaNome = value; }
		}

		public string EmpresaBaseDados
		{
			get { return empresaBaseDados; }
			set { empresaBaseDados = value; }
		}

		/// <summary>
		/// NC reads and writes the numeroContribuinte field.
		/// </summary>
		public string NC
		{
			get { return numeroContribuinte; }
			set { numeroContribuinte = value; }
		}

		public int PinID
		{
			get { return pinid; }
			set { pinid = value; }
		}

		public string PIN
		{
			get { return pin; }
			set { pin = value; }
		}

		public string PIN2
		{
			get { return pin2; }
			set { pin2 = value; }
		}

		public string Morada
		{
			get { return morada; }
			set { morada = value; }
		}

		public string Localidade
		{
			get { return localidade; }
			set { localidade = value; }
		}

		public string CodigoPostal
		{
			get { return codigoPostal; }
			set { codigoPostal = value; }
		}

		public string CodigoPostalLocalidade
		{
			get { return codigoPostalLocalidade; }
			set { codigoPostalLocalidade = value; }
		}

		public string Telefone
		{
			get { return telefone; }
			set { telefone = value; }
		}

		public string Fax
		{
			get { return fax; }
			set { fax = value; }
		}

		public string HomePage
		{
			get { return homePage; }
			set { homePage = value; }
		}

		public string Email
		{
			get { return email; }
			set { email = value; }
		}

		public string Logotipo
		{
			get { return logotipo; }
			set { logotipo = value; }
		}

		public int Pais
		{
			get { return pais; }
			set { pais = value; }
		}

		public int MoedaID
		{
			get { return moedaID; }
			set { moedaID = value; }
		}
	}
}
