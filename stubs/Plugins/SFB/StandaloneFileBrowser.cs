// Stand-in for the StandaloneFileBrowser plug-in (SFB): native open and save file dialogs. No
// dialog is shown here; each dialog answers with the path that the player's typed input (or a
// test) put in NextPath, and takes it, so the next dialog answers "cancelled" unless a new path
// is given. Own code, written from the project's callers.

using System.IO;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        /// <summary>
        /// The answer of the next dialog: the path the user "picked". Null or empty means the
        /// dialog is cancelled. Every dialog clears it.
        /// </summary>
        public static string NextPath { get; set; }

        /// <summary>The picked path as a one-element array, or an empty array when cancelled.</summary>
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            var path = TakeNextPath();
            return string.IsNullOrEmpty(path) ? new string[0] : new[] { path };
        }

        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            return OpenFilePanel(title, directory, string.Empty, multiselect);
        }

        /// <summary>
        /// The picked path, or "" when cancelled. As a save dialog does, a name typed without an
        /// extension gets the dialog's extension.
        /// </summary>
        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            var path = TakeNextPath();
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(extension) && !Path.HasExtension(path))
            {
                path += "." + extension;
            }
            return path;
        }

        private static string TakeNextPath()
        {
            var path = NextPath;
            NextPath = null;
            return path;
        }
    }
}
