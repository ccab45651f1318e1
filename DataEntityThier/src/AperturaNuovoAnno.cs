/*
 * Copies the accounting setup of a source year (GlobalEnvironment.EsercizioSelezionato) into the
 * year held in Esercizio, once for each sede passed to CreaNuovoAnno. Every change is an SQL
 * string that DocumentoSql wraps in a small XML document and hands to DataInterface.ModifyTable.
 * When a copied row's new identity is needed, UltimoIdInserito reads it from DataInterface.DictInt
 * right after the insert. Copied rows first keep the source year's foreign keys; follow-up
 * updates, some in AggiornaRiferimentiFornitore, then swap them for the new-year row with the same
 * business code. This makes the order matter: lookup tables, registry and suppliers, commitments,
 * then parameters and links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Linq;
using DataEntityThier;

namespace DataEntityThier
{
    /// <summary>
    /// Holds the target year and user for one year-opening run. Assign Esercizio and UserId before
    /// calling CreaNuovoAnno, because the constructor leaves them at 0 and Guid.Empty.
    /// </summary>
    public class AperturaNuovoAnno
    {
        #region VARIABILI
        /// <summary>
        /// Target year. Every copied row is stamped with it, and every remapping lookup searches
        /// rows of this year.
        /// </summary>
        private int _esercizio;
        /// <summary>
        /// Passed to every ModifyTable call, including the LocXBilancio call and the UnlocX call in
        /// the catch.
        /// </summary>
        private Guid _userId;
        public int Esercizio
        {
            get { return _esercizio; }
            set { _esercizio = value; }
        }
        public Guid UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        #endregion
        #region CONTROLLER
        /// <summary>
        /// Used only to format amounts, dates and the opening timestamp before they are
        /// concatenated into SQL text.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// One instance serves every step. UltimoIdInserito reads its DictInt, so it must be the
        /// same object that ran the insert just before.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();
        #endregion
        /// <summary>
        /// Both properties start empty; a run with Esercizio 0 would stamp copied rows with year 0.
        /// </summary>
        public AperturaNuovoAnno()
        {
            this._esercizio = 0;
            this._userId = Guid.Empty;
        }

        /// <summary>
        /// Runs the whole copy for each "IdEnte#NomeSede" entry in sedi and returns true when every
        /// sede finishes. The first ModifyTable call, with a null document and the name
        /// LocXBilancio, must return true or nothing is copied. An empty list returns true after
        /// only that call. Each step is its own ModifyTable call, and this method undoes none of
        /// them, so a failure leaves earlier sedi and earlier steps of the failing sede written.
        /// </summary>
        public bool CreaNuovoAnno(List<string> sedi)
        {
            // Set only after the LocXBilancio call returns true, so the catch sends UnlocX only in
            // that case.
            bool ambienteRiservato = false;
            XDocument c = null;
            // Stays empty until the first entry is split. The catch uses it to name the failing
            // sede, and an empty value gives the "Fase preparazione" prefix.
            string nomeSede = "";
            try
            {
                // c is still null here. The last argument is false, as in the final
                // EsercizioContabile call, while the copy steps pass true.
                if (_dataInterface.ModifyTable(c, _userId, "LocXBilancio", false))
                {
                    ambienteRiservato = true;
                    foreach (string sede in sedi)
                    {
                        // The entry must contain '#'. Without it, Split yields one element and [1]
                        // throws IndexOutOfRangeException, which the catch reports under the
                        // previous sede's name, or as preparation for the first entry. Text after
                        // a second '#' is dropped.
                        string idEnte = sede.Split('#')[0];
                        nomeSede = sede.Split('#')[1];
                        // Same value as Esercizio, kept as text because it is spliced into almost
                        // every statement below.
                        string nuovoEsercizio = Esercizio.ToString();
                        // Source-year filter reused by every row-by-row selection for this sede.
                        // Both values are concatenated unquoted, as numbers.
                        string filtroEnte = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte;
                        DataTable dati;

                        #region TABELLE DI BASE
                        // Lookup tables are copied before the suppliers because
                        // AggiornaRiferimentiFornitore and later updates look up these new-year
                        // rows by code. The inserts have no column list, so the select order must
                        // follow the table's column order, with the target year in the Esercizio
                        // position.
                        dati = _dataInterface.returnData("TabellaCategorieFornCorrisp.Id", "TabellaCategorieFornCorrisp", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            c = DocumentoSql("TabellaCategorieFornCorrisp", "", "Id", "int32",
                                "Insert into TabellaCategorieFornCorrisp select [Categoria]," + nuovoEsercizio + ",[Descrizione],[IdEnte],[SeAssociatoIscritti] From TabellaCategorieFornCorrisp where Id = " + riga["Id"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "TabellaCategorieFornCorrisp", true))
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaCategorieFornCorrisp)");
                        }

                        // Withholding-reason codes. The supplier column Idcausali770CU is later
                        // remapped to these rows by CodiceCausale.
                        dati = _dataInterface.returnData("TabellaCausali770CU.Id", "TabellaCausali770CU", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            c = DocumentoSql("TabellaCausali770CU", "", "Id", "int32",
                                "Insert into TabellaCausali770CU select [CodiceCausale]," + nuovoEsercizio + ",[CausaleModello],[Descrizione],[IdEnte] From TabellaCausali770CU where Id = " + riga["Id"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "TabellaCausali770CU", true))
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaCausali770CU)");
                        }

                        // Deliberation codes. Commitment detail rows are later remapped to these
                        // rows by CodiceDelibera.
                        dati = _dataInterface.returnData("TabellaCodificaDelibere.Id", "TabellaCodificaDelibere", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            c = DocumentoSql("TabellaCodificaDelibere", "", "Id", "int32",
                                "Insert into TabellaCodificaDelibere select [CodiceDelibera]," + nuovoEsercizio + ",[Descrizione],[IdEnte] From TabellaCodificaDelibere where Id = " + riga["Id"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "TabellaCodificaDelibere", true))
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaCodificaDelibere)");
                        }

                        // Payment and collection modes share this table.
                        // AggiornaRiferimentiFornitore remaps both supplier columns to it by
                        // Codice.
                        dati = _dataInterface.returnData("TabellaModalitaPagRisc.Id", "TabellaModalitaPagRisc", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            c = DocumentoSql("TabellaModalitaPagRisc", "", "Id", "int32",
                                "Insert into TabellaModalitaPagRisc select [Codice]," + nuovoEsercizio + ",[Descrizione],[SePagamenti],[SeRiscossioni],[IdEnte] From TabellaModalitaPagRisc where Id = " + riga["Id"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "TabellaModalitaPagRisc", true))
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaModalitaPagRisc)");
                        }

                        // Withholding codes. Supplier rows and LinkPianoContiFinCodiceRitenuta are
                        // later matched to these new-year rows by CodiceRitenuta.
                        dati = _dataInterface.returnData("TabellaRitenuteFiscali.Id", "TabellaRitenuteFiscali", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            c = DocumentoSql("TabellaRitenuteFiscali", "", "Id", "int32",
                                "Insert into TabellaRitenuteFiscali select [CodiceRitenuta]," + nuovoEsercizio + ",[Descrizione],[IdEnte] From TabellaRitenuteFiscali where Id = " + riga["Id"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "TabellaRitenuteFiscali", true))
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaRitenuteFiscali)");
                        }

                        // Copied in one set-based insert for the ente. Each copy gets a validity
                        // range from 'N-01-01' to 'N-12-31' of target year N, converted to date on
                        // the server.
                        c = DocumentoSql("TabellaFirmeMovimenti", "", "Id", "int32",
                            "Insert into TabellaFirmeMovimenti select " + nuovoEsercizio + ",[IdEnte],[TipoMovimento],convert(date,'" + nuovoEsercizio + "-01-01'), Convert(date,'" + nuovoEsercizio + "-12-31'),[Intestazione1],[Firma1],[Intestazione2],[Firma2] From TabellaFirmeMovimenti where Esercizio  = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "TabellaFirmeMovimenti", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaFirmeMovimenti)");

                        // The string key is copied unchanged, so a payment form keeps the same
                        // IdFormePagamento in both years. The LnkPianoContiPatrEconFin copy
                        // further down reuses that value directly.
                        c = DocumentoSql("TabellaFormePagamento", "", "IdFormePagamento", "string",
                            "Insert into TabellaFormePagamento select [IdFormePagamento]," + nuovoEsercizio + ",[Descrizione],[IdEnte],[SeAttiva],[SePredefinita] From TabellaFormePagamento where Esercizio  = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "TabellaFormePagamento", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle (TabellaFormePagamento)");
                        #endregion

                        #region ANAGRAFICA FORNITORI
                        // Registry rows are copied one at a time. Each copy's new IdAnagrafica
                        // must be read back and written into its contacts, addresses and supplier
                        // rows before the next insert.
                        dati = _dataInterface.returnData("AnagraficaPersona.IdAnagrafica", "AnagraficaPersona", filtroEnte, "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            string idAnagraficaOld = riga["IdAnagrafica"].ToString();
                            // Action "insertSQL" with the key-aware overload is the form every
                            // insert followed by UltimoIdInserito uses. The target year goes last
                            // in the select.
                            c = DocumentoSql("AnagraficaPersona", "insertSQL", "IdAnagrafica", "int32",
                                "Insert into AnagraficaPersona select [Cognome],[Nome],[DenominazioneAna],[SePersonaFisica],[CodiceFiscale],[Sesso],[DataNascita],[ComuneNascita],[ProvinciaNascita],[BelfioreNascita],[IdEnte],[DummyRifOldDorlaTra]," + nuovoEsercizio + " From AnagraficaPersona where IdAnagrafica = " + idAnagraficaOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "AnagraficaPersona", true))
                                throw new Exception("Errore nella fase di aggiornamento dell'anagrafica fornitori");
                            // Read at once, before the Contatti call, because UltimoIdInserito
                            // reports what the latest ModifyTable call left under "table1".
                            int idAnagraficaNew = UltimoIdInserito();

                            // Every contact row of the old registry entry is duplicated with the
                            // new id in the first position. No matching rows means nothing is
                            // inserted, and that is not an error.
                            c = DocumentoSql("Contatti", "",
                                "Insert into Contatti select " + idAnagraficaNew.ToString() + ",[email],[pec] From Contatti where IdAnagraficaCnt = " + idAnagraficaOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "Contatti", true))
                                throw new Exception("Errore nella fase di aggiornamento dell'anagrafica fornitori (contatti)");

                            // Same duplication for addresses, keyed on the old IdAnagrafica.
                            c = DocumentoSql("Indirizzi", "",
                                "Insert into Indirizzi select " + idAnagraficaNew.ToString() + ",[CodiceIndirizzo],[Denominazione],[NumeroCivico],[Lettera],[Kma],[Kmb],[Palazzina],[Scala],[Piano],[Interno],[CAP],[Comune],[Provincia],[CodiceBelfiore],[Frazione],[Presso],[Telefono],[Fax],[CodiceCircoscrizione] From Indirizzi where IdAnagrafica = " + idAnagraficaOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "Indirizzi", true))
                                throw new Exception("Errore nella fase di aggiornamento dell'anagrafica fornitori (Indirizzi)");

                            // Supplier rows of the old registry entry are copied with the target
                            // year first and the new IdAnagrafica in place. Their lookup ids still
                            // point at source-year rows until AggiornaRiferimentiFornitore runs.
                            c = DocumentoSql("FornitoriCorrispondenti", "insertSQL", "IdFornCorrisp", "int32",
                                "Insert into FornitoriCorrispondenti select " + nuovoEsercizio + ",[IdCategoriaFornCorrisp],[Codice]," + idAnagraficaNew.ToString() + ",[IdModalitàPagamento],[IdModalitàRiscossione],[ModalitàPagamento],[ModalitàRiscossione],[IdRitenuteFiscali],[Idcausali770CU],[SeSoggettoRitenutaFiscale],[SeSoggetto770CU],[SeSoggettoIVA],[SeSoggettoContributoPrev],[IdTabellaBanche],[CodiceAbi],[CodiceCab],[ContoCorrente],[Cin],[PiazzaCC],[PartitaIVA],[CodiceAttivitàIVA],[IdEnte],[CodiceRicerca],[IBAN],[Note],[IdAnagraficaTiIscritti],[IdPercentuale] From FornitoriCorrispondenti where IdAnagraficaPersona = " + idAnagraficaOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "FornitoriCorrispondenti", true))
                                throw new Exception("Errore nella fase di aggiornamento dell'anagrafica fornitori (FornitoriCorrispondenti)");
                            int idFornCorrispNew = UltimoIdInserito();

                            // Replaces the five copied lookup ids on the new supplier row with
                            // new-year ids. This relies on the lookup tables copied at the start
                            // of this sede.
                            AggiornaRiferimentiFornitore(idFornCorrispNew, idEnte, ref c);
                        }

                        // Second pass for suppliers with no registry entry. The loop above starts
                        // from AnagraficaPersona rows, so it never reaches them.
                        dati = _dataInterface.returnData("FornitoriCorrispondenti.IdFornCorrisp", "FornitoriCorrispondenti", filtroEnte + " and FornitoriCorrispondenti.IdAnagraficaPersona is null", "");
                        foreach (DataRow riga in dati.Rows)
                        {
                            // Same column list as the first pass, with null in the registry
                            // position.
                            c = DocumentoSql("FornitoriCorrispondenti", "insertSQL", "IdFornCorrisp", "int32",
                                "Insert into FornitoriCorrispondenti select " + nuovoEsercizio + ",[IdCategoriaFornCorrisp],[Codice],null,[IdModalitàPagamento],[IdModalitàRiscossione],[ModalitàPagamento],[ModalitàRiscossione],[IdRitenuteFiscali],[Idcausali770CU],[SeSoggettoRitenutaFiscale],[SeSoggetto770CU],[SeSoggettoIVA],[SeSoggettoContributoPrev],[IdTabellaBanche],[CodiceAbi],[CodiceCab],[ContoCorrente],[Cin],[PiazzaCC],[PartitaIVA],[CodiceAttivitàIVA],[IdEnte],[CodiceRicerca],[IBAN],[Note],[IdAnagraficaTiIscritti],[IdPercentuale] From FornitoriCorrispondenti where IdFornCorrisp = " + riga["IdFornCorrisp"].ToString());
                            if (!_dataInterface.ModifyTable(c, UserId, "FornitoriCorrispondenti", true))
                                throw new Exception("Errore nella fase di aggiornamento dell'anagrafica fornitori iscritti (FornitoriCorrispondenti)");
                            // New supplier id, read right after its own insert, so the remapping
                            // below targets this row.
                            int idFornCorrispNew = UltimoIdInserito();

                            AggiornaRiferimentiFornitore(idFornCorrispNew, idEnte, ref c);
                        }
                        #endregion

                        #region DATI CONTABILI
                        // Both tables go into one document as table1 and table2, sent under the
                        // name DatiContabiliFin. Each new row takes the final forecast of its
                        // source row as the opening forecast: initial + increases − decreases, for
                        // example 1000 + 200 − 50 = 1150. The two variation columns after it start
                        // at 0, and cash forecasts are built the same way. Residual columns are
                        // selected as they are; the residual updates below add to InizialeResidui
                        // and StanziatoResiduiDef.
                        c = new XDocument(new XElement("row",
                            new XElement("table1",
                                new XAttribute("name", "DatiContabiliFin"),
                                new XAttribute("action", ""),
                                new XAttribute("value", "Insert into DatiContabiliFin select " + nuovoEsercizio + ",1,DatiContabiliFin.[Mastro],DatiContabiliFin.[IdPianoContiFin],[SeBloccatoStanziamento],[PrevisioniIniziali]  + [VariazioniPrevisioniPiù] - [VariazioniPrevisioniMeno], 0,0,[MovimentiStanziatiProvv],[MovimentiStanziatiDef],[Liquidazioni],[Ordinativi],[InizialeResidui] ,[StanziatoResiduiDef],[MaggioriResidui],[MinoriResidui],[LiquidatoResidui],[OrdinatoResidui],[PrevisioniInizialiCassa] + [VariazioniPrevisioniCassaPiù] - [VariazioniPrevisioniCassaMeno],0,0,[OrdinatoCassa],[SeBloccatoStanziamentoCassa] From DatiContabiliFin Inner Join PianoContiFin on  DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin  where DatiContabiliFin.Esercizio = " + nuovoEsercizio + " and DatiContabiliFin.Mese = 0  and PianoContiFin.IdEnte = " + idEnte)),
                            new XElement("table2",
                                new XAttribute("name", "DatiRiepilogoFin"),
                                new XAttribute("action", ""),
                                new XAttribute("value", "Insert into DatiRiepilogoFin select " + nuovoEsercizio + ",[Mastro],1,[PrevisioniIniziali]  + [VariazioniPrevisioniPiù] - [VariazioniPrevisioniMeno], 0,0,[MovimentiStanziatiProvv],[MovimentiStanziatiDef],[Liquidazioni],[Ordinativi],[InizialeResidui] ,[StanziatoResiduiDef],[MaggioriResidui],[MinoriResidui],[LiquidatoResidui],[OrdinatoResidui],[PrevisioniInizialiCassa] + [VariazioniPrevisioniCassaPiù] - [VariazioniPrevisioniCassaMeno],0,0,[OrdinatoCassa],[IdEnte]  From DatiRiepilogoFin where Esercizio = " + nuovoEsercizio + " and Mese = 0  and IdEnte = " + idEnte))));
                        if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliFin", true))
                            throw new Exception("Errore nella fase di aggiornamento dei dati");
                        #endregion

                        #region ACCERTAMENTI/IMPEGNI
                        // One entry per commitment detail carried over. It holds the source ids
                        // and, once copied, the new ids, and the same list later feeds
                        // LinkEserciziAccimp.
                        List<StoreAccImp> elencoAccImp = new List<StoreAccImp>();
                        MovimentiAccertamentiImpegni movimenti = new MovimentiAccertamentiImpegni();
                        movimenti.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                        movimenti.IdEnte = idEnte;
                        // Loads the source year's commitments for this ente. Each element carries
                        // a head id (IdMovimento), a detail id (IdMovimentoDettaglio), four
                        // remainders and chapter codes.
                        List<EntityAccertamentoImpegno> accertamentiImpegni = movimenti.ElencoAccertamentiImpegniModels("AccertamentiImpegni", "", "", "", false);
                        foreach (EntityAccertamentoImpegno movimento in accertamentiImpegni)
                        {
                            // Kept only when the four remainders add up to more than zero. For
                            // example 100 + 0 + 0 + 0 is kept, while all zeros, or 30 and −30, are
                            // dropped.
                            if (movimento.RimanenzaCompetenza + movimento.RimanenzaIva + movimento.RimanenzaPercentuale + movimento.RimanenzaSpese > decimal.Zero)
                            {
                                StoreAccImp nuovo = new StoreAccImp();
                                nuovo.EsercizioPrec = GlobalEnvironment.EsercizioSelezionato;
                                nuovo.EsercizioNew = Esercizio;
                                nuovo.IdMovimentoOld = movimento.IdMovimento;
                                // New ids start at 0, which the head lookup below reads as "not
                                // copied yet".
                                nuovo.IdMovimentoNew = 0;
                                nuovo.IdDettMovimentoOld = movimento.IdMovimentoDettaglio;
                                nuovo.IdDettMovimentoNew = 0;
                                elencoAccImp.Add(nuovo);
                            }
                        }

                        foreach (StoreAccImp stAccimp in elencoAccImp)
                        {
                            // Several details can share one head. The first detail of a head
                            // copies it and stores the new id, and later ones find that earlier
                            // entry and reuse the id. Example: details 7 and 8 under head 3.
                            // Detail 7 copies head 3 as 100, and detail 8 finds IdMovimentoOld 3
                            // with IdMovimentoNew 100. The current entry also matches
                            // IdMovimentoOld but is skipped, because its own IdMovimentoNew is
                            // still 0.
                            StoreAccImp testaGiaCopiata = elencoAccImp.FirstOrDefault(x => x.IdMovimentoOld == stAccimp.IdMovimentoOld && x.IdMovimentoNew != 0);
                            if (testaGiaCopiata == null)
                            {
                                // Head columns are selected as they are, followed by null and the
                                // target year as the last two values. The supplier id is still the
                                // source-year one.
                                c = DocumentoSql("AccertamentiImpegni", "insertSQL", "IdAccImp", "int32",
                                    "Insert into AccertamentiImpegni select [Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[DataRiaccReimp],[IdFornCorrisp],[SeChiuso],[SeAttivoContabIscritti],null," + nuovoEsercizio + " From AccertamentiImpegni where IdAccImp = " + stAccimp.IdMovimentoOld);
                                if (!_dataInterface.ModifyTable(c, UserId, "AccertamentiImpegni", true))
                                    throw new Exception("Errore nella fase di aggiornamento della testa accertamenti/impegni");
                                // Stored on the entry so that later details of the same head can
                                // find it through the lookup above.
                                stAccimp.IdMovimentoNew = UltimoIdInserito();

                                // Remaps the copied supplier id. The inner select reads the
                                // codicericerca of the source supplier still referenced, and the
                                // outer select finds this ente's new-year supplier with that code.
                                // Example: supplier 15 has code 'A1', and the new-year row with
                                // 'A1' is 87, so the head gets 87. No match gives null, and heads
                                // with a null supplier are skipped by the last condition.
                                c = DocumentoSql("AccertamentiImpegni", "",
                                    "Update AccertamentiImpegni set AccertamentiImpegni.IdFornCorrisp = (select FornitoriCorrispondenti.IdFornCorrisp from FornitoriCorrispondenti where FornitoriCorrispondenti.esercizio = " + nuovoEsercizio + " and FornitoriCorrispondenti.IdEnte = " + idEnte + " and FornitoriCorrispondenti.codicericerca = (  select told.codicericerca from FornitoriCorrispondenti as told where told.IdFornCorrisp = AccertamentiImpegni.IdFornCorrisp)) where IdAccImp = " + stAccimp.IdMovimentoNew + " and not IdFornCorrisp is null");
                                if (!_dataInterface.ModifyTable(c, UserId, "AccertamentiImpegni", true))
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle (AccertamentiImpegni fornitori)");

                                // Print data of the source head is copied under the new head id,
                                // with the other columns unchanged.
                                c = DocumentoSql("DatiStampaMovimenti", "", "IdAccImp", "int32",
                                    "Insert into DatiStampaMovimenti Select " + stAccimp.IdMovimentoNew + ",[IdAccImpProvvisorio],[IdAccImpStorno],[IdRevMand],[IdRevMandProvvisorio],[IdRevMandStorno],[DenominazioneForn] ,[IndirizzoForn],[CapLocalitaForn],[DatiPagamento],[Note] From DatiStampaMovimenti where IdAccImp = " + stAccimp.IdMovimentoOld);
                                if (!_dataInterface.ModifyTable(c, UserId, "AccertamentiImpegni", true))
                                    throw new Exception("Errore nella fase di inserimento del corrispondente Accertamento/Impegno (record di testa) per l'esercizio " + _esercizio);
                            }
                            else
                                stAccimp.IdMovimentoNew = testaGiaCopiata.IdMovimentoNew;

                            // The detail is copied under the new head. The selected remainders
                            // become the new line's amounts, and the position after them gets
                            // their sum, for example 80 + 10 + 17.6 + 0 = 107.6. The deliberation
                            // id is still the source one.
                            c = DocumentoSql("DettaglioAccertamentiImpegni", "insertSQL", "IdDettAccImp", "int32",
                                "Insert into DettaglioAccertamentiImpegni select " + stAccimp.IdMovimentoNew.ToString() + ",[IdCodificaDelibera],[DataDelibera],[NumeroDelibera],[Contratto],null,[Causale],[RimanenzaCompetenza],[RimanenzaPercentuale],[RimanenzaIva],[RimanenzaSpese],([RimanenzaCompetenza]+[RimanenzaPercentuale]+[RimanenzaIva]+[RimanenzaSpese]),[AliquotaPercentualeIva],[AliquotaPercentualeCassa],[AliquotaPercentualeRitenutaFiscale],[AliquotaPercentualeRitenutaPrevidenziale],[DummyRaiProg],[RimanenzaCompetenza],[RimanenzaPercentuale],[RimanenzaIva],[RimanenzaSpese] From DettaglioAccertamentiImpegni where IdDettAccImp = " + stAccimp.IdDettMovimentoOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "DettaglioAccertamentiImpegni", true))
                                throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni");
                            // New detail id. The chapter-assignment insert and the
                            // LinkEserciziAccimp rows both need it.
                            stAccimp.IdDettMovimentoNew = UltimoIdInserito();

                            // Same remapping pattern as for suppliers, keyed on codicedelibera of
                            // the TabellaCodificaDelibere rows copied earlier for this sede. Null
                            // stays untouched.
                            c = DocumentoSql("DettaglioAccertamentiImpegni", "",
                                "Update DettaglioAccertamentiImpegni set DettaglioAccertamentiImpegni.IdCodificaDelibera = (select TabellaCodificaDelibere.Id from TabellaCodificaDelibere where TabellaCodificaDelibere.esercizio = " + nuovoEsercizio + " and TabellaCodificaDelibere.IdEnte = " + idEnte + " and TabellaCodificaDelibere.codicedelibera = (  select told.codicedelibera from TabellaCodificaDelibere as told where told.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera)) where IdDettAccImp = " + stAccimp.IdDettMovimentoNew + " and not IdCodificaDelibera is null");
                            if (!_dataInterface.ModifyTable(c, UserId, "DettaglioAccertamentiImpegni", true))
                                throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni");

                            int idPianoContiAccImp = 0;
                            // The detail's chapter assignment is copied with the new detail id and
                            // year. Its four chapter columns still hold source-year PianoContiFin
                            // ids until the loop below.
                            c = DocumentoSql("PianoContiEsercizioAccImp", "insertSQL", "Id", "int32",
                                "Insert into PianoContiEsercizioAccImp select " + stAccimp.IdDettMovimentoNew.ToString() + "," + nuovoEsercizio + ",[IdPianoContiFinCompetenzaMov],[IdPianoContiFinPercentualeCassa],[IdPianoContiFinIva],[IdPianoContiFinSpese],[IdEnte] From PianoContiEsercizioAccImp where IdDettAccImp = " + stAccimp.IdDettMovimentoOld);
                            if (!_dataInterface.ModifyTable(c, UserId, "PianoContiEsercizioAccImp", true))
                                throw new Exception("Errore nella fase di aggiornamento del dettaglio PianoContiEsercizioAccImp");
                            idPianoContiAccImp = UltimoIdInserito();

                            // Each chapter column is remapped to this ente's new-year
                            // PianoContiFin row with the same rtrim(Mastro)+Codice, and null
                            // columns are skipped. Nothing here inserts PianoContiFin rows, so the
                            // new-year chart must already be present; a code with no match becomes
                            // null.
                            foreach (string colonna in new string[] { "IdPianoContiFinCompetenzaMov", "IdPianoContiFinPercentualeCassa", "IdPianoContiFinIva", "IdPianoContiFinSpese" })
                            {
                                c = DocumentoSql("PianoContiEsercizioAccImp", "",
                                    "Update PianoContiEsercizioAccImp set PianoContiEsercizioAccImp." + colonna + " = (select PianoContiFin.IdPianoContiFin from PianoContiFin where PianoContiFin.esercizio = " + nuovoEsercizio + " and PianoContiFin.IdEnte = " + idEnte + " and rtrim(PianoContiFin.Mastro) + PianoContiFin.codice = (  select rtrim(told.mastro) + told.codice from PianoContiFin as told where told.IdPianoContiFin = PianoContiEsercizioAccImp." + colonna + ")) where Id = " + idPianoContiAccImp + " and not " + colonna + " is null");
                                if (!_dataInterface.ModifyTable(c, UserId, "PianoContiEsercizioAccImp", true))
                                    throw new Exception("Errore nella fase di aggiornamento del dettaglio PianoContiEsercizioAccImp");
                            }

                            // Source line found by detail id, giving the remainders and chapter
                            // codes used for the residual update. A miss aborts the sede.
                            EntityAccertamentoImpegno movimentoOld = accertamentiImpegni.FirstOrDefault(x => x.IdMovimentoDettaglio == stAccimp.IdDettMovimentoOld);
                            if (movimentoOld == null)
                                throw new Exception("Errore nella fase di ricalcolo dei residui IdDettaglio:" + stAccimp.IdDettMovimentoOld);

                            // With no separate chapter for IVA, percentage or expenses, the whole
                            // remainder goes to the competence chapter, reached through the
                            // remapped IdPianoContiFinCompetenzaMov. Example: 80 + 17.6 + 10 + 0 =
                            // 107.6 is added to both InizialeResidui and StanziatoResiduiDef.
                            if (string.IsNullOrEmpty(movimentoOld.CapitoloIva) && string.IsNullOrEmpty(movimentoOld.CapitoloPercentualeCassa) && string.IsNullOrEmpty(movimentoOld.CapitoloSpese))
                            {
                                // The amount is formatted by util.normalize before it is
                                // concatenated, so the SQL gets a numeric literal rather than
                                // culture-formatted text.
                                string importo = util.normalize((movimentoOld.RimanenzaCompetenza + movimentoOld.RimanenzaIva + movimentoOld.RimanenzaPercentuale + movimentoOld.RimanenzaSpese).ToString(), "float");

                                c = DocumentoSql("DatiContabiliFin", "",
                                    "Update DatiContabiliFin set InizialeResidui = InizialeResidui + " + importo + ",StanziatoResiduiDef = StanziatoResiduiDef + " + importo + " from DatiContabiliFin inner join PianoContiEsercizioAccImp on DatiContabiliFin.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov  where PianoContiEsercizioAccImp.Id = " + idPianoContiAccImp + " and DatiContabiliFin.Esercizio = " + nuovoEsercizio);
                                if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliFin", true))
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");

                                // The same amount is added to the summary row whose Mastro is that
                                // of the competence chapter. The DatiContabiliFin update above is
                                // not limited to a month, while this one is limited to the ente.
                                c = DocumentoSql("DatiRiepilogoFin", "",
                                    "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui + " + importo + ",StanziatoResiduiDef = StanziatoResiduiDef + " + importo + " from DatiRiepilogoFin  where DatiRiepilogoFin.Esercizio = " + nuovoEsercizio + " and DatiRiepilogoFin.IdEnte =" + idEnte + " and DatiRiepilogoFin.Mastro = (Select Mastro from PianoContiFin inner join PianoContiEsercizioAccImp on PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov = PianoContiFin.IdPianoContiFin where PianoContiEsercizioAccImp.Id = " + idPianoContiAccImp + ")");
                                if (!_dataInterface.ModifyTable(c, UserId, "DatiRiepilogoFin ", true))
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                            }
                            else
                            {
                                // Otherwise the remainders are split by chapter. Each chapter code
                                // gets a side prefix, and GroupingCapitoliGridMovimenti returns
                                // the amount for each resulting code.
                                BilancioConsuntivo bilancio = new BilancioConsuntivo();
                                GridStrucMovimenti struttura = new GridStrucMovimenti();
                                struttura.Competenza = movimentoOld.RimanenzaCompetenza;
                                struttura.Iva = movimentoOld.RimanenzaIva;
                                struttura.Percentuale = movimentoOld.RimanenzaPercentuale;
                                struttura.Spese = movimentoOld.RimanenzaSpese;
                                // The prefix is "U" when TipoMovimento, trimmed and lowered, is
                                // "i", and "E" otherwise. For example " I " with Capitolo "101"
                                // gives "U101". Empty codes stay unset.
                                if (!string.IsNullOrEmpty(movimentoOld.Capitolo))
                                    struttura.CompetenzaCapitolo = (movimentoOld.TipoMovimento.ToLower().Trim() == "i" ? "U" : "E") + movimentoOld.Capitolo;
                                if (!string.IsNullOrEmpty(movimentoOld.CapitoloIva))
                                    struttura.IvaCapitolo = (movimentoOld.TipoMovimento.ToLower().Trim() == "i" ? "U" : "E") + movimentoOld.CapitoloIva;
                                if (!string.IsNullOrEmpty(movimentoOld.CapitoloPercentualeCassa))
                                    struttura.PercentualeCapitolo = (movimentoOld.TipoMovimento.ToLower().Trim() == "i" ? "U" : "E") + movimentoOld.CapitoloPercentualeCassa;
                                if (!string.IsNullOrEmpty(movimentoOld.CapitoloSpese))
                                    struttura.SpeseCapitolo = (movimentoOld.TipoMovimento.ToLower().Trim() == "i" ? "U" : "E") + movimentoOld.CapitoloSpese;

                                List<GridStrucMovimenti> strutture = new List<GridStrucMovimenti>();
                                strutture.Add(struttura);
                                foreach (ImportiPerCapitolo importoCapitolo in bilancio.GroupingCapitoliGridMovimenti(strutture))
                                {
                                    // Only positive amounts per chapter are added; zero or
                                    // negative totals leave the residuals unchanged.
                                    if (importoCapitolo.Importo > decimal.Zero)
                                    {
                                        string importo = util.normalize(importoCapitolo.Importo.ToString(), "float");
                                        // Single quotes are doubled because the code goes inside a
                                        // quoted SQL literal, and a null code becomes an empty
                                        // string.
                                        string codCapitolo = (importoCapitolo.CodCapitolo ?? string.Empty).Replace("'", "''");

                                        // The chapter is matched by comparing the prefixed code
                                        // with rtrim(Mastro)+Codice in this ente's new-year chart,
                                        // for example "U101" against Mastro "U " and Codice "101".
                                        c = DocumentoSql("DatiContabiliFin", "",
                                            "Update DatiContabiliFin set InizialeResidui = InizialeResidui + " + importo + ",StanziatoResiduiDef = StanziatoResiduiDef + " + importo + " from DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin  where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + codCapitolo + "' and PianoContiFin.Esercizio = " + nuovoEsercizio + " and PianoContiFin.IdEnte = " + idEnte + " and DatiContabiliFin.Esercizio = " + nuovoEsercizio);
                                        if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliFin", true))
                                            throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");

                                        // The summary row is chosen by the Mastro of that same
                                        // chapter. If the code matches several chart rows, the
                                        // scalar subquery fails and the sede aborts.
                                        c = DocumentoSql("DatiRiepilogoFin", "",
                                            "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui + " + importo + ",StanziatoResiduiDef = StanziatoResiduiDef + " + importo + " from DatiRiepilogoFin  where DatiRiepilogoFin.Esercizio = " + nuovoEsercizio + " and DatiRiepilogoFin.IdEnte =" + idEnte + " and DatiRiepilogoFin.Mastro = (Select Mastro from PianoContiFin  where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + codCapitolo + "' and PianoContiFin.Esercizio = " + nuovoEsercizio + " and PianoContiFin.IdEnte = " + idEnte + ")");
                                        if (!_dataInterface.ModifyTable(c, UserId, "DatiRiepilogoFin ", true))
                                            throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                                    }
                                }
                            }
                        }
                        #endregion

                        #region PREVISIONI E PARAMETRI
                        // Runs after every residual addition for this sede and sets
                        // StanziatoResiduiDef to zero on the new year's Mese = 0 rows. The filter
                        // has no IdEnte, so it covers every ente's rows of that year and repeats
                        // for each sede.
                        c = DocumentoSql("DatiContabiliFin", "",
                            "Update DatiContabiliFin set StanziatoResiduiDef = 0 where DatiContabiliFin.Esercizio = " + nuovoEsercizio + " and Mese = 0");
                        if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliFin", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle previsione (DatiContabiliFin)");

                        // Same reset on the summary table, also without an IdEnte filter.
                        c = DocumentoSql("DatiRiepilogoFin", "",
                            "Update DatiRiepilogoFin set StanziatoResiduiDef = 0 where DatiRiepilogoFin.Esercizio = " + nuovoEsercizio + " and Mese = 0");
                        if (!_dataInterface.ModifyTable(c, UserId, "DatiRiepilogoFin", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle previsione (DatiRiepilogoFin)");

                        // Opening balance for each payment form: one row per codice with the sum
                        // of totale from ViewRiepilogoFormePagamento for the source year. Each row
                        // has type 'I', the text 'SALDO INIZIALE' and today's date formatted by
                        // util.normalize.
                        c = DocumentoSql("MovimentiFormePagamento", "",
                            "Insert into MovimentiFormePagamento  Select codice," + nuovoEsercizio + ",'I','" + util.normalize(DateTime.Now.ToShortDateString(), "date") + "','SALDO INIZIALE', sum(totale)," + idEnte + " FROM ViewRiepilogoFormePagamento where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " AND IdEnte = " + idEnte + " group by codice");
                        if (!_dataInterface.ModifyTable(c, UserId, "MovimentiFormePagamento", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio MovimentiFormePagamento");

                        // The parameter tables below follow copy-then-remap. Source rows are
                        // inserted with the new year, and then their foreign keys are rewritten to
                        // new-year rows.
                        c = DocumentoSql("ParmsAnagrafica", "",
                            "Insert into ParmsAnagrafica  Select " + nuovoEsercizio + ",[matricola],[cogeFCEntrata],[cogeFCUscita],[cognomeContratto],[IdEnte] FROM ParmsAnagrafica where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagrafica", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsAnagrafica");

                        // cogeFCEntrata holds a supplier id and is remapped by codicericerca, like
                        // the commitment heads. Null keeps null.
                        c = DocumentoSql("ParmsAnagrafica", "",
                            "Update ParmsAnagrafica set ParmsAnagrafica.cogeFCEntrata = (select FornitoriCorrispondenti.IdFornCorrisp from FornitoriCorrispondenti where FornitoriCorrispondenti.esercizio = " + nuovoEsercizio + " and FornitoriCorrispondenti.IdEnte = " + idEnte + " and FornitoriCorrispondenti.codicericerca = (  select told.codicericerca from FornitoriCorrispondenti as told where told.IdFornCorrisp = ParmsAnagrafica.cogeFCEntrata)) where ParmsAnagrafica.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte + " and not ParmsAnagrafica.cogeFCEntrata is null");
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagrafica", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle (ParmsAnagrafica fornitori)");

                        // Same remapping for the outgoing supplier column.
                        c = DocumentoSql("ParmsAnagrafica", "",
                            "Update ParmsAnagrafica set ParmsAnagrafica.cogeFCUscita = (select FornitoriCorrispondenti.IdFornCorrisp from FornitoriCorrispondenti where FornitoriCorrispondenti.esercizio = " + nuovoEsercizio + " and FornitoriCorrispondenti.IdEnte = " + idEnte + " and FornitoriCorrispondenti.codicericerca = (  select told.codicericerca from FornitoriCorrispondenti as told where told.IdFornCorrisp = ParmsAnagrafica.cogeFCUscita)) where ParmsAnagrafica.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte + " and not ParmsAnagrafica.cogeFCUscita is null");
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagrafica", true))
                            throw new Exception("Errore nella fase di aggiornamento delle tabelle (ParmsAnagrafica fornitori)");

                        // Copied with the source chapter id, which the next update replaces.
                        c = DocumentoSql("ParmsContiCoge", "",
                            "Insert into ParmsContiCoge  Select " + nuovoEsercizio + ",[IdPianoContiFin],[livello],[descrizioneMovimento],[IdEnte] FROM ParmsContiCoge where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsContiCoge", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsContiCoge");

                        // Chapter id remapped by rtrim(Mastro)+Codice. A null id stays null,
                        // because the inner select then finds nothing.
                        c = DocumentoSql("ParmsContiCoge", "",
                            "Update ParmsContiCoge set ParmsContiCoge.IdPianoContiFin = (select PianoContiFin.IdPianoContiFin from PianoContiFin where PianoContiFin.esercizio = " + nuovoEsercizio + " and PianoContiFin.IdEnte = " + idEnte + " and rtrim(PianoContiFin.Mastro) + PianoContiFin.codice = (  select rtrim(told.mastro) + told.codice from PianoContiFin as told where told.IdPianoContiFin = ParmsContiCoge.IdPianoContiFin)) where ParmsContiCoge.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsContiCoge", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsContiCoge");

                        // Copied before the update below, which needs ParmsContiCoge already
                        // inserted for the new year.
                        c = DocumentoSql("ParmsContiPaghe", "",
                            "Insert into ParmsContiPaghe  Select " + nuovoEsercizio + ",[contoPaghe],[Descrizione],[IdContoCoge],[IdEnte] FROM ParmsContiPaghe where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsContiPaghe", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsContiPaghe");

                        // IdContoCoge points at ParmsContiCoge. It is remapped to the new-year row
                        // with the same descrizioneMovimento, so two accounts sharing a
                        // description make the subquery fail.
                        c = DocumentoSql("ParmsContiPaghe", "",
                            "Update ParmsContiPaghe set ParmsContiPaghe.IdContoCoge = (select ParmsContiCoge.Id from ParmsContiCoge where ParmsContiCoge.esercizio = " + nuovoEsercizio + " and ParmsContiCoge.IdEnte = " + idEnte + " and ParmsContiCoge.descrizioneMovimento = (  select told.descrizioneMovimento from ParmsContiCoge as told where told.Id = ParmsContiPaghe.IdContoCoge)) where ParmsContiPaghe.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsContiPaghe", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio PianoContiEsercizioAccImp");

                        // Fixed amounts are copied with both foreign keys still pointing at
                        // source-year parameter rows.
                        c = DocumentoSql("ParmsAnagraficaImportiFissi", "",
                            "Insert into ParmsAnagraficaImportiFissi  Select " + nuovoEsercizio + ",[IdAnagrafica],[Anno],[Mese],[IdContoCoge],[Importo],[IdEnte] FROM ParmsAnagraficaImportiFissi where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagraficaImportiFissi", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsAnagraficaImportiFissi");

                        // IdAnagrafica here refers to ParmsAnagrafica, not AnagraficaPersona, and
                        // is matched by matricola against the rows copied above.
                        c = DocumentoSql("ParmsAnagraficaImportiFissi", "",
                            "Update ParmsAnagraficaImportiFissi set ParmsAnagraficaImportiFissi.IdAnagrafica = (select ParmsAnagrafica.Id from ParmsAnagrafica where ParmsAnagrafica.esercizio = " + nuovoEsercizio + " and ParmsAnagrafica.IdEnte = " + idEnte + " and ParmsAnagrafica.matricola = (  select told.matricola from ParmsAnagrafica as told where told.Id = ParmsAnagraficaImportiFissi.IdAnagrafica)) where ParmsAnagraficaImportiFissi.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagraficaImportiFissi", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsAnagraficaImportiFissi");

                        // Account reference remapped by descrizioneMovimento, as for
                        // ParmsContiPaghe.
                        c = DocumentoSql("ParmsAnagraficaImportiFissi", "",
                            "Update ParmsAnagraficaImportiFissi set ParmsAnagraficaImportiFissi.IdContoCoge = (select ParmsContiCoge.Id from ParmsContiCoge where ParmsContiCoge.esercizio = " + nuovoEsercizio + " and ParmsContiCoge.IdEnte = " + idEnte + " and ParmsContiCoge.descrizioneMovimento = (  select told.descrizioneMovimento from ParmsContiCoge as told where told.Id = ParmsAnagraficaImportiFissi.IdContoCoge)) where ParmsAnagraficaImportiFissi.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "ParmsAnagraficaImportiFissi", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio ParmsAnagraficaImportiFissi");

                        c = DocumentoSql("FlussiDistEsatContiCoge", "",
                            "Insert into FlussiDistEsatContiCoge  Select " + nuovoEsercizio + ",[IdPianoContiFin],[livello],[descrizioneMovimento],[riferimentoColonnaFlusso],[cogeFCEntrata] ,[cogeFCUscita],[IdEnte] FROM FlussiDistEsatContiCoge where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "FlussiDistEsatContiCoge", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio FlussiDistEsatContiCoge");

                        // Three foreign keys in one statement: the chapter by Mastro+Codice, and
                        // both supplier columns by codicericerca. A source value with no new-year
                        // match becomes null.
                        c = DocumentoSql("FlussiDistEsatContiCoge", "",
                            "Update FlussiDistEsatContiCoge set FlussiDistEsatContiCoge.IdPianoContiFin = (select PianoContiFin.IdPianoContiFin from PianoContiFin where PianoContiFin.esercizio = " + nuovoEsercizio + " and PianoContiFin.IdEnte = " + idEnte + " and rtrim(PianoContiFin.Mastro) + PianoContiFin.codice = (  select rtrim(told.mastro) + told.codice from PianoContiFin as told where told.IdPianoContiFin = FlussiDistEsatContiCoge.IdPianoContiFin)),FlussiDistEsatContiCoge.cogeFCUscita = (select FornitoriCorrispondenti.IdFornCorrisp from FornitoriCorrispondenti where FornitoriCorrispondenti.esercizio = " + nuovoEsercizio + " and FornitoriCorrispondenti.IdEnte = " + idEnte + " and FornitoriCorrispondenti.codicericerca = (  select told.codicericerca from FornitoriCorrispondenti as told where told.IdFornCorrisp = FlussiDistEsatContiCoge.cogeFCUscita)),FlussiDistEsatContiCoge.cogeFCEntrata = (select FornitoriCorrispondenti.IdFornCorrisp from FornitoriCorrispondenti where FornitoriCorrispondenti.esercizio = " + nuovoEsercizio + " and FornitoriCorrispondenti.IdEnte = " + idEnte + " and FornitoriCorrispondenti.codicericerca = (  select told.codicericerca from FornitoriCorrispondenti as told where told.IdFornCorrisp = FlussiDistEsatContiCoge.cogeFCEntrata)) where FlussiDistEsatContiCoge.Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "FlussiDistEsatContiCoge", true))
                            throw new Exception("Errore nella fase di aggiornamento del dettaglio FlussiDistEsatContiCoge");
                        #endregion

                        #region COLLEGAMENTI
                        // One link row per carried-over detail, pairing source and new head and
                        // detail ids. A head with several details appears once per detail.
                        foreach (StoreAccImp link in elencoAccImp)
                        {
                            c = DocumentoSql("LinkEserciziAccimp", "",
                                "Insert into LinkEserciziAccimp ([EsercizioPrec],[EsercizioNew],[IdAccimpPrec],[IdAccimpNew],[IdDettAccimpPrec],[IdDettAccimpNew]) values (" + link.EsercizioPrec.ToString() + "," + link.EsercizioNew.ToString() + "," + link.IdMovimentoOld.ToString() + "," + link.IdMovimentoNew.ToString() + "," + link.IdDettMovimentoOld.ToString() + "," + link.IdDettMovimentoNew + ")");
                            if (!_dataInterface.ModifyTable(c, UserId, "LinkEserciziAccimp", true))
                                throw new Exception("Errore nella fase di aggiornamento del dettaglio LinkEserciziAccimp");
                        }

                        // The DISTINCT subquery removes that repetition, so each period reference
                        // is copied once per head and pointed at the new head id.
                        c = DocumentoSql("RiferimentoPeriodiContabIscritti", "",
                            "Insert into RiferimentoPeriodiContabIscritti  Select " + nuovoEsercizio + ",LinkEserciziAccimp.IdAccimpNew, AnnoDa, AnnoA, IdEnte FROM RiferimentoPeriodiContabIscritti inner join (select distinct IdAccimpPrec, IdAccimpNew, EsercizioPrec from LinkEserciziAccimp) LinkEserciziAccimp on RiferimentoPeriodiContabIscritti.idAccimp =  LinkEserciziAccimp.IdAccimpPrec and RiferimentoPeriodiContabIscritti.Esercizio = LinkEserciziAccimp.EsercizioPrec where RiferimentoPeriodiContabIscritti.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "RiferimentoPeriodiContabIscritti", true))
                            throw new Exception("Errore nella fase di aggiornamento dei riferimenti contabilizzazione iscritti");

                        // Rebuilds chapter-to-withholding pairs. Each source pair joins to the
                        // new-year chapter with the same Mastro+Codice and to the new-year
                        // withholding with the same CodiceRitenuta of the same ente. The inner
                        // joins drop any pair with no new-year match.
                        c = DocumentoSql("LinkPianoContiFinCodiceRitenuta", "",
                            "Insert into LinkPianoContiFinCodiceRitenuta  Select PianoContiFinNew.IdPianoContiFin, TabellaRitenuteFiscaliNew.Id, " + nuovoEsercizio + " from LinkPianoContiFinCodiceRitenuta inner join PianoContifin on LinkPianoContiFinCodiceRitenuta.IdPianoContiFin =  PianoContiFin.IdPianoContiFin inner join PianoContiFin PianoContiFinNew on rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice =  rtrim(PianoContiFinNew.Mastro) + PianoContiFinNew.Codice and PianoContiFinNew.Esercizio = " + nuovoEsercizio + " and PianoContiFinNew.IdEnte = PianoContiFin.IdEnte inner join TabellaRitenuteFiscali on TabellaRitenuteFiscali.Id =  LinkPianoContiFinCodiceRitenuta.IdCodiceRitenuta inner join TabellaRitenuteFiscali TabellaRitenuteFiscaliNew on  TabellaRitenuteFiscali.CodiceRitenuta = TabellaRitenuteFiscaliNew.CodiceRitenuta and TabellaRitenuteFiscali.IdEnte =  TabellaRitenuteFiscaliNew.idEnte and TabellaRitenuteFiscaliNew.Esercizio = " + nuovoEsercizio + " where LinkPianoContiFinCodiceRitenuta.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and PianoContiFin.IdEnte = " + idEnte + " and TabellaRitenuteFiscali.IdEnte = " + idEnte + " and PianoContiFin.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and TabellaRitenuteFiscali.Esercizio = " + GlobalEnvironment.EsercizioSelezionato);
                        if (!_dataInterface.ModifyTable(c, UserId, "LinkPianoContiFinCodiceRitenuta", true))
                            throw new Exception("Errore nella fase di aggiornamento dei link capitolo ritenuta fiscale");

                        // Same chapter matching for the split-IVA chapter list, which has no
                        // second key to remap.
                        c = DocumentoSql("LinkPianoContiFinSplitIva", "",
                            "Insert into LinkPianoContiFinSplitIva  Select " + nuovoEsercizio + ",PianoContiFinNew.IdPianoContiFin from LinkPianoContiFinSplitIva inner join PianoContifin on LinkPianoContiFinSplitIva.IdPianoContiFin =  PianoContiFin.IdPianoContiFin inner join PianoContiFin PianoContiFinNew on rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice =  rtrim(PianoContiFinNew.Mastro) + PianoContiFinNew.Codice and PianoContiFinNew.Esercizio = " + nuovoEsercizio + " and PianoContiFinNew.IdEnte = PianoContiFin.IdEnte  where LinkPianoContiFinSplitIva.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and PianoContiFin.IdEnte = " + idEnte + " and PianoContiFin.Esercizio = " + GlobalEnvironment.EsercizioSelezionato);
                        if (!_dataInterface.ModifyTable(c, UserId, "LinkPianoContiFinCodiceRitenuta", true))
                            throw new Exception("Errore nella fase di aggiornamento dei link capitolo split IVA");
                        #endregion

                        #region PATRIMONIALE/ECONOMICO
                        // The patrimonial/economic chart is copied with the target year and ente,
                        // keeping the five coding columns that the later joins match on.
                        c = DocumentoSql("PianoContiPatrEcon", "",
                            "insert into[dbo].[PianoContiPatrEcon]  Select " + nuovoEsercizio + "," + idEnte + ",[CodificaConto],[TipoConto],[Gruppo],[Conto],[SottoConto],[Descrizione],[FlagStampa]  from[dbo].[PianoContiPatrEcon] pold where pold.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and pold.IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "PianoContiPatrEcon", true))
                            throw new Exception("Errore nella fase di aggiornamento PianoContiPatrEcon");

                        // One data row per new account, with both amount columns starting at 0.
                        c = DocumentoSql("DatiContabiliPatrimEcon", "",
                            "INSERT INTO [dbo].[DatiContabiliPatrimEcon] SELECT[dbo].[PianoContiPatrEcon].IdPatrEcon, [dbo].[PianoContiPatrEcon].Esercizio,0, 0 FROM [dbo].[PianoContiPatrEcon]  WHERE[dbo].[PianoContiPatrEcon].Esercizio = " + nuovoEsercizio + " and [dbo].[PianoContiPatrEcon].IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliPatrimEcon", true))
                            throw new Exception("Errore nella fase di aggiornamento DatiContabiliPatrimEcon (Insert)");

                        // Each new account's previous-year amount is the current amount of the
                        // account with the same five coding columns in year Esercizio − 1 for the
                        // same ente. The match uses Esercizio − 1, not the source year, so a
                        // target year that is not source + 1 updates no rows.
                        c = DocumentoSql("DatiContabiliPatrimEcon", "",
                            "update [dbo].[DatiContabiliPatrimEcon] set ImpoEsercizioPrec = dcpOld.[ImpoEsercizioAtt] from [dbo].[DatiContabiliPatrimEcon] inner join[dbo].[PianoContiPatrEcon] pn on pn.IdPatrEcon = [dbo].[DatiContabiliPatrimEcon].IdPatrEcon inner join[dbo].[PianoContiPatrEcon] po on po.[CodificaConto] = pn.CodificaConto and po.[TipoConto] = pn.TipoConto and po.[Gruppo] = pn.Gruppo and po.[Conto] = pn.Conto and po.[SottoConto] = pn.SottoConto and po.Esercizio = pn.Esercizio - 1 and po.IdEnte = pn.IdEnte inner join[dbo].[DatiContabiliPatrimEcon] dcpOld on dcpOld.IdPatrEcon = po.IdPatrEcon where pn.Esercizio = " + nuovoEsercizio + " and pn.IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "DatiContabiliPatrimEcon", true))
                            throw new Exception("Errore nella fase di aggiornamento DatiContabiliPatrimEcon (Update)");

                        // First kind of link, account to finance chapter. Both ends are remapped
                        // to the new year, the chapter by Mastro and Codice without rtrim, each
                        // through a year-minus-one join.
                        c = DocumentoSql("LnkPianoContiPatrEconFin", "",
                            "insert into [dbo].[LnkPianoContiPatrEconFin] SELECT PN.IdPatrEcon, PFN.IdPianoContiFin, null, null, formula, Segno from[dbo].[LnkPianoContiPatrEconFin] inner join [dbo].[PianoContiPatrEcon] po on po.IdPatrEcon = [dbo].[LnkPianoContiPatrEconFin].IdPatrEcon inner join PianoContiFin pfO on[dbo].[LnkPianoContiPatrEconFin].IdPianoContiFin = pfo.IdPianoContiFin inner join[dbo].[PianoContiPatrEcon] pn on po.[CodificaConto] = pn.CodificaConto and po.[TipoConto] = pn.TipoConto and po.[Gruppo] = pn.Gruppo and po.[Conto] = pn.Conto and po.[SottoConto] = pn.SottoConto and po.Esercizio = pn.Esercizio - 1 and po.IdEnte = pn.IdEnte inner join PianoContiFin pfn on pfo.Esercizio = pfn.Esercizio - 1 and pfo.IdEnte = pfn.IdEnte and pfo.Mastro = pfn.Mastro and pfo.Codice = pfn.codice where po.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and po.IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "LnkPianoContiPatrEconFin", true))
                            throw new Exception("Errore nella fase di aggiornamento LnkPianoContiPatrEconFin (Insert I°) ");

                        // Second kind, account to payment form. The string id is reused as it is,
                        // and the join only requires it to exist for the source year and ente.
                        c = DocumentoSql("LnkPianoContiPatrEconFin", "",
                            "insert into [dbo].[LnkPianoContiPatrEconFin] SELECT PN.IdPatrEcon, NULL, null, TPF.[IdFormePagamento], formula, Segno from[dbo].[LnkPianoContiPatrEconFin] inner join [dbo].[PianoContiPatrEcon] po on po.IdPatrEcon = [dbo].[LnkPianoContiPatrEconFin].IdPatrEcon inner join[dbo].[PianoContiPatrEcon] pn on po.[CodificaConto] = pn.CodificaConto and po.[TipoConto] = pn.TipoConto and po.[Gruppo] = pn.Gruppo and po.[Conto] = pn.Conto and po.[SottoConto] = pn.SottoConto and po.Esercizio = pn.Esercizio - 1 and po.IdEnte = pn.IdEnte INNER JOIN [dbo].[TabellaFormePagamento] TPF ON TPF.IdFormePagamento = [dbo].[LnkPianoContiPatrEconFin].IdFormePagamento AND TPF.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + "  AND TPF.IdEnte = " + idEnte + " where po.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and po.IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "LnkPianoContiPatrEconFin", true))
                            throw new Exception("Errore nella fase di aggiornamento LnkPianoContiPatrEconFin (Insert II°)");

                        // Third kind, account to another patrimonial account. Both ends are
                        // remapped by the five coding columns and the year-minus-one match.
                        c = DocumentoSql("LnkPianoContiPatrEconFin", "",
                            "insert into [dbo].[LnkPianoContiPatrEconFin] SELECT PN.IdPatrEcon, NULL, PECN.IdPatrEcon, null, formula, Segno  from[dbo].[LnkPianoContiPatrEconFin] inner join [dbo].[PianoContiPatrEcon] po on po.IdPatrEcon = [dbo].[LnkPianoContiPatrEconFin].IdPatrEcon inner join[dbo].[PianoContiPatrEcon] pn on po.[CodificaConto] = pn.CodificaConto and po.[TipoConto] = pn.TipoConto and po.[Gruppo] = pn.Gruppo and po.[Conto] = pn.Conto and po.[SottoConto] = pn.SottoConto and po.Esercizio = pn.Esercizio - 1 and po.IdEnte = pn.IdEnte inner join[dbo].[PianoContiPatrEcon] PECo on peco.IdPatrEcon = [dbo].[LnkPianoContiPatrEconFin].IdPatrimEcon inner join[dbo].[PianoContiPatrEcon] PECN on PECo.[CodificaConto] = PECN.CodificaConto and PECo.[TipoConto] = PECN.TipoConto and PECo.[Gruppo] = PECN.Gruppo and  PECo.[Conto] = PECN.Conto and PECo.[SottoConto] = PECN.SottoConto  and PECo.Esercizio = PECN.Esercizio - 1 and PECo.IdEnte = PECN.IdEnte where po.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and po.IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "LnkPianoContiPatrEconFin", true))
                            throw new Exception("Errore nella fase di aggiornamento LnkPianoContiPatrEconFin (Insert IV°)");
                        #endregion

                        // Last step for each sede: sets DataApertura to now, formatted by
                        // util.DateTimeItalianSql. It only updates an EsercizioContabile row that
                        // already exists for the new year and ente.
                        c = DocumentoSql("EsercizioContabile", "",
                            "Update EsercizioContabile set DataApertura = " + util.DateTimeItalianSql(DateTime.Now.ToString()) + " where Esercizio = " + nuovoEsercizio + " and IdEnte = " + idEnte);
                        if (!_dataInterface.ModifyTable(c, UserId, "EsercizioContabile", false))
                            throw new Exception("Errore nella fase di aggiornamento finale EsercizioContabile");
                    }
                    // Reached once every sede has run all its steps.
                    return true;
                }
                // Reached only when the LocXBilancio call returns false. The catch rethrows it
                // with the preparation prefix.
                throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
            }
            catch (Exception ex)
            {
                // c is the last document built, or null when the failure came before any.
                if (ambienteRiservato)
                    _dataInterface.ModifyTable(c, _userId, "UnlocX", false);
                string prefisso = nomeSede != "" ? "Sede : " + nomeSede + ": " : "Fase preparazione: ";
                // Only the message is kept in the new exception, prefixed with the sede name or
                // the preparation label.
                throw new Exception(prefisso + ex.Message);
            }
        }

        /// <summary>
        /// Remaps the five lookup ids copied onto one new supplier row. Each entry is (supplier
        /// column, lookup table, code column). The update reads the code of the row still
        /// referenced and writes the Id of this ente's row with that code for Esercizio. Example:
        /// IdModalitàPagamento 12 has Codice 'B1', and the new-year row with 'B1' is 40, so the
        /// column becomes 40. Null columns are untouched, and a code with no match becomes null.
        /// </summary>
        private void AggiornaRiferimentiFornitore(int idFornCorrisp, string idEnte, ref XDocument c)
        {
            string[,] riferimenti = new string[,]
            {
                { "IdCategoriaFornCorrisp", "TabellaCategorieFornCorrisp", "categoria" },
                { "IdModalitàPagamento", "TabellaModalitaPagRisc", "codice" },
                { "IdModalitàRiscossione", "TabellaModalitaPagRisc", "codice" },
                { "IdRitenuteFiscali", "TabellaRitenuteFiscali", "codiceritenuta" },
                { "Idcausali770CU", "TabellaCausali770CU", "codicecausale" }
            };
            // GetLength(0) counts the rows of the table, giving five updates per supplier, each a
            // separate ModifyTable call.
            for (int i = 0; i < riferimenti.GetLength(0); i++)
            {
                string colonna = riferimenti[i, 0];
                string tabella = riferimenti[i, 1];
                string campoCodice = riferimenti[i, 2];
                // Table and column names come only from the fixed table above. Only idFornCorrisp,
                // idEnte and the year vary.
                c = DocumentoSql("FornitoriCorrispondenti", "",
                    "Update FornitoriCorrispondenti set FornitoriCorrispondenti." + colonna + " = (select " + tabella + ".Id from " + tabella + " where " + tabella + ".esercizio = " + Esercizio.ToString() + " and " + tabella + ".IdEnte = " + idEnte + " and " + tabella + "." + campoCodice + " = (  select told." + campoCodice + " from " + tabella + " as told where told.id = FornitoriCorrispondenti." + colonna + ")) where IdFornCorrisp = " + idFornCorrisp + " and not " + colonna + " is null");
                if (!_dataInterface.ModifyTable(c, UserId, "FornitoriCorrispondenti", true))
                    throw new Exception("Errore nella fase di aggiornamento delle tabelle (FornitoriCorrispondenti)");
            }
        }

        /// <summary>
        /// Overload for statements whose new id is never read: one "table1" element with name,
        /// action and SQL text.
        /// </summary>
        private XDocument DocumentoSql(string nomeTabella, string azione, string sql)
        {
            return new XDocument(new XElement("row", new XElement("table1",
                new XAttribute("name", nomeTabella),
                new XAttribute("action", azione),
                new XAttribute("value", sql))));
        }

        /// <summary>
        /// Adds the primary-key name, its type and auto="yes". Every insert whose new id is read
        /// back uses this overload with action "insertSQL".
        /// </summary>
        private XDocument DocumentoSql(string nomeTabella, string azione, string chiavePrimaria, string tipoChiave, string sql)
        {
            return new XDocument(new XElement("row", new XElement("table1",
                new XAttribute("name", nomeTabella),
                new XAttribute("action", azione),
                new XAttribute("primarykeyname", chiavePrimaria),
                new XAttribute("primarykeytype", tipoChiave),
                new XAttribute("auto", "yes"),
                new XAttribute("value", sql))));
        }

        /// <summary>
        /// Returns the value DictInt holds under the key "table1", compared without case. Every
        /// DocumentoSql document names its element table1, so the result only describes the
        /// ModifyTable call made just before.
        /// </summary>
        private int UltimoIdInserito()
        {
            return _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;
        }
    }
}
