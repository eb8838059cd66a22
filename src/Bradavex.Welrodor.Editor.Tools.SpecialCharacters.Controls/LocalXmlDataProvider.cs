using System;
using System.IO;
using System.Windows.Data;
using System.Xml;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Rozsirena trida <see cref="XmlDataProvider"/>, ktera pri <see cref="BeginQuery()" /> nacte dokument ze souboru
    /// urceneho vlastnosti <see cref="XmlDataProvider.Source"/> a priradi jej do <see cref="XmlDataProvider.Document"/>.
    /// </summary>
    public class LocalXmlDataProvider : XmlDataProvider
    {
        private static XmlNamespaceMappingCollection _namespaceCollection;
        /// <summary>
        /// Maps the "sc" prefix for XPath queries over the catalogue. One static collection is
        /// shared by every instance.
        /// </summary>
        public static XmlNamespaceMappingCollection NamespaceCollection { get { return _namespaceCollection; } }

        static LocalXmlDataProvider()
        {
            _namespaceCollection = new XmlNamespaceMappingCollection();
            _namespaceCollection.Add(new XmlNamespaceMapping("sc", new Uri("http://schemas.cas.cz/bradavex/welrodor/2012/editor/specialcharacters")));
        }

        protected override void BeginQuery()
        {
            // Without a Source nothing is loaded, and the base query isn't started either.
            if (Source != null)
            {
                XmlDocument newDocument = new XmlDocument();
                // External DTDs and entities are not fetched while loading.
                newDocument.XmlResolver = null;

                // Only IO failures, such as a missing file or directory, are absorbed by clearing
                // Source. Malformed XML throws XmlException from Load, which propagates.
                try
                {
                    // Runtime nastaveni noveho dokumentu
                    newDocument.Load(Source.OriginalString);
                    this.Document = newDocument;
                }
                catch (System.IO.IOException)
                {
                    // Pokud zdrojovy soubor neexistuje.
                    this.Source = null;
                }
                // Runs after Document is assigned, so the query sees the freshly loaded content.
                base.BeginQuery();
            }
        }
    }
}
