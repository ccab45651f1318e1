/*
 * Builds an accounting summary per supplier/correspondent for one exercise and one ente. The set
 * of suppliers is read from ViewFornitoriCorrisp, either for a single supplier id or for a whole
 * category. Four more reads use the same supplier filter. They return the accertamenti/impegni
 * details, their storni, the orders issued on them and the orders' storni, each row tagged 'AI' or
 * 'RM' and carrying a ritenuta flag. All rows are summed into one EntityFornitoreCorrisp per
 * supplier, and the residuals are worked out last. Set IdEnte before calling, because it is parsed
 * as an integer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Riepilogo contabile dei fornitori/corrispondenti di un esercizio (interrogazione fornitori):
    /// per ciascuno, gli accertamenti (distinti quelli delle ritenute, cioe' su cui poggiano le
    /// reversali di ritenuta dei mandati) e le reversali, gli impegni e i mandati per competenza,
    /// IVA, percentuale e spese, e le rimanenze. Contano gli accertamenti/impegni imputati
    /// all'esercizio (come nell'albero dell'interrogazione) con i loro storni, e gli ordinativi
    /// dell'esercizio emessi su di essi con i loro storni; gli storni sono registrati in negativo.
    /// </summary>
    public class FornitoriCorrispondentiContabile
    {
        private int _esercizio;
        public int Esercizio
        {
            get { return _esercizio; }
            set { _esercizio = value; }
        }

        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private DataInterface _dataInterface = new DataInterface();

        public FornitoriCorrispondentiContabile()
        {
            _esercizio = 0;
            _idEnte = "";
        }

        /// <summary>
        /// Trims the value and parses it with the invariant culture, treating null as an empty
        /// string. An unset or non-numeric IdEnte therefore throws FormatException: "" fails, while
        /// " 12 " gives 12.
        /// </summary>
        private static int Numero(string valore)
        {
            return int.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Elenco per un fornitore (idFornCorrisp diverso da 0) o per una categoria.
        /// </summary>
        public List<EntityFornitoreCorrisp> ElencoContabileFornitoriCorrisp(int idFornCorrisp, int idCategoria)
        {
            // gli stessi valori per tutte le letture
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@IdEnte", Numero(_idEnte) },
                { "@IdFornCorrisp", idFornCorrisp }, { "@IdCategoria", idCategoria } };
            // A non-zero idFornCorrisp selects that one supplier and ignores the category; zero
            // selects every supplier of idCategoria. Both values go to every read, but only the
            // parameter named here appears in the SQL.
            string filtroForn = idFornCorrisp != 0 ? " and F.IdFornCorrisp = @IdFornCorrisp" : " and F.IdCategoriaFornCorrisp = @IdCategoria";

            DataTable fornitori = _dataInterface.returnData("F.IdFornCorrisp, F.IdCategoriaFornCorrisp, F.CodiceRicerca, F.Cognome, F.Nome, F.Denominazione",
                "ViewFornitoriCorrisp F", "F.Esercizio = @Esercizio and F.IdEnte = @IdEnte" + filtroForn, "F.CodiceRicerca", parametri);

            // accertamenti/impegni imputati all'esercizio, dei fornitori scelti
            string accImp = "AI.IdEnte = @IdEnte and AI.IdFornCorrisp in (Select F.IdFornCorrisp From ViewFornitoriCorrisp F Where F.Esercizio = @Esercizio and F.IdEnte = @IdEnte" + filtroForn + ")" +
                " and AI.IdAccImp in (Select DA.IdAccImp From DettaglioAccertamentiImpegni DA Inner Join PianoContiEsercizioAccImp PE On PE.IdDettAccImp = DA.IdDettAccImp Where PE.Esercizio = @Esercizio)";
            // Gives 1 when some reversale on the accertamento/impegno (RR) is named by another
            // order's IdRevMandRitenuta. The flag is worked out on AI, so the storni and orders of
            // that same movement also go to the ritenuta totals.
            string ritenuta = "case when exists (Select RR.IdRevMand From ReversaliMandati RR Inner Join ReversaliMandati MM On MM.IdRevMandRitenuta = RR.IdRevMand Where RR.IdAccImp = AI.IdAccImp) then 1 else 0 end as SeRitenuta";
            string importi = "D.Competenza, D.Iva, D.PercentualeCassa, D.Spese, D.Totale";

            // The accImp filter keeps only movements of the chosen suppliers that have a detail
            // imputed to this exercise in PianoContiEsercizioAccImp, so residui from earlier years
            // count too. All four reads share this filter, so storni and orders only count when
            // they sit on those movements.
            DataTable movimenti = _dataInterface.returnData("AI.IdFornCorrisp, AI.TipoMovimento as TipoAccImp, " + ritenuta + ", 'AI' as Genere, " + importi,
                "AccertamentiImpegni AI Inner Join DettaglioAccertamentiImpegni D On D.IdAccImp = AI.IdAccImp", accImp, "", parametri);
            DataTable storniAccImp = _dataInterface.returnData("AI.IdFornCorrisp, AI.TipoMovimento as TipoAccImp, " + ritenuta + ", 'AI' as Genere, " + importi,
                "AccertamentiImpegni AI Inner Join AccertamentiImpegniStorno S On S.IdAccImp = AI.IdAccImp Inner Join DettaglioAccertamentiImpegniStorno D On D.IdAccImpStorno = S.IdAccImpStorno", accImp, "", parametri);
            // Orders count only when RM.Esercizio is this exercise, and order storni only when
            // RS.Esercizio is. An earlier year's order on a carried-over impegno is therefore not
            // subtracted.
            DataTable ordinativi = _dataInterface.returnData("AI.IdFornCorrisp, AI.TipoMovimento as TipoAccImp, " + ritenuta + ", 'RM' as Genere, " + importi,
                "AccertamentiImpegni AI Inner Join ReversaliMandati RM On RM.IdAccImp = AI.IdAccImp Inner Join DettaglioReversaliMandati D On D.IdRevMand = RM.IdRevMand",
                accImp + " and RM.Esercizio = @Esercizio", "", parametri);
            DataTable storniOrdinativi = _dataInterface.returnData("AI.IdFornCorrisp, AI.TipoMovimento as TipoAccImp, " + ritenuta + ", 'RM' as Genere, " + importi,
                "AccertamentiImpegni AI Inner Join ReversaliMandati RM On RM.IdAccImp = AI.IdAccImp Inner Join ReversaliMandatiStorno RS On RS.IdRevMand = RM.IdRevMand Inner Join DettaglioReversaliMandatiStorno D On D.IdRevMandStorno = RS.IdRevMandStorno",
                accImp + " and RS.Esercizio = @Esercizio", "", parametri);
            // A null table from any read stops the call before anything is summed, so the caller
            // never gets partial totals.
            if (fornitori == null || movimenti == null || storniAccImp == null || ordinativi == null || storniOrdinativi == null)
                throw new Exception("Errore nell'estrazione dei dati contabili dei fornitori/corrispondenti");

            // The dictionary is keyed by supplier id, so a repeated id from the view overwrites
            // the earlier entry and each supplier appears once.
            Dictionary<int, EntityFornitoreCorrisp> elenco = new Dictionary<int, EntityFornitoreCorrisp>();
            foreach (DataRow dr in fornitori.Rows)
            {
                int id = Convert.ToInt32(dr["IdFornCorrisp"]);
                elenco[id] = new EntityFornitoreCorrisp
                {
                    IdFornCorrisp = id,
                    IdCategoriaFornCorrisp = dr["IdCategoriaFornCorrisp"] == DBNull.Value ? 0 : Convert.ToInt32(dr["IdCategoriaFornCorrisp"]),
                    CodiceRicerca = dr["CodiceRicerca"].ToString().Trim(),
                    Cognome = dr["Cognome"].ToString().Trim(),
                    Nome = dr["Nome"].ToString().Trim(),
                    Denominazione = dr["Denominazione"].ToString().Trim(),
                    Esercizio = (short)_esercizio
                };
            }

            // The four tables are concatenated, and their order does not matter because storni
            // carry negative amounts. For example, an impegno with Competenza 1000, a storno of
            // -200 and a mandate of 500 give CompetenzaImpegni 800 and CompetenzaMandati 500.
            foreach (DataRow dr in new[] { movimenti, storniAccImp, ordinativi, storniOrdinativi }.SelectMany(t => t.Rows.Cast<DataRow>()))
            {
                EntityFornitoreCorrisp forn;
                // Movement rows for suppliers that were not read into elenco are skipped.
                if (!elenco.TryGetValue(Convert.ToInt32(dr["IdFornCorrisp"]), out forn))
                    continue;
                bool ordinativo = dr["Genere"].ToString() == "RM";
                // Type "A" (trimmed, any case) is an accertamento, and only its Totale is summed.
                // Every other type goes to the impegni/mandati branches, which keep competenza,
                // IVA, percentuale and spese apart.
                if (dr["TipoAccImp"].ToString().Trim().ToUpper() == "A")
                {
                    decimal totale = Convert.ToDecimal(dr["Totale"]);
                    bool seRitenuta = Convert.ToInt32(dr["SeRitenuta"]) != 0;
                    if (seRitenuta && ordinativo) forn.ReversaliRitenuta += totale;
                    else if (seRitenuta) forn.AccertamentiRitenuta += totale;
                    else if (ordinativo) forn.Reversali += totale;
                    else forn.Accertamenti += totale;
                }
                else if (ordinativo)
                {
                    forn.CompetenzaMandati += Convert.ToDecimal(dr["Competenza"]);
                    forn.IvaMandati += Convert.ToDecimal(dr["Iva"]);
                    forn.PercentualeMandati += Convert.ToDecimal(dr["PercentualeCassa"]);
                    forn.SpeseMandati += Convert.ToDecimal(dr["Spese"]);
                }
                else
                {
                    forn.CompetenzaImpegni += Convert.ToDecimal(dr["Competenza"]);
                    forn.IvaImpegni += Convert.ToDecimal(dr["Iva"]);
                    forn.PercentualeImpegni += Convert.ToDecimal(dr["PercentualeCassa"]);
                    forn.SpeseImpegni += Convert.ToDecimal(dr["Spese"]);
                }
            }

            // Runs only after every row has been summed. Continuing the example,
            // RimanenzaCompetenzaImpegni is 800 - 500 = 300. A supplier with no movement rows is
            // still returned.
            foreach (EntityFornitoreCorrisp forn in elenco.Values)
            {
                forn.RimanenzaAccertamenti = forn.Accertamenti - forn.Reversali;
                forn.RimanenzaAccertamentiRitenuta = forn.AccertamentiRitenuta - forn.ReversaliRitenuta;
                forn.RimanenzaCompetenzaImpegni = forn.CompetenzaImpegni - forn.CompetenzaMandati;
                forn.RimanenzaIvaImpegni = forn.IvaImpegni - forn.IvaMandati;
                forn.RimanenzaPercentualeImpegni = forn.PercentualeImpegni - forn.PercentualeMandati;
                forn.RimanenzaSpeseImpegni = forn.SpeseImpegni - forn.SpeseMandati;
            }
            return elenco.Values.ToList();
        }
    }
}
