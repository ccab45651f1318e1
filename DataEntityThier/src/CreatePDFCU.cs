using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using iTextSharp.text.pdf;

namespace DataEntityThier
{
    /// <summary>
    /// Certificazione Unica (lavoro autonomo) of the payees of a year, for FrmCertificazioneUnica.
    /// CalcolaImportiCU totals, per payee subject to 770/CU, the mandati of the year: gross paid
    /// (total less VAT), taxable amount and withholdings (the linked withholding reversali).
    /// With esenti only the payees without withholding (regime minimi/forfettario) are taken, and
    /// their whole gross is "altre somme non soggette a ritenuta" with the given code (point 6).
    /// GenerateDocument fills the CU PDF form template once per payee (CodiceFiscale.PDF), the
    /// field names coming from the parameters file (Modello/Campo: nome = template field, dato =
    /// column of DatiContabili). GenerateFlow writes the telematic file: the A and B records of
    /// the chosen file, then a D and an H record per payee, whose non-positional fields (code and
    /// value) come from the parameters file (Flusso/Record/Campo), and the Z record.
    /// </summary>
    public class CreatePDFCU
    {
        DataInterface _dataInterface = new DataInterface();
        private DataTable _datiContabili;
        private int _fileCreati;
        private static readonly CultureInfo italiano = CultureInfo.GetCultureInfo("it-IT");

        /// <summary>Rows of the last CalcolaImportiCU, one per payee.</summary>
        public DataTable DatiContabili
        {
            get { return _datiContabili; }
        }

        /// <summary>PDFs written by GenerateDocument, or D and H records written by GenerateFlow.</summary>
        public int FileCreati
        {
            get { return _fileCreati; }
        }

