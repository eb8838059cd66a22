using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Contains methods and data that are used to configure InsertSymbolMenu.
    /// </summary>
    internal static class ControlConfiguration
    {
        /// <summary>
        /// A namespace used to hold data repertoire elements in configuration file.
        /// </summary>
        public static readonly XNamespace Ucd = "http://schemas.cas.cz/bradavex/welrodor/2012/editor/specialcharacters";

        /// <summary>
        /// Gets a configured sequence of special characters from XML file.
        /// </summary>
        /// <returns>A sequence of configuration groups.</returns>
        public static IEnumerable<Char32GroupViewModel> TextElementComposerRepertoire
        {
            get
            {
                // This is an iterator: the file is read only when the sequence is enumerated, and
                // read again on every enumeration. With no existing file the sequence is empty.
                foreach (string path in CodeBase.EnumeratePossiblePaths("TextElementComposer", ".xml"))
                {
                    if (File.Exists(path))
                    {
                        XDocument xml;
                        // The DTD is parsed, but with no resolver external resources are not
                        // fetched.
                        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                        using (XmlReader reader = XmlReader.Create(path, settings))
                        {
                            xml = XDocument.Load(reader);
                        }

                        if (xml.Root == null)
                        {
                            throw new InvalidDataException("Configuration does not contain root element.");
                        }

                        // Only usergroup elements directly under repertoire, both in the Ucd
                        // namespace, become groups; elements in any other namespace are skipped.
                        foreach (XElement xusergroup in xml.Root.Elements(Ucd + "repertoire").Elements(Ucd + "usergroup"))
                        {
                            yield return new Char32GroupViewModel(xusergroup);
                        }

                        // The first existing path wins; later candidates are never read.
                        break;
                    }
                }
            }
        }
    }
}
