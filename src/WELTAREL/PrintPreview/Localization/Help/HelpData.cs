namespace WELTAREL.PrintPreview.Localization.Help
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Class containing only static methods.
    /// </summary>
    public class HelpData
    {
        //help file which should be default to be used
        private static string defaultHelpFile;

        /// <summary>
        /// Method to load Help data.
        /// </summary>
        public static void InitializeHelpData()
        {
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            // CodeBase is a URI. It is unescaped so a folder name with spaces or % escapes becomes
            // a usable file path. The help file sits beside the executing assembly.
            defaultHelpFile = Path.Combine(path, ResourcesHelp.DefaultHelpFile);
        }

        /// <summary>
        /// Method to initialize the help file and retrieve the contents.
        /// </summary>
        /// <param name="helpFile">Path to helpFile.</param>
        public static void InitializeHelpData(string helpFile)
        {
            // Replaces the default path as given, with no check that the file exists.
            defaultHelpFile = helpFile;
        }

        /// <summary>
        /// Returns the help file.
        /// </summary>
        /// <returns>Path to default helpFile.</returns>
        public static string GetHelpFile()
        {
            // Null until one of the InitializeHelpData overloads has run.
            return defaultHelpFile;
        }
    }
}
