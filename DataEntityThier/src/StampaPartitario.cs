/*
 * Builds the ledger dataset in three stages. It reads the mastro's chapters with their opening
 * forecasts and residues, then reads the movements charged to them in the chosen months. It then
 * walks the movements once: it classifies each one, discards those outside the filters, and adds
 * the amount to one of five totals on its chapter row. The chapter range is applied in memory
 * through NellIntervallo, and classification depends on the origin year supplied by
 * EserciziOrigine. All filters are properties read when EstraiDati runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Estrae i dati del partitario contabile (StampaPartitario.rpt e
    /// StampaPartitarioResiduiAttiviPassivi.rpt) per un esercizio e un mastro (E/U): la tabella
    /// Capitoli con le previsioni e i totali del periodo per capitolo, e la tabella Movimenti con
    /// i movimenti imputati ai capitoli (da ViewNormalizeMovimentiByCapitolo), ciascuno con la sua
    /// tipologia: C competenza, R residui, MM maggiori/minori (storni di accertamenti/impegni).
    /// </summary>
    public class StampaPartitario
    {
        private int _esercizioCorrente;
        public int EsercizioCorrente
        {
            get { return _esercizioCorrente; }
            set { _esercizioCorrente = value; }
        }

        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private string _mastro;
        public string Mastro
        {
            get { return _mastro; }
            set { _mastro = value; }
        }

        private string _capitoloDal;
        public string CapitoloDal
        {
            get { return _capitoloDal; }
            set { _capitoloDal = value; }
        }

        private string _capitoloAl;
        public string CapitoloAl
        {
            get { return _capitoloAl; }
            set { _capitoloAl = value; }
        }

        /// <summary>
        /// Months refer to DataEmissione, 1 to 12; EstraiDati raises a MeseIn below 1 to 1, treats
        /// a MeseFin below 1 as 12 and caps it at 12.
        /// </summary>
        private int _meseIn;
        public int MeseIn
        {
            get { return _meseIn; }
            set { _meseIn = value; }
        }

        private int _meseFin;
        public int MeseFin
        {
            get { return _meseFin; }
            set { _meseFin = value; }
        }

        /// <summary>
        /// These three flags choose which classes survive: C, R and MM. All start false, so with
        /// none set and CkSoloResAttPass off, no movement is kept, while the chapter rows are still
        /// returned with zero totals.
        /// </summary>
        private bool _ckCompetenza;
        public bool CkCompetenza
        {
            get { return _ckCompetenza; }
            set { _ckCompetenza = value; }
        }

        private bool _ckResidui;
        public bool CkResidui
        {
            get { return _ckResidui; }
            set { _ckResidui = value; }
        }

        private bool _ckMaggMin;
        public bool CkMaggMin
        {
            get { return _ckMaggMin; }
            set { _ckMaggMin = value; }
        }

        /// <summary>
        /// Solo i residui attivi/passivi: accertamenti/impegni degli esercizi precedenti e i loro
        /// ordinativi e storni.
        /// </summary>
        private bool _ckSoloResAttPass;
        public bool CkSoloResAttPass
        {
            get { return _ckSoloResAttPass; }
            set { _ckSoloResAttPass = value; }
        }

        /// <summary>
        /// Quadratura mensile: dei residui si tengono solo gli ordinativi.
        /// </summary>
        private bool _ckQuadraturaMensile;
        public bool CkQuadraturaMensile
        {
            get { return _ckQuadraturaMensile; }
            set { _ckQuadraturaMensile = value; }
        }

        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// IdEnte starts empty, which Intero cannot parse, so it must be set; the month range
        /// starts as the whole year.
        /// </summary>
        public StampaPartitario()
        {
            _esercizioCorrente = 0;
            _idEnte = _mastro = _capitoloDal = _capitoloAl = "";
            _meseIn = 1;
            _meseFin = 12;
        }

        private static int Intero(string valore)
        {
            return int.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Il capitolo e' nell'intervallo chiesto: i codici si confrontano come numeri (la maschera
        /// li controlla cosi'), come testo se non lo sono.
        /// </summary>
        private bool NellIntervallo(string codice)
        {
            codice = (codice ?? "").Trim();
            decimal valore, dal, al;
            bool numerico = decimal.TryParse(codice, NumberStyles.Number, CultureInfo.InvariantCulture, out valore);
            string da = (_capitoloDal ?? "").Trim(), a = (_capitoloAl ?? "").Trim();
            if (da != "")
            {
                // A bound is compared numerically only when both the code and that bound parse as
                // decimals; otherwise the comparison is ordinal and ignores case. For example,
                // code 10 with lower bound 9 is kept, although as text "10" sorts before "9". A
                // blank bound leaves that side open.
                if (numerico && decimal.TryParse(da, NumberStyles.Number, CultureInfo.InvariantCulture, out dal) ? valore < dal : string.Compare(codice, da, StringComparison.OrdinalIgnoreCase) < 0)
                    return false;
            }
            if (a != "")
            {
                if (numerico && decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out al) ? valore > al : string.Compare(codice, a, StringComparison.OrdinalIgnoreCase) > 0)
                    return false;
            }
            return true;
        }

        #region Dati Estratti
        /// <summary>
        /// Estrae i dataTable Capitoli e Movimenti della stampa
        /// </summary>
        public DataSet EstraiDati()
        {
            DataSet dataSet = new DataSet();
            try
            {
                // An empty or non-numeric IdEnte makes int.Parse throw here, ending the
                // extraction.
                int idEnte = Intero(_idEnte);
                // Any value other than U, including an empty one, selects the E side.
                string mastro = (_mastro ?? "").Trim().ToUpper() == "U" ? "U" : "E";
                // For example, MeseIn 0 and MeseFin 15 become 1 and 12. MeseIn has no upper cap,
                // so a value above MeseFin selects no movement.
                int meseIn = Math.Max(1, _meseIn), meseFin = _meseFin < 1 ? 12 : Math.Min(12, _meseFin);
                Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizioCorrente }, { "@IdEnte", idEnte }, { "@Mastro", mastro },
                    { "@MeseIn", meseIn }, { "@MeseFin", meseFin } };

                // capitoli del mastro con previsioni e residui iniziali (mese 0)
                DataTable capitoli = _dataInterface.returnData(
                    "PianoContiFin.Esercizio, PianoContiFin.Mastro, rtrim(PianoContiFin.Mastro) + rtrim(PianoContiFin.Codice) as Capitolo, PianoContiFin.Codice, PianoContiFin.Descrizione, " +
                    "isnull(DatiContabiliFin.PrevisioniIniziali,0) as PrevisioniIniziali, isnull(DatiContabiliFin.VariazioniPrevisioniPiù,0) - isnull(DatiContabiliFin.VariazioniPrevisioniMeno,0) as Variazioni, " +
                    "isnull(DatiContabiliFin.InizialeResidui,0) as InizialeResidui",
                    "PianoContiFin left join DatiContabiliFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and DatiContabiliFin.Esercizio = PianoContiFin.Esercizio and DatiContabiliFin.Mese = 0",
                    "PianoContiFin.Esercizio = @Esercizio and PianoContiFin.IdEnte = @IdEnte and PianoContiFin.Mastro = @Mastro and not PianoContiFin.Capitolo is null",
                    "PianoContiFin.Codice", parametri);
                if (capitoli == null)
                    throw new Exception("Errore nell'estrazione dei capitoli");
                capitoli.TableName = "Capitoli";
                // Select() returns a snapshot array, so rows can be removed while the filtered
                // sequence is walked. The range is checked on Codice alone, without the mastro.
                foreach (DataRow dr in capitoli.Select().Where(r => !NellIntervallo(r["Codice"].ToString())))
                    capitoli.Rows.Remove(dr);
                foreach (string totale in new[] { "Competenza", "OrdinatoCompetenza", "Residui", "OrdinatoResidui", "MaggioriMinori" })
                    capitoli.Columns.Add(totale, typeof(decimal)).DefaultValue = 0m;
                // The DefaultValue is set after Add, so rows already in the table hold DBNull in
                // the new columns. Each is set to 0 explicitly because the decimal cast in the
                // accumulation loop would fail on DBNull.
                foreach (DataRow dr in capitoli.Rows)
                    foreach (string totale in new[] { "Competenza", "OrdinatoCompetenza", "Residui", "OrdinatoResidui", "MaggioriMinori" })
                        dr[totale] = 0m;

                // movimenti dell'esercizio contabile sui capitoli del mastro, nei mesi chiesti
                DataTable movimenti = _dataInterface.returnData(
                    "EsercizioContabile as Esercizio, Mastro, rtrim(Mastro) + rtrim(Codice) as Capitolo, Codice, Esercizio as EsercizioMovimento, IdMovimento, TipoMovimento, Numero, DataEmissione, month(DataEmissione) as Mese, Causale, Importo",
                    "ViewNormalizeMovimentiByCapitolo",
                    "EsercizioContabile = @Esercizio and IdEnte = @IdEnte and Mastro = @Mastro" +
                    " and month(DataEmissione) >= @MeseIn and month(DataEmissione) <= @MeseFin",
                    "Codice, DataEmissione, TipoMovimento, Numero", parametri);
                if (movimenti == null)
                    throw new Exception("Errore nell'estrazione dei movimenti");
                movimenti.TableName = "Movimenti";
                movimenti.Columns.Add("Tipologia", typeof(string));

                // esercizio dell'accertamento/impegno su cui poggiano ordinativi e storni
                Dictionary<string, int> eserciziOrigine = EserciziOrigine(idEnte);

                // Keyed by the same trimmed, upper-cased Mastro+Codice string the movement lookup
                // builds; two chapters with the same key would make ToDictionary throw.
                Dictionary<string, DataRow> perCapitolo = capitoli.Rows.Cast<DataRow>().ToDictionary(r => r["Capitolo"].ToString().Trim().ToUpper(), r => r);
                // Walks a snapshot so rows can be removed inside the loop. A movement whose
                // chapter was filtered out by the range, or was never read, is dropped.
                foreach (DataRow dr in movimenti.Select())
                {
                    DataRow capitolo;
                    if (!perCapitolo.TryGetValue(dr["Capitolo"].ToString().Trim().ToUpper(), out capitolo))
                    {
                        movimenti.Rows.Remove(dr);
                        continue;
                    }

                    string tipo = dr["TipoMovimento"].ToString().Trim().ToUpper();
                    int origine;
                    // Orders and reversals take the year of their originating
                    // accertamento/impegno; a movement without an entry keeps its own year.
                    if (!eserciziOrigine.TryGetValue(tipo + ":" + dr["IdMovimento"], out origine))
                        origine = Convert.ToInt32(dr["EsercizioMovimento"]);
                    bool ordinativo = tipo == "R" || tipo == "M" || tipo == "SR" || tipo == "SM";
                    // A movement is a residue when its origin year precedes EsercizioCorrente; SA
                    // and SI are always MM whatever the year. For example, a current-year mandate
                    // paying an earlier-year impegno is R and, being an order, adds to
                    // OrdinatoResidui.
                    bool residuo = origine < _esercizioCorrente;
                    string tipologia = (tipo == "SA" || tipo == "SI") ? "MM" : (residuo ? "R" : "C");
                    dr["Tipologia"] = tipologia;

                    bool tenere;
                    // CkSoloResAttPass overrides the three class flags: it keeps every residue, MM
                    // included when its origin is earlier, and drops everything else. Under
                    // CkQuadraturaMensile, residues keep only R, M, SR and SM.
                    if (_ckSoloResAttPass)
                        tenere = residuo;
                    else if (tipologia == "C")
                        tenere = _ckCompetenza;
                    else if (tipologia == "R")
                        tenere = _ckResidui && (!_ckQuadraturaMensile || ordinativo);
                    else
                        tenere = _ckMaggMin;
                    if (!tenere)
                    {
                        movimenti.Rows.Remove(dr);
                        continue;
                    }

                    // C and R split into plain and order columns, while MM has a single column;
                    // Importo is added as the view returns it.
                    string colonna = tipologia == "MM" ? "MaggioriMinori" : tipologia == "R" ? (ordinativo ? "OrdinatoResidui" : "Residui") : (ordinativo ? "OrdinatoCompetenza" : "Competenza");
                    capitolo[colonna] = (decimal)capitolo[colonna] + Convert.ToDecimal(dr["Importo"]);
                }

                dataSet.Tables.Add(capitoli.Copy());
                dataSet.Tables.Add(movimenti.Copy());
                return dataSet;
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Per ordinativi e storni, l'esercizio dell'accertamento/impegno di origine, per chiave
        /// "tipo:id"; gli accertamenti/impegni hanno il proprio.
        /// </summary>
        private Dictionary<string, int> EserciziOrigine(int idEnte)
        {
            Dictionary<string, int> esercizi = new Dictionary<string, int>();
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizioCorrente }, { "@IdEnte", idEnte } };
            // Covers orders, order reversals (through their order) and accertamento/impegno
            // reversals of EsercizioCorrente. The inner joins leave out rows with no origin, and
            // these fall back to their own year in EstraiDati. A repeated key keeps the last year
            // read.
            DataTable dt = _dataInterface.returnData("RM.TipoMovimento, RM.IdRevMand as Id, AI.Esercizio",
                "ReversaliMandati RM inner join AccertamentiImpegni AI on AI.IdAccImp = RM.IdAccImp",
                "RM.Esercizio = @Esercizio and RM.IdEnte = @IdEnte", "", parametri);
            DataTable dtStorni = _dataInterface.returnData("RMS.TipoMovimento, RMS.IdRevMandStorno as Id, AI.Esercizio",
                "ReversaliMandatiStorno RMS inner join ReversaliMandati RM on RM.IdRevMand = RMS.IdRevMand inner join AccertamentiImpegni AI on AI.IdAccImp = RM.IdAccImp",
                "RMS.Esercizio = @Esercizio and RMS.IdEnte = @IdEnte", "", parametri);
            DataTable dtStorniAccImp = _dataInterface.returnData("S.TipoMovimento, S.IdAccImpStorno as Id, AI.Esercizio",
                "AccertamentiImpegniStorno S inner join AccertamentiImpegni AI on AI.IdAccImp = S.IdAccImp",
                "S.Esercizio = @Esercizio and S.IdEnte = @IdEnte", "", parametri);
            foreach (DataTable t in new[] { dt, dtStorni, dtStorniAccImp })
            {
                // A null from any of the three queries aborts the whole extraction.
                if (t == null)
                    throw new Exception("Errore nell'estrazione dei movimenti di origine");
                foreach (DataRow dr in t.Rows)
                    esercizi[dr["TipoMovimento"].ToString().Trim().ToUpper() + ":" + dr["Id"]] = Convert.ToInt32(dr["Esercizio"]);
            }
            return esercizi;
        }
        #endregion
    }
}
