/*
 * Drives Word mail merges. CreaMailmerge has WordClass write the rows of a view or table to a text
 * file, then opens or creates a document from the template and attaches that file as the merge
 * data source. In automatic mode Word runs hidden, the merge is executed and its result exported
 * as PDF to OutputPathFile, and then any WinWord processes started during the call are killed.
 * Outside that mode Word stays visible for the user to finish. CreaMailmergeByFile does the same
 * attach step against a data file that already exists. The properties are plain state set by
 * callers before these calls.
 */
using System;

using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using DataEntityThier;
using System.IO;
using System.Diagnostics;
using System.Linq;
using Microsoft.Office.Interop.Word;
using System.Threading;


namespace GarviZo
{
    public class LettereCertificatiWord
    {

        private int _protocolloDa;
        private int _protocolloA;
        private int _foglio;
        
        private int _codiceEx818;
        private int _annoProtocolloEx818;
        private int _numeroProtocolloEx818;
        private string _dataEmissioneCertificatoEx818;
        private string _dataDomandaEx818;
        private Hashtable _relazioniMancantiPraticanti;
        private string _tipoDocEsamiPraticanti;
        private DateTime _dataRifSessioneEsamiPraticanti;

        /// <summary>
        /// Switches CreaMailmerge between visible Word, left open for the user, and hidden Word
        /// with the merge run and exported to PDF; defaults to false.
        /// </summary>
        private bool _protocollAutomatica;
        /// <summary>
        /// Target path of the exported PDF; it is read only in automatic mode.
        /// </summary>
        private string _outputPathFile;

        

        public int ProtocolloDa
        {
            get { return _protocolloDa; }
            set { _protocolloDa = value; }
        }
        public int ProtocolloA
        {
            get { return _protocolloA; }
            set { _protocolloA = value; }
        }
        public int Foglio
        {
            get { return _foglio; }
            set { _foglio = value; }
        }
        /// <summary>
        /// Sets zero or empty defaults; _protocollAutomatica and _outputPathFile keep the type
        /// defaults false and null, so OutputPathFile must be set before an automatic run.
        /// </summary>
        public LettereCertificatiWord()
        {
            _protocolloA=0;
            _protocolloDa = 0;
            _foglio = 0;
            _codiceEx818=0;
            _dataEmissioneCertificatoEx818 = "";
            _annoProtocolloEx818=0;
            _numeroProtocolloEx818=0;
            _dataDomandaEx818 = "";
            _relazioniMancantiPraticanti = null;
            _tipoDocEsamiPraticanti = "";
            // DateTime.MinValue stands for "no session date set".
            _dataRifSessioneEsamiPraticanti = DateTime.MinValue;

        }

        public int CodiceEx818
        {
            get { return _codiceEx818; }
            set { _codiceEx818 = value; }
        }

        public int AnnoProtocolloEx818
        {
            get { return _annoProtocolloEx818; }
            set { _annoProtocolloEx818 = value; }
        }

        public int NumeroProtocolloEx818
        {
            get { return _numeroProtocolloEx818; }
            set { _numeroProtocolloEx818 = value; }
        }

        public string DataEmissioneCertificatoEx818
        {
            get { return _dataEmissioneCertificatoEx818; }
            set { _dataEmissioneCertificatoEx818 = value; }
        }

        public string DataDomandaEx818
        {
            get { return _dataDomandaEx818; }
            set { _dataDomandaEx818 = value; }
        }

        public Hashtable RelazioniMancantiPraticanti
        {
            get { return _relazioniMancantiPraticanti; }
            set { _relazioniMancantiPraticanti = value; }
        }
        public string TipoDocEsamiPraticanti
        {
            get { return _tipoDocEsamiPraticanti; }
            set { _tipoDocEsamiPraticanti = value; }
        }

        public DateTime DataRifSessioniEsamiPraticanti
        {
            get { return _dataRifSessioneEsamiPraticanti; }
            set { _dataRifSessioneEsamiPraticanti = value; }
        }

        public bool ProtocollAutomatica
        {
            get { return _protocollAutomatica; }
            set { _protocollAutomatica = value; }
        }
        public string OutputPathFile
        {
            get { return _outputPathFile; }
            set { _outputPathFile = value; }
        }

