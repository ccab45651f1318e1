/*
 * Aligns one rigaVbCoge row into the database by building a single XDocument of numbered tableN
 * elements and handing it to _dataInterface.ModifyTable. The method first reads four amounts. It
 * then looks up the FornitoriCorrispondenti subject, the delibera code, any existing
 * AccertamentiImpegni row and the mandatory PianoContiFin capitolo. With no existing
 * AccertamentiImpegni row, the document inserts that row, its detail, a PianoContiEsercizioAccImp
 * link and, when found, print data; otherwise it inserts only a detail and link under the existing
 * row. Two raw UPDATE elements then add the total to DatiContabiliFin and DatiRiepilogoFin, and
 * failures inside the try are rethrown as plain Exception.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO.Compression;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using DataAccessTier;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// Returns an empty string only when ModifyTable reports success; every other outcome
        /// inside the try ends in an exception. rigaVbCoge must carry the rai_* columns read below,
        /// and connectionString is used only to build the AllineaMovResiduiVbCoge reader for the
        /// optional print data. Lookups are scoped by the instance fields _esercizio and _idEnte,
        /// and the balance updates also use _mese, so those must be set before the call.
        /// </summary>
        private string AllineaResNewMov(System.Data.DataRow rigaVbCoge, string connectionString)
        {
            // Assigned in exactly one of the two branches below; it is the single document every
            // tableN element is appended to and the one passed to ModifyTable.
            XDocument dataDoc;
            // Numeric suffix of the last tableN element appended to the root; each later element
            // takes the next number so names stay unique and follow insertion order.
            int tablePos = 0;
            // dtTemp is reused for the subject lookup and then for the capitolo lookup; the other
            // two hold the delibera code and AccertamentiImpegni results.
            DataTable dtTemp, dtTempAccImp, dtTempCodDel;
            // Stays empty when no FornitoriCorrispondenti row matches, and is then passed on
            // through normalize as an empty IdFornCorrisp value.
            string externalId = "";
            // Empty means no matching AccertamentiImpegni row was found; this selects which of the
            // two document shapes is built at the branch below.
            string accImp = "";
            string idCodDel = "";
            // Must be filled by the capitolo lookup; if it is not, the method throws before any
            // document is built.
            string idPianoContiFin = "";
            decimal importoQuoteTotali;
            decimal importoQuoteCompetenzaTotali;
            decimal importoQuotePercentualeTotali;
            decimal importoQuoteIvaTotali;
            decimal importoQuoteSpeseTotali;
            // Remains empty unless rai_rif_del yields a date that util.IsDate accepts; both
            // branches pass it through normalize with "datenull".
            string dataDeliberaIns;

            // These four conversions run before the try block, so an empty or non-numeric amount
            // throws FormatException with its own type rather than the plain Exception produced by
            // the catch below. Parsing follows the current culture's decimal separator.
            importoQuoteCompetenzaTotali = Convert.ToDecimal(rigaVbCoge["Rai_comp"].ToString());
            importoQuoteIvaTotali = Convert.ToDecimal(rigaVbCoge["Rai_iva"].ToString());
            importoQuotePercentualeTotali = Convert.ToDecimal(rigaVbCoge["Rai_perc"].ToString());
            importoQuoteSpeseTotali = Convert.ToDecimal(rigaVbCoge["Rai_spese"].ToString());
            // Totale is the plain sum of the four parts, e.g. Rai_comp 100, Rai_iva 22, Rai_perc 4
            // and Rai_spese 1 give 127; this same total is later added to both balance tables.
            importoQuoteTotali = importoQuoteCompetenzaTotali + importoQuoteIvaTotali + importoQuotePercentualeTotali + importoQuoteSpeseTotali;
            dataDeliberaIns = "";
            // Every lookup, the document build and the database call sit inside this try;
            // exceptions raised from here on leave as a plain Exception carrying the original
            // message.
            try
            {
                // Verifico presenza Soggetto
                dtTemp = _dataInterface.returnData("IdFornCorrisp", "FornitoriCorrispondenti",
                       "codiceRicerca = '" + (rigaVbCoge["rai_tipo"].ToString().ToUpper() == "I" || (rigaVbCoge["rai_tipo"].ToString().ToUpper() == "A" && rigaVbCoge["rai_accimp"].ToString() != "0") ? "F" : "C") + rigaVbCoge["rai_fornitore"].ToString().Replace("'", "''") + "' and Esercizio = " + _esercizio + " and IdEnte = " + _idEnte, "");
                // The search code is a one-letter prefix plus rai_fornitore: "F" when rai_tipo is
                // I, or A with rai_accimp other than "0", and "C" otherwise. For example tipo "i"
                // with fornitore 123 searches F123, while tipo "A" with rai_accimp "0" searches
                // C123. Only the first matching row is used.
                if (dtTemp.Rows.Count > 0)
                    externalId = dtTemp.Rows[0]["IdFornCorrisp"].ToString();

                // Verifico presenza Codifica Delibera
                if (rigaVbCoge["rai_rif_del"].ToString().Trim() != "" && rigaVbCoge["rai_rif_del"].ToString().Trim().Length > 2)
                {
                    // Runs only when the trimmed reference is longer than two characters, and
                    // matches codiceDelibera on its first two characters, taken from the untrimmed
                    // value.
                    dtTempCodDel = _dataInterface.returnData("Id", "TabellaCodificaDelibere",
                        "codiceDelibera = '" + rigaVbCoge["rai_rif_del"].ToString().Substring(0, 2).Replace("'", "''") + "' and Esercizio = " + _esercizio + " and IdEnte = " + _idEnte, "");
                    // No match leaves idCodDel empty, so the detail row gets an empty
                    // IdCodificaDelibera rather than an error.
                    if (dtTempCodDel.Rows.Count > 0)
                        idCodDel = dtTempCodDel.Rows[0]["Id"].ToString();
                }

                // Cerco se c'è l'accertamento/impegno
                dtTempAccImp = _dataInterface.returnData("AccertamentiImpegni.IdAccimp", "AccertamentiImpegni inner join DettaglioAccertamentiImpegni on " +
                   " DettaglioAccertamentiImpegni.IdAccimp = AccertamentiImpegni.IdAccimp inner join PianoContiEsercizioAccImp on " +
                    " PianoContiEsercizioAccImp.IdDettAccimp = DettaglioAccertamentiImpegni.IdDettAccimp",
                    "AccertamentiImpegni.Esercizio = " + Convert.ToInt32(rigaVbCoge["rai_anno"].ToString()).ToString() + " and TipoMovimento = '" + rigaVbCoge["rai_tipo"].ToString().Replace("'", "''") +
                    "' and numero = " + Convert.ToInt32(rigaVbCoge["rai_num"].ToString()).ToString() + " and PianoContiEsercizioAccImp.Esercizio = " + _esercizio + " and PianoContiEsercizioAccImp.IdEnte = " + _idEnte, "");
                // rai_anno and rai_num go through Convert.ToInt32, so non-numeric values throw
                // here and the catch turns them into a plain Exception. Because of the join
                // through PianoContiEsercizioAccImp, an AccertamentiImpegni row only counts as
                // found if it already has a link in the current _esercizio and _idEnte; the first
                // match wins.
                if (dtTempAccImp.Rows.Count > 0)
                    accImp = dtTempAccImp.Rows[0]["IdAccimp"].ToString();

                // Cerco capitolo
                dtTemp = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin",
                    "mastro = '" + rigaVbCoge["rai_capitolo"].ToString().Substring(0, 1).Replace("'", "''") + "' and Titolo = " + Convert.ToInt32(rigaVbCoge["rai_capitolo"].ToString().Substring(1, 1)).ToString() + " and Categoria = " + Convert.ToInt32(rigaVbCoge["rai_capitolo"].ToString().Substring(2, 2)).ToString()
                        + " and Capitolo = " + Convert.ToInt32(rigaVbCoge["rai_capitolo"].ToString().Substring(4, 2)).ToString() + " and Partitaria " + (rigaVbCoge["rai_capitolo"].ToString().Substring(6, 4) == "0000" ? " is null" : " = " + Convert.ToInt32(rigaVbCoge["rai_capitolo"].ToString().Substring(6, 4)).ToString())
                        + " and Esercizio = " + _esercizio + " and IdEnte = " + _idEnte, "");
                // rai_capitolo is cut by position: character 0 is mastro, 1 Titolo, 2–3 Categoria,
                // 4–5 Capitolo and 6–9 Partitaria, where "0000" means Partitaria is null. For
                // example E101020000 searches mastro E, Titolo 1, Categoria 1, Capitolo 2 with
                // null Partitaria, and E101020015 searches Partitaria 15. A value shorter than ten
                // characters throws ArgumentOutOfRangeException. Unlike the other lookups, a miss
                // here stops the method.
                if (dtTemp.Rows.Count > 0)
                    idPianoContiFin = dtTemp.Rows[0]["IdPianoContiFin"].ToString();
                else
                    throw new Exception("Capitolo :" + rigaVbCoge["rai_capitolo"].ToString() + " non trovato");
                // Patch data delibera
                if (rigaVbCoge["rai_rif_del"].ToString().Trim() != "" && rigaVbCoge["rai_rif_del"].ToString().Trim().Length == 8)
                {
                    // Only a reference whose trimmed length is exactly 8 carries a date:
                    // characters 2–3, 4–5 and a two-digit year at 6–7 are joined with slashes, and
                    // the year gets the prefix 20 when below 50 and 19 otherwise. For example
                    // XX150399 gives 15/03/1999 and XX150312 gives 15/03/2012.
                    dataDeliberaIns = rigaVbCoge["rai_rif_del"].ToString().Substring(2, 2) + "/" + rigaVbCoge["rai_rif_del"].ToString().Substring(4, 2) + "/" + (Convert.ToInt16(rigaVbCoge["rai_rif_del"].ToString().Substring(6, 2)) > 99 || Convert.ToInt16(rigaVbCoge["rai_rif_del"].ToString().Substring(6, 2)) < 50 ? "20" : "19") + rigaVbCoge["rai_rif_del"].ToString().Substring(6, 2);
                    // A string util.IsDate rejects is dropped, so the row is stored without a
                    // delibera date instead of failing.
                    if (!util.IsDate(dataDeliberaIns, false))
                        dataDeliberaIns = "";
                }
                // Holds the SET clause for each of the two balance updates built after the branch.
                string updateRes;
                // With no AccertamentiImpegni row found, the document inserts one as table1 and
                // hangs the detail, the PianoContiEsercizioAccImp link and optional print data off
                // it. Otherwise only the detail and link are inserted, and the detail takes accImp
                // directly as its IdAccImp.
                if (accImp == "")
                {
                    // Inserimento accertamento/impegno
                    dataDoc = new XDocument(
                        new XElement("row", new XElement("table1", new XAttribute("name", "AccertamentiImpegni"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdAccImp"),
                            new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[DataRiaccReimp],[IdFornCorrisp],[SeChiuso],[SeAttivoContabIscritti],[IdAccImpProvvisorio])"),
                            new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(rigaVbCoge["rai_anno"].ToString(), "int32")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "TipoMovimento"), new XAttribute("value", util.normalize(rigaVbCoge["rai_tipo"].ToString(), "string")), new XAttribute("type", "string")),
                            new XElement("itemvalue", new XAttribute("itemname", "Numero"), new XAttribute("value", util.normalize(rigaVbCoge["rai_num"].ToString(), "int32")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(_idEnte, "int32ID")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "DataEmissione"), new XAttribute("value",
                                util.normalize(rigaVbCoge["rai_data"].ToString().Substring(6, 2) + "/" + rigaVbCoge["rai_data"].ToString().Substring(4, 2) + "/" + rigaVbCoge["rai_data"].ToString().Substring(0, 4), "datenull")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "DataRiaccReimp"), new XAttribute("value", util.normalize("", "datenull")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "IdFornCorrisp"), new XAttribute("value", util.normalize(externalId, "int32ID")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "SeChiuso"), new XAttribute("value", util.normalize("0", "bit")), new XAttribute("type", "bit")),
                            new XElement("itemvalue", new XAttribute("itemname", "SeAttivoContabIscritti"), new XAttribute("value", util.normalize("0", "bit")), new XAttribute("type", "bit")),
                            new XElement("itemvalue", new XAttribute("itemname", "IdAccImpProvvisorio"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type", "int32")))));

                    // Inserimento DettaglioAccIm
                    tablePos = 2;
                    // data, data1 and data2 all refer to the same root row element; they are
                    // separate names only, so every Add below appends another tableN child to that
                    // one root.
                    XElement data = dataDoc.Element("row");
                    XElement data1 = dataDoc.Element("row");
                    XElement data2 = dataDoc.Element("row");
                    // Appended as table2 right after table1; the element name must match tablePos
                    // because it is fetched again by that name on the next line before its items
                    // are added.
                    data.Add(new XElement("table" + tablePos.ToString(), new XAttribute("name", "DettaglioAccertamentiImpegni"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdDettAccImp"),
                        new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", "")));
                    XElement etData = dataDoc.Element("row").Element("table" + tablePos.ToString());
                    // IdAccImp refers to the new AccertamentiImpegni row through value
                    // autogenerate and table attribute table1, so that element must keep its name
                    // and stay ahead of this one. Each Rimanenza item starts equal to its matching
                    // amount, Totale is the sum computed above, and both ritenuta rates are fixed
                    // at 0. Causale is trimmed rai_desc, a space, then rai_desc1.
                    etData.Add(new object[] {
                        new XElement("itemvalue", new XAttribute("itemname","IdAccImp"), new XAttribute("value", "autogenerate"), new XAttribute("type","int32"),new XAttribute("table","table1")),
                        new XElement("itemvalue", new XAttribute("itemname","IdCodificaDelibera"), new XAttribute("value", util.normalize(idCodDel, "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","DataDelibera"), new XAttribute("value", util.normalize(dataDeliberaIns, "datenull")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","NumeroDelibera"), new XAttribute("value", util.normalize("0", "int32")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","Contratto"), new XAttribute("value", util.normalize("", "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","IdDettAccImpProvvisorio"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","Causale"), new XAttribute("value", util.normalize(rigaVbCoge["rai_desc"].ToString().Trim() + " " + rigaVbCoge["rai_desc1"].ToString(), "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","Competenza"), new XAttribute("value", util.normalize(importoQuoteCompetenzaTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","PercentualeCassa"), new XAttribute("value", util.normalize(importoQuotePercentualeTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","Iva"), new XAttribute("value", util.normalize(importoQuoteIvaTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","Spese"), new XAttribute("value", util.normalize(importoQuoteSpeseTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","Totale"), new XAttribute("value", util.normalize(importoQuoteTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","AliquotaPercentualeIva"), new XAttribute("value", util.normalize(rigaVbCoge["rai_perc_iva"].ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","AliquotaPercentualeCassa"), new XAttribute("value", util.normalize(rigaVbCoge["rai_perc_perc"].ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","AliquotaPercentualeRitenutaFiscale"), new XAttribute("value", "0"), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","AliquotaPercentualeRitenutaPrevidenziale"), new XAttribute("value", "0"), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","DummyRaiProg"), new XAttribute("value", util.normalize(rigaVbCoge["rai_prog"].ToString(), "int32")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","RimanenzaCompetenza"), new XAttribute("value", util.normalize(importoQuoteCompetenzaTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","RimanenzaPercentuale"), new XAttribute("value", util.normalize(importoQuotePercentualeTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","RimanenzaIva"), new XAttribute("value", util.normalize(importoQuoteIvaTotali.ToString(), "float")), new XAttribute("type","float")),
                        new XElement("itemvalue", new XAttribute("itemname","RimanenzaSpese"), new XAttribute("value", util.normalize(importoQuoteSpeseTotali.ToString(), "float")), new XAttribute("type","float"))
                    });

                    // Inserimento dettaglio movimenti
                    tablePos = 3;
                    // table3 ties the detail to the capitolo for the current _esercizio; only the
                    // competenza chapter comes from the lookup, while the percentuale, iva and
                    // spese chapters get "0" through normalize.
                    data1.Add(new XElement("table" + tablePos.ToString(), new XAttribute("name", "PianoContiEsercizioAccImp"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"),
                        new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", "")));
                    XElement etData1 = dataDoc.Element("row").Element("table" + tablePos.ToString());
                    // IdDettAccImp points at table2 through autogenerate, chaining
                    // AccertamentiImpegni, detail and link in that order.
                    etData1.Add(new object[] {
                        new XElement("itemvalue", new XAttribute("itemname","IdDettAccImp"), new XAttribute("value", "autogenerate"), new XAttribute("type","int32"),new XAttribute("table","table2")),
                        new XElement("itemvalue", new XAttribute("itemname","Esercizio"), new XAttribute("value", _esercizio.ToString()), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinCompetenzaMov"), new XAttribute("value", util.normalize(idPianoContiFin, "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinPercentualeCassa"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinIva"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinSpese"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                        new XElement("itemvalue", new XAttribute("itemname","IdEnte"), new XAttribute("value", util.normalize(_idEnte, "int32ID")), new XAttribute("type","int32"))
                    });


                    // immissione dati di stampa del movimento nella base dati
                    AllineaMovResiduiVbCoge allineaData = new AllineaMovResiduiVbCoge(connectionString);
                    // Print data come from a separate reader on connectionString; a null or empty
                    // result skips table4 and leaves tablePos at 3.
                    DataTable dt = allineaData.EstraDatiAggMov(rigaVbCoge);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // tablePos reaches 4 only here, so the balance updates below are named
                        // table5 and table6 when print data exist and table4 and table5 otherwise.
                        tablePos = 4;
                        data2.Add(new XElement("table" + tablePos.ToString(), new XAttribute("name", "DatiStampaMovimenti"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdDatiStampaMovimenti"),
                        new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", "([IdAccImp],[DenominazioneForn],[IndirizzoForn],[CapLocalitaForn],[DatiPagamento],[Note])")));
                        XElement etData2 = dataDoc.Element("row").Element("table" + tablePos.ToString());
                        // Only the first returned row is used. DatiPagamento joins the two trimmed
                        // FORN_MODPAG fields with one space, and Note joins the four trimmed
                        // FORN_NOTE fields the same way, so blanks leave extra spaces: notes A,
                        // empty, B, empty give "A  B ".
                        etData2.Add(new object[] {
                        new XElement("itemvalue", new XAttribute("itemname","IdAccImp"), new XAttribute("value", "autogenerate"), new XAttribute("type","int32"),new XAttribute("table","table1")),
                        new XElement("itemvalue", new XAttribute("itemname","DenominazioneForn"), new XAttribute("value", util.normalize(dt.Rows[0]["FORN_BENEF1"].ToString(), "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","IndirizzoForn"), new XAttribute("value", util.normalize(dt.Rows[0]["FORN_BENEF2"].ToString(), "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","CapLocalitaForn"), new XAttribute("value", util.normalize(dt.Rows[0]["FORN_BENEF3"].ToString(), "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","DatiPagamento"), new XAttribute("value", util.normalize(dt.Rows[0]["FORN_MODPAG1"].ToString().Trim() + " " + dt.Rows[0]["FORN_MODPAG2"].ToString().Trim(), "string")), new XAttribute("type","string")),
                        new XElement("itemvalue", new XAttribute("itemname","Note"), new XAttribute("value", util.normalize(dt.Rows[0]["FORN_NOTE1"].ToString().Trim() + " " +
                             dt.Rows[0]["FORN_NOTE2"].ToString().Trim() + " " +
                             dt.Rows[0]["FORN_NOTE3"].ToString().Trim() + " " +
                             dt.Rows[0]["FORN_NOTE4"].ToString().Trim(), "string")), new XAttribute("type","string"))});
                    }
                }
                else
                {
                    // Inserimento DettaglioAccIm
                    dataDoc = new XDocument(
                        new XElement("row", new XElement("table1", new XAttribute("name", "DettaglioAccertamentiImpegni"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdDettAccImp"), new XAttribute("primarykeytype", "int32"),
                            new XAttribute("auto", "yes"), new XAttribute("values", ""),
                            new XElement("itemvalue", new XAttribute("itemname", "IdAccImp"), new XAttribute("value", accImp), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "IdCodificaDelibera"), new XAttribute("value", util.normalize(idCodDel, "int32ID")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "DataDelibera"), new XAttribute("value", util.normalize(dataDeliberaIns, "datenull")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "NumeroDelibera"), new XAttribute("value", util.normalize("0", "int32")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "Contratto"), new XAttribute("value", util.normalize("", "string")), new XAttribute("type", "string")),
                            new XElement("itemvalue", new XAttribute("itemname", "IdDettAccImpProvvisorio"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type", "int32")),
                            new XElement("itemvalue", new XAttribute("itemname", "Causale"), new XAttribute("value", util.normalize(rigaVbCoge["rai_desc"].ToString().Trim() + " " + rigaVbCoge["rai_desc1"].ToString(), "string")), new XAttribute("type", "string")),
                            new XElement("itemvalue", new XAttribute("itemname", "Competenza"), new XAttribute("value", util.normalize(importoQuoteCompetenzaTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "PercentualeCassa"), new XAttribute("value", util.normalize(importoQuotePercentualeTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "Iva"), new XAttribute("value", util.normalize(importoQuoteIvaTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "Spese"), new XAttribute("value", util.normalize(importoQuoteSpeseTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "Totale"), new XAttribute("value", util.normalize(importoQuoteTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeIva"), new XAttribute("value", util.normalize(rigaVbCoge["rai_perc_iva"].ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeCassa"), new XAttribute("value", util.normalize(rigaVbCoge["rai_perc_perc"].ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeRitenutaFiscale"), new XAttribute("value", "0"), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "AliquotaPercentualeRitenutaPrevidenziale"), new XAttribute("value", "0"), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "DummyRaiProg"), new XAttribute("value", util.normalize(rigaVbCoge["rai_prog"].ToString(), "int32")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "RimanenzaCompetenza"), new XAttribute("value", util.normalize(importoQuoteCompetenzaTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "RimanenzaPercentuale"), new XAttribute("value", util.normalize(importoQuotePercentualeTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "RimanenzaIva"), new XAttribute("value", util.normalize(importoQuoteIvaTotali.ToString(), "float")), new XAttribute("type", "float")),
                            new XElement("itemvalue", new XAttribute("itemname", "RimanenzaSpese"), new XAttribute("value", util.normalize(importoQuoteSpeseTotali.ToString(), "float")), new XAttribute("type", "float")))));

                    // Inserimento dettaglio movimenti
                    XElement data1 = dataDoc.Element("row");

                    // In this shape the detail is table1, so the link's IdDettAccImp points at
                    // table1 rather than table2 as in the other branch.
                    data1.Add(new XElement("table2", new XAttribute("name", "PianoContiEsercizioAccImp"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", "")));
                    XElement etData1 = dataDoc.Element("row").Element("table2");
                    etData1.Add(new object[] {
                    new XElement("itemvalue", new XAttribute("itemname","IdDettAccImp"), new XAttribute("value", "autogenerate"),
                    new XAttribute("type","int32"),new XAttribute("table","table1")),
                    new XElement("itemvalue", new XAttribute("itemname","Esercizio"), new XAttribute("value", _esercizio.ToString()), new XAttribute("type","int32")),
                    new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinCompetenzaMov"), new XAttribute("value", util.normalize(idPianoContiFin, "int32ID")), new XAttribute("type","int32")),
                    new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinPercentualeCassa"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                    new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinIva"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                    new XElement("itemvalue", new XAttribute("itemname","IdPianoContiFinSpese"), new XAttribute("value", util.normalize("0", "int32ID")), new XAttribute("type","int32")),
                    new XElement("itemvalue", new XAttribute("itemname","IdEnte"), new XAttribute("value", util.normalize(_idEnte, "int32ID")), new XAttribute("type","int32"))
                });
                    // Set to 2 so the shared update code after the branch names its elements
                    // table3 and table4 in this shape.
                    tablePos = 2;
                }

                // Advances to the first free suffix: 3 with an existing AccertamentiImpegni row, 4
                // for a new one without print data, 5 with print data.
                tablePos++;
                updateRes = "";

                
                // Aggiornamento residui
                XElement dataCapitoli1 = dataDoc.Element("row");
                // Both InizialeResidui and StanziatoResiduiDef grow by the same total; for a total
                // of 127 each column rises by 127.
                updateRes = "InizialeResidui = InizialeResidui + " + util.normalize(importoQuoteTotali.ToString(), "float") +
                    ", StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(importoQuoteTotali.ToString(), "float");
                // This element carries an empty action and a complete UPDATE statement in its
                // value attribute instead of itemvalue children. It targets the DatiContabiliFin
                // row for the capitolo found above in the current _esercizio and _mese.
                dataCapitoli1.Add(new XElement("table" + tablePos.ToString(), new XAttribute("name", "DatiContabiliFin"), new XAttribute("action", ""),
                    new XAttribute("value", "Update DatiContabiliFin Set " + updateRes + " Where Esercizio = " + _esercizio + " And Mese = " + _mese + " And IdPianoContiFin = " + util.normalize(idPianoContiFin, "int32ID"))));

                // Next suffix for the summary update, always one past the DatiContabiliFin
                // element.
                tablePos++;
                // Aggiornamento residui
                XElement dataCapitoli2 = dataDoc.Element("row");
                // Rebuilt with the same text as the previous clause, so both tables receive
                // identical increments.
                updateRes = "InizialeResidui = InizialeResidui + " + util.normalize(importoQuoteTotali.ToString(), "float") +
                    ", StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(importoQuoteTotali.ToString(), "float");
                // The summary row is chosen by mastro: rai_tipo A in any case selects "E", every
                // other type selects "U". The row is also scoped by _esercizio, _idEnte and _mese.
                // After this element the whole document goes to ModifyTable in one call with
                // UserId and DettaglioAccertamentiImpegni, and a false result raises the
                // Allineamento interrotto exception.
                dataCapitoli2.Add(new XElement("table" + tablePos.ToString(), new XAttribute("name", "DatiRiepilogoFin"), new XAttribute("action", ""),
                    new XAttribute("value", "Update DatiRiepilogoFin Set " + updateRes + " Where Esercizio = " + _esercizio + " And IdEnte = " + _idEnte + " And Mastro = '" + (rigaVbCoge["rai_tipo"].ToString().ToUpper() == "A" ? "E" : "U") + "' And Mese = " + _mese)));

                // esecuzione query
                if (_dataInterface.ModifyTable(dataDoc, UserId, "DettaglioAccertamentiImpegni", true))
                    return "";
                else
                    throw new Exception("Allineamento interrotto per errato aggiornamento della base dati");
            }
            catch (Exception exc)
            {
                // Rethrows as a new plain Exception carrying only the message, so callers lose the
                // original exception type, stack trace and inner exception. This also catches the
                // capitolo and ModifyTable exceptions thrown above.
                throw new Exception(exc.Message);
            }
        }
    }
}
