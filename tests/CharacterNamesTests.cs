/*
 * Tests how a character's display name falls back, that the Unicode name table keeps its key order
 * while each key is indexed during enumeration, and that path probing yields nothing when the
 * process has no entry assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Tests
{
    public class CharacterNamesTests
    {
        [Fact]
        public void NameIsTheFriendlyElseTheUnicodeNameElseTheHexadecimalCode()
        {
            // The friendly names before U+030C are not ASCII either, so the UTF-8 offsets are read back.
            Assert.Equal("háček", new Char32ViewModel((Char32)0x30C).Name);
            // The stand-in for GetUName.dll gives no localized name.
            Assert.Equal("COMBINING DOT BELOW", new Char32ViewModel((Char32)0x323).Name);
            // A private-use codepoint has neither a friendly nor a Unicode name, so Name falls
            // back to its code as four uppercase hex digits while UnicodeName stays null.
            Assert.Equal("E000", new Char32ViewModel((Char32)0xE000).Name);
            Assert.Null(new Char32ViewModel((Char32)0xE000).UnicodeName);
        }

        [Fact]
        public void KeysStayInOrderWhileEachKeyIsLookedUp()
        {
            var names = CharacterNames.Unicode;
            var keys = new List<int>();
            // Indexing inside the loop must not disturb enumeration; comparing with a fresh Keys
            // list afterwards shows the order held.
            foreach (int key in names.Keys)
            {
                keys.Add(key);
                Assert.NotNull(names[key]);
            }

            Assert.Equal(names.Keys.ToList(), keys);
        }

        [Fact]
        public void WithoutAnEntryAssemblyNoPathIsGiven()
        {
            var entry = Assembly.GetEntryAssembly();
            // The entry assembly is process-wide, so the finally block restores it for every later
            // test.
            Assembly.SetEntryAssembly(null);
            try
            {
                Assert.Empty(CodeBase.EnumeratePossiblePaths("UnicodeNames", ".bin"));
            }
            finally
            {
                Assembly.SetEntryAssembly(entry);
            }
        }
    }
}
