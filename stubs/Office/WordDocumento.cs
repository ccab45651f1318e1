// Sostituto di Microsoft.Office.Interop.Word: il documento. Un modello Open XML (.docx, .dotx)
// si legge con DocumentFormat.OpenXml, paragrafo per paragrafo, con i campi MERGEFIELD al loro
// posto; un modello binario (.dot, .doc) non si legge e l'unione ne elenca i campi con i valori.
// Il PDF lo scrive iTextSharp; con Application.Visible il documento si vede in una finestra.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        void ExportAsFixedFormat(string fileUscita, WdExportFormat formato, bool apriDopo,
            WdExportOptimizeFor ottimizzazione, WdExportRange intervallo, int da, int a, WdExportItem elemento,
            bool proprieta, bool irm, WdExportCreateBookmarks segnalibri, bool strutturaTag, bool bitmapFont,
            bool pdfA, ref object estensione);
    }

    public class Document : _Document
    {
        /// <summary>
        /// Parte di un paragrafo del modello: un testo, o il nome di un campo unione.
        /// </summary>
        internal class Parte
        {
            public string Testo;
            public string Campo;
        }

        private readonly List<List<Parte>> _modello = new List<List<Parte>>();
        private Form _finestra;
        private TextBox _testo;

        internal Document(Application applicazione, string modello)
        {
            Applicazione = applicazione;
            MailMerge = new MailMerge(this);
            Pagine = new List<List<string>>();
            Nota = "";
            if (string.IsNullOrEmpty(modello))
                return;
            Modello = modello.Replace('\\', Path.DirectorySeparatorChar);
            if (EOpenXml(Modello))
            {
                LeggiModello();
                List<string> pagina = new List<string>();
                foreach (List<Parte> paragrafo in _modello)
                    pagina.Add(Componi(paragrafo, p => "«" + p + "»"));
                Pagine.Add(pagina);
            }
            else
                Nota = "Modello in formato binario: il sostituto di Word non ne legge il testo";
        }

        internal Application Applicazione { get; private set; }
        public MailMerge MailMerge { get; private set; }

        /// <summary>
        /// Percorso del modello (o del file aperto); null per un documento nuovo o unito.
        /// </summary>
        public string Modello { get; private set; }

        /// <summary>
        /// Il testo del documento: pagine di paragrafi.
        /// </summary>
        public List<List<string>> Pagine { get; private set; }

        public string Nota { get; private set; }

        /// <summary>
        /// Nuovo documento con una pagina per record: il testo del modello con i valori al posto
        /// dei campi, o, senza testo del modello, l'elenco dei campi con i valori.
        /// </summary>
        internal Document Unisci(MailMerge unione)
        {
            Document unito = new Document(Applicazione, null);
            unito.Nota = "Unione di " + Modello + " con " + unione.OrigineDati + " (" + unione.Record.Count + " record)";
            foreach (string[] record in unione.Record)
            {
                List<string> pagina = new List<string>();
                if (_modello.Count > 0)
                {
                    foreach (List<Parte> paragrafo in _modello)
                        pagina.Add(Componi(paragrafo, p => unione.Valore(record, p) ?? "«" + p + "»"));
                }
                else
                {
                    for (int i = 0; i < unione.Campi.Count; i++)
                        pagina.Add(unione.Campi[i] + ": " + (i < record.Length ? record[i] : ""));
                }
                unito.Pagine.Add(pagina);
            }
            return unito;
        }

        /// <summary>
        /// Scrive il documento in PDF, una pagina per pagina del documento. Solo il PDF e' previsto.
        /// </summary>
        public void ExportAsFixedFormat(string fileUscita, WdExportFormat formato, bool apriDopo,
            WdExportOptimizeFor ottimizzazione, WdExportRange intervallo, int da, int a, WdExportItem elemento,
            bool proprieta, bool irm, WdExportCreateBookmarks segnalibri, bool strutturaTag, bool bitmapFont,
            bool pdfA, ref object estensione)
        {
            string file = fileUscita.Replace('\\', Path.DirectorySeparatorChar);
            iTextSharp.text.Font font = iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA, 11);
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                iTextSharp.text.Document pdf = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 50, 50, 50, 50);
                iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, fs);
                pdf.Open();
                if (Pagine.Count == 0)
                    pdf.Add(new iTextSharp.text.Paragraph(Nota + " ", font));
                for (int i = 0; i < Pagine.Count; i++)
                {
                    if (i > 0)
                        pdf.NewPage();
                    // Un paragrafo vuoto resta come riga vuota
                    foreach (string paragrafo in Pagine[i])
                        pdf.Add(new iTextSharp.text.Paragraph(paragrafo + " ", font));
                }
                pdf.Close();
            }
        }

        /// <summary>
        /// Con Application.Visible mostra (o aggiorna) la finestra del documento: modello, origine
        /// dati, campi unione, record e testo.
        /// </summary>
        internal void Mostra()
        {
            if (!Applicazione.Visible)
                return;
            if (_finestra == null || _finestra.IsDisposed)
            {
                _finestra = new Form();
                _finestra.Size = new System.Drawing.Size(800, 600);
                _testo = new TextBox();
                _testo.Multiline = true;
                _testo.ReadOnly = true;
                _testo.ScrollBars = ScrollBars.Both;
                _testo.Dock = DockStyle.Fill;
                _finestra.Controls.Add(_testo);
                _finestra.Show();
            }
            _finestra.Text = "Word - " + (Modello == null ? "Documento" : Path.GetFileName(Modello));
            _testo.Text = Descrizione();
        }

        private string Descrizione()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Modello: " + (Modello ?? "(nessuno)"));
            if (Nota != "")
                sb.AppendLine(Nota);
            if (MailMerge.OrigineDati != null)
            {
                sb.AppendLine("Origine dati: " + MailMerge.OrigineDati + " (" + MailMerge.Record.Count + " record)");
                sb.AppendLine("Campi unione: " + string.Join(", ", MailMerge.Campi));
            }
            for (int i = 0; i < Pagine.Count; i++)
            {
                sb.AppendLine();
                sb.AppendLine("----- pagina " + (i + 1) + " -----");
                foreach (string paragrafo in Pagine[i])
                    sb.AppendLine(paragrafo);
            }
            return sb.ToString();
        }

        private static string Componi(List<Parte> paragrafo, Func<string, string> valoreCampo)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Parte parte in paragrafo)
                sb.Append(parte.Campo != null ? valoreCampo(parte.Campo) : parte.Testo);
            return sb.ToString();
        }

        private static bool EOpenXml(string file)
        {
            // Un pacchetto Open XML e' uno zip: comincia con "PK"
            using (FileStream fs = File.OpenRead(file))
                return fs.ReadByte() == 'P' && fs.ReadByte() == 'K';
        }

        /// <summary>
        /// Legge i paragrafi del corpo del modello con DocumentFormat.OpenXml.
        /// </summary>
        private void LeggiModello()
        {
            using (WordprocessingDocument docx = WordprocessingDocument.Open(Modello, false))
            {
                foreach (W.Paragraph paragrafo in docx.MainDocumentPart.Document.Body.Descendants<W.Paragraph>())
                {
                    LetturaParagrafo lettura = new LetturaParagrafo();
                    lettura.Visita(paragrafo);
                    _modello.Add(lettura.Parti);
                }
            }
        }

        /// <summary>
        /// Lettura di un paragrafo: testo e campi, semplici (fldSimple) o composti (fldChar
        /// begin, codice, separate, risultato, end). Un campo diverso da MERGEFIELD resta col suo
        /// risultato.
        /// </summary>
        private class LetturaParagrafo
        {
            public readonly List<Parte> Parti = new List<Parte>();
            private int _stato; // 0 testo, 1 codice del campo, 2 risultato del campo
            private readonly StringBuilder _codice = new StringBuilder();
            private readonly StringBuilder _risultato = new StringBuilder();

            public void Visita(OpenXmlElement elemento)
            {
                foreach (OpenXmlElement figlio in elemento.ChildElements)
                {
                    if (figlio is W.SimpleField)
                    {
                        string campo = NomeCampo(((W.SimpleField)figlio).Instruction);
                        if (campo != null)
                            Parti.Add(new Parte { Campo = campo });
                        else
                            Visita(figlio);
                    }
                    else if (figlio is W.FieldChar)
                        Carattere(((W.FieldChar)figlio).FieldCharType);
                    else if (figlio is W.FieldCode)
                        _codice.Append(((W.FieldCode)figlio).Text);
                    else if (figlio is W.Text)
                        Testo(((W.Text)figlio).Text);
                    else if (figlio is W.TabChar)
                        Testo("\t");
                    else
                        Visita(figlio);
                }
            }

            private void Carattere(EnumValue<W.FieldCharValues> tipo)
            {
                if (tipo == null)
                    return;
                if (tipo.Value == W.FieldCharValues.Begin)
                {
                    _stato = 1;
                    _codice.Clear();
                    _risultato.Clear();
                }
                else if (tipo.Value == W.FieldCharValues.Separate)
                    _stato = 2;
                else if (tipo.Value == W.FieldCharValues.End)
                {
                    _stato = 0;
                    string campo = NomeCampo(_codice.ToString());
                    if (campo != null)
                        Parti.Add(new Parte { Campo = campo });
                    else
                        Testo(_risultato.ToString());
                }
            }

            private void Testo(string testo)
            {
                if (_stato == 0)
                    Parti.Add(new Parte { Testo = testo });
                else if (_stato == 2)
                    _risultato.Append(testo);
            }

            /// <summary>
            /// " MERGEFIELD Nome \* MERGEFORMAT " dà "Nome"; un altro campo dà null.
            /// </summary>
            private static string NomeCampo(string codice)
            {
                string[] parole = (codice ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parole.Length < 2 || !string.Equals(parole[0], "MERGEFIELD", StringComparison.OrdinalIgnoreCase))
                    return null;
                return parole[1].Trim('"');
            }
        }
    }
}
