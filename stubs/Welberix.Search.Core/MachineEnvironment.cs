// Stands in for the outside search library Welberix.Search.Core: special folders of this machine.
using System;
using System.Text.RegularExpressions;

namespace Welberix.Search.Core
{
    public enum SpecialFolderType
    {
        AppData,
        Desktop,
        Fonts,
        LocalAppData,
        ProgramFiles,
        System,
        Windows,
        ProgramData
    }

    /// <summary>
    /// A special folder is written into a location as its decorated name, e.g. "%AppData%", and
    /// the search expands it again on the machine searched.
    /// </summary>
    public class MachineEnvironment
    {
        /// <summary>
        /// The folder's path here, or null when this machine has none.
        /// </summary>
        public string GetSpecialFolderPath(SpecialFolderType typeFolder)
        {
            string strPath = Environment.GetFolderPath(toSystemFolder(typeFolder));
            return strPath.Length == 0 ? null : strPath;
        }

        public string GetSpecialFolderTypeName(SpecialFolderType typeFolder)
        {
            return typeFolder.ToString();
        }

        public string DecorateName(string strName)
        {
            return "%" + strName + "%";
        }

        /// <summary>
        /// Replaces each decorated special folder name with its path; unknown names and folders
        /// without a path stay as they are.
        /// </summary>
        internal string ExpandNames(string strText)
        {
            return Regex.Replace(strText, "%([A-Za-z]+)%", new MatchEvaluator(this.expandName));
        }

        private string expandName(Match m)
        {
            SpecialFolderType typeFolder;
            string strPath = null;
            if (Enum.TryParse(m.Groups[1].Value, true, out typeFolder))
                strPath = GetSpecialFolderPath(typeFolder);
            return strPath ?? m.Value;
        }

        private static Environment.SpecialFolder toSystemFolder(SpecialFolderType typeFolder)
        {
            switch (typeFolder)
            {
                case SpecialFolderType.AppData: return Environment.SpecialFolder.ApplicationData;
                case SpecialFolderType.Desktop: return Environment.SpecialFolder.Desktop;
                case SpecialFolderType.Fonts: return Environment.SpecialFolder.Fonts;
                case SpecialFolderType.LocalAppData: return Environment.SpecialFolder.LocalApplicationData;
                case SpecialFolderType.ProgramFiles: return Environment.SpecialFolder.ProgramFiles;
                case SpecialFolderType.System: return Environment.SpecialFolder.System;
                case SpecialFolderType.Windows: return Environment.SpecialFolder.Windows;
                default: return Environment.SpecialFolder.CommonApplicationData;
            }
        }
    }
}