        public void CalcolaImportiCU(int anno, string codice, bool esenti)
        {
            string idEnte = GlobalEnvironment.IdEnteSelezionato;
            DataTable dt = new DataTable("DatiContabili");
            foreach (string colonna in new[] { "IdFornCorrisp", "CodiceFiscale", "Cognome", "Nome", "Denominazione", "Causale", "CodiceSommeNonSoggette",
                                               "CodiceFiscaleEnte", "DenominazioneEnte", "Segnalazione" })
                dt.Columns.Add(colonna, colonna == "IdFornCorrisp" ? typeof(int) : typeof(string));
            dt.Columns.Add("Anno", typeof(int));
            foreach (string colonna in new[] { "AmmontareLordo", "AltreSommeNonSoggette", "Imponibile", "Ritenute" })
                dt.Columns.Add(colonna, typeof(decimal));

            DataRow ente = _dataInterface.returnData("CodiceFiscale, RagioneSociale", "DatiEnte", "Id = @IdEnte", "", new Dictionary<string, object> { { "@IdEnte", Convert.ToInt32(idEnte) } }).Rows[0];

            // Mandati dell'anno ai percipienti soggetti a 770/CU, con lordo (totale meno iva),
            // imponibile e ritenuta della reversale collegata
            DataTable mandati = _dataInterface.returnData(
                "R.IdRevMand, V.IdFornCorrisp, V.CodiceFiscale, V.PartitaIva, V.Cognome, V.Nome, V.Denominazione, V.SePersonaFisica, C.CausaleModello, "
                + "(Select isnull(sum(D.Totale - D.Iva), 0) From DettaglioReversaliMandati D Where D.IdRevMand = R.IdRevMand) As Lordo, "
                + "(Select isnull(sum(D.Competenza + D.PercentualeCassa), 0) From DettaglioReversaliMandati D Where D.IdRevMand = R.IdRevMand) As Soggetto, "
                + "(Select isnull(sum(D.Totale), 0) From DettaglioReversaliMandati D Where D.IdRevMand = R.IdRevMandRitenuta) As Ritenuta",
                "ReversaliMandati R Inner Join ViewFornitoriCorrisp V On V.IdFornCorrisp = R.IdFornCorrisp "
                + "Inner Join FornitoriCorrispondenti F On F.IdFornCorrisp = R.IdFornCorrisp "
                + "Left Join TabellaCausali770CU C On C.Id = F.Idcausali770CU",
                "R.TipoMovimento = 'M' And R.Esercizio = @Esercizio And R.IdEnte = @IdEnte"
                + " And V.SeSoggetto770CU <> 0 And V.SeSoggettoRitenutaFiscale " + (esenti ? "= 0" : "<> 0"),
                "V.Denominazione, R.IdRevMand", new Dictionary<string, object> { { "@Esercizio", anno }, { "@IdEnte", Convert.ToInt32(idEnte) } });

            Dictionary<int, DataRow> percipienti = new Dictionary<int, DataRow>();
            foreach (DataRow m in mandati.Rows)
            {
                int id = Convert.ToInt32(m["IdFornCorrisp"]);
                DataRow r;
                if (!percipienti.TryGetValue(id, out r))
                {
                    r = dt.NewRow();
                    r["IdFornCorrisp"] = id;
                    string codFis = m["CodiceFiscale"].ToString().Trim();
                    r["CodiceFiscale"] = codFis != "" ? codFis : m["PartitaIva"].ToString().Trim();
                    bool fisica = m["SePersonaFisica"] != DBNull.Value && Convert.ToBoolean(m["SePersonaFisica"]);
                    r["Cognome"] = fisica ? m["Cognome"].ToString().Trim() : m["Denominazione"].ToString().Trim();
                    r["Nome"] = fisica ? m["Nome"].ToString().Trim() : "";
                    r["Denominazione"] = m["Denominazione"].ToString().Trim();
                    r["Causale"] = m["CausaleModello"].ToString().Trim();
                    r["CodiceSommeNonSoggette"] = esenti ? codice.Trim() : "";
                    r["CodiceFiscaleEnte"] = ente["CodiceFiscale"].ToString().Trim();
                    r["DenominazioneEnte"] = ente["RagioneSociale"].ToString().Trim();
                    r["Anno"] = anno;
                    r["AmmontareLordo"] = r["AltreSommeNonSoggette"] = r["Imponibile"] = r["Ritenute"] = 0m;
                    percipienti.Add(id, r);
                    dt.Rows.Add(r);
                }
                decimal lordo = Convert.ToDecimal(m["Lordo"]);
                r["AmmontareLordo"] = (decimal)r["AmmontareLordo"] + lordo;
                if (esenti)
                    r["AltreSommeNonSoggette"] = (decimal)r["AltreSommeNonSoggette"] + lordo;
                else
                {
                    decimal soggetto = Math.Min(Convert.ToDecimal(m["Soggetto"]), lordo);
                    r["Imponibile"] = (decimal)r["Imponibile"] + soggetto;
                    r["AltreSommeNonSoggette"] = (decimal)r["AltreSommeNonSoggette"] + lordo - soggetto;
                }
                r["Ritenute"] = (decimal)r["Ritenute"] + Convert.ToDecimal(m["Ritenuta"]);
            }

            // Segnalazioni dei dati che mancano per il modello e il flusso
            foreach (DataRow r in dt.Rows)
            {
                List<string> mancanti = new List<string>();
                if (r["CodiceFiscale"].ToString() == "") mancanti.Add("codice fiscale");
                if (r["Causale"].ToString() == "") mancanti.Add("causale CU");
                if (esenti && r["CodiceSommeNonSoggette"].ToString() == "") mancanti.Add("codice somme non soggette");
                r["Segnalazione"] = mancanti.Count == 0 ? "" : "Manca: " + string.Join(", ", mancanti);
            }
            _datiContabili = dt;
        }

        public void GenerateDocument(int anno, string modelloPdf, string parmsXml, string folder)
        {
            _fileCreati = 0;
            modelloPdf = Percorso(modelloPdf);
            folder = Percorso(folder);
            DataTable dati = Percipienti(anno);
            List<XElement> campi = Parametri(parmsXml).Elements("Modello").Elements("Campo").ToList();
            foreach (DataRow r in dati.Rows)
            {
                PdfReader reader = new PdfReader(modelloPdf);
                using (FileStream fs = new FileStream(Path.Combine(folder, r["CodiceFiscale"].ToString() + ".PDF"), FileMode.Create))
                {
                    PdfStamper stamper = new PdfStamper(reader, fs);
                    foreach (XElement campo in campi)
                        stamper.AcroFields.SetField((string)campo.Attribute("nome"), Testo(r, (string)campo.Attribute("dato"), false));
                    stamper.Close();
                }
                reader.Close();
                _fileCreati++;
            }
        }

