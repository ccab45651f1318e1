/*
 * Reads the detail rows of the reversali/mandati, or of their storni, for one exercise and ente,
 * and maps each row to an EntityReversaleMandato. When the order is linked to an
 * accertamento/impegno, a light EntityAccertamentoImpegno is attached for it.
 * ElencoReversaliMandatiModels picks the id columns, residuals and link joins from tabella, then
 * adds the shared select and join fragments and the optional filters as parameters.
 * ElencoReversaliMandati turns the resulting list into a DataTable through
 * MovimentiAccertamentiImpegni.CreaDataTable. Storni go through the same mapping loop as ordinary
 * orders, with zero residuals.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataEntityThier
{
    /// <summary>
    /// Elenchi delle reversali/mandati ordinari e dei loro storni di un esercizio e di un ente, una
    /// riga per dettaglio, come DataTable "EntityReversaleMandato" per frmGrid (che colora le righe
    /// stornate in base alle rimanenze).
    /// </summary>
    public class MovimentiReversaliMandati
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
        /// tabella è "ReversaliMandati" o "ReversaliMandatiStorno"; tipoMovimento, numero e
        /// codiceRicerca, se valorizzati, restringono l'elenco.
        /// </summary>
        public DataTable ElencoReversaliMandati(string tabella, string tipoMovimento, string numero, string codiceRicerca)
        {
            return MovimentiAccertamentiImpegni.CreaDataTable(ElencoReversaliMandatiModels(tabella, tipoMovimento, numero, codiceRicerca));
        }

        public List<EntityReversaleMandato> ElencoReversaliMandatiModels(string tabella, string tipoMovimento, string numero, string codiceRicerca)
        {
            string itemName;
            string tableName;
            string orderBy;

            // Columns shared by both branches. The AccImp* aliases carry the linked
            // accertamento/impegno under prefixed names, so they do not clash with the order's own
            // TipoMovimento, Esercizio and Numero.
            string itemComune = "T.TipoMovimento, T.Esercizio, T.Numero, T.DataEmissione, T.IdFormePagRisc, TabellaFormePagamento.Descrizione As DesFormaPagamento, " +
                "D.Contratto, D.Causale, D.Competenza, D.PercentualeCassa, D.Iva, D.Spese, D.Totale, TabellaCodificaDelibere.Descrizione As TipoDelibera, D.DataDelibera, D.NumeroDelibera, " +
                "PcfComp.Codice As Capitolo, PcfCassa.Codice As CapitoloPercentualeCassa, PcfIva.Codice As CapitoloIva, PcfSpese.Codice As CapitoloSpese, " +
                "FornitoriCorrispondenti.CodiceRicerca, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, " +
                "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As DenominazioneAna, " +
                "A.IdAccImp As AccImpId, A.TipoMovimento As AccImpTipo, A.Esercizio As AccImpEsercizio, A.Numero As AccImpNumero, A.DataRiaccReimp As AccImpDataRiaccReimp";
            // Every join here is a left join, so a detail with no delibera, payment form, capitolo
            // or supplier is still listed, with empty values. The payment-form lookup also matches
            // the order's Esercizio and IdEnte, so the description comes from that year's table
            // for the same ente.
            string tabComune = " Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = D.IdCodificaDelibera" +
                " Left Join TabellaFormePagamento On TabellaFormePagamento.IdFormePagamento = T.IdFormePagRisc And TabellaFormePagamento.Esercizio = T.Esercizio And TabellaFormePagamento.IdEnte = T.IdEnte" +
                " Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = D.IdPianoContiFinCompetenzaMov" +
                " Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = D.IdPianoContiFinPercentualeCassa" +
                " Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = D.IdPianoContiFinIva" +
                " Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = D.IdPianoContiFinSpese" +
                " Left Join FornitoriCorrispondenti On FornitoriCorrispondenti.IdFornCorrisp = T.IdFornCorrisp" +
                " Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica" +
                " Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";

            // Any tabella other than "ReversaliMandatiStorno" reads ordinary orders.
            switch (tabella)
            {
                case "ReversaliMandatiStorno":
                    // Lo storno non ha rimanenze: l'accertamento/impegno collegato è quello del
                    // movimento stornato.
                    itemName = "T.IdRevMandStorno As IdMovimento, D.IdDettRevMandStorno As IdMovimentoDettaglio, " + itemComune +
                        ", 0 As RimanenzaCompetenza, 0 As RimanenzaPercentuale, 0 As RimanenzaIva, 0 As RimanenzaSpese";
                    // Both links are left joins. A storno whose stornato order or linked movement
                    // is not found still appears, with NULL AccImp columns and so without an
                    // attached movement.
                    tableName = "ReversaliMandatiStorno T Inner Join DettaglioReversaliMandatiStorno D On D.IdRevMandStorno = T.IdRevMandStorno" +
                        " Left Join ReversaliMandati R On R.IdRevMand = T.IdRevMand Left Join AccertamentiImpegni A On A.IdAccImp = R.IdAccImp" + tabComune;
                    orderBy = "T.TipoMovimento, T.Numero, D.IdDettRevMandStorno";
                    break;
                default:
                    itemName = "T.IdRevMand As IdMovimento, D.IdDettRevMand As IdMovimentoDettaglio, " + itemComune +
                        ", D.RimanenzaCompetenza, D.RimanenzaPercentuale, D.RimanenzaIva, D.RimanenzaSpese";
                    // An ordinary order links directly through its own IdAccImp; a NULL there
                    // leaves every AccImp column NULL.
                    tableName = "ReversaliMandati T Inner Join DettaglioReversaliMandati D On D.IdRevMand = T.IdRevMand" +
                        " Left Join AccertamentiImpegni A On A.IdAccImp = T.IdAccImp" + tabComune;
                    orderBy = "T.TipoMovimento, T.Numero, D.IdDettRevMand";
                    break;
            }

            // The exercise filter applies to T, the order or storno itself, not to the linked
            // movement. Orders on residui from earlier years are therefore listed under the
            // order's own year.
            string where = "T.Esercizio = @Esercizio And T.IdEnte = @IdEnte";
            // As in the accertamenti list, IdEnte and numero go through util.valoreParametro,
            // while tipoMovimento and codiceRicerca are passed as given. Each filter's SQL text
            // and its parameter are added together.
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@IdEnte", util.valoreParametro(_idEnte, "int32ID") } };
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
            if (!string.IsNullOrEmpty(codiceRicerca))
            {
                where += " And FornitoriCorrispondenti.CodiceRicerca = @CodiceRicerca";
                parametri.Add("@CodiceRicerca", codiceRicerca);
            }

            DataTable dt = _dataInterface.returnData(itemName, tableName, where, orderBy, parametri);
            // A null table is treated as a failed read and reported with the table name.
            if (dt == null)
                throw new Exception("Errore nella lettura dei movimenti " + tabella);

            List<EntityReversaleMandato> lista = new List<EntityReversaleMandato>();
            foreach (DataRow r in dt.Rows)
            {
                EntityReversaleMandato m = new EntityReversaleMandato();
                m.IdMovimento = Convert.ToInt32(r["IdMovimento"]);
                m.IdMovimentoDettaglio = Convert.ToInt32(r["IdMovimentoDettaglio"]);
                m.TipoMovimento = r["TipoMovimento"].ToString().Trim();
                m.Esercizio = Convert.ToInt16(r["Esercizio"]);
                m.Numero = r["Numero"] == DBNull.Value ? 0 : Convert.ToInt32(r["Numero"]);
                // A NULL date becomes DateTime.MinValue, which CreaDataTable turns back into
                // DBNull.
                m.DataEmissione = r["DataEmissione"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["DataEmissione"]);
                // FormaPagamento holds the trimmed id, and DesFormaPagamento the description found
                // by the lookup, empty when the join found none.
                m.FormaPagamento = r["IdFormePagRisc"].ToString().Trim();
                m.DesFormaPagamento = r["DesFormaPagamento"].ToString();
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
                // Imponibile is a copy of Competenza.
                m.Imponibile = m.Competenza;
                m.PercentualeCassa = Importo(r["PercentualeCassa"]);
                m.Iva = Importo(r["Iva"]);
                m.Spese = Importo(r["Spese"]);
                m.Totale = Importo(r["Totale"]);
                m.RimanenzaCompetenza = Importo(r["RimanenzaCompetenza"]);
                m.RimanenzaPercentuale = Importo(r["RimanenzaPercentuale"]);
                m.RimanenzaIva = Importo(r["RimanenzaIva"]);
                m.RimanenzaSpese = Importo(r["RimanenzaSpese"]);
                // For storni the four residuals are the selected zeros, so Rimanenza is 0 and
                // SeQuadrato is "SI". An order with 50 of IVA still open gives Rimanenza 50 and
                // "NO".
                m.Rimanenza = m.RimanenzaCompetenza + m.RimanenzaPercentuale + m.RimanenzaIva + m.RimanenzaSpese;
                m.SeQuadrato = m.Rimanenza == decimal.Zero ? "SI" : "NO";
                m.TipoDelibera = r["TipoDelibera"].ToString();
                m.DataDelibera = r["DataDelibera"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["DataDelibera"]);
                m.NumeroDelibera = r["NumeroDelibera"] == DBNull.Value ? 0 : Convert.ToInt32(r["NumeroDelibera"]);
                // Mandato/reversale diretto o da accertamento/impegno: il collegato dà l'anno di
                // riferimento (residui o competenza).
                if (r["AccImpId"] != DBNull.Value)
                {
                    // Only the id, type, exercise, number and riacc/reimp date are filled; the
                    // linked entity's other fields keep their defaults. When there is no link,
                    // AccImpCollegato is never assigned.
                    EntityAccertamentoImpegno accImp = new EntityAccertamentoImpegno();
                    accImp.IdMovimento = Convert.ToInt32(r["AccImpId"]);
                    accImp.TipoMovimento = r["AccImpTipo"].ToString().Trim();
                    accImp.Esercizio = Convert.ToInt16(r["AccImpEsercizio"]);
                    accImp.Numero = r["AccImpNumero"] == DBNull.Value ? 0 : Convert.ToInt32(r["AccImpNumero"]);
                    accImp.DataRiaccReimp = r["AccImpDataRiaccReimp"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["AccImpDataRiaccReimp"]);
                    m.AccImpCollegato = accImp;
                }
                lista.Add(m);
            }
            return lista;
        }

        /// <summary>
        /// DBNull amounts become zero, the same rule used in MovimentiAccertamentiImpegni.
        /// </summary>
        private static decimal Importo(object valore)
        {
            return valore == DBNull.Value ? decimal.Zero : Convert.ToDecimal(valore);
        }
    }
}
