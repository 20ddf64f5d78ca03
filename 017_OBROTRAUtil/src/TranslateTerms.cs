/*
 * Holds process-wide tables that swap fixed words in UI text for other words chosen per numeric
 * code or per application. One LoadTranslatedTerms overload fills hTranslateTerm from a code, the
 * other from the application. TranslateControl and TranslateString then replace a term inside
 * label or group box text or a plain string. TranslateResourceCustomKey works separately,
 * replacing keys that start with OBROTRA_TERM_ using customTerms and listTerms for the current
 * culture.
 */
using System;
using System.Windows.Forms;
using OBROTRA.Util;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Infragistics.Win.Misc;
using OBROTRA.Util.Enums;
using System.Linq;

namespace OBROTRA.Util
{
    public sealed class TranslateTerms
    {
        public class KeyTerms
        {
            [Obsolete]
            public static string IVA = "IVA";
            [Obsolete]
            public static string Dossier = "Dossier";
            [Obsolete]
            public static string Dossies = "Dossies";

            /// <summary>
            /// Static fields initialise in textual order, so FolderCustom takes "Dossier"; placed
            /// above Dossier it would be null.
            /// </summary>
            public static string FolderCustom = Dossier;
            public static string FoldersCustom = "Dossiers";
            public static string TaxCustom { get; set; }
            public static string VatCustom { get; set; }

            [Obsolete]
            public enum EnumCustomTermKey : int
            {
                OBROTRA_TERM_FOLDERSINGULAR,
                OBROTRA_TERM_FOLDERPLURAL,
                OBROTRA_TERM_TAX,
            }
            [Obsolete]
            public enum EnumCustomProps : int
            {
                Folder,
                Folders
            }

        }

        /// <summary>
        /// Marker that TranslateResourceCustomKey looks for before and during replacement.
        /// </summary>
        private const string OBROTRA_TERM_PREFIX = "OBROTRA_TERM_";

        /// <summary>
        /// Filled by callers, not here. While customTerms is null, custom keys stay as they are;
        /// once it is set, listTerms must be set too, since the lookup runs over it.
        /// </summary>
        public static List<KeyValuePair<string, string>> customTerms;
        public static List<Terms> listTerms;
        /// <summary>
        /// Created lazily by either LoadTranslatedTerms overload. TranslateControl and
        /// TranslateString read it without a null check, so one of the loaders must run first.
        /// </summary>
        private static Hashtable hTranslateTerm;
        private static Hashtable resourceTerms;

        public static void LoadTranslatedTerms(int iPais)
        {
            if (hTranslateTerm == null)
                hTranslateTerm = new Hashtable();

            // Only codes 8 and 44 add an entry, and the guard keeps the first one loaded, so a
            // later call with another code does not change it.
            if (hTranslateTerm.ContainsKey(KeyTerms.IVA) == false)
            {
                if (iPais == 8)
                    hTranslateTerm.Add(KeyTerms.IVA, "Imposto");

                if (iPais == 44) // uk 
                    hTranslateTerm.Add(KeyTerms.IVA, "Tax");
            }

            // Rebuilt on every call, so the tax entry takes the value KeyTerms.IVA holds at that
            // moment.
            loadResourceTerms();
        }     

        private static void loadResourceTerms()
        {
            resourceTerms = new Hashtable();
            resourceTerms.Add(KeyTerms.EnumCustomTermKey.OBROTRA_TERM_FOLDERSINGULAR, KeyTerms.FolderCustom);
            resourceTerms.Add(KeyTerms.EnumCustomTermKey.OBROTRA_TERM_FOLDERPLURAL, KeyTerms.FoldersCustom);
            resourceTerms.Add(KeyTerms.EnumCustomTermKey.OBROTRA_TERM_TAX, KeyTerms.IVA);
        }

