using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DataEntityThier
{
    /// <summary>
    /// Prospetto Excel di quadratura delle partite di giro: per i capitoli delle entrate e delle
    /// uscite del titolo/categoria indicati, competenza (accertamenti/impegni e storni) e cassa
    /// (reversali/mandati e storni) dell'esercizio fino al mese indicato, i totali e la
    /// differenza, con a parte il capitolo delle ritenute sindacali. Parte dal modello .xltx e
    /// scrive il foglio sul desktop.
    /// </summary>
    public class ProspettoQuadraturaPartitediGiro
    {
        private string _fileGenerato;
        public string FileGenerato
        {
            get { return _fileGenerato; }
        }

        public void ElaboraProspetto(string modello, string esercizio, string mese, DateTime dataSistema, string titCatEntrate, string titCatUscite, string capitoloSindacali)
        {
            int anno = int.Parse(esercizio.Trim(), CultureInfo.InvariantCulture);
            int meseFin = int.Parse(mese.Trim(), CultureInfo.InvariantCulture);
            ImportiMovimenti importi = new ImportiMovimenti(anno, meseFin);

            string file = Path.Combine(FoglioExcel.Desktop(), "Prospetto quadratura partite di giro " + anno + " mese " + meseFin + ".xlsx");
            using (SpreadsheetDocument documento = FoglioExcel.ApriDaModello(modello, file))
            {
                Worksheet foglio = FoglioExcel.Foglio(documento, "Prospetto");
                FoglioExcel.Scrivi(foglio, "B3", anno);
                FoglioExcel.Scrivi(foglio, "B4", meseFin);
                FoglioExcel.Scrivi(foglio, "B5", dataSistema.Date);
                FoglioExcel.Scrivi(foglio, "B6", titCatEntrate);
                FoglioExcel.Scrivi(foglio, "B7", titCatUscite);
                FoglioExcel.Scrivi(foglio, "B8", capitoloSindacali);

                int riga = 11;
                decimal[] entrate = Sezione(foglio, ref riga, importi, "E", titCatEntrate, "ENTRATE");
                riga++;
                decimal[] uscite = Sezione(foglio, ref riga, importi, "U", titCatUscite, "USCITE");
                riga++;

                decimal[] sindacali = importi.Capitolo("U", capitoloSindacali.Trim());
                FoglioExcel.Scrivi(foglio, "A" + riga, "Ritenute sindacali (capitolo U" + capitoloSindacali.Trim() + ")", FoglioExcel.StileGrassetto);
                FoglioExcel.Scrivi(foglio, "C" + riga, sindacali[0]);
                FoglioExcel.Scrivi(foglio, "D" + riga, sindacali[1]);
                riga += 2;
                FoglioExcel.Scrivi(foglio, "A" + riga, "Differenza entrate - uscite", FoglioExcel.StileGrassetto);
                FoglioExcel.Scrivi(foglio, "C" + riga, entrate[0] - uscite[0]);
                FoglioExcel.Scrivi(foglio, "D" + riga, entrate[1] - uscite[1]);
                foglio.Save();
            }
            _fileGenerato = file;
        }

        /// <summary>
        /// Righe dei capitoli del titolo/categoria (es. "601": titolo 6, categoria 1) e la riga del
        /// totale; restituisce il totale di competenza e di cassa.
        /// </summary>
        private decimal[] Sezione(Worksheet foglio, ref int riga, ImportiMovimenti importi, string mastro, string titoloCategoria, string titolo)
        {
            string tc = titoloCategoria.Replace("_", "").Trim();
            int tit = int.Parse(tc.Substring(0, 1), CultureInfo.InvariantCulture);
            int cat = int.Parse(tc.Substring(1), CultureInfo.InvariantCulture);
            decimal[] totale = new decimal[2];

            FoglioExcel.Scrivi(foglio, "A" + riga, titolo + " - titolo " + tit + " categoria " + cat, FoglioExcel.StileGrassetto);
            riga++;
            foreach (DataRow capitolo in importi.Capitoli.Select("Mastro = '" + mastro + "' and Titolo = " + tit + " and Categoria = " + cat, "Codice"))
            {
                string codice = capitolo["Codice"].ToString().Trim();
                decimal[] valori = importi.Capitolo(mastro, codice);
                FoglioExcel.Scrivi(foglio, "A" + riga, mastro + codice);
                FoglioExcel.Scrivi(foglio, "B" + riga, capitolo["Descrizione"].ToString().Trim());
                FoglioExcel.Scrivi(foglio, "C" + riga, valori[0]);
                FoglioExcel.Scrivi(foglio, "D" + riga, valori[1]);
                totale[0] += valori[0];
                totale[1] += valori[1];
                riga++;
            }
            FoglioExcel.Scrivi(foglio, "A" + riga, "Totale " + titolo.ToLower(), FoglioExcel.StileGrassetto);
            FoglioExcel.Scrivi(foglio, "C" + riga, totale[0]);
            FoglioExcel.Scrivi(foglio, "D" + riga, totale[1]);
            riga++;
            return totale;
        }
    }

    /// <summary>
    /// Prospetto Excel di riconciliazione del bilancio consuntivo: per mastro e titolo, gli
    /// importi registrati nei dati contabili del mese (accertato/impegnato di competenza, cioe'
    /// stanziato definitivo non ancora ordinato piu' ordinativi di competenza; ordinativi di
    /// competenza e residui) accanto a quelli ricalcolati dai movimenti dell'esercizio fino al
    /// mese, con la differenza. Parte dal modello .xltx e scrive il foglio sul desktop.
    /// </summary>
    public class ProspettoRiconciliazioneBilancioConsuntivo
    {
        private string _fileGenerato;
        public string FileGenerato
        {
            get { return _fileGenerato; }
        }

        private DataInterface _dataInterface = new DataInterface();

        public void ElaboraProspetto(string modello, string esercizio, string mese, DateTime dataSistema)
        {
            int anno = int.Parse(esercizio.Trim(), CultureInfo.InvariantCulture);
            int meseFin = int.Parse(mese.Trim(), CultureInfo.InvariantCulture);
            ImportiMovimenti importi = new ImportiMovimenti(anno, meseFin);
            Dictionary<string, object> parametri = new UtilitiesSupport().ParametriEsercizioEnte(anno);
            parametri.Add("@Mese", meseFin);

            // dati contabili del mese per capitolo (senza le partitarie, gia' nel capitolo): lo
            // stanziato definitivo e' cio' che resta da ordinare, gli ordinativi di competenza ne
            // sono gia' usciti
            DataTable dati = _dataInterface.returnData(
                "PianoContiFin.Mastro, PianoContiFin.Titolo, sum(DatiContabiliFin.MovimentiStanziatiDef + DatiContabiliFin.Ordinativi) as Stanziato, sum(DatiContabiliFin.Ordinativi + DatiContabiliFin.OrdinatoResidui) as Ordinativi",
                "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and DatiContabiliFin.Esercizio = PianoContiFin.Esercizio",
                "PianoContiFin.Esercizio = @Esercizio and PianoContiFin.IdEnte = @IdEnte and DatiContabiliFin.Mese = @Mese" +
                " and not PianoContiFin.Capitolo is null and isnull(PianoContiFin.Partitaria,0) = 0 group by PianoContiFin.Mastro, PianoContiFin.Titolo", "",
                parametri);
            if (dati == null)
                throw new Exception("Errore nell'estrazione dei dati contabili");

            string file = Path.Combine(FoglioExcel.Desktop(), "Riconciliazione bilancio consuntivo " + anno + " mese " + meseFin + ".xlsx");
            using (SpreadsheetDocument documento = FoglioExcel.ApriDaModello(modello, file))
            {
                Worksheet foglio = FoglioExcel.Foglio(documento, "Riconciliazione");
                FoglioExcel.Scrivi(foglio, "B3", anno);
                FoglioExcel.Scrivi(foglio, "B4", meseFin);
                FoglioExcel.Scrivi(foglio, "B5", dataSistema.Date);

                int riga = 8;
                foreach (DataRow titolo in importi.Capitoli.Select("Categoria is null and Capitolo is null and not Titolo is null", "Mastro, Titolo"))
                {
                    string mastro = titolo["Mastro"].ToString().Trim();
                    int tit = Convert.ToInt32(titolo["Titolo"]);
                    DataRow registrato = dati.Select("Mastro = '" + mastro + "' and Titolo = " + tit).FirstOrDefault();
                    decimal stanziato = registrato == null ? 0m : Convert.ToDecimal(registrato["Stanziato"]);
                    decimal ordinativi = registrato == null ? 0m : Convert.ToDecimal(registrato["Ordinativi"]);
                    decimal[] movimenti = importi.Titolo(mastro, tit);

                    FoglioExcel.Scrivi(foglio, "A" + riga, mastro);
                    FoglioExcel.Scrivi(foglio, "B" + riga, tit);
                    FoglioExcel.Scrivi(foglio, "C" + riga, titolo["Descrizione"].ToString().Trim());
                    FoglioExcel.Scrivi(foglio, "D" + riga, stanziato);
                    FoglioExcel.Scrivi(foglio, "E" + riga, movimenti[0]);
                    FoglioExcel.Scrivi(foglio, "F" + riga, stanziato - movimenti[0]);
                    FoglioExcel.Scrivi(foglio, "G" + riga, ordinativi);
                    FoglioExcel.Scrivi(foglio, "H" + riga, movimenti[1]);
                    FoglioExcel.Scrivi(foglio, "I" + riga, ordinativi - movimenti[1]);
                    riga++;
                }
                foglio.Save();
            }
            _fileGenerato = file;
        }
    }

    /// <summary>
    /// Importi dei movimenti dell'esercizio contabile (ente della sessione) fino a un mese, per
    /// capitolo: competenza (accertamenti/impegni dell'esercizio e loro storni) e cassa
    /// (reversali/mandati e storni); con il piano dei conti dell'esercizio.
    /// </summary>
    internal class ImportiMovimenti
    {
        public readonly DataTable Capitoli;
        private readonly Dictionary<string, decimal[]> _perCapitolo = new Dictionary<string, decimal[]>();

        public ImportiMovimenti(int anno, int meseFin)
        {
            DataInterface dataInterface = new DataInterface();
            Dictionary<string, object> parametri = new UtilitiesSupport().ParametriEsercizioEnte(anno);
            parametri.Add("@Mese", meseFin);

            Capitoli = dataInterface.returnData("Mastro, Codice, Titolo, Categoria, Capitolo, Descrizione", "PianoContiFin",
                "Esercizio = @Esercizio and IdEnte = @IdEnte", "Mastro, Codice", parametri);
            DataTable movimenti = dataInterface.returnData("Mastro, Codice, TipoMovimento, Esercizio, sum(Importo) as Importo", "ViewNormalizeMovimentiByCapitolo",
                "EsercizioContabile = @Esercizio and IdEnte = @IdEnte and month(DataEmissione) <= @Mese" +
                " group by Mastro, Codice, TipoMovimento, Esercizio", "", parametri);
            if (Capitoli == null || movimenti == null)
                throw new Exception("Errore nell'estrazione dei movimenti");

            foreach (DataRow dr in movimenti.Rows)
            {
                string tipo = dr["TipoMovimento"].ToString().Trim().ToUpper();
                bool cassa = tipo == "R" || tipo == "M" || tipo == "SR" || tipo == "SM";
                // dei movimenti di competenza contano quelli nati nell'esercizio
                if (!cassa && Convert.ToInt32(dr["Esercizio"]) != anno)
                    continue;
                string chiave = dr["Mastro"].ToString().Trim().ToUpper() + dr["Codice"].ToString().Trim();
                decimal[] valori;
                if (!_perCapitolo.TryGetValue(chiave, out valori))
                    _perCapitolo[chiave] = valori = new decimal[2];
                valori[cassa ? 1 : 0] += Convert.ToDecimal(dr["Importo"]);
            }
        }

        /// <summary>
        /// Competenza e cassa di un capitolo (mastro e codice).
        /// </summary>
        public decimal[] Capitolo(string mastro, string codice)
        {
            decimal[] valori;
            return _perCapitolo.TryGetValue(mastro.Trim().ToUpper() + codice.Trim(), out valori) ? (decimal[])valori.Clone() : new decimal[2];
        }

        /// <summary>
        /// Competenza e cassa dei capitoli di un titolo.
        /// </summary>
        public decimal[] Titolo(string mastro, int titolo)
        {
            decimal[] totale = new decimal[2];
            foreach (DataRow capitolo in Capitoli.Select("Mastro = '" + mastro + "' and Titolo = " + titolo + " and not Capitolo is null"))
            {
                decimal[] valori = Capitolo(mastro, capitolo["Codice"].ToString());
                totale[0] += valori[0];
                totale[1] += valori[1];
            }
            return totale;
        }
    }
}
