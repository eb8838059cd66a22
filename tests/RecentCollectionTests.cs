/*
 * Checks the recent list of text elements: how it loads from saved strings and how adding moves or
 * evicts entries.
 */
using System.Collections.Specialized;
using System.Linq;
using Xunit;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Tests
{
    public class RecentCollectionTests
    {
        private static StringCollection Strings(params string[] values)
        {
            var strings = new StringCollection();
            strings.AddRange(values);
            return strings;
        }

        [Fact]
        public void LoadingKeepsTheFirstOfDuplicatesAndStopsAtTheCapacity()
        {
            // The second "a" is skipped as a duplicate, and with capacity 2 loading stops before
            // "c".
            var recent = new TextElementViewModelRecentCollection(Strings("a", "b", "a", "c"), 2);

            Assert.Equal(new[] { "a", "b" }, recent.Select(e => e.Text));
        }

        [Fact]
        public void AddMovesAnEqualFormDToTheHeadAndDropsTheOldestPastTheCapacity()
        {
            var recent = new TextElementViewModelRecentCollection(Strings("a", "\u00E1", "b"), 3);

            recent.Add(new TextElement("a\u0301"));

            Assert.Equal(new[] { "\u00E1", "a", "b" }, recent.Select(e => e.Text));

            // A fourth distinct entry exceeds capacity 3, so the oldest, "b", is dropped.
            recent.Add(new TextElement("c"));

            Assert.Equal(new[] { "c", "\u00E1", "a" }, recent.ToStringCollection().Cast<string>());
        }
    }
}