        public static void LoadTranslatedTerms(EnumAplication eApplication)
        {
            if (hTranslateTerm == null)
                hTranslateTerm = new Hashtable();

            // Each term is added only if absent. This avoids the exception Hashtable.Add raises on
            // a duplicate key and keeps whichever value was loaded first, so both branches can run
            // across calls without error.
            if (eApplication == EnumAplication.KHCC)
            {
                if (hTranslateTerm.ContainsKey(KeyTerms.Dossier) == false)
                    hTranslateTerm.Add(KeyTerms.Dossier, "Pasta");

                if (hTranslateTerm.ContainsKey(KeyTerms.Dossies) == false)
                    hTranslateTerm.Add(KeyTerms.Dossies, "Pastas");
            }
            else
            {
                if (hTranslateTerm.ContainsKey(KeyTerms.Dossier) == false)
                    hTranslateTerm.Add(KeyTerms.Dossier, "Matter");

                if (hTranslateTerm.ContainsKey(KeyTerms.Dossies) == false)
                    hTranslateTerm.Add(KeyTerms.Dossies, "Matters");

                if (hTranslateTerm.ContainsKey("Folder") == false)
                    hTranslateTerm.Add("Folder", "Matter");

                if (hTranslateTerm.ContainsKey("Folders") == false)
                    hTranslateTerm.Add("Folders", "Matters");


            }
        }

        public static void TranslateControl(object control, string term)
        {
            Label l = null;
            GroupBox g = null;
            UltraLabel ul = null;

            if (hTranslateTerm.ContainsKey(term))
            {

                // Matches the exact runtime type name, so a subclass of Label or GroupBox is
                // skipped. Every occurrence is replaced, including inside longer words: after the
                // KHCC load, "Dossiers" with term "Dossier" becomes "Pastas".
                if (control.GetType().ToString() == "System.Windows.Forms.Label")
                {
                    l = (Label)control;
                    if (!string.IsNullOrEmpty(l.Text) && l.Text.Contains(term))
                    {
                        l.Text = l.Text.Replace(term, hTranslateTerm[term].ToString());
                    }
                }
                else if (control.GetType().ToString() == "Infragistics.Win.Misc.UltraLabel")
                {
                    ul = (UltraLabel)control;
                    if (!string.IsNullOrEmpty(ul.Text) && ul.Text.Contains(term))
                    {
                        ul.Text = ul.Text.Replace(term, hTranslateTerm[term].ToString());
                    }
                }
                else if (control.GetType().ToString() == "System.Windows.Forms.GroupBox")
                {
                    g = (GroupBox)control;
                    if (!string.IsNullOrEmpty(g.Text) && g.Text.Contains(term))
                    {
                        g.Text = g.Text.Replace(term, hTranslateTerm[term].ToString());
                    }
                }
            }
        }

        [System.Obsolete("Use TranslateTerms.TranslateResourceCustomKey(string text)")]
        public static string TranslateString(string sText, string term)
        {
            if(string.IsNullOrEmpty(sText) || string.IsNullOrEmpty(term))
                return sText;

            if (hTranslateTerm.ContainsKey(term))         
                sText = sText.Replace(term, hTranslateTerm[term].ToString());

            return sText;
        }

        public static string TranslateResourceCustomKey(string text)
        {
            if (text == null || !text.Contains(OBROTRA_TERM_PREFIX) || customTerms == null) return text;

            foreach (var item in customTerms)
            {
                // For each custom key, a listTerms entry for the current culture name wins over
                // the pair's own value. For example, "Open OBROTRA_TERM_FOLDERSINGULAR" with the
                // pair (OBROTRA_TERM_FOLDERSINGULAR, Folder) and no culture entry becomes "Open
                // Folder".
                var t = listTerms.FirstOrDefault(term => term.CultureKey == ResourcesManager.CurrentCulture.Name && term.Key == item.Key);

                if (t != null)
                    text = text.Replace(item.Key, t.Value);
                else
                    text = text.Replace(item.Key, item.Value);

                // Stops as soon as no marker remains, skipping the rest of customTerms.
                if (!text.Contains(OBROTRA_TERM_PREFIX))
                    return text;
            }

            return text;
        }
    }
}