        /// <summary>
        /// where, aliasItem and OrderBY go to WordClass.CreateMailMerge to select, name and sort
        /// the exported rows; seRegistro and SeAlbo pick a fixed view; documento chooses between a
        /// new document based on the template and the template file itself.
        /// </summary>
        public void CreaMailmerge(string where, string pathModello, bool seRegistro, bool SeAlbo, bool waitClose, bool documento, string tabella, string aliasItem, string OrderBY)
        {
            WordClass w;
            // PIDs of Word processes already running before this call, so the cleanup at the end
            // leaves the user's own Word sessions alone.
            System.Collections.Generic.List<int> wordPreesistenti = Process.GetProcessesByName("WinWord").Select(p => p.Id).ToList();

            //Programma Protocollaione Automatizzata
            if (!_protocollAutomatica) 
            {
                //visualizza Word
                w = new WordClass(true);
            }
            else
            {
                //non visualizza Word
                w = new WordClass(false); 
            }
            // Hands the program's access date to WordClass before any export uses it.
            w.DataSistemaAccesso = Program.dataSistemaAccesso;


            // COM optional parameters of the Word interop calls below are filled with
            // Missing.Value so Word applies its own defaults.
            object missing = System.Reflection.Missing.Value;

            object pathDoc = pathModello.Trim();
            // Timestamp down to ten-thousandths of a second, so calls in quick succession get
            // different temporary data file names.
            DateTime dataOraProg = DateTime.Now;
            string tmpPath="";
            // For a new document the data goes to a timestamped file in the temp folder; otherwise
            // it sits next to the template, for example lettera.docx gives lettera.txt.
            if (documento)
                tmpPath = Path.GetTempPath() + "\\" + dataOraProg.ToString("yyyyMMddHHmmssffff") + ".txt";
            else
                tmpPath = Path.ChangeExtension(pathModello.Trim(), ".txt"); // senza ToLower: su Linux i percorsi distinguono le maiuscole

            
            // Registro only uses ViewRegistroWord, Albo only uses ViewAlboWord; both true or both
            // false fall through to the caller's tabella.
            if (seRegistro & !SeAlbo) {
                w.CreateMailMerge(where, "ViewRegistroWord", tmpPath, aliasItem, OrderBY);
            }
            else if (SeAlbo & !seRegistro) 
            {
                w.CreateMailMerge(where,"ViewAlboWord", tmpPath, aliasItem, OrderBY); }
            else w.CreateMailMerge(where, tabella, tmpPath, aliasItem, OrderBY);    


            // The data file is written even when the template is missing; in that case Word only
            // gets a blank document.
            if (File.Exists(pathModello.Trim()))
            {
                // Open edits the template file itself, while Documents.Add in the else branch
                // creates a new untitled document based on it.
                if (!documento)
                {
                    w.Document = w.WordObj.Documents.Open(ref pathDoc
                                        , ref missing, ref missing, ref missing
                                        , ref missing, ref missing, ref missing
                                        , ref missing, ref missing, ref missing
                                        , ref missing, ref missing, ref missing
                                        , ref missing, ref missing, ref missing);
                }
                else
                {
                    w.Document = w.WordObj.Documents.Add(ref pathDoc,
                        ref missing, ref missing, ref missing);
                }

                // Attaches the text file written above as merge source; this must follow
                // CreateMailMerge, which creates that file.
                w.Document.MailMerge.OpenDataSource(tmpPath
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing);

                // Only in automatic mode is the merge executed here; otherwise the document is
                // left open with its data source for the user.
                if (_protocollAutomatica)
                {
                    MailMerge m = w.Document.MailMerge;
                    m.Execute(ref missing);

                    // After Execute the merged result is taken as Word's active document, and that
                    // is what gets exported.
                    _Document oDoc = m.Application.ActiveDocument;
                    // Exports the whole merged document as PDF, optimised for print, with content
                    // only and no bookmarks.
                    oDoc.ExportAsFixedFormat(_outputPathFile
                                                , WdExportFormat.wdExportFormatPDF
                                                , false
                                                , WdExportOptimizeFor.wdExportOptimizeForPrint
                                                , WdExportRange.wdExportAllDocument
                                                , 1, 1, WdExportItem.wdExportDocumentContent
                                                , false, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks
                                                , true, true, false   //DocStructureTags=true; BitmapMissingFonts = true; UseIS019Compliance = false;
                                                , ref missing);
                    // Neither document is closed or saved through COM; killing the Word process
                    // below discards them.
                    oDoc = null;
                    m = null;
                    w = null;
                    // Kills the WinWord processes that were not already running before this method,
                    // so Word windows the user opened separately stay open.
                    Process[] pProcess = Process.GetProcessesByName("WinWord");
                    foreach (Process pKill in pProcess)
                    {
                        // Pre-existing Word instances, recorded at the start, are skipped.
                        if (wordPreesistenti.Contains(pKill.Id)) continue;
                        pKill.Kill();
                        // Pauses 100 ms after each kill, so with three new instances the loop
                        // waits about 300 ms.
                        Thread.Sleep(100); //wait for process be really killed
                    }
                }
            }
            else
            {
                // With no template, a blank document is opened so the visible Word window is not
                // empty.
                w.WordObj.Documents.Add(ref missing,
                    ref missing, ref missing, ref missing);
            }

             
        }

        /// <summary>
        /// Procedura di stampa unifica
        /// </summary>
        /// <param name="pathModello"></param>
        /// <param name="_fileName"></param>
        public void CreaMailmergeByFile(string pathModello, string _fileName)
        {
            // Word is always visible here; _fileName must already hold the merge data, since
            // nothing writes it, and the merge itself is left for the user to run.
            WordClass w = new WordClass(true);
            

            object missing = System.Reflection.Missing.Value;

            object pathDoc = pathModello.Trim();

            // If the template is missing, a blank document is opened and _fileName is never
            // attached.
            if (File.Exists(pathModello.Trim()))
            {
                w.Document = w.WordObj.Documents.Add(ref pathDoc,
                    ref missing, ref missing, ref missing);

                w.Document.MailMerge.OpenDataSource(_fileName
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing, ref missing, ref missing
                                                        , ref missing);
            }
            else
            {
                w.WordObj.Documents.Add(ref missing,
                    ref missing, ref missing, ref missing);
            }

            
        }

        
    }
}
