using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Contains methods useful for access to <see cref="Assembly.CodeBase"/> location.
    /// </summary>
    internal static class CodeBase
    {
        /// <summary>
        /// Enumerates possible paths to the specified resource. Every possible path is guaranteed 
        /// to be unique (so that no attempt is made to configure twice from the same file).
        /// </summary>
        /// <returns>A enumeration of possible paths in which to find the specified resource.</returns>
        public static IEnumerable<string> EnumeratePossiblePaths(string resourceName, string extension)
        {
            // CodeBase is a URI string; only a well-formed file URI yields a path, any other form,
            // or no entry assembly (an unmanaged host), yields an empty sequence.
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            string location = entryAssembly != null ? entryAssembly.CodeBase : null;
            if (location != null)
            {
                Uri uri;
                try
                {
                    uri = new Uri(location);
                }
                catch (UriFormatException)
                {
                    yield break;
                }

                if (!uri.IsFile)
                {
                    yield break;
                }

                string localPath = uri.LocalPath;
                yield return Path.Combine(Path.GetDirectoryName(localPath), "Resources", resourceName + extension);
            }
        }
    }
}
