/*
 * Provides code point to name lookups backed by the binary format of Int32StringDictionary.
 * Unicode and Friendly each build one instance on first access from a named dictionary. The
 * dictionary is found by trying a loose .bin file, then a UCD grouped XML file converted to that
 * format in memory, then an embedded resource. Each instance keeps its stream and reads from it on
 * every lookup. Localized instead wraps a native name lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    internal class CharacterNames : Int32StringDictionary
    {
        /// <summary>
        /// Element names in UCD XML are qualified with this namespace; attribute names below are
        /// looked up without one.
        /// </summary>
        private static readonly XNamespace ucd = "http://www.unicode.org/ns/2003/ucd/1.0";
        private static CharacterNames _unicodeNames;
        private static CharacterNames _friendlyNames;
        private static LocalizedCharacterNames _localizedNames;

        public static CharacterNames Unicode
        {
            get
            {
                // Created once on first access and reused, so later reads never reload the source.
                return _unicodeNames ?? (_unicodeNames = new CharacterNames("UnicodeNames"));
            }
        }

        public static CharacterNames Friendly
        {
            get
            {
                return _friendlyNames ?? (_friendlyNames = new CharacterNames("FriendlyNames"));
            }
        }

        public static LocalizedCharacterNames Localized
        {
            get
            {
                return _localizedNames ?? (_localizedNames = new LocalizedCharacterNames());
            }
        }

        private CharacterNames(string dictionaryName)
            : base(LoadBinaryNames(dictionaryName))
        {
        }

        public string this[int codepoint]
        {
            get
            {
                return base[codepoint];
            }
        }

        /// <summary>
        /// Lets callers index with a Char32 directly, as Char32ViewModel does; a code point not in
        /// the dictionary yields null.
        /// </summary>
        public string this[Char32 character]
        {
            get
            {
                return base[character.Codepoint];
            }
        }

        private static Stream LoadBinaryNames(string dictionaryName)
        {
            // Search order: *.bin > *.xml > embedded *.bin resource
            Stream binaryStream;
            if (TryLoadBinaryFile(dictionaryName, out binaryStream))
                return binaryStream;
            if (TryLoadXmlFile(dictionaryName, out binaryStream))
                return binaryStream;
            if (TryLoadResource(dictionaryName, out binaryStream))
                return binaryStream;

            // Reached only when all three sources fail; the dictionary name becomes the
            // exception's FileName.
            throw new FileNotFoundException("Dictionary not found.", dictionaryName);
        }

        private static bool TryLoadBinaryFile(string dictionaryName, out Stream binaryStream)
        {
            foreach (var nameBinFile in CodeBase.EnumeratePossiblePaths(dictionaryName, ".bin"))
            {
                if (File.Exists(nameBinFile))
                {
                    try
                    {
                        // Not disposed here, because the dictionary reads from this stream on
                        // every lookup. Open failures fall through to the next candidate path.
                        binaryStream = File.Open(nameBinFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                        return true;
                    }
                    catch (IOException) { /* cannot open the file */ }
                    catch (NotSupportedException) { /* can't open the file */ }
                    catch (UnauthorizedAccessException) { /* can't open the file */ }
                }
            }

            binaryStream = null;
            return false;
        }

        private static bool TryLoadXmlFile(string dictionaryName, out Stream binaryStream)
        {
            foreach (var nameXmlFile in CodeBase.EnumeratePossiblePaths(dictionaryName, ".xml"))
            {
                if (File.Exists(nameXmlFile))
                {
                    try
                    {
                        SortedList<int, string> names = null;
                        using (var xmlStream = File.Open(nameXmlFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            try
                            {
                                // Parse errors and documents missing an expected element move on
                                // to the next candidate path via continue; the using still closes
                                // the file.
                                names = LoadUcdGroupedXmlNames(xmlStream);
                            }
                            catch (XmlException) { /* failed to parse */ continue; }
                            catch (NullReferenceException) { /* unexpected document structure */ continue; }
                        }

                        // The position is left at the end after writing, which is harmless because
                        // the dictionary constructor seeks to 0 before reading.
                        binaryStream = new MemoryStream();
                        Int32StringDictionary.SaveBinaryNames(names, binaryStream);
                        return true;
                    }
                    catch (IOException) { /* cannot open the file */ }
                    catch (NotSupportedException) { /* can't open the file */ }
                    catch (UnauthorizedAccessException) { /* can't open the file */ }
                }
            }

            binaryStream = null;
            return false;
        }

        private static bool TryLoadResource(string dictionaryName, out Stream binaryStream)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Takes the first manifest resource whose name ends with, for example,
            // UnicodeNames.bin, whatever namespace prefix comes before it.
            var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(name => name.EndsWith(dictionaryName + ".bin"));
            if (resourceName != null)
            {
                binaryStream = assembly.GetManifestResourceStream(resourceName);
                return true;
            }

            binaryStream = null;
            return false;
        }

        private static SortedList<int, string> LoadUcdGroupedXmlNames(Stream xmlInput)
        {
            var names = new SortedList<int, string>();

            // DTDs are skipped and no external resource is resolved while loading.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XDocument xml;
            using (var reader = XmlReader.Create(xmlInput, settings))
                xml = XDocument.Load(reader);
            foreach (var group in xml.Root.Element(ucd + "repertoire").Elements(ucd + "group"))
            {
                // Group-level name, used for chars that carry no na or na1 of their own; na1 is
                // the Unicode 1.0 name.
                var quasiName = (string)group.Attribute("na") ?? (string)group.Attribute("na1");

                foreach (var charEntry in group.Elements(ucd + "char"))
                {
                    var name = (string)charEntry.Attribute("na") ?? (string)charEntry.Attribute("na1");
                    // A char has either cp or a first-cp and last-cp range, written in hex without
                    // prefix; for a single cp both bounds are equal and the loop runs once.
                    var firstCodepoint = int.Parse((string)(charEntry.Attribute("first-cp") ?? charEntry.Attribute("cp")), NumberStyles.AllowHexSpecifier);
                    var lastCodepoint = int.Parse((string)(charEntry.Attribute("last-cp") ?? charEntry.Attribute("cp")), NumberStyles.AllowHexSpecifier);

                    for (int codepoint = firstCodepoint; codepoint <= lastCodepoint; codepoint++)
                    {
                        // Expands # to the code point, so CJK UNIFIED IDEOGRAPH-# at 4E00 becomes
                        // CJK UNIFIED IDEOGRAPH-4E00. If neither name exists this throws
                        // NullReferenceException, which the caller treats as unexpected structure.
                        var ideographicName = (name ?? quasiName).Replace("#", codepoint.ToString("X4"));
                        // Add throws ArgumentException for a code point listed twice, and none of
                        // the caller's catches handle it.
                        names.Add(codepoint, ideographicName);
                    }
                }
            }

            return names;
        }
    }
}
