// Sostituto di CrystalDecisions.Shared (Crystal Reports): solo le opzioni di esportazione e di
// stampa che il programma imposta. Crystal e' un motore di stampa che qui non si puo' avere.
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Formato di esportazione: il programma esporta solo in PDF.
    /// </summary>
    public enum ExportFormatType
    {
        PortableDocFormat
    }

    /// <summary>
    /// Destinazione dell'esportazione: il programma scrive solo su file.
    /// </summary>
    public enum ExportDestinationType
    {
        DiskFile
    }

    /// <summary>
    /// Orientamento della pagina: verticale se non impostato.
    /// </summary>
    public enum PaperOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Formato della carta: il programma usa solo A4.
    /// </summary>
    public enum PaperSize
    {
        PaperA4
    }

    /// <summary>
    /// Opzioni del PDF. Il segnalibro dai gruppi non ha seguito: il sostituto non ha gruppi.
    /// </summary>
    public class PdfFormatOptions
    {
        public bool CreateBookmarksFromGroupTree { get; set; }
    }

    /// <summary>
    /// File su disco in cui Export scrive il PDF.
    /// </summary>
    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    /// <summary>
    /// Opzioni lette da ReportDocument.Export: il formato, la destinazione e il nome del file.
    /// </summary>
    public class ExportOptions
    {
        public ExportFormatType ExportFormatType { get; set; }
        public ExportDestinationType ExportDestinationType { get; set; }
        public object FormatOptions { get; set; }
        public object DestinationOptions { get; set; }
    }
}
