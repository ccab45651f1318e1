/*
 * Reads, checks and recomputes the amounts of items in the PianoContiPatrEcon chart, keyed by the
 * exercise, ente and classification fields set on the instance. GetVoceById and GetFormuleById
 * return an item and its link rows, and CheckExistDownLevel tells whether a classification still
 * has sub-items. Contabilizza loads every DatiContabiliPatrimEcon row of the exercise and ente
 * into one DataTable and zeroes the rows that have link rows. It then calls TrattaFormula, first
 * for items referenced by other items and then for the rest, so all totals build up in memory
 * before any write. Only after ModifyTable grants the LocXBilancio reservation does it send one
 * UPDATE per row. SqlText and SqlInteger guard every key value concatenated into the SQL filter
 * strings, so IdEnte, and MeseContabile when financial link rows exist, must be integer text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Each instance owns its own DataInterface and UtilitiesSupport, and its queries read only the
    /// key properties set on it, so one instance describes one item or one exercise/ente pair at a
    /// time.
    /// </summary>
    public class ContoEconomicoStatoPatrimoniale
    {

        #region Private
        /// <summary>
        /// Used as is for the current figures and, minus one, for every previous-exercise lookup in
        /// TrattaFormula.
        /// </summary>
        private int _esercizio;
        /// <summary>
        /// Kept as a string, but every query passes it through SqlInteger, so anything that is not
        /// integer text makes those methods throw ArgumentException.
        /// </summary>
        private String _idEnte;
        private int _idPatrEcon;
        /// <summary>
        /// Compared as quoted text in CheckExistDownLevel, escaped by SqlText like _tipoConto and
        /// _gruppo.
        /// </summary>
        private String _codificaConto;
        private String _tipoConto;
        private String _gruppo;
        /// <summary>
        /// Holds the literal text "null" when Conto was set to an empty string; CheckExistDownLevel
        /// tests for that sentinel.
        /// </summary>
        private String _conto;
        private String _sottoconto;
        private Guid _idutente ;
        /// <summary>
        /// Must parse as an integer before TrattaFormula reaches a financial link row: SqlInteger
        /// and Convert.ToInt32 both reject other text.
        /// </summary>
        private String _meseContabile ;

        #endregion

        #region accessors
            public int Esercizio
            {
                get { return _esercizio; }
                set { _esercizio = value; }
            }

            public String IdEnte
            {
                get { return _idEnte; }
                set { _idEnte = value; }
            }

            public int IdPatrEcon
            {
                get { return _idPatrEcon; }
                set { _idPatrEcon = value; }
            }


            public String CodificaConto
            {
                get { return _codificaConto; }
                set { _codificaConto = value; }
            }

            public String TipoConto
            {
                get { return _tipoConto; }
                set { _tipoConto = value; }
            }

            public String Gruppo
            {
                get { return _gruppo; }
                set { _gruppo = value; }
            }

            public String Conto
            {
                get { return _conto; }
                // An empty string is stored as the four-letter text "null", not as a null
                // reference; any other value, including null, is stored unchanged.
                set { if (value == "") _conto = "null"; else _conto = value; }
            }

            public String Sottoconto
            {
                get { return _sottoconto; }
                // Same sentinel rule as Conto; "null" here marks a classification without a
                // sub-account, which is the only case CheckExistDownLevel examines.
                set { if (value == "") _sottoconto = "null"; else _sottoconto = value; }
            }

            public Guid Idutente { get => _idutente; set => _idutente = value; }
            public string MeseContabile { get => _meseContabile; set => _meseContabile = value; }
        #endregion



        #region variabili di classe
        /// <summary>
        /// Gives access to returnData (SELECT with columns, from, where, order) and ModifyTable
        /// (writes and the reservation calls); util supplies RoundEuro and normalize for the
        /// amounts.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport util = new UtilitiesSupport();
        #endregion


        #region metodi
        /// <summary>
        /// Assigns the fields directly, bypassing the Conto and Sottoconto setters, so both start
        /// as "" rather than "null". CheckExistDownLevel therefore returns false until Sottoconto
        /// is assigned "" through its property.
        /// </summary>
        public ContoEconomicoStatoPatrimoniale()
        {
            _esercizio = 0;
            _idEnte = "";
            _idPatrEcon = 0;
            _codificaConto = "";
            _tipoConto = "";
            _gruppo = "";
            _conto = "";
            _sottoconto = "";
            _meseContabile = "";
            _idutente = Guid.Empty;
        }

        /// <summary>
        /// Returns the item selected by IdPatrEcon together with its stored current and previous
        /// amounts.
        /// </summary>
        public DataTable GetVoceById()
        {
            DataTable dtRet = new DataTable();
            try
            {
                // Because of the inner join, an item with no DatiContabiliPatrimEcon row gives an
                // empty table. _idPatrEcon is an int, so it is concatenated without quoting.
                dtRet = _dataInterface.returnData("PianoContiPatrEcon.IdPatrEcon,PianoContiPatrEcon.Esercizio,TipoConto,Gruppo,Conto,SottoConto,Descrizione,ImpoEsercizioPrec, ImpoEsercizioAtt,FlagStampa",
                                           "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on PianoContiPatrEcon.IdPatrEcon = DatiContabiliPatrimEcon.IdPatrEcon", "PianoContiPatrEcon.IdPatrEcon = " + _idPatrEcon, "");
                return dtRet;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the original message; the
                // original type and stack trace are not passed on.
                throw new Exception(ex.Message);

            }
        }


        /// <summary>
        /// Lists the link rows of the item IdPatrEcon; each row names a financial account, another
        /// item or a payment form, with a formula and a sign.
        /// </summary>
        public DataTable GetFormuleById()
        {
            DataTable dtRet = new DataTable();
            try
            {
                // The exercise filter for TabellaFormePagamento sits in the left join's ON clause,
                // so a link row keeps its other columns and gets null form columns when no form of
                // that exercise matches.
                dtRet = _dataInterface.returnData("IdLnkPatrEcon, Formula, Segno, PianoContiFin.Mastro, PianoContiFin.Codice as Capitolo,PianoContiFin.Descrizione as DescrCapitolo, TabellaFormePagamento.IdFormePagamento as CodiceForma, TabellaFormePagamento.Descrizione as DescrForma, CodificaConto as TipoECSP,PianoContiPatrEcon.Descrizione as DescrECSP,PianoContiPatrEcon.IdPatrEcon as RifECSP,PianoContiFin.IdPianoContiFin as RifBil", "LnkPianoContiPatrEconFin Left Join PianoContiFin on PianoContiFin.IdPianoContiFin = LnkPianoContiPatrEconFin.IdPianoContiFin  Left Join TabellaFormePagamento on TabellaFormePagamento.IdFormePagamento = LnkPianoContiPatrEconFin.IdFormePagamento and TabellaFormePagamento.Esercizio = " + _esercizio + " Left Join PianoContiPatrEcon on PianoContiPatrEcon.IdPatrEcon = LnkPianoContiPatrEconFin.IdPatrimEcon", "LnkPianoContiPatrEconFin.IdPatrEcon = " + _idPatrEcon, "");
                return dtRet;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }


        /// <summary>
        /// Returns true only for a classification (Conto set, Sottoconto "null") that still has
        /// rows with a sub-account; every other combination returns false without querying.
        /// </summary>
        public Boolean CheckExistDownLevel()
        {
            //se è stata definita  solo la classificazione e non la voce esistono classificazioni di livello inferiore  non si può eliminare
            DataTable dtRet = new DataTable();
            try
            {
                string APPO_Where = "";
                // Example: Conto "12" and Sottoconto "null" adds " and conto = 12 and not
                // sottoconto is null". Conto must also be integer text or SqlInteger throws.
                if (_conto != "null" && _sottoconto == "null")
                    APPO_Where = " and conto = " + SqlInteger(_conto) + " and not sottoconto is null";
                else
                    return false;

                // Matches the same exercise, ente, codifica, tipo and gruppo, so only sub-items of
                // this exact classification count.
                dtRet = _dataInterface.returnData("*", "PianoContiPatrEcon", "Esercizio = " + _esercizio + " and IdEnte = " + SqlInteger(_idEnte) + " and CodificaConto = '" + SqlText(_codificaConto) + "' and tipoConto = '" + SqlText(_tipoConto) + "' and gruppo = '" + SqlText(_gruppo) + "'" + APPO_Where, "");
                if (dtRet.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }
        }


        /// <summary>
        /// Recomputes ImpoEsercizioAtt and ImpoEsercizioPrec for every item of Esercizio and IdEnte
        /// and writes them back. Nothing is written unless the whole computation succeeds.
        /// </summary>
        public void Contabilizza()
        {
            DataTable dtappo = new DataTable();
            DataTable dt = new DataTable();
            bool BlockEseguito = false;
            XDocument xmlDocUnblock = null;
            try
            {
                //Prima tratto tutte le voci semplici

                dtappo = _dataInterface.returnData("LnkPianoContiPatrEconFin.*", "PianoContiPatrEcon inner join LnkPianoContiPatrEconFin on PianoContiPatrEcon.IdPatrEcon = LnkPianoContiPatrEconFin.IdPatrEcon", "Esercizio = " + _esercizio + " and IdEnte = " + SqlInteger(_idEnte), "CodificaConto,TipoConto,Gruppo,Conto,SottoConto");
                // NumeroFormule counts each item's link rows; it decides which rows are rebuilt
                // from zero and which keep their stored amounts.
                dt = _dataInterface.returnData("DatiContabiliPatrimEcon.*,Isnull((Select Count(*) from LnkPianoContiPatrEconFin where PianoContiPatrEcon.IdPatrEcon = LnkPianoContiPatrEconFin.IdPatrEcon), 0) as NumeroFormule", 
                                            "DatiContabiliPatrimEcon inner join PianoContiPatrEcon on PianoContiPatrEcon.IdPatrEcon = DatiContabiliPatrimEcon.IdPatrEcon", 
                                            " PianoContiPatrEcon.Esercizio = " + _esercizio + " and PianoContiPatrEcon.IdEnte = " + SqlInteger(_idEnte), "CodificaConto,TipoConto,Gruppo,Conto,SottoConto");
                // The check is on link rows: with no formulas at all there is nothing to compute,
                // and the whole run stops before any reservation.
                if (dtappo.Rows.Count == 0)
                    throw new Exception("Non ci sono voci da contabilizzare");


                foreach (DataRow dtRow in dt.Rows)
                {
                    // Items with formulas are rebuilt from zero, because TrattaFormula adds to the
                    // value already in the row; items without formulas keep their stored amounts,
                    // which other formulas may read.
                    if (Convert.ToInt32(dtRow["NumeroFormule"].ToString()) > 0)
                    {
                        dtRow["ImpoEsercizioPrec"] = 0;
                        dtRow["ImpoEsercizioAtt"] = 0;
                    }
                }

                // Collects the items that other formulas use as operands (IdPatrimEcon); link rows
                // whose IdPatrimEcon is null are skipped.
                var query = from dRow in dtappo.Rows.Cast<DataRow>()
                            where dRow.Field<int?>("IdPatrimEcon") != null
                            select Convert.ToInt32(dRow["IdPatrimEcon"]);

                // Distinct, so each referenced item is computed once, before the second pass reads
                // its totals into the items that use it.
                foreach (int num in query.Distinct())
                {
                    TrattaFormula(num,dt);
                }

                // Second pass over every row with the exclusion flag set, so items already handled
                // in the first pass are skipped rather than summed twice; rows without link rows
                // find no formulas and stay unchanged.
                foreach (DataRow dtRow in dt.Rows)
                {
                    TrattaFormula(Convert.ToInt32(dtRow["IdPatrEcon"].ToString()), dt,true);
                }
                


                //Potrei  inserire le voci elaborate
                if (_dataInterface.ModifyTable(xmlDocUnblock, Idutente, "LocXBilancio", false))
                {
                    // Set right after the reservation succeeds, so the catch block knows to
                    // release it.
                    BlockEseguito = true;
                    foreach (DataRow dtRow in dt.Rows)
                    {
                        // Each UPDATE carries the amounts computed in memory, formatted by
                        // util.normalize as "float", and is keyed by IdDettContabilePatrEcon.
                        xmlDocUnblock = new XDocument(new XElement("row",
                                               new XElement("table1",
                                                   new XAttribute("name", "DatiContabiliPatrimEcon"),
                                                   new XAttribute("action", ""),
                                                   new XAttribute("value", "Update DatiContabiliPatrimEcon set   ImpoEsercizioPrec = " + util.normalize(dtRow["ImpoEsercizioPrec"].ToString(), "float") + ", ImpoEsercizioAtt = " + util.normalize(dtRow["ImpoEsercizioAtt"].ToString(), "float") + " where IdDettContabilePatrEcon = " + dtRow["IdDettContabilePatrEcon"].ToString())
                                                   )
                                               )
                                           );
                        // Sent once per row with the last argument true; a failure on any row
                        // jumps to the catch, which releases the reservation.
                        _dataInterface.ModifyTable(xmlDocUnblock, Idutente, "DatiContabiliPatrimEcon", true);
                    }

                    // After the loop a final UPDATE on IdDettContabilePatrEcon -1 is built and
                    // sent with the last argument false, unlike the per-row calls.
                    xmlDocUnblock = new XDocument(new XElement("row",
                                               new XElement("table1",
                                                   new XAttribute("name", "DatiContabiliPatrimEcon"),
                                                   new XAttribute("action", ""),
                                                   new XAttribute("value", "Update DatiContabiliPatrimEcon set   ImpoEsercizioPrec = 0, ImpoEsercizioAtt = 0  where IdDettContabilePatrEcon = -1")
                                                   )
                                               )
                                           ); 
                    _dataInterface.ModifyTable(xmlDocUnblock, Idutente, "DatiContabiliPatrimEcon", false);
                }
                else
                    throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");

            }
            catch (Exception ex)
            {
                // BlockEseguito is true once the reservation succeeded, so the unlock runs only then.
                if (BlockEseguito)
                    _dataInterface.ModifyTable(xmlDocUnblock, Idutente, "UnlocX", false);

                // The original message is rethrown as a plain Exception, after the unlock attempt
                // when a reservation was made.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Adds to the row of item id in dt the contribution of each of its link rows, for the
        /// current exercise (ImpoEsercizioAtt) and the previous one (ImpoEsercizioPrec). It changes
        /// only dt in memory.
        /// </summary>
        private void TrattaFormula(int id,DataTable dt,bool seEscludereCollegati = false)
        {
            try
            {
                // With the flag set, items used as operands elsewhere are left alone, since
                // Contabilizza has already processed them in its first pass.
                if (seEscludereCollegati)
                {
                    //Qua tratto solo ed esclusivamente  i conti economici e stato patrimoniali che non hanno collegamenti
                    //con formule iu uscita dal piano dei conti finanziario
                    DataTable dt1 = _dataInterface.returnData("LnkPianoContiPatrEconFin.*", "LnkPianoContiPatrEconFin", "LnkPianoContiPatrEconFin.IdPatrimEcon = " + id, "");
                    if (dt1.Rows.Count > 0)
                        return;

                }

                // Maps the two-digit codes used in formula strings to DatiContabiliFin column
                // names; lookup is by key, so the order of the entries does not matter.
                List<MyCollection> list = new List<MyCollection>();
                list.Add(new MyCollection("01", "PrevisioniIniziali"));
                list.Add(new MyCollection("02", "VariazioniPrevisioniPiù"));
                list.Add(new MyCollection("03", "VariazioniPrevisioniMeno"));
                list.Add(new MyCollection("05", "MovimentiStanziatiDef"));
                list.Add(new MyCollection("04", "Ordinativi"));
                list.Add(new MyCollection("08", "InizialeResidui"));
                list.Add(new MyCollection("10", "StanziatoResiduiDef"));
                list.Add(new MyCollection("11", "MaggioriResidui"));
                list.Add(new MyCollection("12", "MinoriResidui"));
                list.Add(new MyCollection("09", "OrdinatoResidui"));
                list.Add(new MyCollection("13", "PrevisioniInizialiCassa"));
                list.Add(new MyCollection("20", "VariazioniPrevisioniCassaPiù"));
                list.Add(new MyCollection("21", "VariazioniPrevisioniCassaMeno"));
                list.Add(new MyCollection("14", "OrdinatoCassa"));


                // Link rows of this item; an item without any leaves dt untouched.
                DataTable dtAppoFormule = _dataInterface.returnData("LnkPianoContiPatrEconFin.*", "LnkPianoContiPatrEconFin", "IdPatrEcon = " + id, "");
                // The query defined just inside the loop is deferred and is re-run at every
                // ElementAt(0), so it always returns the current row of id; ElementAt(0) throws if
                // dt has no row for id.
                foreach (DataRow riga in dtAppoFormule.Rows)
                {
                    //Trovata la riga corrispondente 
                    IEnumerable<DataRow> query = from dRow in dt.Rows.Cast<DataRow>()
                                                 where dRow.Field<int>("IdPatrEcon") == id
                                                 select dRow;
                    // The three branches below are independent, not else-if: a link row filled in
                    // more than one of them contributes from each.
                    if (!riga["IdPianoContiFin"].Equals(System.DBNull.Value))
                    {
                        //Trattasi di conto finanziario
                        DataTable dtappo = _dataInterface.returnData("PianoContiFin.*", "PianoContiFin", "PianoContiFin.IdPianoContiFin = " + riga["IdPianoContiFin"], "");
                        // If the financial account id does not exist, this branch adds nothing,
                        // neither current nor previous.
                        if (dtappo.Rows.Count > 0)
                        { 
                            DataTable dtdati = new DataTable();
                            // An account with a Capitolo reads its own DatiContabiliFin row for
                            // the exercise and MeseContabile; otherwise the totals come from
                            // BilancioConsuntivo.
                            if (!dtappo.Rows[0]["Capitolo"].Equals(System.DBNull.Value)) 
                                dtdati = _dataInterface.returnData("DatiContabiliFin.*, PianoContiFin.Mastro, PianoContiFin.Codice", "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin", "DatiContabiliFin.Esercizio = " + _esercizio.ToString() + " and DatiContabiliFin.Mese = " + SqlInteger(_meseContabile) + " and PianoContiFin.IdPianoContiFin = " + riga["IdPianoContiFin"], "");
                            else
                            {

                                // Categoria is copied with ToString, so a DBNull category is
                                // passed as an empty string; the branch is still chosen by testing
                                // the raw DBNull.
                                BilancioConsuntivo bilCon = new BilancioConsuntivo();
                                bilCon.Esercizio = _esercizio;
                                // Convert.ToInt32 throws on non-numeric or empty MeseContabile,
                                // the constructor default.
                                bilCon.Mese = Convert.ToInt32(_meseContabile);
                                bilCon.Mastro = dtappo.Rows[0]["Mastro"].ToString();
                                bilCon.Titolo = dtappo.Rows[0]["Titolo"].ToString();
                                bilCon.Categoria = dtappo.Rows[0]["Categoria"].ToString();
                                bilCon.IdEnte = _idEnte;
                                if (dtappo.Rows[0]["Categoria"].Equals(System.DBNull.Value)) //si tratta di un titolo di bilancio
                                    dtdati = bilCon.GetTitoloBilancio(); //stampo tutto il totale di titolo e mese
                                else
                                    dtdati = bilCon.GetCategoriaBilancio(); //altrimenti stampo il totale della categoria corrispondente

                            }


                            // Only the first row of dtdati is read; with no rows the current
                            // amount is left as it was.
                            decimal ImportiMese = 0;
                            if (dtdati.Rows.Count > 0)
                            {
                                // The trimmed formula is cut into three-character tokens, sign
                                // plus code; a remainder shorter than three is dropped. Example:
                                // "+01-03" gives "+01" and "-03", so ImportiMese =
                                // PrevisioniIniziali - VariazioniPrevisioniMeno.
                                foreach (string colonna in Enumerable.Range(0, riga["formula"].ToString().Trim().Length / 3).Select(i => riga["formula"].ToString().Trim().Substring(i * 3, 3)))
                                {
                                    // Chars 1–2 of the token select the column through list; any
                                    // first character other than "+" subtracts.
                                    string colF = list.FirstOrDefault(l => l.getKey.ToString() == colonna.Substring(1, 2)).getValue.ToString();
                                    if (colonna.Substring(0, 1) == "+")
                                        ImportiMese = ImportiMese + util.RoundEuro(dtdati.Rows[0][colF].ToString());
                                    else
                                        ImportiMese = ImportiMese - util.RoundEuro(dtdati.Rows[0][colF].ToString());

                                }
                                // The link row's segno applies the whole formula result: with
                                // ImpoEsercizioAtt 1000, ImportiMese 150 and segno "-", the row
                                // becomes 850. Any segno other than "+" subtracts.
                                if (riga["segno"].ToString() == "+")
                                    query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) + ImportiMese;
                                else
                                    query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) - ImportiMese;
                            }

                            //Valori a livello Esercizio precedente
                            DataTable dtdatiPrec = _dataInterface.returnData("PianoContiFin.*", "PianoContiFin", "PianoContiFin.Esercizio = " + (_esercizio - 1).ToString() + " and PianoContiFin.Mastro = '" + SqlText(dtappo.Rows[0]["Mastro"].ToString()) + "' and PianoContiFin.Codice = '" + SqlText(dtappo.Rows[0]["Codice"].ToString()) + "' and PianoContiFin.IdEnte = " + SqlInteger(_idEnte), "");
                            // The previous exercise's account is found by Mastro, Codice and ente,
                            // not by IdPianoContiFin; when it is missing ImpoEsercizioPrec gets
                            // nothing from this link.
                            if (dtdatiPrec.Rows.Count > 0)
                            {
                                DataTable dtdatiRiferimPREC = new DataTable();
                                // Previous-exercise figures are always read for month 12, whatever
                                // MeseContabile is.
                                if (!dtdatiPrec.Rows[0]["Capitolo"].Equals(System.DBNull.Value))
                                    dtdatiRiferimPREC = _dataInterface.returnData("DatiContabiliFin.*", "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin", "DatiContabiliFin.Esercizio = " +
                                                                                (_esercizio - 1).ToString() + " and DatiContabiliFin.Mese = 12 and PianoContiFin.Mastro = '" + SqlText(dtdatiPrec.Rows[0]["Mastro"].ToString()) + "' and PianoContiFin.Codice = '" + SqlText(dtdatiPrec.Rows[0]["Codice"].ToString()) + "' and PianoContiFin.IdEnte = " + SqlInteger(_idEnte), "");
                                else
                                {
                                    // Same Titolo/Categoria choice as for the current exercise, on
                                    // the previous exercise's account and month 12.
                                    BilancioConsuntivo bilCon = new BilancioConsuntivo();
                                    bilCon.Esercizio = _esercizio - 1;
                                    bilCon.Mese = 12;
                                    bilCon.Mastro = dtdatiPrec.Rows[0]["Mastro"].ToString();
                                    bilCon.Titolo = dtdatiPrec.Rows[0]["Titolo"].ToString();
                                    bilCon.Categoria = dtdatiPrec.Rows[0]["Categoria"].ToString();
                                    bilCon.IdEnte = _idEnte;
                                    if (dtdatiPrec.Rows[0]["Categoria"].Equals(System.DBNull.Value)) //si tratta di un titolo di bilancio
                                        dtdatiRiferimPREC = bilCon.GetTitoloBilancio(); //stampo tutto il totale di titolo e mese
                                    else
                                        dtdatiRiferimPREC = bilCon.GetCategoriaBilancio(); //altrimenti stampo il totale della categoria corrispondente
                                }

                                // Reset so the previous-exercise sum does not include the
                                // current-exercise result.
                                ImportiMese = 0;
                                if (dtdatiRiferimPREC.Rows.Count > 0)
                                {
                                    // Same three-character parsing and column lookup as the
                                    // current-exercise loop, written with an explicit enumerator.
                                    using (IEnumerator<string> enumerator = Enumerable.Range(0, riga["formula"].ToString().Trim().Length / 3).Select(i => riga["formula"].ToString().Trim().Substring(i * 3, 3)).GetEnumerator())
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            string colonnaPrec = enumerator.Current;
                                            string colFPrec = list.FirstOrDefault(l => l.getKey.ToString() == colonnaPrec.Substring(1, 2)).getValue.ToString();
                                            if (colonnaPrec.Substring(0, 1) == "+")
                                                ImportiMese += util.RoundEuro(dtdatiRiferimPREC.Rows[0][colFPrec].ToString());
                                            else
                                                ImportiMese -= util.RoundEuro(dtdatiRiferimPREC.Rows[0][colFPrec].ToString());
                                        }
                                    }
                                    // Applied to ImpoEsercizioPrec with the same segno rule.
                                    if (riga["segno"].ToString() == "+")
                                        query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) + ImportiMese;
                                    else
                                        query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) - ImportiMese;
                                }
                            }
                        }

                    }
                    // Adds or subtracts both amounts of the referenced item as they stand in dt,
                    // which is why Contabilizza computes referenced items first.
                    if (!riga["IdPatrimEcon"].Equals(System.DBNull.Value))
                    {
                        //Trattasi di voce di CNT ECONOMICO o STATO PATRIMONIALE
                        IEnumerable<DataRow> query1 = from dRow in dt.Rows.Cast<DataRow>()
                                                      where dRow.Field<int>("IdPatrEcon") == Convert.ToInt32(riga["IdPatrimEcon"].ToString())
                                                      select dRow;
                        // ElementAt(0) on query1 throws if the referenced item has no row in dt,
                        // that is, no DatiContabiliPatrimEcon row for this exercise and ente.
                        if (riga["segno"].ToString() == "+")
                        {
                            query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) + util.RoundEuro(query1.ElementAt(0)["ImpoEsercizioPrec"].ToString());
                            query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) + util.RoundEuro(query1.ElementAt(0)["ImpoEsercizioAtt"].ToString());
                        }
                        else
                        {
                            query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) - util.RoundEuro(query1.ElementAt(0)["ImpoEsercizioPrec"].ToString());
                            query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) - util.RoundEuro(query1.ElementAt(0)["ImpoEsercizioAtt"].ToString());
                        }


                    }
                    // Sums the payment-form totals of the view for the current and the previous
                    // exercise of this ente and applies segno to each.
                    if (!riga["IdFormePagamento"].Equals(System.DBNull.Value))
                    {
                        //Trattasi di forma di pagamento

                        DataTable APPO_dtiRisultatoAtual = _dataInterface.returnData("Sum(ToTale) as ToTale", "ViewRiepilogoFormePagamento", "ViewRiepilogoFormePagamento.Esercizio = " + _esercizio.ToString() + " and ViewRiepilogoFormePagamento.idEnte = " + SqlInteger(_idEnte) + " and ViewRiepilogoFormePagamento.Codice = '" + SqlText(riga["IdFormePagamento"].ToString()) + "'", "");
                        DataTable APPO_dtiRisultatoPREC = _dataInterface.returnData("Sum(ToTale) as ToTale", "ViewRiepilogoFormePagamento", "ViewRiepilogoFormePagamento.Esercizio = " + (_esercizio - 1).ToString() + " and ViewRiepilogoFormePagamento.idEnte = " + SqlInteger(_idEnte) + " and ViewRiepilogoFormePagamento.Codice = '" + SqlText(riga["IdFormePagamento"].ToString()) + "'", "");

                        // A SUM without GROUP BY returns one row even when nothing matches, with a
                        // NULL total, so this test passes whenever the query runs.
                        if (APPO_dtiRisultatoAtual.Rows.Count > 0)
                        {

                            if (riga["segno"].ToString() == "+")
                            {
                                // "Totale" finds the column aliased ToTale because DataRow column
                                // lookup falls back to a case-insensitive match.
                                query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) + util.RoundEuro(APPO_dtiRisultatoAtual.Rows[0]["Totale"].ToString());
                            }

                            else
                            {
                                query.ElementAt(0)["ImpoEsercizioAtt"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioAtt"].ToString()) - util.RoundEuro(APPO_dtiRisultatoAtual.Rows[0]["Totale"].ToString());
                            }
                        }
                        // Previous-exercise total, applied to ImpoEsercizioPrec with the same
                        // segno rule.
                        if (APPO_dtiRisultatoPREC.Rows.Count > 0)
                        {

                            if (riga["segno"].ToString() == "+")
                            {
                                query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) + util.RoundEuro(APPO_dtiRisultatoPREC.Rows[0]["Totale"].ToString());
                            }

                            else
                            {
                                query.ElementAt(0)["ImpoEsercizioPrec"] = util.RoundEuro(query.ElementAt(0)["ImpoEsercizioPrec"].ToString()) - util.RoundEuro(APPO_dtiRisultatoPREC.Rows[0]["Totale"].ToString());
                            }
                        }



                    }



                }


            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with the message only; Contabilizza's catch then
                // releases the reservation.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside '...' in the filters: "D'Arco" becomes
        /// "D''Arco". Null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts only text that parses as a 64-bit integer under the invariant culture and
        /// returns the original string, not the parsed number.
        /// </summary>
        private static string SqlInteger(string value)
        {
            long parsed;
            // Null, empty, decimal or non-numeric text fails here, so any filter built from such a
            // value never reaches returnData.
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
                throw new ArgumentException("Valore numerico non valido");
            return value;
        }
        #endregion
    }

}
