/*
 * Enumerations naming export formats and transport methods, each starting with None.
 */
namespace Welberix.DALNENOR.Data.Types {
    public enum ExportFormatType { None, XML, CSV, TabSeparated, Text, HTML };
    public enum TransportType { None, ManualSocket, AutoPipeService, AdminShare }
}
