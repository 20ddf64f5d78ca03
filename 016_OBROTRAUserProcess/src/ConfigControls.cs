/*
 * Static helpers that build and translate the application's tree menus, turn map (report)
 * definitions into filled DataSets, and format the grids that show them. A process-wide set of
 * disabled modules and features is filled through AddModuleDisable and read by the tree loaders to
 * drop map and folder rows. LoadMapasDisponiveis fills a tree with maps and then calls
 * LoadMapaLayoutByUser. Node keys such as IDMapa12 or IDMapa12;IDMapaLayout3 later go to
 * LoadMapaSQL, and the Mapa it returns is run by ProcessaMapa or ProcessaMapaCount and shown
 * through FormatGridColumns and AddSummary.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Collections.Generic;
using Infragistics.Shared;
using System.Collections;
using OBROTRA.ExceptionHandling;
using OBROTRA.Util;
using OBROTRA.BusinessEntities;
using OBROTRA.BusinessEntities.Mapa;

/// <summary>
/// Namespace que agrupa classes relacionadas com a parte da interface do utilizador da aplicação OBROTRA Legal Desk; o Namespace
/// contem tambem algumas classes de propriedade partilhada no projecto.
/// </summary>

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Classe que agrupa funcions partilhadas pelo projecto.
    /// </summary>

    public partial class ConfigControls
    {
        /// <summary>
        /// Set of disabled EnumModule and EnumFeature values, shared by every caller for the life
        /// of the process. The stored value is always true; only key presence is read. Both enum
        /// types share one table, and boxed enums of different types never compare equal, so a
        /// module and a feature with the same numeric value stay separate keys. It must be filled
        /// before LoadMapasDisponiveis or LoadFolderTreeLinks run, since they read it while
        /// creating nodes.
        /// </summary>
        private static Hashtable hModuleFeatDisable = new Hashtable();

        /// <summary>
        /// Set of CustomMap values enabled from configuration; like hModuleFeatDisable it is
        /// static, stores only true, and only key presence carries meaning.
        /// </summary>
        private static Hashtable hCustomMapEnable = new Hashtable();

        /// <summary>
        /// Resource prefix for folder-tree texts, passed to stringTranslateWithPrefix together with
        /// a node key such as N0 or N7 and the database text.
        /// </summary>
        private const string FOLDER_RESOURCE_PREFIX = "FolderTree";

        //modulos e frontOffice
        private const string FOLDER_NODE_PREFIX = "N";

        //mapas
        private const string MAP_RESOURCE_NAME_PREFIX = "Mapa_Name";

        /// <summary>
        /// Resource prefix for map descriptions, paired with the map id in the same way
        /// MAP_RESOURCE_NAME_PREFIX is paired with it for names.
        /// </summary>
        private const string MAP_RESOURCE_DESCRIPTION_PREFIX = "Mapa_Description";

        /// <summary>
        /// Serves both as the node-key prefix for maps (map 12 gets key IDMapa12) and as the name
        /// of the reader column holding the map id, so changing it changes both the keys built and
        /// the column read. LoadMapaSQL strips it back off a key to recover the id.
        /// </summary>
        private const string MAP_NODE_PREFIX = "IDMapa";

        #region Functions Related with Configurations by Aplication

        /// <summary>
        /// Funcao que adiciona um codigo que esta no ficheiro de config para determinar qual modulo para desativar
        /// </summary>

        public static void AddModuleDisable(OBROTRA.Util.Enums.EnumModule eModuleDisable)
        {

            // Adding a module that is already present does nothing; the check avoids the
            // ArgumentException that Hashtable.Add throws on a duplicate key, so configuration may
            // list a module twice.
            if (!hModuleFeatDisable.ContainsKey(eModuleDisable))
            {
                hModuleFeatDisable.Add(eModuleDisable, true);
            }
        }

        /// <summary>
        /// Funcao que adiciona um codigo que esta no ficheiro de config para determinar qual funcionalidade para desativar
        /// </summary>

        public static void AddModuleDisable(OBROTRA.Util.Enums.EnumFeature eFeatureDisable)
        {

            // Same duplicate guard for features, so a repeated feature entry is ignored.
            if (!hModuleFeatDisable.ContainsKey(eFeatureDisable))
            {
                hModuleFeatDisable.Add(eFeatureDisable, true);
            }
        }

        /// <summary>
        /// Funcao que adiciona um custo map que esta no ficheiro de config 
        /// para determinar quais os custommap que devem ser traduzidos
        /// </summary>

        public static void AddCustomMapEnable(CustomMap eCustomMapEnable)
        {
            // Same duplicate guard for custom maps, so repeated configuration entries are ignored.
            if (!hCustomMapEnable.ContainsKey(eCustomMapEnable))
            {
                hCustomMapEnable.Add(eCustomMapEnable, true);
            }
        }

        #endregion

        #region Functions Related with TreeView Menu

        public static void LoadNivel(string eAplicacao, UltraTreeNode uTrNode)
        {
        }

        /// <summary>
        /// Funcao que carrega os Mapas disponiveis na aplicação e que o utilizador pode ver.
        /// </summary>
        /// <param name="eAplicacao">enum que contem os codigos das aplicações existentes</param>
        /// <param name="uWinTree">No de origem (root) do mapa</param>
        /// <param name="idUtilizador">Id do utilizador</param>
        /// <param name="lstComboReports">lista que mantem os links dos ultimo reports visitados pelo utilizador</param>

        public static void LoadMapasDisponiveis(OBROTRA.Util.Enums.EnumAplication eAplicacao, UltraTree uWinTree,
                                                int idUtilizador,
                                                ref List<string> lstComboReports)
        {
            //trabalhar com links
            IDataReader cmD = OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.GetMapas(eAplicacao, idUtilizador,
                                                                                   ResourcesManager.CurrentCulture.Name);
            // The reader comes from GetMapas for the current culture and is disposed in finally
            // even if node creation throws. Rows are consumed in reader order, and a child map is
            // attached only if its parent's node was already added, so parents must come before
            // their children in the result.
            try
            {
                while (cmD.Read())
                {
                    UltraTreeNode uTrNodeNew, uTrChild;
                    StringBuilder str, sRootKey;
                    string sTag, tempName;
                    // Rows with no map id or no name are skipped. When the
                    // JudicialInformationPortal module is disabled, map 5 is skipped; every other
                    // row enters the block below.
                    if (!cmD.IsDBNull(cmD.GetOrdinal(MAP_NODE_PREFIX)) && !cmD.IsDBNull(cmD.GetOrdinal("Nome")))
                        if (!hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumModule.JudicialInformationPortal) ||
                            cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)) != 5)
                        {
                            // With the business feature disabled, maps whose id is in this fixed
                            // list are dropped by continue before any node is created.
                            if (hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumFeature.business))
                                if (
                                    new List<int> { 19, 23, 24, 25, 34, 1000, 3000 }.Contains(
                                        cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX))))
                                    continue;

                    // Map 4000 is left out only when the Biceps feature is disabled; otherwise the
                    // row goes on to node creation.
                    if (!hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumFeature.Biceps) ||
                        cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)) != 4000) //report biceps
                    {
                        // Builds the node key from the prefix and the id, e.g. id 12 gives
                        // IDMapa12. The same key is used whether the map ends up top-level or a
                        // child, and LoadMapaSQL parses it back later.
                        str = new StringBuilder();
                        str.Append(MAP_NODE_PREFIX);
                        str.Append(cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)).ToString());

                        // A null IDMapaPai marks a top-level map, added straight to the tree's
                        // root collection with the Receipt image.
                        if (cmD.IsDBNull(cmD.GetOrdinal("IDMapaPai")))
                        {
                            uTrNodeNew = uWinTree.Nodes.Add(str.ToString(),
                                                            DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_NAME_PREFIX,
                                                                                              cmD.GetInt32(
                                                                                                  cmD.GetOrdinal(
                                                                                                      MAP_NODE_PREFIX)).
                                                                                                  ToString(),
                                                                                              cmD.GetString(
                                                                                                  cmD.GetOrdinal("Nome"
                                                                                                                    )).
                                                                                                  ToString(),
                                                                                              cmD.GetString(
                                                                                                  cmD.GetOrdinal(
                                                                                                      "TranslateNameKey"
                                                                                                      )).ToString()));
                            uTrNodeNew.Override.NodeAppearance.Image = uWinTree.ImageList.Images["Receipt"];
                            // The Tag holds the map description, resolved through the description
                            // prefix and the map id with the Descricao column passed along; child
                            // maps below pass a text built from the parent's Tag instead.
                            uTrNodeNew.Tag = DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_DESCRIPTION_PREFIX,
                                                                               BaseBusinessRules.GetDRInt32(cmD,
                                                                                                            MAP_NODE_PREFIX).
                                                                                   ToString(),
                                                                               BaseBusinessRules.GetDRString(cmD,
                                                                                                             "Descricao"));
                            // Visible and Enabled come from two separate permission checks on
                            // MapaID_<id>; only nodes that pass both are added to lstComboReports.
                            setMapPermission(uTrNodeNew, cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)), idUtilizador);

                            // Entries take the form key;full path, e.g. IDMapa12;<full path of the
                            // node>, and are appended to the caller's list without clearing
                            // earlier entries.
                            if (uTrNodeNew.Visible && uTrNodeNew.Enabled)
                                lstComboReports.Add(uTrNodeNew.Key + ";" + uTrNodeNew.FullPath);
                        }
                        else
                        {
                            // Child map: the parent is looked up by the key IDMapa<IDMapaPai>; if
                            // no such node exists yet, the row is passed over without a node.
                            sRootKey = new StringBuilder();

                            sRootKey.Append(MAP_NODE_PREFIX);
                            sRootKey.Append(cmD.GetInt32(cmD.GetOrdinal("IDMapaPai")).ToString());

                            uTrChild = uWinTree.GetNodeByKey(sRootKey.ToString());

                            if (uTrChild != null)
                            {
                                // tempName is kept because it is both the child node's text and
                                // part of the description text built below.
                                tempName = DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_NAME_PREFIX,
                                                                             cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)).
                                                                                 ToString(),
                                                                             cmD.GetString(cmD.GetOrdinal("Nome")).ToString(),
                                                                             cmD.GetString(
                                                                                 cmD.GetOrdinal("TranslateNameKey"))
                                                                                 .ToString());
                                // Setting the parent's image to Folder here makes every map that
                                // receives a child show as a folder, even though each map node is
                                // first added with the Receipt image.
                                uTrChild.Override.NodeAppearance.Image = uWinTree.ImageList.Images["Folder"];
                                uTrNodeNew = uTrChild.Nodes.Add(str.ToString(), tempName);
                                uTrNodeNew.Override.NodeAppearance.Image = uWinTree.ImageList.Images["Receipt"];

                                // The text passed along for the description is '<parent Tag> -
                                // <child name>', so a child named Q1 under a parent tagged Annual
                                // gets 'Annual - Q1'.
                                uTrNodeNew.Tag = DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_DESCRIPTION_PREFIX,
                                                                                   BaseBusinessRules.GetDRInt32(cmD,
                                                                                                                MAP_NODE_PREFIX).
                                                                                       ToString(),
                                                                                   uTrChild.Tag.ToString() + " - " +
                                                                                   tempName);

                                // Child maps that have SQL and also have children get an _MAP
                                // suffix after the full path in their combo entry; top-level maps
                                // never get it.
                                if (cmD.GetBoolean(cmD.GetOrdinal("TemSQL")) &&
                                    cmD.GetBoolean(cmD.GetOrdinal("TemFilhos")))
                                    sTag = uTrNodeNew.Key + ";" + uTrNodeNew.FullPath + "_MAP";
                                else
                                    sTag = uTrNodeNew.Key + ";" + uTrNodeNew.FullPath;

                                setMapPermission(uTrNodeNew, cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)), idUtilizador);

                                if (uTrNodeNew.Visible && uTrNodeNew.Enabled)
                                    lstComboReports.Add(sTag);
                            }
                        }
                    }
                        }
                }
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
            // Runs after the map reader is disposed, so layout nodes are appended after all map
            // nodes.
            LoadMapaLayoutByUser(eAplicacao, uWinTree, idUtilizador);
        }


        /// <summary>
        /// Sets Visible and Enabled independently from two permission queries keyed
        /// MapaID_&lt;idMapa&gt;, so a node can be shown yet disabled; each call makes both
        /// queries.
        /// </summary>
        private static void setMapPermission(UltraTreeNode uTrNodeNew, int idMapa, int idUtilizador)
        {
            uTrNodeNew.Visible = OBROTRA.BusinessEntities.Permission.PermissionBusinessRules.
                                     HasVisiblePermission("MapaID_" + idMapa, idUtilizador);
            uTrNodeNew.Enabled = OBROTRA.BusinessEntities.Permission.PermissionBusinessRules.
                                     HasEnablePermission("MapaID_" + idMapa, idUtilizador);
        }

        /// <summary>
        /// Funcao que carrega os layouts dos Mapas disponiveis na aplicação e que o utilizador pode ver.
        /// </summary>
        /// <param name="eAplicacao">enum que contem os codigos das aplicações existentes</param>
        /// <param name="uWinTree">No de origem (root) do mapa</param>
        /// <param name="idUtilizador">Id do utilizador</param>

        public static void LoadMapaLayoutByUser(OBROTRA.Util.Enums.EnumAplication eAplicacao, UltraTree uWinTree,
                                                int idUtilizador)
        {
            // Reads the user's saved layouts into the map tree. Top-level layouts (null
            // IDMapaLayoutPai) become root nodes keyed IDMapa<IDMapa>;IDMapaLayout<id>, e.g.
            // IDMapa7;IDMapaLayout3. Child layouts are attached under a key built from their
            // parent's layout id. Rows with a null IDMapaLayout or Nome are skipped, and the
            // reader is disposed in finally.
            string sNodeKey, sNodeText;

            //trabalhar com links
            IDataReader cmD = OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.GetMapaLayoutByUser(eAplicacao, idUtilizador);
            try
            {
                while (cmD.Read())
                {
                    if (!cmD.IsDBNull(cmD.GetOrdinal("IDMapaLayout")) && !cmD.IsDBNull(cmD.GetOrdinal("Nome")))
                    {
                        if (cmD.IsDBNull(cmD.GetOrdinal("IDMapaLayoutPai")))
                        {
                            //Verifica se é um resource
                            sNodeKey = MAP_NODE_PREFIX + cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)).ToString() +
                                       ";IDMapaLayout" + cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")).ToString();

                            // Layout ids 1 and 2 take their text from the resources MapaLayout_1
                            // and MapaLayout_2, with Nome passed along; any other layout shows
                            // Nome as stored.
                            switch (cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")))
                            {
                                case 1:
                                case 2:
                                    sNodeText = DBUtils.GetResourceString("MapaLayout_" +
                                                                         cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout"))
                                                                             .ToString(),
                                                                         cmD.GetString(cmD.GetOrdinal("Nome")));
                                    break;

                                default:
                                    sNodeText = cmD.GetString(cmD.GetOrdinal("Nome")).ToString();
                                    break;
                            }

                            UltraTreeNode uTrNodeNew = uWinTree.Nodes.Add(sNodeKey, sNodeText);
                            sNodeText = sNodeKey = "";
                            uTrNodeNew.Tag = BaseBusinessRules.GetDRString(cmD, "Descricao");
                            uTrNodeNew.Override.NodeAppearance.Image = uWinTree.ImageList.Images["Folder"];
                        }
                        else
                        {
                            // The parent key always uses IDMapa0, so a child layout only finds its
                            // parent when that parent is a top-level layout whose IDMapa column is
                            // 0, e.g. parent 3 gives IDMapa0;IDMapaLayout3. Without such a node,
                            // AddMapaLayoutNaArvore attaches the child to a new node that is not
                            // in uWinTree, so the child does not appear.
                            sNodeKey = "IDMapa0;IDMapaLayout" + cmD.GetInt32(cmD.GetOrdinal("IDMapaLayoutPai")).ToString();
                            // Both images are passed as null, so child layouts get no node image
                            // whatever IDMapa they carry; the Descricao column becomes the node's
                            // Tag.
                            AddMapaLayoutNaArvore(uWinTree,
                                                  cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)),
                                                  cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")),
                                                  cmD.GetString(cmD.GetOrdinal("Nome")).ToString(),
                                                  sNodeKey, cmD.GetString(cmD.GetOrdinal("Descricao")).ToString(),
                                                  null, null);
                        }
                    }
                }
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
        }

        /// <summary>
        /// Funcao que carrega os nodes dos layouts
        /// </summary>
        /// <param name="eAplicacao">enum que contem os codigos das aplicações existentes</param>
        /// <param name="uWinTree">arvore que contem os nodes</param>
        /// <param name="idUtilizador">Id do utilizador</param>

        public static void LoadMapaNodesByUser(OBROTRA.Util.Enums.EnumAplication eAplicacao, UltraTree uWinTree,
                                               int idUtilizador)
        {
            // Builds the same layout hierarchy as LoadMapaLayoutByUser, with three differences:
            // every top-level layout's text goes through the MapaLayout_<id> resource lookup,
            // top-level nodes get no Tag, and child nodes get an empty description.
            string sNodeKey, sNodeText;

            //trabalhar com links
            IDataReader cmD = OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.GetMapaLayoutByUser(eAplicacao, idUtilizador);
            try
            {
                while (cmD.Read())
                {
                    if (!cmD.IsDBNull(cmD.GetOrdinal("IDMapaLayout")) && !cmD.IsDBNull(cmD.GetOrdinal("Nome")))
                    {
                        if (cmD.IsDBNull(cmD.GetOrdinal("IDMapaLayoutPai")))
                        {
                            //Verifica se é um resource
                            sNodeKey = MAP_NODE_PREFIX + cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)).ToString() +
                                       ";IDMapaLayout" + cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")).ToString();

                            sNodeText = DBUtils.GetResourceString("MapaLayout_" +
                                                                 cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")).
                                                                     ToString(),
                                                                 cmD.GetString(cmD.GetOrdinal("Nome")));

                            UltraTreeNode uTrNodeNew = uWinTree.Nodes.Add(sNodeKey, sNodeText);
                            sNodeText = sNodeKey = "";
                            uTrNodeNew.Override.NodeAppearance.Image = uWinTree.ImageList.Images["Folder"];
                        }
                        else
                        {
                            sNodeKey = "IDMapa0;IDMapaLayout" + cmD.GetInt32(cmD.GetOrdinal("IDMapaLayoutPai")).ToString();
                            // AddMapaLayoutNaArvore returns the parent rather than the new node,
                            // so the new child is reached below as the parent's last node.
                            UltraTreeNode uTrNodeChild = AddMapaLayoutNaArvore(uWinTree,
                                                                               cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)),
                                                                               cmD.GetInt32(cmD.GetOrdinal("IDMapaLayout")),
                                                                               cmD.GetString(cmD.GetOrdinal("Nome")).ToString(),
                                                                               sNodeKey, null, null);

                            // The condition reduces to: hide the child unless its Layout column is
                            // null and its IDMapa is 0. A child with a stored Layout is hidden
                            // whatever its IDMapa; a child with no Layout and IDMapa 4 is hidden;
                            // a child with no Layout and IDMapa 0 stays visible.
                            if (!cmD.IsDBNull(cmD.GetOrdinal("Layout")) ||
                                (cmD.IsDBNull(cmD.GetOrdinal("Layout")) &&
                                 cmD.GetInt32(cmD.GetOrdinal(MAP_NODE_PREFIX)) != 0)
                                )
                                uTrNodeChild.Nodes[uTrNodeChild.Nodes.Count - 1].Visible = false;
                        }
                    }
                }
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
        }

        /// <summary>
        /// Funcao que adiciona um layout ao node desejado
        /// </summary>
        /// <param name="uWinTree">arvore que contem os nodes</param>
        /// <param name="IDMapaOrigem">Id do mapa origem</param>
        /// <param name="IDNovoMapa">Id do mapa</param>
        /// <param name="nome">nome do layout</param>
        /// <param name="noPai">key do no em que pretende acresentar layout</param>
        /// <param name="nodeRoot">A imagem do noRoot</param>
        /// <param name="nodeChild">A imagem do NodeChild</param>
        /// <returns></returns>

        public static UltraTreeNode AddMapaLayoutNaArvore(UltraTree uWinTree, int IDMapaOrigem, int IDNovoMapaLayout,
                                                          string nome, string noPai, Image nodeRoot, Image nodeChild)
        {
            // Forwards with an empty description, so nodes added through this overload carry
            // string.Empty as their Tag.
            return AddMapaLayoutNaArvore(uWinTree, IDMapaOrigem, IDNovoMapaLayout, nome, noPai, string.Empty, nodeRoot,
                                         nodeChild);
        }

        /// <summary>
        /// Adds one layout node under the node keyed noPai and returns that parent, not the added
        /// node. The new key is IDMapa&lt;IDMapaOrigem&gt;;IDMapaLayout&lt;IDNovoMapaLayout&gt;, so
        /// origin 0 and layout 5 give IDMapa0;IDMapaLayout5, the same shape the loaders use when
        /// they look parents up.
        /// </summary>
        public static UltraTreeNode AddMapaLayoutNaArvore(UltraTree uWinTree, int IDMapaOrigem, int IDNovoMapaLayout,
                                                          string nome, string noPai, string description, Image nodeRoot,
                                                          Image nodeChild)
        {
            UltraTreeNode uTrChild = uWinTree.GetNodeByKey(noPai);

            // When noPai is not found, a fresh node outside the tree becomes the parent, so the
            // call still returns a node but nothing new appears in uWinTree.
            if (uTrChild == null)
                uTrChild = new UltraTreeNode();

            UltraTreeNode uTrNodeNew =
                uTrChild.Nodes.Add(
                    MAP_NODE_PREFIX + IDMapaOrigem + ";IDMapaLayout" + IDNovoMapaLayout, nome);
            uTrNodeNew.Tag = description;
            // Origin 0 takes the nodeRoot image; any other origin takes nodeChild.
            if (IDMapaOrigem == 0)
                uTrNodeNew.Override.NodeAppearance.Image = nodeRoot;
            else
                uTrNodeNew.Override.NodeAppearance.Image = nodeChild;

            return uTrChild;
        }

        #endregion

        #region Functions Related with Reports

        /// <summary>
        /// Loads a map from a tree key without a description, so the id comes from the key, the
        /// level stays 0 and no period values are substituted.
        /// </summary>
        public static OBROTRA.BusinessEntities.Mapa.Mapa LoadMapaSQL(string sMapaKey)
        {
            return LoadMapaSQL(sMapaKey, string.Empty);
        }

        /// <summary>
        /// Funçao que carrega o mapa e respectivos sql's associados a ele.
        /// 
        /// Desenvolveu-se esta função para se ter um único ponto na adicição de um mapa na escuta de mapas. É neste 
        /// Funcao que se esta a resolver a reune de um mapa ter layouts ou ter também layouts a filtrar os outros.
        /// Os layouts ou estão numa dll ou estão na base de dados no nó dos reports.
        /// 
        /// </summary>
        /// <param name="sMapaKey">O código do mapa que sai da criação da arvore de mapas.</param>
        /// <returns>O mapa e respectivos sqls.</returns>
        public static OBROTRA.BusinessEntities.Mapa.Mapa LoadMapaSQL(string sMapaKey,string sMapaDescription)
        {
            // Turns a tree node key, plus an optional description carrying IDMapSQL=, Level=,
            // Year=, Quarter= and Month= markers, into a Mapa with its SQL list. Period values are
            // substituted into data queries, and layout keys also get their stored layout stream.
            // A key containing ';', such as IDMapa12;IDMapaLayout3, is a layout key: part 0 names
            // the map and part 1 the layout.
            OBROTRA.BusinessEntities.Mapa.Mapa cMapa = new OBROTRA.BusinessEntities.Mapa.Mapa();

            cMapa.MapaKey = sMapaKey;

            if (sMapaKey.Contains(";"))
            {
                cMapa.TemLayout = true;
            }

            string[] arrNodeKeys = sMapaKey.Split(';');

            int iIDMapSQL = 0;
            int iLevel = 0;

            // When the description carries IDMapSQL=, the map id and the level are the first runs
            // of digits after IDMapSQL= and after Level=, so '... IDMapSQL=40 Level=2 ...' gives
            // IDMapa 40 and level 2. Level= must then be present too, because Split(...)[1] needs
            // text after the marker. Otherwise the id comes from the key, e.g. IDMapa12 gives 12.
            if (!string.IsNullOrEmpty(sMapaDescription) && sMapaDescription.Contains("IDMapSQL="))
            {
                string sTemp = sMapaDescription.Split(new string[] { "IDMapSQL=" }, StringSplitOptions.None)[1];
                iIDMapSQL = OBROTRA.Util.Converter.ToInt(System.Text.RegularExpressions.Regex.Match(sTemp, @"\d+").Value);

                sTemp = sMapaDescription.Split(new string[] { "Level=" }, StringSplitOptions.None)[1];
                iLevel = OBROTRA.Util.Converter.ToInt(System.Text.RegularExpressions.Regex.Match(sTemp, @"\d+").Value);

                cMapa.IDMapa = iIDMapSQL;
            }
            else
            {
                cMapa.IDMapa = OBROTRA.Util.Converter.ToInt(arrNodeKeys[0].Replace(MAP_NODE_PREFIX, ""));
            }

            // Get fills the rest of the Mapa from its IDMapa, and the SQL collection is then read
            // for that id and level. Both run before the layout branch below replaces IDMapa with
            // the layout id.
            OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.Get(ref cMapa);

            cMapa.MapaSqlQueries = OBROTRA.BusinessEntities.Mapa.MapaSQLBusinessRules.GetMapaSQLColletion(cMapa.IDMapa, iLevel);

            // Period placeholders are substituted only in QueryData statements, and only when the
            // description has IDMapSQL=. Each QueryData statement then needs Year=, Quarter= and
            // Month= in the description; Month=3, for example, turns every @Month in the SQL into
            // 3.
            if (!string.IsNullOrEmpty(sMapaDescription) && sMapaDescription.Contains("IDMapSQL="))
            {
                foreach (OBROTRA.BusinessEntities.Mapa.MapaSQL cMapSQL in cMapa.MapaSqlQueries)
                {
                    if (cMapSQL.MapaSQLType == Util.Enums.EnumSQLType.QueryData)
                    {
                        string sTemp = sMapaDescription.Split(new string[] { "Year=" }, StringSplitOptions.None)[1];
                        int iYear = OBROTRA.Util.Converter.ToInt(System.Text.RegularExpressions.Regex.Match(sTemp, @"\d+").Value);

                        cMapSQL.SQL = Util.Converter.ToStr(cMapSQL.SQL).Replace("@Year", Util.Converter.ToStr(iYear));

                        sTemp = sMapaDescription.Split(new string[] { "Quarter=" }, StringSplitOptions.None)[1];
                        int iQuarter = OBROTRA.Util.Converter.ToInt(System.Text.RegularExpressions.Regex.Match(sTemp, @"\d+").Value);

                        cMapSQL.SQL = Util.Converter.ToStr(cMapSQL.SQL).Replace("@Quarter", Util.Converter.ToStr(iQuarter));

                        sTemp = sMapaDescription.Split(new string[] { "Month=" }, StringSplitOptions.None)[1];
                        int iMonth = OBROTRA.Util.Converter.ToInt(System.Text.RegularExpressions.Regex.Match(sTemp, @"\d+").Value);

                        cMapSQL.SQL = Util.Converter.ToStr(cMapSQL.SQL).Replace("@Month", Util.Converter.ToStr(iMonth));
                    }
                }
            }

            if (cMapa.TemLayout)
            {
                // For layout keys, part 1 without its IDMapaLayout prefix is the layout id, so
                // IDMapaLayout3 gives 3. The first row's id, name and description replace the
                // map's, so the returned Mapa carries the layout id in IDMapa while MapaSqlQueries
                // still belong to the original map.
                IDataReader cmd = OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.GetMapaLayoutByIDMapaLayout(OBROTRA.Util.Converter.ToInt(arrNodeKeys[1].Replace("IDMapaLayout", "")));
                cmd.Read();
                cMapa.IDMapa = Util.Converter.ToInt(cmd.GetInt32(cmd.GetOrdinal("IDMapaLayout")));
                cMapa.Name = Util.Converter.ToStr(cmd.GetString(cmd.GetOrdinal("Nome")));
                cMapa.Description = Util.Converter.ToStr(cmd.GetString(cmd.GetOrdinal("Descricao")));

                if (!cmd.IsDBNull(cmd.GetOrdinal("Layout")))
                {
                    // GetBytes with a null buffer returns the stored length, which sizes the
                    // array; getLayoutBytes then supplies the bytes, which are wrapped in a
                    // MemoryStream on cMapa.Layout.
                    long C_TEMP_CAMPO = cmd.GetBytes(cmd.GetOrdinal("Layout"), 0, null, 0, 0);
                    byte[] byteArray = new byte[C_TEMP_CAMPO];
                    byteArray = DBUtils.getLayoutBytes(C_TEMP_CAMPO, cmd);
                    cMapa.Layout = new MemoryStream(byteArray);
                }
                // The reader is closed after its single row; a non-empty description argument then
                // replaces the layout's own description.
                cmd.Close();
                if (!string.IsNullOrEmpty(sMapaDescription))
                    cMapa.Description = sMapaDescription;
            }
            else
            {
                // For plain maps, a passed description is used only if it does not contain IDMapa.
                // The name and description are then resolved as resources by map id, with the
                // current values passed along.
                if (!string.IsNullOrEmpty(sMapaDescription) && !sMapaDescription.Contains(MAP_NODE_PREFIX))
                    cMapa.Description = sMapaDescription;

                cMapa.Name = DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_NAME_PREFIX,
                                                               Util.Converter.ToStr(cMapa.IDMapa),
                                                               cMapa.Name);

                cMapa.Description = DBUtils.stringTranslateWithPrefix(MAP_RESOURCE_DESCRIPTION_PREFIX,
                                                                      Util.Converter.ToStr(cMapa.IDMapa),
                                                                      cMapa.Description);
            }
            return cMapa;
        }

        /// <summary>
        /// Funcao que processa um mapa existente, criando todas as tabelas definidas com relacoes e preenchendo as mesmas com os resultados da 
        /// execuçao dos sqls.
        /// </summary>
        /// <param name="mapa">o mapa que se pretende processar</param>
        /// <param name="ds">o dataset a devolver com todas as tabelas</param>
        /// <param name="hColumnsFormats">variavel que irá conter os formatos associados as tabelas do mapa, para possteriormente
        /// aplicar nas grelhas do mapa</param>
        /// <param name="CurrentUser"> Utilizador actual que aplica sqls aos relatorios.</param>
        /// <param name="bAccessDB"> marcao que indica se estamos ou nao na BD Access</param>
        /// <param name="iCurrenteUserID"> Id do utilizador actual</param>
        /// <param name="idEntityPerformer">Id da entidade que irá "Performar" os relatorios.</param>
        public static void ProcessaMapa(OBROTRA.BusinessEntities.Mapa.Mapa mapa, ref DataSet ds,
                                        ref Hashtable hColumnsFormats,
                                        string CurrentUser, bool bAccessDB, int iCurrenteUserID, int idEntityPerformer, string sCultureKey)
        {
            // Overload that passes -1 as iIDCompany, so @IDCompany in the SQL is replaced with
            // that value.
            ProcessaMapa(mapa, ref ds, ref hColumnsFormats, CurrentUser, bAccessDB, iCurrenteUserID, idEntityPerformer, sCultureKey, -1);
        }

        /// <summary>
        /// Runs every SQL of the map in collection order against the database chosen by bAccessDB.
        /// QueryData results are loaded into ds under their TableName and linked by DataRelation,
        /// column formats are recorded in hColumnsFormats, and transaction and non-query statements
        /// are executed. A null map does nothing. One try surrounds the whole loop, so the first
        /// exception is published and every later SQL is skipped, leaving ds partly filled.
        /// </summary>
        public static void ProcessaMapa(OBROTRA.BusinessEntities.Mapa.Mapa mapa, ref DataSet ds,
                                        ref Hashtable hColumnsFormats,
                                        string CurrentUser, bool bAccessDB, int iCurrenteUserID, int idEntityPerformer, string sCultureKey, int iIDCompany)
        {
            if (mapa != null)
            {
                try
                {
                    //vamos buscar todos os sql's: verificar se algum é do tipo Layout caso seja vamos buscar o layout e no fim vamos buscar os 
                    //sqls do no desejado
                    string sTemp;
                    foreach (OBROTRA.BusinessEntities.Mapa.MapaSQL mapaSQL in mapa.MapaSqlQueries)
                    {
                        // Each statement is prepared as text. The map's own parameters are
                        // replaced first, in collection order, and then the fixed placeholders for
                        // user, user id, performer, culture and company. All are plain,
                        // case-sensitive substring replacements, so the placeholder text in the
                        // SQL must match exactly.
                        sTemp = mapaSQL.SQL;

                        //percorre os parametros de modo a substituir o valor
                        foreach (OBROTRA.BusinessEntities.Mapa.MapaSQLParameter param in mapaSQL.ParameterCollection)
                        {
                            sTemp = sTemp.Replace(param.ParamName, param.ParamValue);
                        }

                        sTemp = sTemp.Replace("prmCurrentUser", CurrentUser);
                        sTemp = sTemp.Replace("@prmIDUser", Util.Converter.ToStr(iCurrenteUserID));
                        sTemp = sTemp.Replace("@prmIDEntityPerformer", Util.Converter.ToStr(idEntityPerformer));
                        sTemp = sTemp.Replace("@CultureKey", sCultureKey);
                        sTemp = sTemp.Replace("@IDCompany", Util.Converter.ToStr(iIDCompany));

                        //Caso seja do tipo query data então é para executar
                        switch (mapaSQL.MapaSQLType)
                        {
                            case Util.Enums.EnumSQLType.QueryData:
                                if (bAccessDB)
                                    OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.LoadMapaLoadDataSetACCESS(sTemp, ds, mapaSQL.TableName);
                                else
                                    OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.LoadMapaLoadDataSet(sTemp, ds, mapaSQL.TableName);

                                // A relation is created only when ParentTable is set and that
                                // table is already in ds, so the parent's QueryData must come
                                // earlier in the list than the child's. ParentKey and ChildKey
                                // list column names separated by ';' and are paired by position:
                                // ParentKey 'IDA;IDB' with ChildKey 'IDA;IDB' gives a two-column
                                // relation named DR_<parent>_<child>.
                                if (mapaSQL.ParentTable != null && mapaSQL.ParentTable.Length > 0 && ds.Tables.Contains(mapaSQL.ParentTable)) { 
                                    //cria uma relacao já existente dentro do dataset

                                    String[] keysParent = mapaSQL.ParentKey.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                    String[] keysChild = mapaSQL.ChildKey.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                                    int i = 0;
                                    DataColumn[] columnsParentArray = new DataColumn[keysParent.Length];

                                    foreach (String keyColumnsParent in keysParent)
                                    {
                                        columnsParentArray.SetValue(ds.Tables[mapaSQL.ParentTable].Columns[keyColumnsParent], i);
                                        i++;
                                    }

                                    i = 0;
                                    DataColumn[] columnsChildArray = new DataColumn[keysChild.Length];
                                    foreach (String keyColumnsChild in keysChild)
                                    {
                                        columnsChildArray.SetValue(ds.Tables[mapaSQL.TableName].Columns[keyColumnsChild], i);
                                        i++;
                                    }

                                    // Key lists of different lengths make the DataRelation
                                    // constructor throw, and a name already in ds.Relations makes
                                    // Add throw; either one ends the loop through the outer catch.
                                    DataRelation relationCreate = new DataRelation("DR_" + mapaSQL.ParentTable + "_" + mapaSQL.TableName, columnsParentArray, columnsChildArray);
                                    ds.Relations.Add(relationCreate);
                                }

                                break;
                            case Util.Enums.EnumSQLType.ExecuteNoQuery:
                                // Errors from ExecuteNoQuery statements are swallowed here, so a
                                // failing statement does not stop the remaining SQLs, unlike
                                // failures in every other statement type.
                                try
                                {
                                    if (bAccessDB)
                                        OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.SQLExecuteNonQueryACCESS(sTemp);
                                    else
                                        OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.SQLExecuteNonQuery(sTemp);
                                }
                                catch { }
                                break;
                            case Util.Enums.EnumSQLType.ColumnFormat:
                                // Formats are stored per table name. A second ColumnFormat entry
                                // for the same table, or a table name the caller's hColumnsFormats
                                // already holds, makes Hashtable.Add throw and ends processing.
                                hColumnsFormats.Add(mapaSQL.TableName, mapaSQL.ColumnsFormat);
                                break;
                            case Util.Enums.EnumSQLType.BeginTransaction:
                            case Util.Enums.EnumSQLType.CommitTransaction:
                            case Util.Enums.EnumSQLType.RollBack:
                                // Transaction statements run as ordinary non-queries on the
                                // prepared text without error suppression, so a failure in any of
                                // them stops the loop.
                                if (bAccessDB)
                                    OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.SQLExecuteNonQueryACCESS(sTemp);
                                else
                                    OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.SQLExecuteNonQuery(sTemp);
                                break;
                            case Util.Enums.EnumSQLType.ProcedimentoArmazenado:

                                break;
                            case Util.Enums.EnumSQLType.ProcedimentoArmazenadoAcesso:
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    // Any exception from the loop goes to ExceptionManager.Publish with a fixed
                    // message; the catch itself does not rethrow.
                    ExceptionManager.Publish("Erro ao carregar SQL do Mapa", err, true);
                }
            }
        }

        /// <summary>
        /// Overload that passes -1 as iIDCompany, as ProcessaMapa's short overload does.
        /// </summary>
        public static int ProcessaMapaCount(OBROTRA.BusinessEntities.Mapa.Mapa mapa,
                                        string CurrentUser, int iCurrenteUserID, int idEntityPerformer, string sCultureKey)
        {
            return ProcessaMapaCount(mapa, CurrentUser, iCurrenteUserID, idEntityPerformer, sCultureKey, -1);
        }

        public static int ProcessaMapaCount(OBROTRA.BusinessEntities.Mapa.Mapa mapa,
                                        string CurrentUser, int iCurrenteUserID, int idEntityPerformer, string sCultureKey, int iIDCompany)
        {
            int iSQLResult = 0;

            if (mapa != null)
            {
                try
                {
                    //vamos buscar todos os sql's: verificar se algum é do tipo Layout caso seja vamos buscar o layout e no fim vamos buscar os 
                    //sqls do no desejado
                    string sTemp;
                    foreach (OBROTRA.BusinessEntities.Mapa.MapaSQL mapaSQL in mapa.MapaSqlQueries)
                    {
                        if (mapaSQL.MapaSQLType == Util.Enums.EnumSQLType.QueryData)
                        {

                            sTemp = mapaSQL.SQL;

                            //percorre os parametros de modo a substituir o valor
                            foreach (OBROTRA.BusinessEntities.Mapa.MapaSQLParameter param in mapaSQL.ParameterCollection)
                            {
                                // The name match ignores case, so a parameter named @PRMCOUNTONLY
                                // is also set to 1; the replacement itself still uses the
                                // parameter name exactly as written.
                                if (param.ParamName.ToUpper() == ("@prmCountOnly").ToUpper())
                                {
                                    sTemp = sTemp.Replace(param.ParamName, "1");
                                }
                                else
                                {
                                    sTemp = sTemp.Replace(param.ParamName, param.ParamValue);
                                }
                            }

                            sTemp = sTemp.Replace("prmCurrentUser", CurrentUser);
                            sTemp = sTemp.Replace("@prmIDUser", iCurrenteUserID.ToString());
                            sTemp = sTemp.Replace("@prmIDEntityPerformer", idEntityPerformer.ToString());
                            sTemp = sTemp.Replace("@CultureKey", sCultureKey);
                            sTemp = sTemp.Replace("@IDCompany", iIDCompany.ToString());
                            
                            iSQLResult = OBROTRA.BusinessEntities.Mapa.MapaBusinessRules.MapaRecordCount(sTemp);
                            // break ends the loop after the first QueryData, so later data,
                            // non-query and transaction statements are never run for a count.
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    ExceptionManager.Publish("Erro ao carregar SQL do Mapa", err, true);
                }
            }
            return iSQLResult;
        }

        #endregion

        #region Functions Related with DataGrids

        /// <summary>
        /// Funcao que aplica os formatos de cada coluna de uma determinada tabela.
        /// </summary>
        /// <param name="uBand">Banda da grelha a aplciar as alteraçoes</param>
        /// <param name="mapaColumnsFormat">formatos retirados de um mapa</param>
        /// <param name="bHaveSummaries">devolve um bool que diz se a grelha passada tem alguma coluna com
        /// acumuladores para colocar no final da grelha</param>
        /// <param name="grdLayout">o layout da grelha, usado para obter as value lists das colunas editaveis</param>
        public static void FormatGridColumns(UltraGridBand uBand,
                                             MapaSQLColumnFormatColletion mapaColumnsFormat, ref bool bHaveSummaries,
                                             UltraGridLayout grdLayout, ref Hashtable hTableIdentifier,
                                             ref String sTableType, bool customLayout, int IDUtilizador)
        {
            // Applies each format entry to the band column at its Index; an entry whose Index
            // falls outside 0..Columns.Count-1 gets no column settings but still takes part in row
            // translation below. The method also records each column's MapType in hTableIdentifier
            // under the column Name, and sets sTableType to the first non-empty MapType when the
            // caller passed it empty.
            foreach (MapaSQLColumnFormat mapaColumnFormat in mapaColumnsFormat)
            {
                if (mapaColumnFormat.Index < uBand.Columns.Count && mapaColumnFormat.Index >= 0)
                {
                    // Only the first entry per Name is recorded; later entries with the same Name
                    // leave hTableIdentifier and sTableType unchanged.
                    if (mapaColumnFormat.MapType != "" && !hTableIdentifier.ContainsKey(mapaColumnFormat.Name))
                    {
                        hTableIdentifier.Add(mapaColumnFormat.Name, mapaColumnFormat.MapType);
                        if (String.IsNullOrEmpty(sTableType))
                        {
                            sTableType = mapaColumnFormat.MapType;
                        }
                    }

                    // With customLayout true, the caption, alignment, null text, width, format,
                    // hidden state and multiline setting are left as the saved layout has them.
                    // Summaries, edit activation, value lists, translation and financial hiding
                    // are still applied.
                    if (!customLayout)
                    {
                        // The header caption goes through two steps: DBColumnTranslateWithPrefix
                        // with the reportColumn prefix, the column Name and the stored Caption,
                        // then TranslateResourceCustomKey on that result.
                        uBand.Columns[mapaColumnFormat.Index].Header.Caption =
                            OBROTRA.Util.TranslateTerms.TranslateResourceCustomKey(OBROTRA.Util.DBUtils.
                                                                                   DBColumnTranslateWithPrefix(
                                                                                       "reportColumn",
                                                                                       mapaColumnFormat.Name,
                                                                                       mapaColumnFormat.Caption));
                        uBand.Columns[mapaColumnFormat.Index].Header.Appearance.TextHAlign =
                            ControlUtils.GetHAlign(mapaColumnFormat.TextHAlign);
                        uBand.Columns[mapaColumnFormat.Index].NullText = mapaColumnFormat.NullText;
                        uBand.Columns[mapaColumnFormat.Index].Width = mapaColumnFormat.Width;
                        uBand.Columns[mapaColumnFormat.Index].Format = mapaColumnFormat.Format;
                        uBand.Columns[mapaColumnFormat.Index].CellAppearance.TextHAlign =
                            ControlUtils.GetHAlign(mapaColumnFormat.TextHAlign);
                        uBand.Columns[mapaColumnFormat.Index].Hidden = mapaColumnFormat.Hidden;
                        uBand.Columns[mapaColumnFormat.Index].CellMultiLine =
                            ControlUtils.GetDefaultBoolFalse(mapaColumnFormat.MultiLine);
                    }

                    // Any non-empty SummaryType sets bHaveSummaries; nothing here sets it back to
                    // false, so once it is true it stays true for the caller across bands.
                    if (mapaColumnFormat.SummaryType != null && mapaColumnFormat.SummaryType.Length > 0)
                    {
                        bHaveSummaries = true;
                        SummaryType summaryType;
                        summaryType = ControlUtils.GetSummaryType(mapaColumnFormat.SummaryType);

                        // The summary is read from and shown under the same column, with the
                        // entry's Format and custom type passed on. For built-in types AddSummary
                        // adds nothing if a summary keyed by that column already exists.
                        AddSummary(uBand, summaryType,
                                   uBand.Columns[mapaColumnFormat.Index].Key,
                                   uBand.Columns[mapaColumnFormat.Index].Key,
                                   mapaColumnFormat.Format, mapaColumnFormat.SummaryCustomType);
                    }

                    // Updatable columns become editable. When grdLayout holds a value list with
                    // the named key, the column shows it as a drop-down list; if that list is
                    // missing, the column stays editable as plain text. Non-updatable columns are
                    // disabled, which overrides any activation the saved layout had.
                    if (mapaColumnFormat.Updatable)
                    {
                        uBand.Columns[mapaColumnFormat.Index].CellActivation = Activation.AllowEdit;

                        if (grdLayout != null && mapaColumnFormat.ValueList.Length > 0)
                        {
                            if (grdLayout.ValueLists.Exists(mapaColumnFormat.ValueList))
                            {
                                uBand.Columns[mapaColumnFormat.Index].ValueList = grdLayout.ValueLists[mapaColumnFormat.ValueList];
                                uBand.Columns[mapaColumnFormat.Index].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                            }
                        }
                    }
                    else
                    {
                        uBand.Columns[mapaColumnFormat.Index].CellActivation = Activation.Disabled;
                    }
                }

                // Row translation runs over uBand.Layout.Rows and finds cells by Name, not by
                // Index. Each value v becomes the resource <TranslateKey>_<v>, with v's text
                // passed along; TranslateKey Estado and value 2, for example, look up Estado_2.
                // Values are replaced in place, and Update commits each row.
                if (mapaColumnFormat.TranslateKey != "")
                {
                    foreach (UltraGridRow gridRow in uBand.Layout.Rows)
                    {
                        if (gridRow.Cells != null)
                        {
                            gridRow.Cells[mapaColumnFormat.Name].Value =
                                DBUtils.GetResourceString(
                                    mapaColumnFormat.TranslateKey + "_" + gridRow.Cells[mapaColumnFormat.Name].Value,
                                    (gridRow.Cells[mapaColumnFormat.Name].Value).ToString());

                            gridRow.Update();
                        }
                    }
                }

                // This check runs after every other setting, so for a user without the
                // viewTaskFinancial visible permission, financial columns end up hidden and out of
                // the column chooser even when the format or saved layout showed them. The
                // permission is queried once per format entry.
                if (!OBROTRA.BusinessEntities.Permission.PermissionBusinessRules.
                         HasVisiblePermission("viewTaskFinancial", IDUtilizador) && mapaColumnFormat.FinancialField &&
                    mapaColumnFormat.Index < uBand.Columns.Count && mapaColumnFormat.Index >= 0)
                {
                    uBand.Columns[mapaColumnFormat.Index].Hidden = true;
                    uBand.Columns[mapaColumnFormat.Index].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                }
            }
        }

        /// <summary>
        /// Adds a Count summary on sKeyColumn, shown under the same column, with no display format
        /// of its own.
        /// </summary>
        public static void AddSummary(UltraGridBand uBand, string sKeyColumn)
        {
            AddSummary(uBand, SummaryType.Count, sKeyColumn, sKeyColumn, string.Empty, string.Empty);
        }

        /// <summary>
        /// Count summary computed on sKeyColumnValue but shown under sKeyColumnPosition.
        /// </summary>
        public static void AddSummary(UltraGridBand uBand, string sKeyColumnValue, string sKeyColumnPosition)
        {
            AddSummary(uBand, SummaryType.Count, sKeyColumnValue, sKeyColumnPosition, string.Empty, string.Empty);
        }

        /// <summary>
        /// Funcao que adiciona um summary a uma banda (Total no fim das colunas) de uma determinada coluna.
        /// </summary>
        /// <param name="uBand">A banda em causa</param>
        /// <param name="summaryType">O tipo de summary a aplicar</param>
        /// <param name="sKeyColumnValue">Coluna onde retirar o valor do total</param>
        /// <param name="sKeyColumnPosition">Coluna onde colocar o valor do total</param>
        public static void AddSummary(UltraGridBand uBand, SummaryType summaryType, string sKeyColumnValue, string sKeyColumnPosition, string sDisplayFormat, string myCustomSummary)
        {
            // An empty sKeyColumnPosition falls back to the value column, so the total appears
            // under the column it is computed from.
            SummarySettings summarySettings = null;
            if (string.IsNullOrEmpty(sKeyColumnPosition))
                sKeyColumnPosition = sKeyColumnValue;

            // Built-in types are keyed by the value column's key and added once per band. A second
            // call for the same column, even with another type, adds nothing and leaves
            // summarySettings null, so no styling is applied either.
            if (summaryType != SummaryType.Custom)
            {
                if (!uBand.Summaries.Exists(sKeyColumnValue))
                {
                    summarySettings = uBand.Summaries.Add(sKeyColumnValue,
                                                   summaryType, null,
                                                   uBand.Columns[sKeyColumnValue],
                                                   SummaryPosition.UseSummaryPositionColumn,
                                                   uBand.Columns[sKeyColumnPosition]);

                    // The final DisplayFormat comes from the column's own Format when it has one,
                    // so Format N2 gives {0:N2}; without one it is {0}.
                    if (!string.IsNullOrEmpty(sDisplayFormat))
                    {
                        summarySettings.DisplayFormat = "{0:" + sDisplayFormat + "}";
                    }

                    if (!String.IsNullOrEmpty(uBand.Columns[sKeyColumnValue].Format))
                    {
                        summarySettings.DisplayFormat = "{0:" + uBand.Columns[sKeyColumnValue].Format + "}";
                    }
                    else
                    {
                        summarySettings.DisplayFormat = "{0}"; //default
                    }
                }
            }
            else
            {
                ICustomSummaryCalculator icsCalculator;
                // Custom calculators are chosen by exact, case-sensitive match on myCustomSummary.
                // Any other value, including null or a differently cased name, falls back to
                // CustomSummaryTime.
                switch (myCustomSummary)
                {
                    case "CUSTOMSUMMARYTIME":
                        icsCalculator = new CustomSummaryTime();
                        break;

                    case "CustomSummaryPercentage":
                        icsCalculator = new CustomSummaryPercentage();
                        break;

                    case "CustomSummaryHoursMinutes":
                        icsCalculator = new CustomSummaryHoursMinutes();
                        break;

                    default:
                        icsCalculator = new CustomSummaryTime();
                        break;
                }

                // Custom summaries are added without a key, so there is no existence check and
                // each call adds another total on the column; the display format is
                // {0:<sDisplayFormat>} or {0}.
                summarySettings = uBand.Summaries.Add(summaryType,
                                         icsCalculator,
                                         uBand.Columns[sKeyColumnValue],
                                         SummaryPosition.UseSummaryPositionColumn,
                                         uBand.Columns[sKeyColumnPosition]);

                if (!string.IsNullOrEmpty(sDisplayFormat))
                {
                    summarySettings.DisplayFormat = "{0:" + sDisplayFormat + "}";
                }
                else
                {
                    summarySettings.DisplayFormat = "{0}"; //default
                }
            }

            // Every summary created in either branch gets the same white background, black text
            // and right alignment.
            if (summarySettings != null)
            {
                summarySettings.Appearance.BackColor = Color.White;
                summarySettings.Appearance.BackColor2 = Color.White;
                summarySettings.Appearance.ForeColor = Color.Black;
                summarySettings.Appearance.ForeColorDisabled = Color.Black;
                summarySettings.Appearance.TextHAlign = HAlign.Right;
            }
        }

        #endregion

        #region Functions Related with DossierList

        /// <summary>
        /// Funcao que carrega o dossier 
        /// </summary>
        /// <param name="uTrFolder">Tree onde carregar os links do folder</param>

        public static void LoadFolderTreeLinks(UltraTree uTrFolder)
        {
            // Rebuilds the folder tree from scratch. It clears every node, adds a Dossier root,
            // then adds one node per LoadFolderTree row keyed N<IDKSITreeLinks>. Rows without a
            // parent go under Dossier and the others under their parent N<IDParent>, found by key,
            // so the reader must list parents before their children or those rows get no node.
            uTrFolder.Nodes.Clear();

            UltraTreeNode uTrNodeNew = uTrFolder.Nodes.Add("Dossier",
                                                           OBROTRA.Util.TranslateTerms.TranslateResourceCustomKey(
                                                               OBROTRA.Util.DBUtils.
                                                                   stringTranslateWithPrefix(FOLDER_RESOURCE_PREFIX,
                                                                                              "N0",
                                                                                              "Dossier")));
            // Node tags take the form ACTION?x;FORM?x;TABLE?x;CLAUSE?x. The case loaders split
            // them on ';' and read the parts by position. The root's tag ends with an empty clause
            // followed by an extra ';'.
            uTrNodeNew.Tag = "ACTION?List" + ";FORM?frmLista" + ";TABLE?KLFolder" + ";CLAUSE?" + ";";

            IDataReader cmD = OBROTRA.BusinessEntities.Dossier.DossierBusinessRules.LoadFolderTree();
            try
            {
                while (cmD.Read())
                {
                    // With JudicialInformationPortal disabled, link 12 is dropped. With business
                    // disabled, link 11 is dropped and the listed link ids are skipped by
                    // continue.
                    if (!hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumModule.JudicialInformationPortal) ||
                        cmD.GetInt32(cmD.GetOrdinal("IDKSITreeLinks")) != 12) //judicial portal
                        if (!hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumFeature.business) ||
                            cmD.GetInt32(cmD.GetOrdinal("IDKSITreeLinks")) != 11) //business
                        {
                            if (hModuleFeatDisable.ContainsKey(OBROTRA.Util.Enums.EnumFeature.business))
                                if (
                                    (new List<int>
                                         {
                                             11, 12060204, 12060205, 12060206, 12060207, 12060208, 12060209, 12060210,
                                             12060211, 12060104, 12060105, 12060106, 12060107, 12060108, 12060109,
                                             12060110, 12060111
                                         }
                                     ).Contains(cmD.GetInt32(cmD.GetOrdinal("IDKSITreeLinks"))))
                                    continue;

                    // The key is N<id>, so link 7 gets N7; the same key is passed as the resource
                    // code when the node text is translated.
                    StringBuilder sRootKey = new StringBuilder();
                    sRootKey.Append(FOLDER_NODE_PREFIX);
                    sRootKey.Append(cmD.GetInt32(cmD.GetOrdinal("IDKSITreeLinks")).ToString());


                    if (cmD.IsDBNull(cmD.GetOrdinal("IDParent")))
                    {
                        StringBuilder str = new StringBuilder();

                        uTrNodeNew = uTrFolder.Nodes["Dossier"].Nodes.Add(sRootKey.ToString(),
                                                                          OBROTRA.Util.DBUtils.
                                                                              stringTranslateWithPrefix(
                                                                                  FOLDER_RESOURCE_PREFIX,
                                                                                  sRootKey.ToString(),
                                                                                  cmD.GetString(
                                                                                      cmD.GetOrdinal("Description"))));
                        // Top-level rows always take their image from the image column; child rows
                        // below set an image only when that column is not null.
                        uTrNodeNew.Override.NodeAppearance.Image = uTrFolder.ImageList.Images[
                                cmD.GetString(cmD.GetOrdinal("image"))];

                        // Each part is written even when its column is null, leaving for example
                        // FORM?;, so the four parts keep their positions for the loaders that
                        // split the tag.
                        str.Append("ACTION?");
                        if (!cmD.IsDBNull(cmD.GetOrdinal("ObjectType")))
                            str.Append(cmD.GetString(cmD.GetOrdinal("ObjectType")));
                        str.Append(";");
                        str.Append("FORM?");
                        if (!cmD.IsDBNull(cmD.GetOrdinal("Form")))
                            str.Append(cmD.GetString(cmD.GetOrdinal("Form")));
                        str.Append(";");
                        str.Append("TABLE?");
                        if (!cmD.IsDBNull(cmD.GetOrdinal("ObjectTable")))
                            str.Append(cmD.GetString(cmD.GetOrdinal("ObjectTable")));
                        str.Append(";");
                        str.Append("CLAUSE?");
                        if (!cmD.IsDBNull(cmD.GetOrdinal("Clause")))
                            str.Append(cmD.GetString(cmD.GetOrdinal("Clause")));
                        uTrNodeNew.Tag = str.ToString();
                    }
                    else
                    {
                        StringBuilder str = new StringBuilder();
                        UltraTreeNode ParentNode;
                        // Parents are found anywhere in the tree by key N<IDParent>; a row whose
                        // parent is not in the tree gets no node.
                        ParentNode = uTrFolder.GetNodeByKey("N" + cmD.GetInt32(cmD.GetOrdinal("IDParent")).ToString());
                        if (ParentNode != null)
                        {
                            uTrNodeNew = ParentNode.Nodes.Add(sRootKey.ToString(), OBROTRA.Util.DBUtils.
                                                                                       stringTranslateWithPrefix(
                                                                                           FOLDER_RESOURCE_PREFIX,
                                                                                           sRootKey.ToString(),
                                                                                           cmD.GetString(
                                                                                               cmD.GetOrdinal(
                                                                                                   "Description"))));

                            str.Append("ACTION?");
                            if (!cmD.IsDBNull(cmD.GetOrdinal("ObjectType")))
                                str.Append(cmD.GetString(cmD.GetOrdinal("ObjectType")));
                            str.Append(";");
                            str.Append("FORM?");
                            if (!cmD.IsDBNull(cmD.GetOrdinal("Form")))
                                str.Append(cmD.GetString(cmD.GetOrdinal("Form")));
                            str.Append(";");
                            str.Append("TABLE?");
                            if (!cmD.IsDBNull(cmD.GetOrdinal("ObjectTable")))
                                str.Append(cmD.GetString(cmD.GetOrdinal("ObjectTable")));
                            str.Append(";");
                            str.Append("CLAUSE?");
                            if (!cmD.IsDBNull(cmD.GetOrdinal("Clause")))
                                str.Append(cmD.GetString(cmD.GetOrdinal("Clause")));

                            if (!cmD.IsDBNull(cmD.GetOrdinal("image")))
                                uTrNodeNew.Override.NodeAppearance.Image = uTrFolder.ImageList.Images[
                                        cmD.GetString(cmD.GetOrdinal("image"))];

                            uTrNodeNew.Tag = str.ToString();
                        }
                    }
                        }

                }
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
            // Collapses everything and then expands only the top-level nodes, which after the
            // Clear is just Dossier, so the first level of links is visible.
            uTrFolder.CollapseAll();
            for (int j = 0; j < uTrFolder.Nodes.Count; j++)
            {
                uTrFolder.Nodes[j].Expanded = true;
            }
        }

        public static void LoadCasesListByFolder(int IDKLFolder)
        {
            OBROTRA.BusinessEntities.Processo.ProcessoBusinessRules.GetAllCasesByFolderDS(IDKLFolder);
        }

        /// <summary>
        /// Adds one node per case of folder iKLFolderID under uTrNode, keyed Case=&lt;IDKLCase&gt;.
        /// It skips rows without InternalReference and cases already present, so a second call for
        /// the same node adds only new cases. Each tag reuses parts 1 to 3 of uTrNode's tag with
        /// the action set to Page: ACTION?List;FORM?frmX;TABLE?T;CLAUSE?c becomes
        /// ACTION?Page;FORM?frmX;TABLE?T;CLAUSE?c. uTrNode.Tag therefore needs at least four parts.
        /// </summary>
        public static void LoadTreeCasesByFolder(UltraTreeNode uTrNode, int iKLFolderID, Image image)
        {
            //trabalhar com links
            IDataReader cmD = OBROTRA.BusinessEntities.Case.CaseBusinessRules.GetAllCasesByFolder(iKLFolderID);
            try
            {
                while (cmD.Read())
                {
                    UltraTreeNode ttNode;
                    StringBuilder str = new StringBuilder();
                    string[] foTag = uTrNode.Tag.ToString().Split(";".ToCharArray());
                    if (!cmD.IsDBNull(cmD.GetOrdinal("InternalReference")))
                    {
                        string key = "Case=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase"));

                        if (!uTrNode.Nodes.Exists(key))
                        {
                            ttNode = uTrNode.Nodes.Add(key, cmD.GetString(cmD.GetOrdinal("InternalReference")));
                            str.Append("ACTION?Page");
                            str.Append(";");
                            str.Append(foTag[1]);
                            str.Append(";");
                            str.Append(foTag[2]);
                            str.Append(";");
                            str.Append(foTag[3]);
                            ttNode.Tag = str.ToString();
                            ttNode.Override.NodeAppearance.Image = image;
                        }
                    }
                }
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
        }

        /// <summary>
        /// Método para buscar os processos de um determinado folder.
        /// O método usa uma ordenação que faz aparecer os processos, existentes dentro de cada o folder, pela seguinte ordem:
        ///     - Processos mais recentes
        ///     - Caso dois processos sejam da mesma data, os que têm pedido standby (Espera) têm prioridade.
        /// </summary>
        /// <param name="uTrNode"></param>
        /// <param name="iKLFolderID"></param>
        /// <param name="image"></param>
        /// <param name="uTrNodeHistory"></param>
        /// <param name="imageHist"></param>
        /// <param name="imageTask"></param>
        /// <param name="imageNote"></param>
        public static void HKLLoadTreeCasesByFolder(UltraTreeNode uTrNode, int iKLFolderID, Image image,
                                                    UltraTreeNode uTrNodeHistory, Image imageHist, Image imageTask,
                                                    Image imageNote)
        {
            // Overload with no combo box, so cases are added to the tree only.
            HKLLoadTreeCasesByFolder(uTrNode, iKLFolderID, image, null, uTrNodeHistory, imageHist, imageTask, imageNote);
        }

        /// <summary>
        /// Método para buscar os processos de um determinado folder.
        /// O método usa uma ordenação que faz aparecer os processos, existentes dentro de cada o folder, pela seguinte ordem:
        ///     - Processos mais recentes
        ///     - Caso dois processos sejam da mesma data, os que têm pedido standby (Espera) têm prioridade.
        /// </summary>
        /// <param name="uTrNode"></param>
        /// <param name="iKLFolderID"></param>
        /// <param name="image"></param>
        /// <param name="uCboCase"></param>
        /// <param name="uTrNodeHistory"></param>
        /// <param name="imageHist"></param>
        /// <param name="imageTask"></param>
        /// <param name="imageNote"></param>
        public static void HKLLoadTreeCasesByFolder(UltraTreeNode uTrNode, int iKLFolderID, Image image,
                                                    UltraComboEditor uCboCase, UltraTreeNode uTrNodeHistory,
                                                    Image imageHist, Image imageTask, Image imageNote)
        {
            //trabalhar com links
            IDataReader cmD = OBROTRA.BusinessEntities.Processo.ProcessoBusinessRules.HKLGetAllCasesByFolder(iKLFolderID);
            // Records whether any loaded case has IDKLCaseQuality 1; once the reader is done, this
            // flag enables or disables node N303 under the sibling N3.
            bool bHasTrafficOffence = false;
            try
            {
                UltraTreeNode ttNode, ttNode1, ttNode2;

                // Unlike LoadTreeCasesByFolder, nothing here checks whether a case node already
                // exists before adding it.
                while (cmD.Read())
                {
                    StringBuilder str = new StringBuilder();
                    StringBuilder str1 = new StringBuilder();

                    string[] foTag = uTrNode.Tag.ToString().Split(";".ToCharArray());
                    if (!cmD.IsDBNull(cmD.GetOrdinal("ReferenciaInterna")))
                    {
                        // Each case node gets the tag ACTION?Page;FORM?frmKLCase;<part 2 of the
                        // folder tag>;CLAUSE?IDKLCase=<id>, so only the TABLE part comes from
                        // uTrNode; case 40 gets CLAUSE?IDKLCase=40.
                        ttNode = uTrNode.Nodes.Add("Case=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")),
                                                   cmD.GetString(cmD.GetOrdinal("ReferenciaInterna")));

                        str.Append("ACTION?Page");
                        str.Append(";");
                        str.Append("FORM?frmKLCase");
                        str.Append(";");
                        str.Append(foTag[2]);
                        str.Append(";");
                        str.Append("CLAUSE?IDKLCase=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")));
                        ttNode.Tag = str.ToString();
                        ttNode.Override.NodeAppearance.Image = image;

                        // Every case gets Tarefas and Notas children keyed CaseTask=<id> and
                        // CaseNote=<id>, each listing KLTask or KLNote rows filtered by
                        // IDKLCase=<id>.
                        ttNode1 = ttNode.Nodes.Add("CaseTask=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")), "Tarefas");
                        str1 = new StringBuilder();
                        str1.Append("ACTION?List");
                        str1.Append(";");
                        str1.Append("FORM?frmLista");
                        str1.Append(";");
                        str1.Append("TABLE?KLTask");
                        str1.Append(";");
                        str1.Append("CLAUSE?IDKLCase=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")));
                        ttNode1.Tag = str1.ToString();
                        ttNode1.Override.NodeAppearance.Image = imageTask;

                        ttNode2 = ttNode.Nodes.Add("CaseNote=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")), "Notas");
                        str1 = new StringBuilder();
                        str1.Append("ACTION?List");
                        str1.Append(";");
                        str1.Append("FORM?frmLista");
                        str1.Append(";");
                        str1.Append("TABLE?KLNote");
                        str1.Append(";");
                        str1.Append("CLAUSE?IDKLCase=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")));
                        ttNode2.Tag = str1.ToString();
                        ttNode2.Override.NodeAppearance.Image = imageNote;

                        // A history child is added only when uTrNodeHistory is given. Its tag
                        // copies the history node's FORM part and rewrites the TABLE and CLAUSE
                        // parts by case-sensitive replacement: TABLE?KLFolder becomes
                        // TABLE?KLCase, and lowercase folder in the clause becomes case, while
                        // Folder with a capital F is left as is.
                        if (uTrNodeHistory != null)
                        {
                            StringBuilder str2 = new StringBuilder();
                            string[] foTag2 = uTrNodeHistory.Tag.ToString().Split(";".ToCharArray());
                            UltraTreeNode ttNodeCaseHist;
                            ttNodeCaseHist = ttNode.Nodes.Add("CaseHist=" + cmD.GetInt32(cmD.GetOrdinal("IDKLCase")),
                                                              uTrNodeHistory.Text);
                            str2.Append("ACTION?Page");
                            str2.Append(";");
                            str2.Append(foTag2[1]);
                            str2.Append(";");
                            str2.Append(foTag2[2].Replace("KLFolder", "KLCase"));
                            str2.Append(";");
                            str2.Append(foTag2[3].Replace("folder", "case"));
                            ttNodeCaseHist.Tag = str2.ToString();
                            ttNodeCaseHist.Override.NodeAppearance.Image = imageHist;
                        }

                        if (!cmD.IsDBNull(cmD.GetOrdinal("ReferenciaInterna")) &&
                            cmD.GetInt32(cmD.GetOrdinal("IDKLCaseQuality")) == 1)
                        {
                            bHasTrafficOffence = true;
                        }

                        // When a combo is given, each case is also added there with IDKLCase as
                        // value and the reference as text; items already in the combo are kept.
                        if (uCboCase != null)
                        {
                            ValueListItem item;
                            item =
                                new ValueListItem(cmD.GetInt32(cmD.GetOrdinal("IDKLCase")),
                                                  cmD.GetString(cmD.GetOrdinal("ReferenciaInterna")));
                            uCboCase.Items.Add(item);
                        }
                    }
                }
                // The node text shows the child count in brackets. Any existing ' (' suffix is cut
                // first, so 'Folder (3)' becomes 'Folder', and with five children it ends as
                // 'Folder (5)'. The count covers all child nodes, not only those added by this
                // call.
                if (uTrNode.Text.Contains(" ("))
                    uTrNode.Text = uTrNode.Text.Substring(0, uTrNode.Text.IndexOf(" ("));
                uTrNode.Text = uTrNode.Text + " (" + uTrNode.Nodes.Count.ToString() + ")";
            }
            finally
            {
                if (cmD != null)
                    cmD.Dispose();
            }
            // Expects uTrNode to have a parent whose children include N3. N303 under it, if
            // present, is enabled only when a loaded case had IDKLCaseQuality 1, and is disabled
            // otherwise, including when the folder has no cases.
            if (uTrNode.Parent.Nodes["N3"].Nodes.Exists("N303"))
                uTrNode.Parent.Nodes["N3"].Nodes["N303"].Enabled = bHasTrafficOffence;
        }


        #endregion

        #region Functions Related with Translate hierarchical Tree Structures

        /// <summary>
        /// Funçao que traduz todos os nós de uma hierarquia, desde o primeiro node ( Root ) até aos seus descendentes.
        /// Esta função funciona com nós que tem como nome da chave o valor do codigo a traduzir a partir da base de dados.
        /// </summary>
        /// <param name="uWinTree">Parâmetro que representa a estrutura hierarquica a ser traduzida</param>
        public static void TranslateTree(UltraTree uWinTree)
        {
            // Only a tree whose first root key starts with Dossier is translated; an empty tree or
            // any other tree is left unchanged.
            if (uWinTree.Nodes.Count > 0)
            {
                if (uWinTree.Nodes[0].Key.StartsWith("Dossier"))
                {
                    string sTemp = uWinTree.Nodes[0].Text;
                    uWinTree.Nodes[0].Text = DBUtils.stringTranslateWithPrefix(FOLDER_RESOURCE_PREFIX, "N0", "Dossier");
                    // A suffix starting at ' -' is kept: the text from the character before the
                    // first '-' is appended, so 'Dossier - 12' becomes '<translated text> - 12'.
                    if (sTemp.Contains(" -"))
                        uWinTree.Nodes[0].Text += sTemp.Substring(sTemp.IndexOf("-") - 1);

                    // Descendants are translated with the FolderTree prefix and each node's own
                    // key, matching the N<id> keys that LoadFolderTreeLinks gives.
                    if (uWinTree.Nodes[0].HasNodes)
                        TranslateNodesRecursive(uWinTree.Nodes[0].Nodes, FOLDER_RESOURCE_PREFIX);
                }
            }
        }

        /// <summary>
        /// Funçao que traduz os nós de uma hierarquia, até ao nivel de detalhe existente nesses nós.
        /// Esta função funciona com nós que tenham como nome da chave o valor do codigo a traduzir a partir da base de dados.
        /// Após tradução do nó é chamada a função recursivamente para se repetir a tradução para os filhos, bem como para os
        /// netos, etc, até ao nivel de detalhe existente na estrutura.
        /// </summary>
        /// <param name="oNodes">Colecção do nós a arvore que vão ser traduzidos</param>
        /// <param name="sResourcePrefix">Prefixo do recurso da chave encontrada na base de dados. Está chave será usada para accesso ao ficheiro de resource</param>
        public static void TranslateNodesRecursive(TreeNodesCollection oNodes, string sResourcePrefix)
        {
            // Depth-first: each node is translated from its key with its current text passed
            // along, and its children are visited before its next sibling.
            foreach (UltraTreeNode oNode in oNodes)
            {
                oNode.Text = DBUtils.stringTranslateWithPrefix(sResourcePrefix, oNode.Key.ToString(), oNode.Text);
                if (oNode.HasNodes)
                {
                    TranslateNodesRecursive(oNode.Nodes, sResourcePrefix);
                }
            }
        }

        /// <summary>
        /// Funçao que traduz os nós de uma hierarquia, até ao nivel de detalhe existente nesses nós.
        /// Esta função funciona com nós que tenham como nome da chave o valor do codigo a traduzir a partir da base de dados
        /// mas com o codigo sufixado atrás do caracter '_'.
        /// Após tradução do nó é chamada a função recursivamente para se repetir a tradução para os filhos, bem como para os
        /// netos, etc, até ao nivel de detalhe existente na estrutura.
        /// </summary>
        /// <param name="oNodes">Colecção do nós a arvore que vão ser traduzidos</param>
        /// <param name="sResourcePrefix">Prefixo do recurso da chave encontrada na base de dados. Está chave será usada para accesso ao ficheiro de resource</param>
        public static void TranslateNodesRecursiveBySufixe(TreeNodesCollection oNodes, string sResourcePrefix)
        {
            foreach (UltraTreeNode oNode in oNodes)
            {
                // Only the part after the last '_' is the code, so key Menu_N12 uses N12 and a_b_7
                // uses 7. Keys without '_', or ending in '_', keep their text, but their children
                // are still visited.
                if (oNode.Key.Contains("_"))
                {
                    string subKey = oNode.Key.Substring(oNode.Key.LastIndexOf("_") + 1);
                    if (!string.IsNullOrEmpty(subKey))
                    {
                        oNode.Text = DBUtils.stringTranslateWithPrefix(sResourcePrefix, subKey, oNode.Text);
                    }
                }

                if (oNode.HasNodes)
                {
                    TranslateNodesRecursiveBySufixe(oNode.Nodes, sResourcePrefix);
                }
            }
        }

        #endregion
    }
}
