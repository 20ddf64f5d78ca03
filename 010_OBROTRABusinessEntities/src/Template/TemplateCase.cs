/*
 * Holds three plain properties and a PropNames enum naming those same three properties.
 */
namespace OBROTRA.BusinessEntities.Template
{
    public class TemplateCase
    {

        public enum PropNames
        {
            IDTemplateFolder,
            Name,
            Description
        }

        public int IDTemplateFolder { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