        public void GenerateFlow(int anno, string modelloPdf, string parmsXml, string folder, string nomeFileFlusso)
        {
            _fileCreati = 0;
            folder = Percorso(folder);
            nomeFileFlusso = Percorso(nomeFileFlusso);
            DataTable dati = Percipienti(anno);
            XElement flusso = Parametri(parmsXml).Element("Flusso");
            if (nomeFileFlusso == null || nomeFileFlusso.Trim() == "" || !File.Exists(nomeFileFlusso))
                throw new Exception("Selezionare il flusso con i record di testa A e B");
            string[] testa = File.ReadAllLines(nomeFileFlusso, Encoding.ASCII);
            string recordA = testa.FirstOrDefault(l => l.StartsWith("A"));
            string recordB = testa.FirstOrDefault(l => l.StartsWith("B"));
            if (recordA == null || recordB == null)
                throw new Exception("Il flusso selezionato non contiene i record di testa A e B");

            int recordD = 0, recordH = 0;
            using (StreamWriter sw = new StreamWriter(Path.Combine(folder, "CU" + anno + ".txt"), false, Encoding.ASCII))
            {
                sw.NewLine = "\r\n";
                sw.WriteLine(recordA);
                sw.WriteLine(recordB);
                int progressivo = 0;
                foreach (DataRow r in dati.Rows)
                {
                    progressivo++;
                    foreach (XElement tipo in flusso.Elements("Record"))
                    {
                        string t = (string)tipo.Attribute("tipo");
                        StringBuilder rec = new StringBuilder();
                        rec.Append(t);
                        rec.Append(Fisso(r["CodiceFiscaleEnte"].ToString(), 16));
                        rec.Append(progressivo.ToString("D8"));
                        rec.Append(Fisso(r["CodiceFiscale"].ToString(), 16));
                        rec.Append(progressivo.ToString("D5"));
                        rec.Append(' ', 89 - rec.Length);
                        // Campi non posizionali: codice di 8 caratteri e valore di 16
                        foreach (XElement campo in tipo.Elements("Campo"))
                        {
                            string valore = Testo(r, (string)campo.Attribute("dato"), true);
                            if (valore.Trim() == "" || valore.Trim() == "0,00")
                                continue;
                            rec.Append(Fisso((string)campo.Attribute("codice"), 8));
                            rec.Append(r.Table.Columns[(string)campo.Attribute("dato")].DataType == typeof(string) ? Fisso(valore, 16) : valore.PadLeft(16));
                        }
                        sw.WriteLine(ChiudiRecord(rec));
                        if (t == "D") recordD++; else recordH++;
                    }
                }
                StringBuilder z = new StringBuilder("Z");
                z.Append(' ', 14);
                z.Append(1.ToString("D9")).Append(recordD.ToString("D9")).Append(recordH.ToString("D9"));
                sw.WriteLine(ChiudiRecord(z));
            }
            _fileCreati = recordD + recordH;
        }

        // Percipienti dell'ultima stampa di controllo, che deve essere dello stesso anno
        private DataTable Percipienti(int anno)
        {
            if (_datiContabili == null || _datiContabili.Rows.Count > 0 && Convert.ToInt32(_datiContabili.Rows[0]["Anno"]) != anno)
                throw new Exception("Eseguire prima la stampa di controllo dell'anno " + anno);
            return _datiContabili;
        }

        private XElement Parametri(string parmsXml)
        {
            parmsXml = Percorso(parmsXml);
            if (!File.Exists(parmsXml))
                throw new Exception("File dei parametri della CU non trovato: " + parmsXml);
            return XDocument.Load(parmsXml).Root;
        }

        // Valore di una colonna: importi all'italiana (nel flusso senza separatore delle migliaia),
        // testo in maiuscolo nel flusso
        private string Testo(DataRow r, string colonna, bool flusso)
        {
            object valore = r[colonna];
            if (valore is decimal)
                return ((decimal)valore).ToString(flusso ? "0.00" : "#,##0.00", italiano);
            return flusso ? valore.ToString().ToUpper() : valore.ToString();
        }

        // I percorsi composti dal form con '\' valgono anche dove il separatore e' '/'
        private string Percorso(string percorso)
        {
            return percorso == null ? null : percorso.Replace('\\', Path.DirectorySeparatorChar);
        }

        private string Fisso(string valore, int lunghezza)
        {
            valore = valore ?? "";
            return valore.Length > lunghezza ? valore.Substring(0, lunghezza) : valore.PadRight(lunghezza);
        }

        // Record di 1900 caratteri con il ritorno a capo: spazi fino a 1897, poi 'A'
        private string ChiudiRecord(StringBuilder rec)
        {
            string testo = rec.ToString();
            if (testo.Length > 1897)
                throw new Exception("Record del flusso troppo lungo");
            return testo.PadRight(1897) + "A";
        }
    }
}
