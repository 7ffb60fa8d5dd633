using System;

namespace Welberix.DALNENOR.Shared
{
    public class Constant
    {
        /// <summary>
        /// An id that is not (yet) stored; also what a config read gives back when the item is absent.
        /// </summary>
        public const int NoId = -1;

        /// <summary>
        /// Target types, numbered as the persisted codes of Data.Types.TargetType.
        /// </summary>
        public enum TargetType
        {
            HostName = 1,
            IPAddress = 2,
            IPRange = 3,
            SearchId = 4,
            NetBios = 5,
            FilePath = 6
        }

        // History slots; persisted, never renumber.
        public const int FileNameHistory = 1;
        public const int ContainingHistory = 2;
        public const int LocationHistory = 3;
        public const int CopyFileLocationHistory = 4;
        public const int ExportFileHistory = 5;
        public const int CustomTransformHistory = 6;
        public const int ExportFormatHistory = 7;

        // Application config keys; persisted, never renumber.
        public const int Config_DebugMode = 1;
        public const int Config_ProgressChecksPerMinute = 2;
        public const int Config_MaxCommThreads = 3;
        public const int Config_MaxAdminShareSearches = 4;
        public const int Config_SearchListOrder = 5;
        public const int Config_PublicKey = 6;
        public const int Config_Port = 7;
        public const int Config_ServerIPType = 8;
        public const int Config_ServerIPRangeStart = 9;
        public const int Config_ServerIPRangeEnd = 10;
        public const int Config_ServerIPSpecific = 11;
        public const int Config_ServerIPRegExp = 12;
        public const int Config_InstallService = 13;
        public const int Config_SearchClientPath = 14;
        public const int Config_CopyToClientPath = 15;
        public const int Config_CPUType = 16;
        public const int Config_PrivateKey = 17;

        public const int DefaultProgressChecksPerMinutePerSearchRun = 4;
        public const int DefaultMaxCommThreads = 10;
        public const int DefaultMaxAdminSearches = 2;
        public const int DefaultPort = 7654;

        public const int NotificationDelaySecs = 5;
        public const int ClientTimeOutMins = 10;

        public const string AppTitle = "Welberix File Search";
        public const string ServerURL = "ipc://WelberixFileSearchServer";
        public const string ClientChannel = "WelberixFileSearchClient";
        public const string FileLocatorRemoteURI = "http://www.filelocator.example/FileLocator_16Aug2005";
    }
}
