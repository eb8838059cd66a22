/*
 * Exercises the character model: the converter between range text and Char32Collection, the bounds
 * Char32 and Char32Range enforce, how TextElement splits a string into a base character and its
 * combining marks, and how view models wrap these models and report changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Tests
{
    public class ModelTests
    {
        [Fact]
        public void RangeTextIsReadIntoCodepointsAndWrittenBackInTheSameForm()
        {
            var converter = new Char32CollectionConverter();

            // "65-70, 80" expands to seven codepoints, 65 through 70 and then 80, and the space
            // after the comma is accepted on read.
            var collection = (Char32Collection)converter.ConvertFrom(null, CultureInfo.InvariantCulture, "65-70, 80");

            Assert.Equal(7, collection.Char32Count);
            Assert.Equal(new[] { 65, 66, 67, 68, 69, 70, 80 }, ((IEnumerable<Char32>)collection).Select(c => c.Codepoint));
            var text = (string)converter.ConvertTo(null, CultureInfo.InvariantCulture, collection, typeof(string));
            // Written back, consecutive codepoints collapse into "first-last" runs joined by
            // commas without spaces, and reading that text again gives the same seven codepoints.
            Assert.Equal("65-70,80", text);
            Assert.Equal(7, ((Char32Collection)converter.ConvertFrom(null, CultureInfo.InvariantCulture, text)).Char32Count);

            // A run may end just before the surrogates or at the last codepoint.
            var edges = new Char32Collection(new[] { (Char32)0xD7FE, (Char32)0xD7FF, (Char32)0xE000, (Char32)0x10FFFF });
            // 0xD7FE and 0xD7FF are adjacent and form 55294-55295; 0xE000 and 0x10FFFF each have a
            // gap before them, so each stands alone.
            Assert.Equal("55294-55295,57344,1114111", converter.ConvertTo(null, CultureInfo.InvariantCulture, edges, typeof(string)));
        }

        [Fact]
        public void RangeParseRefusesSurrogatesASecondJoinerAndAnEmptySide()
        {
            // Reaching into the first surrogate, into the last one, and lying wholly inside them.
            Assert.Throws<ArgumentOutOfRangeException>(() => Char32Range.Parse("55000-56000"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Char32Range.Parse("57000-58000"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Char32Range.Parse("56000"));
            // More than one hyphen, or an empty side, is a format error rather than a range error.
            Assert.Throws<FormatException>(() => Char32Range.Parse("65-70-80"));
            Assert.Throws<FormatException>(() => Char32Range.Parse("65-"));
        }

        [Fact]
        public void Char32RefusesASurrogateCharAndACodepointPast10FFFF()
        {
            Assert.Throws<ArgumentException>(() => new Char32('\uD800'));
            // 0x110000 is one past the last codepoint, 0x10FFFF.
            Assert.Throws<ArgumentOutOfRangeException>(() => (Char32)0x110000);
        }

        [Fact]
        public void TextElementSplitsTheFirstElementIntoBaseAndMarks()
        {
            var element = new TextElement("e\u0301\u030Cx");

            Assert.Equal('e', element.BaseCharacter.Codepoint);
            Assert.Equal(new[] { 0x301, 0x30C }, element.CombiningCharacters.Select(c => c.Codepoint));
            // Text covers only the first element, so the trailing x is left out.
            Assert.Equal("e\u0301\u030C", element.Text);

            // The supplementary base is a surrogate pair in the string yet is read back as a
            // single codepoint.
            var supplementary = new TextElement("\U0001D400\u0301");

            Assert.Equal(0x1D400, supplementary.BaseCharacter.Codepoint);
            Assert.Equal(new[] { 0x301 }, supplementary.CombiningCharacters.Select(c => c.Codepoint));
        }

        [Fact]
        public void SettingTheBaseCharacterChangesTheModelAndRaisesText()
        {
            var model = new TextElement("a\u0301");
            var viewModel = new TextElementViewModel(model);
            var raised = new List<string>();
            viewModel.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // The setter takes a string, here a surrogate pair, writes one Char32 into the model
            // and keeps the existing mark.
            viewModel.BaseCharacter = "\U0001D400";

            Assert.Equal(0x1D400, model.BaseCharacter.Codepoint);
            Assert.Equal("\U0001D400\u0301", viewModel.Text);
            Assert.Contains("Text", raised);
        }

        [Fact]
        public void CreateForGivesTheAssignedViewModelAndRefusesAModelWithoutOne()
        {
            Assert.IsType<Char32ViewModel>(ViewModel.CreateFor(new Char32('a')));
            Assert.IsType<TextElementViewModel>(ViewModel.CreateFor((object)new TextElement("a")));
            // A plain string has no view model assigned, so CreateFor throws.
            Assert.Throws<ArgumentException>(() => ViewModel.CreateFor("a"));
        }
    }
}
