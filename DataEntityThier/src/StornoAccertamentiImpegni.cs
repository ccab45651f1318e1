/*
 * Checks a storno of an accertamento or impegno and turns it into an XDocument of numbered table
 * elements that describe inserts, updates and raw update statements. Input is a Hashtable of form
 * values plus the DataGridView of detail rows held under "DGVDettaglio". controlloDati and
 * controlloDatiTab return a message and the name of the control to focus. generaXmlInsert then
 * builds the new header, a negated detail row and a remainder update per row, the counter update,
 * and the chapter and summary balance updates. On the way, generaXmlInsert cleans the chapter
 * cells of the grid and then calls CreaListaCapitoliImporti, which refills the shared
 * _listaCapitoli that the chapter totals are grouped from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace DataEntityThier
{
    /// <summary>
    /// ITable implementation for the storno tabs. Every method picks its logic by the trimmed "Tab"
    /// value of the Hashtable, and only "DettaglioAccertamentiImpegniStorno" has any checks or
    /// document building.
    /// </summary>
    public class StornoAccertamentiImpegni : ITable
    {
        /// <summary>
        /// Chapter amounts from the last call to CreaListaCapitoliImporti. It is null until
        /// generaXmlInsert runs, and it is replaced by a new list on each run.
        /// </summary>
        private List<ImportiPerCapitolo> _listaCapitoli;

        /// <summary>
        /// Exposes the list that generaXmlInsert built. A value set here is discarded the next time
        /// generaXmlInsert runs, because CreaListaCapitoliImporti creates a new list.
        /// </summary>
        public List<ImportiPerCapitolo> ListaCapitoli
        {
            get { return _listaCapitoli; }
            set { _listaCapitoli = value; }

        }


        /// <summary>
        /// Runs the save checks in a fixed order and stops at the first one that fails. It then
        /// returns false with the message to show and the control to focus; focusname is empty when
        /// no single field is at fault. warning is false on every path. "modifica" mode checks only
        /// the issue date, while "nuovo" mode adds the year, total and per-row remainder checks.
        /// The delibera and grid checks run in both modes.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {

                // Tabs other than the two listed fall through with no checks and return true.
                switch (item["Tab"].ToString().Trim())
                {

                    case "DettaglioAccertamentiImpegniStorno":
                        // When an existing storno is edited, only the day of the issue date may
                        // change. The new date is compared with "DataEmissCaricata", year first
                        // and then month. Moving from the 5th to the 28th of the same month
                        // passes, while any change of month or year is rejected with its own
                        // message.
                        if (item["Modalità"].ToString() == "modifica")
                        {
                            if (!util.IsDate(item["dataemissione"].ToString(), true))
                            {
                                message = "Data emissione mancante o non corretta";
                                focusname = "dataemissione";
                                warning = false;
                                return false;
                            }
                            // Both values are parsed with Convert.ToDateTime. The IsDate check
                            // above has already accepted the new one, so a bad "DataEmissCaricata"
                            // value is what could still throw here and land in the catch.
                            DateTime datax = Convert.ToDateTime(item["dataemissione"]);
                            DateTime datay = Convert.ToDateTime(item["DataEmissCaricata"]);
                            if (datax.Year != datay.Year)
                            {
                                message = "L'anno della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                                focusname = "dataemissione";
                                warning = false;
                                return false;
                            }
                            if (datax.Month != datay.Month)
                            {
                                message = "Il mese della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                                focusname = "dataemissione";
                                warning = false;
                                return false;
                            }
                        }

                        // The delibera type and the delibera date must be given together. A type
                        // other than "0" needs a valid date, and a date needs a type (checked
                        // next). "0" stands for no type selected.
                        if (item["IdCodificaDelibera"].ToString() != "0")
                        {
                            if (!util.IsDate(item["datadelibera"].ToString(), true))
                            {
                                message = "Data delibera mancante o non corretta" + Environment.NewLine + "(obbligatoria se si è selezionato un tipo delibera)";
                                focusname = "datadelibera";
                                warning = false;
                                return false;
                            }
                        }
                        // The date text counts as empty once slashes and spaces are removed, so a
                        // date field showing only its separators is treated as no date.
                        if (item["datadelibera"].ToString().Replace("/", "").Trim() != "")
                        {
                            if (item["IdCodificaDelibera"].ToString() == "0")
                            {
                                message = "Selezionare un tipo delibera" + Environment.NewLine + "(obbligatorio se la data delibera è presente)";
                                focusname = "cboTipoDelibera";
                                warning = false;
                                return false;
                            }
                        }

                        // For a new storno, AnnoMovimento may not exceed the selected exercise.
                        // With exercise N, a movement year of N+1 is rejected and N or earlier
                        // passes.
                        if (item["Modalità"].ToString() == "nuovo")
                        {
                            if (Convert.ToInt32(item["AnnoMovimento"]) > GlobalEnvironment.EsercizioSelezionato)
                            {
                                message = "L'anno esercizio non può essere superiore a quello della data di accesso";
                                focusname = "esercizio";
                                warning = false;
                                return false;
                            }
                        }

                        // The new DataGridView is replaced at once by the grid taken from the
                        // Hashtable, and all row checks read that grid.
                        DataGridView dgv = new DataGridView();
                        dgv = (DataGridView)item["DGVDettaglio"];
                        if (dgv.Rows.Count == 0)
                        {
                            message = "Inserire almeno un elemento nella griglia di dettaglio";
                            focusname = "";
                            warning = false;
                            return false;
                        }

                        // These checks run only for new stornos, because only a new storno moves
                        // the remainders in generaXmlInsert. A TotaleMovimento of exactly zero
                        // blocks the save.
                        if (item["Modalità"].ToString() == "nuovo")
                        {
                            if (Convert.ToDecimal(item["TotaleMovimento"]) == 0)
                            {
                                message = "Il totale storno è zero per tutto il movimento" + Environment.NewLine + "Salvataggio non possibile";
                                focusname = "";
                                warning = false;
                                return false;
                            }
                            // Each part of a row is compared with the remainder of the same part:
                            // Competenza with RimanenzaCompetenza, PercentualeCassa with
                            // RimanenzaPercentuale, Iva with RimanenzaIva and Spese with
                            // RimanenzaSpese. These are the same four remainders that
                            // generaXmlInsert later reduces.
                            foreach (DataGridViewRow dr in dgv.Rows)
                            {
                                // 1-based row number for the message, so grid index 0 is reported
                                // as "riga 1".
                                int x = dr.Index + 1;
                                if (Convert.ToDecimal(dr.Cells["Competenza"].Value) > Convert.ToDecimal(dr.Cells["RimanenzaCompetenza"].Value))
                                {
                                    // The wording depends on the movement type: "SI" says
                                    // "imponibile" and every other value says "importo". This
                                    // comparison is case-sensitive.
                                    message = "Storno " + (item["IdTipoMovimento"].ToString() == "SI" ? "imponibile" : "importo") + " maggiore della rimanenza" + Environment.NewLine + "riga " + x;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value) > Convert.ToDecimal(dr.Cells["RimanenzaPercentuale"].Value))
                                {
                                    message = "Storno percentuale maggiore della rimanenza" + Environment.NewLine + "riga " + x;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(dr.Cells["Iva"].Value) > Convert.ToDecimal(dr.Cells["RimanenzaIva"].Value))
                                {
                                    message = "Storno iva maggiore della rimanenza" + Environment.NewLine + "riga " + x;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(dr.Cells["Spese"].Value) > Convert.ToDecimal(dr.Cells["RimanenzaSpese"].Value))
                                {
                                    message = "Storno spese maggiore della rimanenza" + Environment.NewLine + "riga " + x;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                            }
                        }
                        break;

                    case "DettaglioAccertamentiImpegniProvvisoriStorno":


                        break;
                }


                // Reached when every check passed or the tab has no checks.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception err)
            {
                // Any exception becomes a failed check carrying its text. For example, a missing
                // Hashtable key makes ToString throw, and a cell that is not numeric makes
                // Convert.ToDecimal throw.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }
        /// <summary>
        /// Per-tab check for the storno tab. It only requires a non-empty causale. The same
        /// fixed-order, first-failure-returns pattern as controlloDati applies, and warning is
        /// always false.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                warning = false;
                switch (item["Tab"].ToString().Trim())
                {
                    case "DettaglioAccertamentiImpegniProvvisoriStorno":

                        break;

                    case "DettaglioAccertamentiImpegniStorno":


                        // The causale is compared exactly with "", so a value of spaces alone
                        // passes.
                        if (item["causale"].ToString() == "")
                        {
                            message = "La causale è obbligatoria";
                            focusname = "causale";
                            warning = false;
                            return false;
                        }

                        break;
                }
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }
        /// <summary>
        /// Turns each grid row into one entry per chapter it charges. A row with a competence
        /// chapter yields an entry of Competenza plus every part (PercentualeCassa, Iva, Spese)
        /// whose own chapter cell is empty, since such parts fall on the competence chapter. Each
        /// part with its own chapter yields a separate entry. For example, Competenza 100,
        /// PercentualeCassa 4 with no chapter, Iva 22 on chapter X and Spese 0 with no chapter give
        /// a competence entry of 104 and an X entry of 22.
        /// </summary>
        private void CreaListaCapitoliImporti(DataGridView dgv)
        {

            // A fresh list on each call, so entries from an earlier call never add to this one.
            _listaCapitoli = new List<ImportiPerCapitolo>();

            try
            {
                ImportiPerCapitolo capitolo;
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    // Rows with no competence chapter add nothing for competence. Their parts
                    // count only if those parts have their own chapters.
                    if (dr.Cells["CompetenzaCapitoli"].Value.ToString() != "")
                    {
                        decimal importo;
                        importo = 0;
                        importo = Convert.ToDecimal(dr.Cells["Competenza"].Value);
                        if (dr.Cells["PercentualeCapitoli"].Value.ToString() == "")
                        {
                            importo += Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                        }
                        if (dr.Cells["IvaCapitoli"].Value.ToString() == "")
                        {
                            importo += Convert.ToDecimal(dr.Cells["Iva"].Value);
                        }
                        if (dr.Cells["SpeseCapitoli"].Value.ToString() == "")
                        {
                            importo += Convert.ToDecimal(dr.Cells["Spese"].Value);
                        }
                        capitolo = new ImportiPerCapitolo();
                        capitolo.IdCapitolo = dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString().Trim();
                        capitolo.CodCapitolo = dr.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                        capitolo.Importo = importo;
                        _listaCapitoli.Add(capitolo);
                    }
                    // The three part chapters are handled alike. The plan account id comes from
                    // the matching IdPianoContiFin* cell and the code from the *Capitoli cell.
                    if (dr.Cells["PercentualeCapitoli"].Value.ToString() != "")
                    {
                        capitolo = new ImportiPerCapitolo();
                        capitolo.IdCapitolo = dr.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString().Trim();
                        capitolo.CodCapitolo = dr.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                        capitolo.Importo = Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                        _listaCapitoli.Add(capitolo);
                    }
                    if (dr.Cells["IvaCapitoli"].Value.ToString() != "")
                    {
                        capitolo = new ImportiPerCapitolo();
                        capitolo.IdCapitolo = dr.Cells["IdPianoContiFinIva"].Value.ToString().Trim();
                        capitolo.CodCapitolo = dr.Cells["IvaCapitoli"].Value.ToString().Trim();
                        capitolo.Importo = Convert.ToDecimal(dr.Cells["Iva"].Value);
                        _listaCapitoli.Add(capitolo);
                    }
                    if (dr.Cells["SpeseCapitoli"].Value.ToString() != "")
                    {
                        capitolo = new ImportiPerCapitolo();
                        capitolo.IdCapitolo = dr.Cells["IdPianoContiFinSpese"].Value.ToString().Trim();
                        capitolo.CodCapitolo = dr.Cells["SpeseCapitoli"].Value.ToString().Trim();
                        capitolo.Importo = Convert.ToDecimal(dr.Cells["Spese"].Value);
                        _listaCapitoli.Add(capitolo);
                    }
                }
            }
            catch (Exception err)
            {
                // Rethrows with the same message, and the catch in generaXmlInsert turns it into
                // its returned message.
                throw new Exception(err.Message);
            }

        }
        /// <summary>
        /// Builds the whole insert for a new storno as one document. The steps run in this order:
        /// the header (table1); then for each row a negated detail insert and an update of the
        /// original row's remainders; then the counter update in EsercizioContabile; then
        /// DatiContabiliFin updates per chapter; and last one DatiRiepilogoFin update for the whole
        /// total. The grid's chapter cells are cleaned first, and an exception at any step returns
        /// false with no document.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";

            DataTable dt;
            string where;
            string eserciziofieldname;
            string eserciziovalue;
            int count;
            string mastro;
            string codiceMastro;

            try
            {

                switch (item["Tab"].ToString().Trim())
                {
                    case "DettaglioAccertamentiImpegniStorno":

                        dt = new DataTable();
                        where = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
                        // Reads the last used numbers from EsercizioContabile for the selected
                        // exercise and entity. Only the first returned row is used, so an empty
                        // result throws and the method fails.
                        dt = _dataInterface.returnData("UltimoAccertamentoDef, UltimoImpegnoDef", "EsercizioContabile", where, "");


                        // The new storno number is the last used number plus one for its type.
                        // With UltimoImpegnoDef 41, an "SI" storno gets Numero 42, and the counter
                        // update below writes 42 back. The type is upper-cased first, so "si"
                        // matches too.
                        switch (item["IdTipoMovimento"].ToString().ToUpper())
                        {
                            case "SA":
                                eserciziofieldname = "UltimoAccertamentoDef";
                                eserciziovalue = (Convert.ToInt32(dt.Rows[0]["UltimoAccertamentoDef"]) + 1).ToString();
                                break;
                            case "SI":
                                eserciziofieldname = "UltimoImpegnoDef";
                                eserciziovalue = (Convert.ToInt32(dt.Rows[0]["UltimoImpegnoDef"]) + 1).ToString();
                                break;
                            default:
                                eserciziofieldname = "";
                                eserciziovalue = "";
                                break;


                        }
                        xsql = new XDocument(
                                        new XElement("row",
                                                new XElement("table1",
                                                new XAttribute("name", "AccertamentiImpegniStorno"),
                                                new XAttribute("action", "insert"),
                                                new XAttribute("primarykeyname", "IdAccImpStorno"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("auto", "yes"),
                                                new XAttribute("values", "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[DataRiaccReimp],[IdFornCorrisp],[IdAccImp])"),
                                                new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(item["AnnoMovimento"].ToString(), "int32")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "TipoMovimento"), new XAttribute("value", util.normalize(item["IdTipoMovimento"].ToString(), "string")), new XAttribute("type", "string")),
                                                new XElement("itemvalue", new XAttribute("itemname", "Numero"), new XAttribute("value", util.normalize(eserciziovalue, "int32")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "DataEmissione"), new XAttribute("value", util.normalize(item["dataemissione"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "DataRiaccReimp"), new XAttribute("value", util.normalize(item["dataemissRR"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "IdFornCorrisp"), new XAttribute("value", util.normalize(item["mIdFornCorrisp"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "IdAccImp"), new XAttribute("value", util.normalize(item["mIdAccImp"].ToString(), "int32ID")), new XAttribute("type", "int32")))));
                        // Every later element is named table2, table3 and so on, in the order it
                        // is added. count always holds the next unused number, so names stay
                        // unique and lookups by name find the element just added.
                        count = 2;
                        XElement xe1;
                        XElement xe2;
                        // xe1 and xe2 are the same root element. Detail inserts and remainder
                        // updates therefore interleave: table2 inserts row 1, table3 updates row
                        // 1's remainders, table4 inserts row 2, and so on.
                        xe1 = xsql.Element("row");
                        xe2 = xsql.Element("row");
                        DataGridView dgv;
                        dgv = (DataGridView)item["DGVDettaglio"];
                        foreach (DataGridViewRow dr in dgv.Rows)
                        {
                            object objCompetenza;
                            object objCompetenzaCapitoli;
                            // The competence chapter is saved before the cleanup below can blank
                            // it, so it can be restored or used to detect a row with no budget
                            // reference.
                            objCompetenza = dr.Cells["IdPianoContiFinCompetenzaMov"].Value;
                            objCompetenzaCapitoli = dr.Cells["CompetenzaCapitoli"].Value;
                            // A part reversed by zero loses its chapter, so it moves no chapter
                            // total and is stored with no plan account. The competence chapter is
                            // kept while a nonzero part without its own chapter still relies on it.
                            if (Convert.ToDecimal(dr.Cells["Competenza"].Value) == 0 &&
                                (dr.Cells["PercentualeCapitoli"].Value.ToString() != "" || Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value) == 0) &&
                                (dr.Cells["IvaCapitoli"].Value.ToString() != "" || Convert.ToDecimal(dr.Cells["Iva"].Value) == 0) &&
                                (dr.Cells["SpeseCapitoli"].Value.ToString() != "" || Convert.ToDecimal(dr.Cells["Spese"].Value) == 0))
                            {
                                dr.Cells["IdPianoContiFinCompetenzaMov"].Value = 0;
                                dr.Cells["CompetenzaCapitoli"].Value = "";
                            }
                            // A part reversed by zero always drops its own chapter and gets plan
                            // account id 0, so it adds no chapter entry.
                            if (Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value) == 0)
                            {
                                dr.Cells["IdPianoContiFinPercentualeCassa"].Value = 0;
                                dr.Cells["PercentualeCapitoli"].Value = "";
                            }
                            if (Convert.ToDecimal(dr.Cells["Iva"].Value) == 0)
                            {
                                dr.Cells["IdPianoContiFinIva"].Value = 0;
                                dr.Cells["IvaCapitoli"].Value = "";
                            }
                            if (Convert.ToDecimal(dr.Cells["Spese"].Value) == 0)
                            {
                                dr.Cells["IdPianoContiFinSpese"].Value = 0;
                                dr.Cells["SpeseCapitoli"].Value = "";
                            }
                            // A row that ends with no chapter at all gets its original competence
                            // chapter back. For example, a row with every amount at zero and
                            // competence chapter C has all four chapters cleared above, and is
                            // then restored to C with its id.
                            if (dr.Cells["CompetenzaCapitoli"].Value.ToString() == "" &&
                                dr.Cells["PercentualeCapitoli"].Value.ToString() == "" &&
                                dr.Cells["IvaCapitoli"].Value.ToString() == "" &&
                                dr.Cells["SpeseCapitoli"].Value.ToString() == "" && objCompetenzaCapitoli.ToString() != "")
                            {
                                dr.Cells["IdPianoContiFinCompetenzaMov"].Value = objCompetenza;
                                dr.Cells["CompetenzaCapitoli"].Value = objCompetenzaCapitoli;
                            }
                            else
                            {
                                // When nothing is left and the row never had a competence chapter,
                                // the storno cannot be tied to the budget. The thrown message
                                // reaches the caller through the catch.
                                if (dr.Cells["CompetenzaCapitoli"].Value.ToString() == "" &&
                                dr.Cells["PercentualeCapitoli"].Value.ToString() == "" &&
                                dr.Cells["IvaCapitoli"].Value.ToString() == "" &&
                                dr.Cells["SpeseCapitoli"].Value.ToString() == "" && objCompetenzaCapitoli.ToString() == "")
                                {
                                    throw new Exception("Impossibile registrare lo storno dell'impegno/accertamento: manca il riferimento al bilancio");
                                }
                            }
                        }
                        // Runs after the cleanup, so it reads the cleaned chapter cells. A part
                        // reversed by zero no longer yields an entry of its own, and its zero
                        // amount is folded into the competence entry instead.
                        CreaListaCapitoliImporti(dgv);
                        foreach (DataGridViewRow dr in dgv.Rows)
                        {
                            // Rows whose Totale is not above zero get no detail insert and no
                            // remainder update. Their chapter entries were still built by
                            // CreaListaCapitoliImporti from every row.
                            if (Convert.ToDecimal(dr.Cells["Totale"].Value) > 0)
                            {

                                // This row's detail insert takes the current number, and its
                                // remainder update takes the next one.
                                xe1.Add(new XElement("table" + count.ToString(),
                                        new XAttribute("name", "DettaglioAccertamentiImpegniStorno"),
                                        new XAttribute("action", "insert"),
                                        new XAttribute("primarykeyname", "IdDettAccImpStorno"),
                                        new XAttribute("primarykeytype", "int32"),
                                        new XAttribute("auto", "yes"),
                                        new XAttribute("values", "")
                                        ));

                                // Finds the element just added by its unique name so the item
                                // values can be attached.
                                XElement xed1 = xsql.Element("row").Element("table" + count.ToString());
                                // IdAccImpStorno is "autogenerate" with table "table1", so the
                                // detail takes the key produced by the header insert. The amounts
                                // are stored negated by prefixing "-": a Competenza of 120 is
                                // written as -120. The delibera fields and contratto from the form
                                // repeat on every row, and both ritenuta rates are written as 0.
                                xed1.Add(
                                        new XElement("itemvalue", new XAttribute("itemname", "IdAccImpStorno"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdCodificaDelibera"), new XAttribute("value", util.normalize(item["IdCodificaDelibera"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "DataDelibera"), new XAttribute("value", util.normalize(item["datadelibera"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "NumeroDelibera"), new XAttribute("value", util.normalize(item["numerodelibera"].ToString(), "int32")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Contratto"), new XAttribute("value", util.normalize(item["contratto"].ToString(), "string")), new XAttribute("type", "string")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdDettAccImp"), new XAttribute("value", util.normalize(dr.Cells["IdDettAccImp"].Value.ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Causale"), new XAttribute("value", util.normalize(dr.Cells["Causale"].Value.ToString(), "string")), new XAttribute("type", "string")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Competenza"), new XAttribute("value", "-" + util.normalize(dr.Cells["Competenza"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFinCompetenzaMov"), new XAttribute("value", util.normalize(dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "PercentualeCassa"), new XAttribute("value", "-" + util.normalize(dr.Cells["PercentualeCassa"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFinPercentualeCassa"), new XAttribute("value", util.normalize(dr.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Iva"), new XAttribute("value", "-" + util.normalize(dr.Cells["Iva"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFinIva"), new XAttribute("value", util.normalize(dr.Cells["IdPianoContiFinIva"].Value.ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Spese"), new XAttribute("value", "-" + util.normalize(dr.Cells["Spese"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFinSpese"), new XAttribute("value", util.normalize(dr.Cells["IdPianoContiFinSpese"].Value.ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Totale"), new XAttribute("value", "-" + util.normalize(dr.Cells["Totale"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeIva"), new XAttribute("value", util.normalize(dr.Cells["AliquotaPercentualeIva"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeCassa"), new XAttribute("value", util.normalize(dr.Cells["AliquotaPercentualeCassa"].Value.ToString(), "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeRitenutaFiscale"), new XAttribute("value", "0"), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeRitenutaPrevidenziale"), new XAttribute("value", "0"), new XAttribute("type", "float")));

                                count++;
                                // Raw update that subtracts this row's reversed amounts from the
                                // remainders of the original detail row IdDettAccImp. With
                                // RimanenzaCompetenza 500 and a Competenza of 120, the remainder
                                // becomes 380. The other three remainders are reduced by their own
                                // parts.
                                xe2.Add(
                                        new XElement("table" + count.ToString(),
                                        new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                        new XAttribute("action", ""),
                                        new XAttribute("value", "Update DettaglioAccertamentiImpegni Set RimanenzaCompetenza = RimanenzaCompetenza - " + util.normalize(dr.Cells["Competenza"].Value.ToString(), "float") +
                                        ",  RimanenzaPercentuale = RimanenzaPercentuale - " + util.normalize(dr.Cells["PercentualeCassa"].Value.ToString(), "float") +
                                        ",  RimanenzaIva = RimanenzaIva - " + util.normalize(dr.Cells["Iva"].Value.ToString(), "float") +
                                        ",  RimanenzaSpese = RimanenzaSpese - " + util.normalize(dr.Cells["Spese"].Value.ToString(), "float") +
                                         " Where IdDettAccImp = " + util.normalize(dr.Cells["IdDettAccImp"].Value.ToString(), "int32ID") + ""
                                        )));
                                // Leaves count on the next unused number for the next row or for
                                // the counter update.
                                count++;
                            }
                        }
                        XElement xe;
                        xe = xsql.Element("row");
                        // Writes the new number back as the last used for this type, so the next
                        // storno of the same type gets the following number. It takes the number
                        // count already points to, and count moves on only afterwards.
                        xe.Add(
                                new XElement("table" + count.ToString(),
                                    new XAttribute("name", "EsercizioContabile"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Update EsercizioContabile Set " +
                                    eserciziofieldname + " = " + util.normalize(eserciziovalue, "int32") +
                                    " Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato)
                                       )
                               );
                        int añoMovAccImp;
                        // The year of the reversed accertamento or impegno. Compared with the
                        // selected exercise, it decides which balance columns the chapter and
                        // summary updates change.
                        añoMovAccImp = Convert.ToInt32(item["AnnoMovAccImp"]);

                        // Sums the entries per chapter so each chapter gets one update. For
                        // example, entries (5, C1, 100), (5, C1, 40) and (7, C2, 22) give (5, C1,
                        // 140, 2 occurrences) and (7, C2, 22, 1). The query is evaluated by the
                        // foreach below, after _listaCapitoli has been filled.
                        var listaGroup = from line in _listaCapitoli
                                         group line by new { line.IdCapitolo, line.CodCapitolo }
                                             into gcs
                                             select new ImportiPerCapitolo
                                             {
                                                 IdCapitolo = gcs.Key.IdCapitolo,
                                                 CodCapitolo = gcs.Key.CodCapitolo,
                                                 Importo = gcs.Sum(p => p.Importo),
                                                 Occorrenze = gcs.Count()
                                             };
                        // Moves past the number used by the counter update so the chapter updates
                        // start on a fresh name.
                        count++;
                        mastro = "";
                        XElement xeFine1 = xsql.Element("row");
                        foreach (ImportiPerCapitolo capitolo in listaGroup)
                        {
                            // For the same year with no dataemissRR, the chapter's
                            // MovimentiStanziatiDef drops by its total. For the same year with
                            // dataemissRR, or for an earlier year, StanziatoResiduiDef drops and
                            // MinoriResidui rises by the same amount. A chapter total of 140 gives
                            // "StanziatoResiduiDef - 140, MinoriResidui + 140".
                            if (añoMovAccImp == GlobalEnvironment.EsercizioSelezionato)
                            {
                                if (item["dataemissRR"].ToString().Replace("/", "").Trim() == "")
                                    mastro = "MovimentiStanziatiDef = MovimentiStanziatiDef - " + util.normalize(capitolo.Importo.ToString(), "float");
                                else
                                    mastro = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(capitolo.Importo.ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(capitolo.Importo.ToString(), "float");
                            }
                            else
                            {
                                if (añoMovAccImp < GlobalEnvironment.EsercizioSelezionato)
                                {
                                    mastro = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(capitolo.Importo.ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(capitolo.Importo.ToString(), "float");
                                }
                            }
                            // Applies the change to the DatiContabiliFin row of the chapter for
                            // the selected exercise and the month in MeseAperto. The filter uses
                            // the selected exercise even when the movement year is earlier.
                            xeFine1.Add(
                                new XElement("table" + count.ToString(),
                                    new XAttribute("name", "DatiContabiliFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Update DatiContabiliFin Set " +
                                    mastro +
                                    " Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") +
                                    " And IdPianoContiFin = " + util.normalize(capitolo.IdCapitolo, "int32ID"))));

                            count++;
                            // BilancioConsuntivo maps the chapter id to a second id for the same
                            // exercise and entity. When that id is not "0", the same change is
                            // repeated on it under its own table number.
                            BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                            objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                            objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                            string IdCapitolo;
                            IdCapitolo = objBilCons.GetIdCapitoloDaPartitaria(capitolo.IdCapitolo);
                            if (IdCapitolo != "0")
                            {
                                xeFine1.Add(
                                new XElement("table" + count.ToString(),
                                    new XAttribute("name", "DatiContabiliFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Update DatiContabiliFin Set " +
                                    mastro +
                                    " Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") +
                                    " And IdPianoContiFin = " + util.normalize(IdCapitolo, "int32ID"))));

                                count++;
                            }

                        }
                        
                        // The summary row is chosen by Mastro: "E" for an "SA" storno and "U" for
                        // every other type.
                        codiceMastro = item["IdTipoMovimento"].ToString() == "SA" ? "E" : "U";
                        XElement xeFine2 = xsql.Element("row");

                        // Same column rule as the per-chapter updates, but applied to
                        // TotaleMovimento, the total of the whole storno.
                        if (añoMovAccImp == GlobalEnvironment.EsercizioSelezionato)
                        {
                            if (item["dataemissRR"].ToString().Replace("/", "").Trim() == "")
                                mastro = "MovimentiStanziatiDef = MovimentiStanziatiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float");
                            else
                                mastro = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(item["TotaleMovimento"].ToString(), "float");
                        }
                        else
                        {
                            if (añoMovAccImp < GlobalEnvironment.EsercizioSelezionato)
                            {
                                mastro = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(item["TotaleMovimento"].ToString(), "float");
                            }
                        }
                        // A single summary update for the selected exercise, the entity, the
                        // Mastro code and the open month. It is the last element of the document.
                        xeFine2.Add(
                                new XElement("table" + count.ToString(),
                                    new XAttribute("name", "DatiRiepilogoFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Update DatiRiepilogoFin Set " +
                                     mastro +
                                     " Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato +
                                     " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato +
                                     " And Mastro = '" + codiceMastro + "' And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") + "")));
                        break;

                    case "DettaglioAccertamentiImpegniProvvisoriStorno":



                        break;
                }

                message = "";
                return true;
            }
            catch (Exception err)
            {
                // Any failure leaves no document and returns the exception text. This includes the
                // missing budget reference, a failed counter read and errors from
                // CreaListaCapitoliImporti.
                message = err.Message;
                xsql = null;
                return false;
            }

        }



        /// <summary>
        /// Builds the changes for an already saved storno. The header gets only its DataEmissione,
        /// and each grid row gets only its delibera fields, contratto and causale. No amount,
        /// remainder, counter or balance is written here. This matches controlloDati, which in
        /// "modifica" mode only allows the day of the issue date to change.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dataRow, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";

            int count;
            try
            {
                switch (item["Tab"].ToString().Trim())
                {

                    case "DettaglioAccertamentiImpegniStorno":
                        // The header is addressed by mIdAccImpStorno. nkeyaggiuntive is "0" on
                        // both kinds of element.
                        xsql = new XDocument(
                                        new XElement("row",
                                                new XElement("table1",
                                                new XAttribute("name", "AccertamentiImpegniStorno"),
                                                new XAttribute("action", "update"),
                                                new XAttribute("nkeyaggiuntive", "0"),
                                                new XAttribute("primarykeyname", "IdAccImpStorno"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("primarykeyvalue", item["mIdAccImpStorno"].ToString()),
                                                new XElement("itemvalue", new XAttribute("itemname", "DataEmissione"), new XAttribute("value", util.normalize(item["dataemissione"].ToString(), "datenull")), new XAttribute("type", "int32"))
                                                )));
                        // Numbering follows the same scheme as the insert, with one table element
                        // per grid row. Every row gets an update, whatever its Totale.
                        count = 2;
                        XElement xe = xsql.Element("row");
                        DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                        foreach (DataGridViewRow dr in dgv.Rows)
                        {
                            // Each detail row is addressed by the IdDettAccImpStorno cell of its
                            // grid row.
                            xe.Add(
                                        new XElement("table" + count.ToString(),
                                                new XAttribute("name", "DettaglioAccertamentiImpegniStorno"),
                                                new XAttribute("action", "update"),
                                                new XAttribute("nkeyaggiuntive", "0"),
                                                new XAttribute("primarykeyname", "IdDettAccImpStorno"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("primarykeyvalue", dr.Cells["IdDettAccImpStorno"].Value.ToString()),
                                                new XAttribute("values", "")
                                                ));

                            XElement xed1 = xsql.Element("row").Element("table" + count.ToString());
                            // The delibera fields and contratto from the form are written to every
                            // row, while Causale comes from each row's own cell.
                            xed1.Add(
                                        new XElement("itemvalue", new XAttribute("itemname", "IdCodificaDelibera"), new XAttribute("value", util.normalize(item["IdCodificaDelibera"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "DataDelibera"), new XAttribute("value", util.normalize(item["datadelibera"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "NumeroDelibera"), new XAttribute("value", util.normalize(item["numerodelibera"].ToString(), "int32")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Contratto"), new XAttribute("value", util.normalize(item["contratto"].ToString(), "string")), new XAttribute("type", "string")),

                                        new XElement("itemvalue", new XAttribute("itemname", "Causale"), new XAttribute("value", util.normalize(dr.Cells["Causale"].Value.ToString(), "string")), new XAttribute("type", "string")));

                            count++;
                        }
                        break;

                    case "DettaglioAccertamentiImpegniProvvisoriStorno":
                        break;
                }
                message = "";
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Per-instance helper used for the date checks in controlloDati and for normalizing every
        /// value placed in the XML.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by generaXmlInsert, to read the last used storno numbers before the new one is
        /// assigned.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        public generaQuery generaQueryGrid(string tabella)
        {
            throw new NotSupportedException();
        }

        public DataRow query(string azioni, string where)
        {
            throw new NotSupportedException();
        }
    }
}
