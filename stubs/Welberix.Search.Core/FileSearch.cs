// Stands in for the outside search library Welberix.Search.Core: the file search that the agent runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Welberix.Search.Core
{
    /// <summary>
    /// Searches this machine by a SearchCriteria. Run() walks each ";"-separated LookIn root
    /// (all fixed drives when LookIn is empty) and adds one rslt:file element per match, readable
    /// from other threads through GetResults while it runs. Folders that cannot be found or read
    /// are reported in GetErrors; they do not stop the search.
    /// </summary>
    public class FileSearch
    {
        public const string ResultNamespace = "http://www.filelocator.example/FileLocator_16Aug2005";

        private class Line
        {
            public int Number;
            public string Text;
            public bool Hit;
        }

        private static readonly FileAttributes[] s_attrFlags = {
            FileAttributes.Archive, FileAttributes.Compressed, FileAttributes.Encrypted,
            FileAttributes.Directory, FileAttributes.Hidden, FileAttributes.Offline,
            FileAttributes.ReadOnly, FileAttributes.SparseFile, FileAttributes.System };

        private readonly SearchCriteria m_criteria;
        private readonly ExprMatcher m_matchName;
        private readonly ExprMatcher m_matchContents;
        private readonly List<string> m_listHashes;
        private readonly List<string> m_listResults = new List<string>();
        private readonly List<string> m_listErrors = new List<string>();
        private volatile bool m_bCancel;
        private volatile int m_nRootCount;
        private volatile int m_nRootsDone;
        private long m_nFilesSearched;
        private long m_nHits;
        private long m_nSize;

        /// <summary>
        /// Throws ArgumentException when FileName or ContainingText is not a valid expression.
        /// </summary>
        public FileSearch(SearchCriteria criteria)
        {
            m_criteria = criteria;
            if (criteria.FileName.Trim().Length > 0)
                m_matchName = new ExprMatcher(criteria.FileName, criteria.FileNameExprType, criteria.MatchFilenameCase, true);
            if (criteria.ContainingText.Length > 0)
            {
                if (criteria.ContentsExprType == ExpressionType.FileHash)
                {
                    m_listHashes = new List<string>();
                    foreach (string str in criteria.ContainingText.Split(','))
                        if (str.Trim().Length > 0)
                            m_listHashes.Add(str.Trim().ToUpperInvariant());
                }
                else
                    m_matchContents = new ExprMatcher(criteria.ContainingText, criteria.ContentsExprType, criteria.MatchContentsCase, false);
            }
        }

        public bool Cancelled
        {
            get
            {
                return m_bCancel;
            }
        }

        /// <summary>Number of roots to search, known once Run has started.</summary>
        public int RootCount
        {
            get
            {
                return m_nRootCount;
            }
        }

        public int RootsDone
        {
            get
            {
                return m_nRootsDone;
            }
        }

        /// <summary>Files and folders looked at.</summary>
        public long FilesSearched
        {
            get
            {
                return Interlocked.Read(ref m_nFilesSearched);
            }
        }

        /// <summary>Sum of the hits of the files found.</summary>
        public long HitCount
        {
            get
            {
                return Interlocked.Read(ref m_nHits);
            }
        }

        /// <summary>Sum of the sizes in bytes of the files found.</summary>
        public long TotalSize
        {
            get
            {
                return Interlocked.Read(ref m_nSize);
            }
        }

        public int FileCount
        {
            get
            {
                lock (m_listResults)
                    return m_listResults.Count;
            }
        }

        /// <summary>Makes Run return soon; what was found stays.</summary>
        public void Cancel()
        {
            m_bCancel = true;
        }

        /// <summary>The rslt:file elements found, from index nFrom on.</summary>
        public List<string> GetResults(int nFrom)
        {
            lock (m_listResults)
                return m_listResults.GetRange(nFrom, m_listResults.Count - nFrom);
        }

        /// <summary>The error messages, from index nFrom on.</summary>
        public List<string> GetErrors(int nFrom)
        {
            lock (m_listErrors)
                return m_listErrors.GetRange(nFrom, m_listErrors.Count - nFrom);
        }

        /// <summary>Searches to the end or until Cancel.</summary>
        public void Run()
        {
            List<string> listRoots = getRoots();
            m_nRootCount = listRoots.Count;
            foreach (string strRoot in listRoots)
            {
                if (m_bCancel)
                    break;
                if (Directory.Exists(strRoot))
                    searchFolder(new DirectoryInfo(strRoot));
                else
                    addError("Location not found: " + strRoot);
                m_nRootsDone++;
            }
        }

        private List<string> getRoots()
        {
            List<string> listRoots = new List<string>();
            if (m_criteria.LookIn.Trim().Length == 0)
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                    if (drive.DriveType == DriveType.Fixed && drive.IsReady)
                        listRoots.Add(drive.RootDirectory.FullName);
                return listRoots;
            }
            MachineEnvironment machine = new MachineEnvironment();
            foreach (string strEntry in m_criteria.LookIn.Split(';'))
            {
                string strRoot = machine.ExpandNames(strEntry.Trim());
                if (Path.DirectorySeparatorChar == '/')
                    strRoot = strRoot.Replace('\\', '/');
                if (strRoot.Length > 0)
                    listRoots.Add(strRoot);
            }
            return listRoots;
        }

        private void addError(string strMsg)
        {
            lock (m_listErrors)
                m_listErrors.Add(strMsg);
        }

        private void searchFolder(DirectoryInfo dir)
        {
            FileSystemInfo[] entries;
            try
            {
                entries = dir.GetFileSystemInfos();
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is UnauthorizedAccessException || ex is System.Security.SecurityException))
                    throw;
                addError("Cannot read folder " + dir.FullName + ": " + ex.Message);
                return;
            }
            foreach (FileSystemInfo entry in entries)
            {
                if (m_bCancel)
                    return;
                DirectoryInfo sub = entry as DirectoryInfo;
                checkEntry(entry, sub != null);
                // Links are not followed, so a link to a parent folder cannot loop.
                if (sub != null && m_criteria.SearchSubDirectory && (entry.Attributes & FileAttributes.ReparsePoint) == 0)
                    searchFolder(sub);
            }
        }

        private void checkEntry(FileSystemInfo entry, bool bFolder)
        {
            Interlocked.Increment(ref m_nFilesSearched);
            if (m_matchName != null && !m_matchName.isMatch(entry.Name))
                return;
            if (!attributesMatch(entry.Attributes))
                return;
            List<Line> listLines = new List<Line>();
            int nHits = 0;
            if (m_matchContents != null || m_listHashes != null)
            {
                // Folders have no contents, so a contents search reports files only.
                if (bFolder)
                    return;
                try
                {
                    if (m_listHashes != null)
                    {
                        if (!hashMatches(entry.FullName))
                            return;
                        nHits = 1;
                    }
                    else
                    {
                        if (!scanContents(entry.FullName, listLines))
                            return;
                        foreach (Line line in listLines)
                            if (line.Hit)
                                nHits++;
                    }
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException || ex is UnauthorizedAccessException))
                        throw;
                    addError("Cannot read file " + entry.FullName + ": " + ex.Message);
                    return;
                }
            }
            long nSize = bFolder ? 0 : ((FileInfo)entry).Length;
            string strXml = buildResult(entry, bFolder, nSize, nHits, listLines);
            Interlocked.Add(ref m_nHits, nHits);
            Interlocked.Add(ref m_nSize, nSize);
            lock (m_listResults)
                m_listResults.Add(strXml);
        }

        private bool attributesMatch(FileAttributes attr)
        {
            AttributeCriteria a = m_criteria.Attributes;
            if (!a.Active)
                return true;
            AttributeState[] states = { a.Archive, a.Compressed, a.Encrypted, a.Folder, a.Hidden,
                a.Offline, a.ReadOnly, a.Sparse, a.SystemFile };
            for (int i = 0; i < states.Length; i++)
            {
                bool bSet = (attr & s_attrFlags[i]) != 0;
                if ((states[i] == AttributeState.On && !bSet) || (states[i] == AttributeState.Off && bSet))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Collects hit lines with one line of context on each side; true when the file matches.
        /// </summary>
        private bool scanContents(string strPath, List<Line> listLines)
        {
            m_matchContents.reset();
            using (StreamReader reader = new StreamReader(strPath, Encoding.UTF8, true))
            {
                string strLine, strPrev = null;
                bool bContext = false;
                for (int nLine = 1; (strLine = reader.ReadLine()) != null && !m_bCancel; nLine++)
                {
                    if (m_matchContents.matchLine(strLine))
                    {
                        if (strPrev != null && (listLines.Count == 0 || listLines[listLines.Count - 1].Number < nLine - 1))
                            listLines.Add(new Line { Number = nLine - 1, Text = strPrev });
                        listLines.Add(new Line { Number = nLine, Text = strLine, Hit = true });
                        bContext = true;
                    }
                    else if (bContext)
                    {
                        listLines.Add(new Line { Number = nLine, Text = strLine });
                        bContext = false;
                    }
                    strPrev = strLine;
                }
            }
            return m_matchContents.isFound();
        }

        /// <summary>
        /// The digest algorithm follows each item's length: 32 hex digits MD5, 40 SHA-1, 64 SHA-256.
        /// </summary>
        private bool hashMatches(string strPath)
        {
            foreach (int nLength in new int[] { 32, 40, 64 })
            {
                if (!hasHashOfLength(nLength))
                    continue;
                using (HashAlgorithm hash = nLength == 32 ? (HashAlgorithm)MD5.Create() : nLength == 40 ? (HashAlgorithm)SHA1.Create() : SHA256.Create())
                using (FileStream stream = File.OpenRead(strPath))
                {
                    if (m_listHashes.Contains(BitConverter.ToString(hash.ComputeHash(stream)).Replace("-", "")))
                        return true;
                }
            }
            return false;
        }

        private bool hasHashOfLength(int nLength)
        {
            foreach (string strHash in m_listHashes)
            {
                if (strHash.Length == nLength)
                    return true;
            }
            return false;
        }

        private static string buildResult(FileSystemInfo entry, bool bFolder, long nSize, int nHits, List<Line> listLines)
        {
            string strFolder = bFolder ? (((DirectoryInfo)entry).Parent == null ? "" : ((DirectoryInfo)entry).Parent.FullName) : ((FileInfo)entry).DirectoryName;
            string strType = bFolder ? "File Folder" : entry.Extension.Length > 1 ? entry.Extension.Substring(1).ToUpperInvariant() + " File" : "File";
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("rslt", "file", ResultNamespace);
                w.WriteAttributeString("name", xmlText(entry.Name));
                w.WriteAttributeString("path", xmlText(strFolder));
                w.WriteAttributeString("folder", bFolder ? "1" : "0");
                w.WriteAttributeString("size", nSize.ToString());
                w.WriteAttributeString("modified", entry.LastWriteTime.ToString("s"));
                w.WriteAttributeString("type", xmlText(strType));
                w.WriteAttributeString("hits", nHits.ToString());
                foreach (Line line in listLines)
                {
                    w.WriteStartElement("rslt", "line", ResultNamespace);
                    w.WriteAttributeString("number", line.Number.ToString());
                    w.WriteAttributeString("hit", line.Hit ? "1" : "0");
                    w.WriteString(xmlText(line.Text));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        /// <summary>Drops characters XML cannot hold (files are read as text even when binary).</summary>
        private static string xmlText(string str)
        {
            StringBuilder sb = new StringBuilder(str.Length);
            for (int i = 0; i < str.Length; i++)
            {
                if (XmlConvert.IsXmlChar(str[i]))
                    sb.Append(str[i]);
                else if (i + 1 < str.Length && XmlConvert.IsXmlSurrogatePair(str[i + 1], str[i]))
                    sb.Append(str, i++, 2);
            }
            return sb.ToString();
        }
    }
}
