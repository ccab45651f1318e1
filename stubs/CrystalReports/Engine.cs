// Sostituto di CrystalDecisions.CrystalReports.Engine (Crystal Reports). Crystal e' un motore di
// stampa che qui non si puo' avere: il sostituto tiene cio' che il programma consegna al report
// (nome del file .rpt, tabelle, campi formula, opzioni di stampa) e, con Export o PrintToPrinter,
// ne scrive un PDF semplice (vedi Pdf.cs). La stampante e' una cartella: vedi CartellaStampante.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        /// <summary>
        /// Variabile d'ambiente e chiave di appSettings che indicano la cartella che fa da
        /// stampante; senza nessuna delle due si usa GarviZoStampante nella cartella temporanea.
        /// </summary>
        public const string VariabileStampante = "GARVIZO_STAMPANTE";
        public const string ChiaveStampante = "CartellaStampante";

        private readonly List<DataTable> _tabelle = new List<DataTable>();

        public ReportDocument()
        {
            DataDefinition = new DataDefinition();
            PrintOptions = new PrintOptions();
            ExportOptions = new ExportOptions();
            Subreports = new Subreports();
        }

        internal ReportDocument(string nomeSottoreport) : this()
        {
            NomeReport = nomeSottoreport;
        }

        /// <summary>
        /// Percorso passato a Load.
        /// </summary>
        public string FileReport { get; private set; }

        /// <summary>
        /// Nome del report: il nome del file .rpt senza estensione, o il nome del sottoreport.
        /// </summary>
        public string NomeReport { get; private set; }

        /// <summary>
        /// Copie delle tabelle ricevute con SetDataSource, nell'ordine ricevuto.
        /// </summary>
        public IList<DataTable> Tabelle
        {
            get { return _tabelle.AsReadOnly(); }
        }

        /// <summary>
        /// Ultimo PDF scritto da Export o da PrintToPrinter.
        /// </summary>
        public string UltimoPdf { get; private set; }

        public DataDefinition DataDefinition { get; private set; }
        public PrintOptions PrintOptions { get; private set; }
        public ExportOptions ExportOptions { get; private set; }
        public Subreports Subreports { get; private set; }

        /// <summary>
        /// Il .rpt e' un file binario del motore, che il sostituto non sa leggere: ne tiene solo il
        /// percorso e il nome, e non controlla che esista.
        /// </summary>
        public void Load(string filename)
        {
            FileReport = Percorso(filename);
            NomeReport = Path.GetFileNameWithoutExtension(FileReport);
        }

        /// <summary>
        /// Una tabella sola prende il posto dei dati ricevuti prima.
        /// </summary>
        public void SetDataSource(DataTable dataTable)
        {
            _tabelle.Clear();
            _tabelle.Add(dataTable.Copy());
        }

        /// <summary>
        /// Tutte le tabelle del DataSet prendono il posto dei dati ricevuti prima.
        /// </summary>
        public void SetDataSource(DataSet dataSet)
        {
            _tabelle.Clear();
            foreach (DataTable dt in dataSet.Tables)
                _tabelle.Add(dt.Copy());
        }

        /// <summary>
        /// Scrive il PDF nel file indicato da ExportOptions.DestinationOptions.
        /// </summary>
        public void Export()
        {
            DiskFileDestinationOptions destinazione = ExportOptions.DestinationOptions as DiskFileDestinationOptions;
            if (destinazione == null || string.IsNullOrEmpty(destinazione.DiskFileName))
                throw new InvalidOperationException("Esportazione del report " + NomeReport + ": manca il file di destinazione");
            ScriviPdf(Percorso(destinazione.DiskFileName));
        }

        /// <summary>
        /// La stampante e' una cartella: scrive CartellaStampante/&lt;stampante o report&gt;-&lt;ora&gt;.pdf.
        /// Copie e pagine non contano per un file: si scrive sempre un PDF intero.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string cartella = CartellaStampante();
            Directory.CreateDirectory(cartella);
            string nome = string.IsNullOrEmpty(PrintOptions.PrinterName) ? NomeReport ?? "Report" : PrintOptions.PrinterName;
            foreach (char c in Path.GetInvalidFileNameChars())
                nome = nome.Replace(c, '_');
            string radice = Path.Combine(cartella, nome + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            string file = radice + ".pdf";
            // Stampe ravvicinate nello stesso millisecondo non si sovrascrivono
            for (int n = 2; File.Exists(file); n++)
                file = radice + "-" + n + ".pdf";
            ScriviPdf(file);
        }

        /// <summary>
        /// Non tiene risorse: il report resta leggibile anche dopo, come fa il visualizzatore.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Cartella che fa da stampante: variabile d'ambiente GARVIZO_STAMPANTE, poi la chiave
        /// CartellaStampante di appSettings, poi &lt;temp&gt;/GarviZoStampante.
        /// </summary>
        public static string CartellaStampante()
        {
            string cartella = Environment.GetEnvironmentVariable(VariabileStampante);
            if (string.IsNullOrEmpty(cartella))
                cartella = ConfigurationManager.AppSettings[ChiaveStampante];
            if (string.IsNullOrEmpty(cartella))
                cartella = Path.Combine(Path.GetTempPath(), "GarviZoStampante");
            return Percorso(cartella);
        }

        private void ScriviPdf(string file)
        {
            Pdf.Scrivi(this, file);
            UltimoPdf = file;
        }

        /// <summary>
        /// I percorsi del programma usano la barra rovesciata di Windows; qui diventa il separatore
        /// del sistema.
        /// </summary>
        private static string Percorso(string percorso)
        {
            return percorso.Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public class DataDefinition
    {
        public DataDefinition()
        {
            FormulaFields = new FormulaFieldDefinitions();
        }

        public FormulaFieldDefinitions FormulaFields { get; private set; }
    }

    /// <summary>
    /// Campi formula per nome. Senza il .rpt non si sa quali campi abbia il report: un campo
    /// nasce al primo uso del suo nome.
    /// </summary>
    public class FormulaFieldDefinitions : IEnumerable<FormulaFieldDefinition>
    {
        private readonly List<FormulaFieldDefinition> _campi = new List<FormulaFieldDefinition>();

        public FormulaFieldDefinition this[string fieldName]
        {
            get
            {
                foreach (FormulaFieldDefinition campo in _campi)
                    if (string.Equals(campo.Nome, fieldName, StringComparison.OrdinalIgnoreCase))
                        return campo;
                FormulaFieldDefinition nuovo = new FormulaFieldDefinition(fieldName);
                _campi.Add(nuovo);
                return nuovo;
            }
        }

        public IEnumerator<FormulaFieldDefinition> GetEnumerator()
        {
            return _campi.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FormulaFieldDefinition
    {
        internal FormulaFieldDefinition(string nome)
        {
            Nome = nome;
            Text = "";
        }

        public string Nome { get; private set; }

        /// <summary>
        /// Testo della formula come lo scrive il programma (le stringhe tra apici).
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Il testo da mostrare: una stringa tra apici perde gli apici e gli apici raddoppiati
        /// tornano singoli; numeri e formule restano come sono.
        /// </summary>
        public string Valore
        {
            get
            {
                string testo = (Text ?? "").Trim();
                if (testo.Length >= 2 && testo[0] == '\'' && testo[testo.Length - 1] == '\'')
                    return testo.Substring(1, testo.Length - 2).Replace("''", "'");
                if (testo.Length >= 2 && testo[0] == '"' && testo[testo.Length - 1] == '"')
                    return testo.Substring(1, testo.Length - 2).Replace("\"\"", "\"");
                return testo;
            }
        }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
        public PaperSize PaperSize { get; set; }
        public bool NoPrinter { get; set; }
    }

    /// <summary>
    /// Sottoreport per nome: nascono al primo uso, come i campi formula.
    /// </summary>
    public class Subreports : IEnumerable<ReportDocument>
    {
        private readonly List<ReportDocument> _sottoreport = new List<ReportDocument>();

        public ReportDocument this[string subreportName]
        {
            get
            {
                foreach (ReportDocument sottoreport in _sottoreport)
                    if (string.Equals(sottoreport.NomeReport, subreportName, StringComparison.OrdinalIgnoreCase))
                        return sottoreport;
                ReportDocument nuovo = new ReportDocument(subreportName);
                _sottoreport.Add(nuovo);
                return nuovo;
            }
        }

        public IEnumerator<ReportDocument> GetEnumerator()
        {
            return _sottoreport.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
