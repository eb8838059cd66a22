using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Tests")]
