/*
 * Verifies that Char32ViewModelCollection reads the char elements of a ucd usergroup into view
 * models, in file order, both from the shipped composer XML and from a hand-built group with bad
 * entries.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Tests
{
    public class RepertoireTests
    {
        private static readonly XNamespace Ucd = ControlConfiguration.Ucd;

        [Fact]
        public void EachUsergroupOfTheShippedRepertoireGivesItsMarksInFileOrder()
        {
            // The XML is read from Resources under the test output directory, so it must be copied
            // there by the build.
            var xml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "TextElementComposer.xml"));
            var groups = xml.Root.Elements(Ucd + "repertoire").Elements(Ucd + "usergroup").ToList();

            Assert.NotEmpty(groups);
            foreach (var group in groups)
            {
                var expected = group.Elements(Ucd + "char")
                    .Select(c => int.Parse((string)c.Attribute("cp"), NumberStyles.AllowHexSpecifier));
                var marks = new Char32ViewModelCollection(group).ToList();

                Assert.Equal(expected, marks.Select(m => m.Codepoint));
                // Every mark of every group must also be a nonspacing mark.
                Assert.All(marks, m => Assert.Equal(UnicodeCategory.NonSpacingMark, m.Model.Category));
            }
        }

        [Fact]
        public void ACharWithoutAHexadecimalCpIsSkipped()
        {
            // Of four chars, the second lacks cp and the third's cp is not hexadecimal, so only
            // 0301 and 030C remain, in that order.
            var group = new XElement(Ucd + "usergroup",
                new XElement(Ucd + "char", new XAttribute("cp", "0301")),
                new XElement(Ucd + "char"),
                new XElement(Ucd + "char", new XAttribute("cp", "acute")),
                new XElement(Ucd + "char", new XAttribute("cp", "030C")));

            Assert.Equal(new[] { 0x301, 0x30C }, new Char32ViewModelCollection(group).Select(m => m.Codepoint));
        }
    }
}
