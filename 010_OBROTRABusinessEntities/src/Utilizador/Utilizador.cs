/*
 * Holds one user's account data, whose fields carry Portuguese names, as plain settable properties
 * with no checks on the values. The constructor gives every string field an empty value and most
 * integer fields -1, so callers can tell an unset field from a loaded one. IDProfile, CreateDate,
 * CheckUser, Setup, LoginDomain, Domain and Settings are not set there, so they keep the language
 * defaults: zero, DateTime.MinValue, null and false.
 */
using System;
using OBROTRA.BusinessEntities.Setting;

namespace OBROTRA.BusinessEntities.Utilizador
{
    public class Utilizador
    {
        private string appUser;
        private string winUser;
        private string nome;
        private string senha;
        private string email;
        private string observacoes;
        private string contacto;
        private int categoria;
        private int iDUtilizador;
        private int entrada;
        private int mudaPwd;
        private int defPode;
        private int eGrupo;
        private int prioridade;
        private int registo;
        private bool advogado;
        private int idAdvogado;
        private int iIDUSerSession;
        /// <summary>
        /// The value -1 marks "not set" for the numeric fields, including both ids. Code that reads
        /// an instance should compare against -1, not 0, to detect a user that was never loaded.
        /// </summary>
        public Utilizador()
        {
            appUser = "";
            winUser = "";
            nome = "";
            senha = "";
            categoria = -1;
            email = "";
            observacoes = "";
            contacto = "";
            iDUtilizador = -1;
            entrada = -1;
            mudaPwd = -1;
            defPode = -1;
            eGrupo = -1;
            prioridade = -1;
            registo = -1;
            advogado = false;
            idAdvogado = -1;
            iIDUSerSession = -1;
            // Profile starts at None while IDProfile stays 0, so the two are not kept in step by
            // this class. Setting one does not update the other.
            Profile = OBROTRA.Util.Enums.EnumUserProfile.None;
            EntitySigla = "";
            IDLanguage = 1; //default Portuguese
            IsActive = false;
            SaveAllFilesKL = false;
            IsWebUserOnly = false;
        }

        public string AppUser
        {
            get { return appUser; }
            set { appUser = value; }
        }

        public string WinUser
        {
            get { return winUser; }
            set { winUser = value; }
        }

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }
        public int Categoria
        {
            get { return categoria; }
            set { categoria = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string Observacoes
        {
            get { return observacoes; }
            set { observacoes = value; }
        }
        public string Contacto
        {
            get { return contacto; }
            set { contacto = value; }
        }
        public int IDUtilizador
        {
            get { return iDUtilizador; }
            set { iDUtilizador = value; }
        }
        public int Entrada
        {
            get { return entrada; }
            set { entrada = value; }
        }
        public int MudaPwd
        {
            get { return mudaPwd; }
            set { mudaPwd = value; }
        }
        public int DefPode
        {
            get { return defPode; }
            set { defPode = value; }
        }
        public int EGrupo
        {
            get { return eGrupo; }
            set { eGrupo = value; }
        }
        public int Prioridade
        {
            get { return prioridade; }
            set { prioridade = value; }
        }
        public int Registo
        {
            get { return registo; }
            set { registo = value; }
        }
        public bool Advogado
        {
            get { return advogado; }
            set { advogado = value; }
        }
        public int IDAdvogado
        {
            get { return idAdvogado; }
            set { idAdvogado = value; }
        }
        public int IDUserSession
        {
            get { return iIDUSerSession; }
            set { iIDUSerSession = value; }
        }

        /// <summary>
        /// Auto-properties from here on have no backing fields of their own. Only those assigned in
        /// the constructor start at non-language defaults.
        /// </summary>
        public OBROTRA.Util.Enums.EnumUserProfile Profile { get; set; }

        public int IDProfile { get; set; }
        public string EntitySigla { get; set; }
        public string CheckUser { get; set; }
        public DateTime CreateDate { get; set; }
        public bool Setup { get; set; }
        public int IDLanguage { get; set; }
        public bool AllowCollectData { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Settings starts as null, so it must be assigned before any setting is read from it.
        /// </summary>
        public SettingCollection Settings { get; set; }
        public bool SaveAllFilesKL { get; set; }
        public bool ShowReportToUsage { get; set; }
        public string LoginDomain { get; set; }
        public string Domain { get; set; }
        /// <summary>
        /// Filled from the IsWebUser column by the loader in UserBusinessRules when that loader
        /// produces its objects.
        /// </summary>
        public bool IsWebUserOnly { get; set; }
    }
}
