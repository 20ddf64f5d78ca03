using System.Collections;
using System.Xml;
using System.Xml.Schema;

namespace OBROTRA.SAFTPT.Classes
{
    /// <summary>
    /// Validates an XML file against one schema file. Each problem found is one entry of the list
    /// that ValidateIt returns, in the form "Line: n - Position: m - message", which ValidateXML and
    /// ValidateXMLStock take apart again.
    /// </summary>
    public class XMLValidator
    {
        private readonly string schemaFile;

        public XMLValidator(string sSchemaFile)
        {
            schemaFile = sSchemaFile;
        }

        public ArrayList ValidateIt(string sFileName)
        {
            ArrayList messages = new ArrayList();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas.Add(null, schemaFile);
            settings.ValidationEventHandler += (sender, e) =>
                messages.Add("Line: " + e.Exception.LineNumber + " - Position: " + e.Exception.LinePosition + " - " + e.Message);
            using (XmlReader reader = XmlReader.Create(sFileName, settings))
            {
                while (reader.Read())
                {
                }
            }
            return messages;
        }
    }
}
