/*
 * Builds the DataSet for printing one base table. A switch on the trimmed NumFunzione picks the
 * table, columns and sort order. The query text is then assembled and passed to
 * DataInterface.returnData with named parameters. Tables kept per year and entity get a join to
 * DatiEnte and a filter on the system-date year plus the entity or user. Dated rate tables are cut
 * to the rows valid on the system date unless history is asked for. The result is renamed after
 * its source table and added as a copy.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataEntityThier
{
    /// <summary>
    /// Estrae i dati della stampa di una tabella di base (Tab*.rpt). NumFunzione sceglie la
    /// tabella (1-10, come la maschera di stampa). Le tabelle per esercizio ed ente prendono
    /// l'anno della data di sistema e l'ente indicato; IdEnte 0 vuol dire tutti gli enti, quelli
    /// collegati all'utente se IdUtente e' impostato. Ogni riga porta la ragione sociale del suo
    /// ente. Le aliquote hanno una decorrenza: senza lo storico si stampano quelle in vigore alla
    /// data di sistema.
    /// </summary>
    public class StampaTabelle
    {
        /// <summary>
        /// Only the year feeds the per-entity filter, and only the date part feeds the validity
        /// filter of dated tables.
        /// </summary>
        private DateTime _dataSistema;

        private int _idEnte;
        public int IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private Guid _idUtente;
        public Guid IdUtente
        {
            get { return _idUtente; }
            set { _idUtente = value; }
        }

        private string _numFunzione;
        public string NumFunzione
        {
            get { return _numFunzione; }
            set { _numFunzione = value; }
        }

        private UtilitiesSupport _util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        public StampaTabelle(DateTime dataSistema)
        {
            _dataSistema = dataSistema;
            _idEnte = 0;
            _idUtente = Guid.Empty;
            _numFunzione = "";
        }

        #region Dati Estratti
        /// <summary>
        /// Estrae il dataTable della tabella scelta; seStorico tiene anche le aliquote non piu' (o
        /// non ancora) in vigore.
        /// </summary>
        public DataSet EstraiDati(bool seStorico)
        {
            DataSet dataSet = new DataSet();
            try
            {
                string tabella, colonne, ordine;
                bool perEnte = true;
                // A null NumFunzione is treated as empty, and padded values such as " 3 " still
                // match; anything outside "1" to "10" throws.
                switch ((_numFunzione ?? "").Trim())
                {
                    case "1": tabella = "TabellaCategorieFornCorrisp"; colonne = "T.Categoria, T.Descrizione, T.SeAssociatoIscritti"; ordine = "T.Categoria"; break;
                    case "2": tabella = "TabellaModalitaPagRisc"; colonne = "T.Codice, T.Descrizione, T.SePagamenti, T.SeRiscossioni"; ordine = "T.Codice"; break;
                    case "3": tabella = "TabellaRitenuteFiscali"; colonne = "T.CodiceRitenuta, T.Descrizione"; ordine = "T.CodiceRitenuta"; break;
                    case "4": tabella = "TabellaCausali770CU"; colonne = "T.CodiceCausale, T.CausaleModello, T.Descrizione"; ordine = "T.CodiceCausale"; break;
                    case "5": tabella = "TabellaCodificaDelibere"; colonne = "T.CodiceDelibera, T.Descrizione"; ordine = "T.CodiceDelibera"; break;
                    // perEnte false marks tables with no Esercizio/IdEnte columns, so no join or
                    // entity filter is added for them.
                    case "6": tabella = "TabellaBanche"; colonne = "T.CodiceAbi, T.CodiceCab, T.Descrizione"; ordine = "T.CodiceAbi, T.CodiceCab"; perEnte = false; break;
                    case "7": tabella = "TabellaAliquoteIVA"; colonne = "T.DataDecorrenza, T.DataTermine, T.Aliquota, T.SeSplitIVA"; ordine = "T.DataDecorrenza, T.Aliquota"; perEnte = false; break;
                    case "8": tabella = "TabellaAliquotePercentuale"; colonne = "T.DataDecorrenza, T.DataTermine, T.Aliquota"; ordine = "T.DataDecorrenza, T.Aliquota"; perEnte = false; break;
                    case "9": tabella = "TabellaAliquoteRitenutaFiscale"; colonne = "T.DataDecorrenza, T.DataTermine, T.Aliquota"; ordine = "T.DataDecorrenza, T.Aliquota"; perEnte = false; break;
                    case "10": tabella = "Belfiore"; colonne = "T.Catastale, T.Comune, T.Provincia"; ordine = "T.Comune"; perEnte = false; break;
                    default: throw new Exception("Tabella da stampare non prevista: " + _numFunzione);
                }

                string from = tabella + " T";
                // "1 = 1" stays the filter for undated shared tables (banks, Belfiore), which
                // therefore return every row.
                string where = "1 = 1";
                Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _dataSistema.Year }, { "@IdEnte", _idEnte }, { "@IdUtente", _idUtente } };
                if (perEnte)
                {
                    // For per-entity tables the company name is prepended to the columns and the
                    // sort, so rows group by entity: for "1" the order becomes E.RagioneSociale,
                    // T.Categoria.
                    colonne = "T.Esercizio, T.IdEnte, E.RagioneSociale, " + colonne;
                    from += " inner join DatiEnte E on E.Id = T.IdEnte";
                    ordine = "E.RagioneSociale, " + ordine;
                    where = "T.Esercizio = @Esercizio";
                    // A specific IdEnte wins over IdUtente; with IdEnte 0 and an empty Guid, only
                    // the year filters.
                    if (_idEnte != 0)
                        where += " and T.IdEnte = @IdEnte";
                    else if (_idUtente != Guid.Empty)
                        where += " and T.IdEnte in (Select IdEnte From UtentiEnte Where IdUtente = @IdUtente)";
                }
                else if (colonne.Contains("DataDecorrenza") && !seStorico)
                {
                    where = "Convert(date,T.DataDecorrenza) <= @DataSistema and Convert(date,T.DataTermine) >= @DataSistema";
                    // Convert(date, ...) drops the time part and both bounds are inclusive, so a
                    // rate ending on the system date is still printed.
                    parametri.Add("@DataSistema", _dataSistema.Date);
                }

                DataTable dt = _dataInterface.returnData(colonne, from, where, ordine, parametri);
                // A null result from returnData is turned into an error naming the table.
                if (dt == null)
                    throw new Exception("Errore nell'estrazione della tabella " + tabella);
                dt.TableName = tabella;
                // A DataTable can belong to only one DataSet, so a copy of dt is what gets added.
                dataSet.Tables.Add(dt.Copy());
                return dataSet;
            }
            catch (Exception ex)
            {
                // Only the message survives: callers always receive a plain Exception.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
