/*
 * Reads the detail rows of the accertamenti/impegni of one exercise and ente, from one of three
 * table families chosen by the tabella string, and maps each row to an EntityAccertamentoImpegno.
 * ElencoAccertamentiImpegniModels builds the SQL from shared fragments, adds the optional filters
 * as parameters, reads through DataInterface and fills the entities. ElencoAccertamentiImpegni
 * hands that list to CreaDataTable, which turns the entity's properties into columns by
 * reflection; the method is internal static and MovimentiReversaliMandati reuses it. A missing
 * date is held as DateTime.MinValue in the entity and turned back into DBNull in the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace DataEntityThier
{
    /// <summary>
    /// Elenchi degli accertamenti/impegni (ordinari, provvisori e storni) di un esercizio e di un
    /// ente: una riga per dettaglio del movimento. frmGrid li mostra come DataTable (il nome della
    /// tabella è quello dell'entità, e da esso frmGrid sceglie la colorazione delle righe);
    /// AperturaNuovoAnno li usa come lista di EntityAccertamentoImpegno.
    /// </summary>
    public class MovimentiAccertamentiImpegni
    {
        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        private int _esercizio;
        private string _idEnte;

        public int Esercizio
        {
            get { return _esercizio; }
            set { _esercizio = value; }
        }

        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        /// <summary>
        /// Elenco per la griglia. tabella è "AccertamentiImpegni", "AccertamentiImpegniProvvisori"
        /// o "AccertamentiImpegniStorno"; tipoMovimento, numero e codiceRicerca, se valorizzati,
        /// restringono l'elenco; provvisori deve essere true per la tabella dei provvisori.
        /// </summary>
        public DataTable ElencoAccertamentiImpegni(string tabella, string tipoMovimento, string numero, string codiceRicerca, bool provvisori)
        {
            return CreaDataTable(ElencoAccertamentiImpegniModels(tabella, tipoMovimento, numero, codiceRicerca, provvisori));
        }

        public List<EntityAccertamentoImpegno> ElencoAccertamentiImpegniModels(string tabella, string tipoMovimento, string numero, string codiceRicerca, bool provvisori)
        {
            string itemName;
            string tableName;
            string where;
            string orderBy;

            // Il fornitore/corrispondente è letto da AnagraficaPersona o, in mancanza, dalla vista
            // degli iscritti, come nei form dei movimenti.
            string itemFornitore = "FornitoriCorrispondenti.CodiceRicerca, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As DenominazioneAna";
            // Left joins keep movements that have no supplier. When there is no AnagraficaPersona,
            // the CASE expressions in itemFornitore take the names from
            // ViewAnagraficaPersonaTiIscritti.
            string tabFornitore = " Left Join FornitoriCorrispondenti On FornitoriCorrispondenti.IdFornCorrisp = T.IdFornCorrisp" +
                " Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica" +
                " Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";
            // The joins are written against P, the PianoContiEsercizioAccImp row of the ordinary
            // branch. The other branches rewrite "= P." to "= D.", so the four PianoContiFin joins
            // read the same column names from the detail row, while the delibera join already uses
            // D.
            string tabCapitoli = " Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = D.IdCodificaDelibera" +
                " Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = P.IdPianoContiFinCompetenzaMov" +
                " Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = P.IdPianoContiFinPercentualeCassa" +
                " Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = P.IdPianoContiFinIva" +
                " Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = P.IdPianoContiFinSpese";
            string itemDettaglio = "T.TipoMovimento, T.Esercizio, T.Numero, T.DataEmissione, T.DataRiaccReimp, D.Contratto, D.Causale, " +
                "D.Competenza, D.PercentualeCassa, D.Iva, D.Spese, D.Totale, TabellaCodificaDelibere.Descrizione As TipoDelibera, D.DataDelibera, D.NumeroDelibera, " +
                "PcfComp.Codice As Capitolo, PcfCassa.Codice As CapitoloPercentualeCassa, PcfIva.Codice As CapitoloIva, PcfSpese.Codice As CapitoloSpese";

            // Any tabella other than the provvisori or storno names falls to the ordinary branch.
            // Every branch must select every column the mapping loop reads. Fields a table lacks
            // are therefore selected as constants (0 or Cast(0 As bit)); otherwise the DataRow
            // indexer would throw for the missing column.
            switch (tabella)
            {
                case "AccertamentiImpegniProvvisori":
                    // I capitoli dei provvisori sono sul dettaglio stesso.
                    itemName = "T.IdAccImpProvvisorio As IdMovimento, D.IdDettAccImpProvvisorio As IdMovimentoDettaglio, T.SeChiuso, Cast(0 As bit) As SeAttivoContabIscritti, " + itemDettaglio +
                        ", D.RimanenzaCompetenza, D.RimanenzaPercentuale, D.RimanenzaIva, D.RimanenzaSpese, 0 As TotaleStornato, " + itemFornitore;
                    tableName = "AccertamentiImpegniProvvisori T Inner Join DettaglioAccertamentiImpegniProvvisori D On D.IdAccImpProvvisorio = T.IdAccImpProvvisorio" +
                        tabCapitoli.Replace("= P.", "= D.") + tabFornitore;
                    where = "T.Esercizio = @Esercizio And T.IdEnte = @IdEnte";
                    orderBy = "T.TipoMovimento, T.Numero, D.IdDettAccImpProvvisorio";
                    break;
                // Storni have no residuals, so all four are selected as 0, and every storno row
                // comes out with Rimanenza 0 and SeQuadrato "SI".
                case "AccertamentiImpegniStorno":
                    itemName = "T.IdAccImpStorno As IdMovimento, D.IdDettAccImpStorno As IdMovimentoDettaglio, Cast(0 As bit) As SeChiuso, Cast(0 As bit) As SeAttivoContabIscritti, " + itemDettaglio +
                        ", 0 As RimanenzaCompetenza, 0 As RimanenzaPercentuale, 0 As RimanenzaIva, 0 As RimanenzaSpese, 0 As TotaleStornato, " + itemFornitore;
                    tableName = "AccertamentiImpegniStorno T Inner Join DettaglioAccertamentiImpegniStorno D On D.IdAccImpStorno = T.IdAccImpStorno" +
                        tabCapitoli.Replace("= P.", "= D.") + tabFornitore;
                    where = "T.Esercizio = @Esercizio And T.IdEnte = @IdEnte";
                    orderBy = "T.TipoMovimento, T.Numero, D.IdDettAccImpStorno";
                    break;
                default:
                    // Gli ordinari dell'esercizio sono quelli imputati al suo piano dei conti
                    // (PianoContiEsercizioAccImp), compresi i residui riportati dagli anni
                    // precedenti. TotaleStornato somma gli storni (negativi) del dettaglio.
                    itemName = "T.IdAccImp As IdMovimento, D.IdDettAccImp As IdMovimentoDettaglio, T.SeChiuso, T.SeAttivoContabIscritti, " + itemDettaglio +
                        ", D.RimanenzaCompetenza, D.RimanenzaPercentuale, D.RimanenzaIva, D.RimanenzaSpese, " +
                        "(Select Coalesce(Sum(S.Totale), 0) From DettaglioAccertamentiImpegniStorno S Where S.IdDettAccImp = D.IdDettAccImp) As TotaleStornato, " + itemFornitore;
                    // The inner join drops details that are not imputed to any exercise. The
                    // filter is on P.Esercizio rather than T.Esercizio, which is what brings in
                    // residui whose movement belongs to an earlier year. Ordering by T.Esercizio
                    // first lists those before the current year's movements.
                    tableName = "AccertamentiImpegni T Inner Join DettaglioAccertamentiImpegni D On D.IdAccImp = T.IdAccImp" +
                        " Inner Join PianoContiEsercizioAccImp P On P.IdDettAccImp = D.IdDettAccImp" + tabCapitoli + tabFornitore;
                    where = "P.Esercizio = @Esercizio And T.IdEnte = @IdEnte";
                    orderBy = "T.Esercizio, T.TipoMovimento, T.Numero, D.IdDettAccImp";
                    break;
            }

            // IdEnte and numero are converted through util.valoreParametro with a type tag.
            // tipoMovimento and codiceRicerca go in as given, untrimmed.
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@IdEnte", util.valoreParametro(_idEnte, "int32ID") } };
            // Each filter is added only when its argument is non-empty. Its SQL text and its
            // parameter are added together, so the query never names a parameter that was not
            // supplied.
            if (!string.IsNullOrEmpty(tipoMovimento))
            {
                where += " And T.TipoMovimento = @TipoMovimento";
                parametri.Add("@TipoMovimento", tipoMovimento);
            }
            if (!string.IsNullOrEmpty(numero))
            {
                where += " And T.Numero = @Numero";
                parametri.Add("@Numero", util.valoreParametro(numero, "int32"));
            }
            // The condition is on the left-joined supplier table, so giving a codiceRicerca also
            // drops movements that have no supplier.
            if (!string.IsNullOrEmpty(codiceRicerca))
            {
                where += " And FornitoriCorrispondenti.CodiceRicerca = @CodiceRicerca";
                parametri.Add("@CodiceRicerca", codiceRicerca);
            }

            DataTable dt = _dataInterface.returnData(itemName, tableName, where, orderBy, parametri);
            // A null table is treated as a failed read and reported with the table name.
            if (dt == null)
                throw new Exception("Errore nella lettura dei movimenti " + tabella);

            List<EntityAccertamentoImpegno> lista = new List<EntityAccertamentoImpegno>();
            foreach (DataRow r in dt.Rows)
            {
                EntityAccertamentoImpegno m = new EntityAccertamentoImpegno();
                m.IdMovimento = Convert.ToInt32(r["IdMovimento"]);
                m.IdMovimentoDettaglio = Convert.ToInt32(r["IdMovimentoDettaglio"]);
                // A NULL flag reads as false.
                m.SeChiuso = r["SeChiuso"] != DBNull.Value && Convert.ToBoolean(r["SeChiuso"]);
                m.SeAttivoContabIscritti = r["SeAttivoContabIscritti"] != DBNull.Value && Convert.ToBoolean(r["SeAttivoContabIscritti"]);
                m.TipoMovimento = r["TipoMovimento"].ToString().Trim();
                m.Esercizio = Convert.ToInt16(r["Esercizio"]);
                m.Numero = r["Numero"] == DBNull.Value ? 0 : Convert.ToInt32(r["Numero"]);
                m.DataEmissione = Data(r["DataEmissione"]);
                m.DataRiaccReimp = Data(r["DataRiaccReimp"]);
                m.Contratto = r["Contratto"].ToString();
                m.Causale = r["Causale"].ToString();
                m.CodiceRicerca = r["CodiceRicerca"].ToString();
                m.Cognome = r["Cognome"].ToString();
                m.Nome = r["Nome"].ToString();
                m.DenominazioneAna = r["DenominazioneAna"].ToString();
                m.Capitolo = r["Capitolo"].ToString().Trim();
                m.CapitoloPercentualeCassa = r["CapitoloPercentualeCassa"].ToString().Trim();
                m.CapitoloIva = r["CapitoloIva"].ToString().Trim();
                m.CapitoloSpese = r["CapitoloSpese"].ToString().Trim();
                m.Competenza = Importo(r["Competenza"]);
                // Imponibile is a copy of Competenza, not a separate column.
                m.Imponibile = m.Competenza;
                m.PercentualeCassa = Importo(r["PercentualeCassa"]);
                m.Iva = Importo(r["Iva"]);
                m.Spese = Importo(r["Spese"]);
                m.Totale = Importo(r["Totale"]);
                m.RimanenzaCompetenza = Importo(r["RimanenzaCompetenza"]);
                m.RimanenzaPercentuale = Importo(r["RimanenzaPercentuale"]);
                m.RimanenzaIva = Importo(r["RimanenzaIva"]);
                m.RimanenzaSpese = Importo(r["RimanenzaSpese"]);
                m.TipoDelibera = r["TipoDelibera"].ToString();
                m.DataDelibera = Data(r["DataDelibera"]);
                m.NumeroDelibera = r["NumeroDelibera"] == DBNull.Value ? 0 : Convert.ToInt32(r["NumeroDelibera"]);
                // Two storni of -30 and -20 on a detail give TotaleStornato -50. Coalesce makes it
                // 0 when there are none, and the provvisori and storno branches always select 0.
                m.TotaleStornato = Importo(r["TotaleStornato"]);
                // Adds up the four residual components. For example, 100 of competenza and 22 of
                // IVA still open give 122 and SeQuadrato "NO"; only a sum of exactly zero gives
                // "SI".
                m.Rimanenza = m.RimanenzaCompetenza + m.RimanenzaPercentuale + m.RimanenzaIva + m.RimanenzaSpese;
                // Quadrato: nulla resta da ordinare o da stornare sul dettaglio.
                m.SeQuadrato = m.Rimanenza == decimal.Zero ? "SI" : "NO";
                lista.Add(m);
            }
            return lista;
        }

        /// <summary>
        /// DBNull becomes zero, so a missing amount adds nothing to Rimanenza.
        /// </summary>
        private static decimal Importo(object valore)
        {
            return valore == DBNull.Value ? decimal.Zero : Convert.ToDecimal(valore);
        }

        /// <summary>
        /// DBNull becomes DateTime.MinValue, the marker that CreaDataTable turns back into DBNull.
        /// </summary>
        private static DateTime Data(object valore)
        {
            return valore == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(valore);
        }

        /// <summary>
        /// Trasforma una lista di entità in una DataTable chiamata come l'entità, una colonna per
        /// proprietà pubblica (le liste dei movimenti collegati sono escluse). Le date non
        /// valorizzate (DateTime.MinValue) diventano DBNull.
        /// </summary>
        internal static DataTable CreaDataTable<T>(List<T> lista)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            List<PropertyInfo> proprieta = new List<PropertyInfo>();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                // string implements IEnumerable, so it is let through first. Every other
                // collection-typed property, such as a list of linked movements, gets no column.
                if (p.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
                    continue;
                proprieta.Add(p);
                // Each column takes the property's own type, so values keep their CLR types
                // (decimal, DateTime, bool) instead of becoming text.
                dt.Columns.Add(p.Name, p.PropertyType);
            }
            foreach (T elemento in lista)
            {
                DataRow r = dt.NewRow();
                // The same filtered property list drives every row, so each value lands in a
                // column that exists.
                foreach (PropertyInfo p in proprieta)
                {
                    object valore = p.GetValue(elemento, null);
                    // Null references and DateTime.MinValue both become DBNull, so an unset date
                    // shows empty rather than as the year-one date.
                    if (valore == null || (valore is DateTime && (DateTime)valore == DateTime.MinValue))
                        r[p.Name] = DBNull.Value;
                    else
                        r[p.Name] = valore;
                }
                dt.Rows.Add(r);
            }
            return dt;
        }
    }
}
