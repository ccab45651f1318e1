// Sostituto di Microsoft.Office.Interop.Word: Word e' un programma ospite (COM) che qui non si puo'
// avere. Il sostituto apre il modello, gli collega l'origine dati della stampa unione (il file di
// testo separato da ';' che scrive WordClass), esegue l'unione e ne esporta il PDF. Con Visible
// mostra una finestra con il modello, i campi unione e il testo (vedi WordDocumento.cs).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat
    {
        wdExportFormatPDF
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint
    }

    public enum WdExportRange
    {
        wdExportAllDocument
    }

    public enum WdExportItem
    {
        wdExportDocumentContent
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks
    }

    /// <summary>
    /// Nominata solo da un alias in WordClass.cs: non ha membri.
    /// </summary>
    public class Column
    {
    }

    public interface _Application
    {
        void Quit();
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }

        /// <summary>
        /// Con Visible i documenti aperti, aggiunti o uniti si mostrano in una finestra.
        /// </summary>
        public bool Visible { get; set; }

        public Documents Documents { get; private set; }

        /// <summary>
        /// L'ultimo documento aperto, aggiunto o prodotto dall'unione.
        /// </summary>
        public Document ActiveDocument { get; internal set; }

        public void Quit()
        {
            ActiveDocument = null;
        }

        internal Document Attiva(Document documento)
        {
            ActiveDocument = documento;
            documento.Mostra();
            return documento;
        }
    }

    public class Documents
    {
        private readonly Application _applicazione;

        internal Documents(Application applicazione)
        {
            _applicazione = applicazione;
        }

        /// <summary>
        /// Apre il file stesso (il modello, quando lo si vuole modificare). Le altre opzioni non
        /// contano per il sostituto.
        /// </summary>
        public Document Open(ref object nomeFile, ref object opzione1, ref object opzione2, ref object opzione3,
            ref object opzione4, ref object opzione5, ref object opzione6, ref object opzione7, ref object opzione8,
            ref object opzione9, ref object opzione10, ref object opzione11, ref object opzione12, ref object opzione13,
            ref object opzione14, ref object opzione15)
        {
            return _applicazione.Attiva(new Document(_applicazione, (string)nomeFile));
        }

        /// <summary>
        /// Nuovo documento basato sul modello, o vuoto se il modello manca (Missing).
        /// </summary>
        public Document Add(ref object modello, ref object opzione1, ref object opzione2, ref object opzione3)
        {
            return _applicazione.Attiva(new Document(_applicazione, modello as string));
        }
    }

    /// <summary>
    /// Stampa unione: l'origine dati e' un file di testo con i nomi dei campi nella prima riga e un
    /// record per riga, valori separati da ';'.
    /// </summary>
    public class MailMerge
    {
        private readonly Document _documento;

        internal MailMerge(Document documento)
        {
            _documento = documento;
            Campi = new List<string>();
            Record = new List<string[]>();
        }

        public Application Application
        {
            get { return _documento.Applicazione; }
        }

        public string OrigineDati { get; private set; }
        public List<string> Campi { get; private set; }
        public List<string[]> Record { get; private set; }

        /// <summary>
        /// Legge l'origine dati. Le opzioni non contano per il sostituto.
        /// </summary>
        public void OpenDataSource(string nome, ref object opzione1, ref object opzione2, ref object opzione3,
            ref object opzione4, ref object opzione5, ref object opzione6, ref object opzione7, ref object opzione8,
            ref object opzione9, ref object opzione10, ref object opzione11, ref object opzione12, ref object opzione13,
            ref object opzione14, ref object opzione15, ref object opzione16)
        {
            OrigineDati = nome.Replace('\\', Path.DirectorySeparatorChar);
            Campi.Clear();
            Record.Clear();
            string[] righe = File.ReadAllLines(OrigineDati, Encoding.UTF8);
            for (int i = 0; i < righe.Length; i++)
            {
                if (righe[i].Trim() == "")
                    continue;
                // Ogni valore e' chiuso da ';': l'ultimo pezzo vuoto non e' un campo
                string[] valori = righe[i].TrimEnd(';').Split(';');
                if (Campi.Count == 0)
                    Campi.AddRange(valori);
                else
                    Record.Add(valori);
            }
            _documento.Mostra();
        }

        /// <summary>
        /// Unisce il modello con ogni record in un nuovo documento, una pagina per record, che
        /// diventa il documento attivo.
        /// </summary>
        public void Execute(ref object pausa)
        {
            if (OrigineDati == null)
                throw new System.InvalidOperationException("Stampa unione: nessuna origine dati collegata");
            _documento.Applicazione.Attiva(_documento.Unisci(this));
        }

        /// <summary>
        /// Valore del campo nel record, o null se l'origine dati non ha quel campo.
        /// </summary>
        internal string Valore(string[] record, string campo)
        {
            for (int i = 0; i < Campi.Count; i++)
                if (string.Equals(Campi[i].Trim(), campo, System.StringComparison.OrdinalIgnoreCase))
                    return i < record.Length ? record[i] : "";
            return null;
        }
    }
}
