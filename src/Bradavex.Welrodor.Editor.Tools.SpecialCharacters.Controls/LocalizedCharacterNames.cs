/*
 * Asks the native GetUName export for a character's name on every indexer read, returning null
 * when it writes nothing or the text Undefined, so Char32ViewModel.Name can fall through to the
 * Unicode name.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    public class LocalizedCharacterNames
    {
        private const int MaxUNameLength = 260;
        private const int Success = 0;

        [DllImport("GetUName.dll", SetLastError = true)]
        private static extern int GetUName(int codepoint, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer);

        public string this[Char32 character]
        {
            get
            {
                var name = new StringBuilder(MaxUNameLength);
                GetUName(character.Codepoint, name);
                if (name.Length < 1)
                    return null;

                var result = name.ToString();
                if (result == "Undefined")
                    return null;

                return result;
            }
        }
    }
}
