/*
 * Builds the parts of an SQL select for detail grids: a column list, a from clause with joins, a
 * where condition and an order-by, held in four string properties. Each public method overwrites
 * all four at once for one detail table and one parent id. After such a call, the properties
 * describe that query until another method or a setter changes them. Every from clause left-joins
 * PianoContiFin four times, under the aliases PcfComp, PcfCassa, PcfIva and PcfSpese, to add a
 * code and a description for each amount's account id. The variants differ in source table, in
 * whether Rimanenza columns replace the stored amounts, and in an extra filter on those Rimanenza
 * values.
 */
using System;

namespace DataEntityThier
{
    public class GridDetailsQuery
    {
        #region Members
        /// <summary>
        /// Backing fields for the four properties. They start as null, so reading a property before
        /// any builder method or setter has run gives null.
        /// </summary>
        private String _itemName;
        private String _tableName;
        private String _whereCond;
        private String _orderBy;

        /// <summary>
        /// Comma-separated select list. Columns from joined tables are renamed with As; for
        /// example, PcfComp.Codice comes out as CompetenzaCapitoli and PcfComp.Descrizione as
        /// DescCompetenzaCapitoli.
        /// </summary>
        public String itemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        /// <summary>
        /// Holds the whole from source, not a bare table name: a base table followed by its Left
        /// Join and Inner Join clauses with their On conditions.
        /// </summary>
        public String tableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// Where condition without the Where keyword. Each builder appends the id argument as
        /// literal text with no quotes, so the argument "42" gives IdRevMand = 42.
        /// </summary>
        public String whereCond
        {
            get { return _whereCond; }
            set { _whereCond = value; }
        }

        /// <summary>
        /// Order-by list without the Order By keyword. Each builder sorts by the detail row id
        /// column, and no Asc or Desc is given, so SQL's default ascending order applies.
        /// </summary>
        public String orderBy
        {
            get { return _orderBy; }
            set { _orderBy = value; }
        }

        #endregion

        /// <summary>
        /// Sets the query for the rows of DettaglioAccertamentiImpegniProvvisori whose
        /// IdAccImpProvvisorio equals the argument. The four account ids are read straight from the
        /// detail table, and each one joins its own PianoContiFin alias. Because these are Left
        /// Joins, a row whose account id has no match still appears, with a null code and
        /// description.
        /// </summary>
        public void AccertamentiImpegniProvvisoriGridDetail(String IdAccImpProvvisorio)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "IdDettAccImpProvvisorio, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            // TabellaCodificaDelibere supplies the TipoDelibera description. It is also
            // left-joined, so a detail whose IdCodificaDelibera has no match keeps its row, with
            // TipoDelibera null.
            tableName = "DettaglioAccertamentiImpegniProvvisori Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegniProvvisori.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinSpese";
            // The argument "7" gives IdAccImpProvvisorio = 7. A null argument throws
            // NullReferenceException at ToString, after itemName and tableName have already been
            // overwritten, so whereCond and orderBy keep the previous query's values.
            whereCond = "IdAccImpProvvisorio = " + IdAccImpProvvisorio.ToString();
            // Sorting by the detail id keeps rows in id order.
            orderBy = "IdDettAccImpProvvisorio";
        }

        /// <summary>
        /// Sets the query for the rows of DettaglioAccertamentiImpegni whose IdAccImp equals the
        /// argument. Unlike the Provvisori version, the four account ids come from
        /// PianoContiEsercizioAccImp, which is inner-joined on IdDettAccImp, and the select list
        /// reads them with that table's prefix.
        /// </summary>
        public void AccertamentiImpegniOrdinariGridDetail(String IdAccImp)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "DettaglioAccertamentiImpegni.IdDettAccImp, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, PianoContiEsercizioAccImp.IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, PianoContiEsercizioAccImp.IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            // The Inner Join drops any detail that has no PianoContiEsercizioAccImp row, and
            // repeats a detail once for each matching row when there are several. The four
            // PianoContiFin joins use PianoContiEsercizioAccImp columns, not detail-table columns.
            tableName = "DettaglioAccertamentiImpegni Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese";
            whereCond = "DettaglioAccertamentiImpegni.IdAccImp = " + IdAccImp.ToString();
            // IdDettAccImp exists in both DettaglioAccertamentiImpegni and
            // PianoContiEsercizioAccImp, as the join condition shows, so the bare name would be
            // ambiguous. For the same reason it carries the prefix in the select list.
            orderBy = "DettaglioAccertamentiImpegni.IdDettAccImp";
        }

        /// <summary>
        /// Uses the same source and joins as AccertamentiImpegniOrdinariGridDetail, but each amount
        /// is a Rimanenza column renamed to the usual name, for example RimanenzaCompetenza As
        /// Competenza. The result keeps the plain list's column names while holding remaining
        /// amounts. The four raw Rimanenza columns are repeated at the end of the list.
        /// </summary>
        public void AccertamentiImpegniOrdinariPerStornoGridDetail(String IdAccImp)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "DettaglioAccertamentiImpegni.IdDettAccImp, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, RimanenzaCompetenza As Competenza, PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, RimanenzaPercentuale As PercentualeCassa, PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, RimanenzaIva As Iva, PianoContiEsercizioAccImp.IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, RimanenzaSpese As Spese, PianoContiEsercizioAccImp.IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) As Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            tableName = "DettaglioAccertamentiImpegni Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese";
            // Totale is recomputed as the sum of the four Rimanenza values, and only rows whose
            // sum is above zero are kept. For example, 100, 0, 22 and 0 give Totale 122 and the
            // row is listed; four zeros give 0 and the row is left out.
            whereCond = "DettaglioAccertamentiImpegni.IdAccImp = " + IdAccImp.ToString() + " And (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) > 0";
            orderBy = "DettaglioAccertamentiImpegni.IdDettAccImp";
        }

        /// <summary>
        /// Sets the query for the rows of DettaglioAccertamentiImpegniStorno whose IdAccImpStorno
        /// equals the argument. The account ids come from the storno table itself, so there is no
        /// Inner Join. The list adds IdDettAccImp after Contratto, which moves every later column
        /// one place compared with the non-storno lists.
        /// </summary>
        public void StornoAccertamentiImpegniOrdinariGridDetail(String IdAccImpStorno)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "IdDettAccImpStorno, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, IdDettAccImp, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            tableName = "DettaglioAccertamentiImpegniStorno Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegniStorno.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinSpese";
            // Without ToString, a null argument concatenates as empty text instead of throwing,
            // giving the condition "IdAccImpStorno = " with no value after it.
            whereCond = "IdAccImpStorno = " + IdAccImpStorno;
            orderBy = "IdDettAccImpStorno";
        }

        /// <summary>
        /// Sets the query for the rows of DettaglioReversaliMandati whose IdRevMand equals the
        /// argument. Like the Provvisori version, the detail table carries its own four account
        /// ids, so every join is a Left Join and no detail row is dropped.
        /// </summary>
        public void ReversaliMandatiOrdinariGridDetail(String IdRevMand)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "IdDettRevMand, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            tableName = "DettaglioReversaliMandati Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioReversaliMandati.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinSpese";
            // The argument "3" gives IdRevMand = 3. A null argument leaves the condition with
            // nothing after the equals sign.
            whereCond = "IdRevMand = " + IdRevMand;
            // As in every builder here, all four properties are overwritten, so no value left by
            // an earlier call mixes into this query.
            orderBy = "IdDettRevMand";
        }

        /// <summary>
        /// Reads the Rimanenza values of DettaglioAccertamentiImpegni for one IdAccImp, but renames
        /// the detail id As IdDettRevMand, so the rows come out under the id name the
        /// ReversaliMandati lists use. Apart from that alias, the select list, joins, filter and
        /// order match AccertamentiImpegniOrdinariPerStornoGridDetail.
        /// </summary>
        public void ReversaliMandatiOrdinariDaAccImpOrdinariGridDetail(String IdAccImp)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "DettaglioAccertamentiImpegni.IdDettAccImp As IdDettRevMand, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, RimanenzaCompetenza As Competenza, PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, RimanenzaPercentuale As PercentualeCassa, PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, RimanenzaIva As Iva, PianoContiEsercizioAccImp.IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, RimanenzaSpese As Spese, PianoContiEsercizioAccImp.IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) As Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            tableName = "DettaglioAccertamentiImpegni Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese";
            // A row stays only while its four Rimanenza values still add up to more than zero; for
            // example, 0, 0, 0 and 15 keep the row with Totale 15.
            whereCond = "DettaglioAccertamentiImpegni.IdAccImp = " + IdAccImp.ToString() + " And (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) > 0";
            // Sorting uses the real qualified column, not the IdDettRevMand alias.
            orderBy = "DettaglioAccertamentiImpegni.IdDettAccImp";
        }

        /// <summary>
        /// Builds a Rimanenza view of DettaglioReversaliMandati for one IdRevMand. The amounts are
        /// the Rimanenza columns renamed, Totale is their sum, and IdDettAccImp is selected after
        /// Contratto, as in the storno lists.
        /// </summary>
        public void ReversaliMandatiOrdinariPerStornoGridDetail(String IdRevMand)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "IdDettRevMand, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, IdDettAccImp, Causale, RimanenzaCompetenza As Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, RimanenzaPercentuale As PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, RimanenzaIva As Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, RimanenzaSpese As Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) As Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            // The account ids are joined from DettaglioReversaliMandati columns, with no Inner
            // Join, unlike the Rimanenza list built from DettaglioAccertamentiImpegni.
            tableName = "DettaglioReversaliMandati Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioReversaliMandati.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinSpese";
            // Rows whose Rimanenza values add up to zero or less are excluded; for example, 50, 0,
            // 0 and 0 keep the row with Totale 50.
            whereCond = "IdRevMand = " + IdRevMand + " And (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) > 0";
            orderBy = "IdDettRevMand";
        }

        /// <summary>
        /// Sets the query for the rows of DettaglioReversaliMandatiStorno whose IdRevMandStorno
        /// equals the argument, with IdDettRevMand selected after Contratto. The amounts are the
        /// stored ones, not Rimanenza values, and no Rimanenza filter is applied.
        /// </summary>
        public void StornoReversaliMandatiOrdinariGridDetail(String IdRevMandStorno)
        {
            // Order of the field cannot be changed in order to be visualizzed correctly
            itemName = "IdDettRevMandStorno, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, IdDettRevMand, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            tableName = "DettaglioReversaliMandatiStorno Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioReversaliMandatiStorno.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinSpese";
            // The id is appended without ToString, so a null argument yields "IdRevMandStorno = "
            // rather than an exception.
            whereCond = "IdRevMandStorno = " + IdRevMandStorno;
            orderBy = "IdDettRevMandStorno";
        }

        /// <summary>
        /// Builds the same from clause, condition and order as
        /// AccertamentiImpegniProvvisoriGridDetail. The only difference is the four Rimanenza
        /// columns appended after AliquotaPercentualeRitenutaPrevidenziale, so every earlier column
        /// keeps its position.
        /// </summary>
        public void AccertamentiImpegniProvvisoriInterrogazioniGridDetails(String IdAccImpProvvisorio)
        {
            itemName = "IdDettAccImpProvvisorio, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            tableName = "DettaglioAccertamentiImpegniProvvisori Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegniProvvisori.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioAccertamentiImpegniProvvisori.IdPianoContiFinSpese";
            whereCond = "IdAccImpProvvisorio = " + IdAccImpProvvisorio.ToString();
            orderBy = "IdDettAccImpProvvisorio";
        }

        /// <summary>
        /// Gives the same query as AccertamentiImpegniOrdinariGridDetail, with the four Rimanenza
        /// columns added at the end. The amounts stay the stored values, and rows with no Rimanenza
        /// left are still listed.
        /// </summary>
        public void AccertamentiImpegniOrdinariInterrogazioniGridDetail(String IdAccImp)
        {
            itemName = "DettaglioAccertamentiImpegni.IdDettAccImp, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, PianoContiEsercizioAccImp.IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, PianoContiEsercizioAccImp.IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            tableName = "DettaglioAccertamentiImpegni Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese";
            whereCond = "DettaglioAccertamentiImpegni.IdAccImp = " + IdAccImp.ToString();
            orderBy = "DettaglioAccertamentiImpegni.IdDettAccImp";
        }

        /// <summary>
        /// Gives the same query as ReversaliMandatiOrdinariGridDetail, plus the four Rimanenza
        /// columns at the end of the select list; no filter on them is added.
        /// </summary>
        public void ReversaliMandatiOrdinariInterrogazioniGridDetail(String IdRevMand)
        {
            itemName = "IdDettRevMand, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale, RimanenzaCompetenza, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese";
            tableName = "DettaglioReversaliMandati Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioReversaliMandati.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioReversaliMandati.IdPianoContiFinSpese";
            whereCond = "IdRevMand = " + IdRevMand;
            orderBy = "IdDettRevMand";
        }

        /// <summary>
        /// Produces exactly the same four strings as StornoAccertamentiImpegniOrdinariGridDetail;
        /// no Rimanenza columns are added here.
        /// </summary>
        public void StornoAccertamentiImpegniOrdinariInterrogazioniGridDetail(String IdAccImpStorno)
        {
            itemName = "IdDettAccImpStorno, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, IdDettAccImp, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            tableName = "DettaglioAccertamentiImpegniStorno Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegniStorno.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioAccertamentiImpegniStorno.IdPianoContiFinSpese";
            whereCond = "IdAccImpStorno = " + IdAccImpStorno;
            orderBy = "IdDettAccImpStorno";
        }

        /// <summary>
        /// Produces exactly the same four strings as StornoReversaliMandatiOrdinariGridDetail, with
        /// no Rimanenza columns and no Rimanenza filter.
        /// </summary>
        public void StornoReversaliMandatiOrdinariInterrogazioniGridDetail(String IdRevMandStorno)
        {
            itemName = "IdDettRevMandStorno, IdCodificaDelibera, TabellaCodificaDelibere.Descrizione As TipoDelibera, DataDelibera, NumeroDelibera, Contratto, IdDettRevMand, Causale, Competenza, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, PcfComp.Descrizione As DescCompetenzaCapitoli, AliquotaPercentualeCassa, PercentualeCassa, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, PcfCassa.Descrizione As DescPercentualeCapitoli, AliquotaPercentualeIva, Iva, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, PcfIva.Descrizione As DescIvaCapitoli, Spese, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli, PcfSpese.Descrizione As DescSpeseCapitoli, Totale, AliquotaPercentualeRitenutaFiscale, AliquotaPercentualeRitenutaPrevidenziale";
            tableName = "DettaglioReversaliMandatiStorno Left Join TabellaCodificaDelibere On TabellaCodificaDelibere.Id = DettaglioReversaliMandatiStorno.IdCodificaDelibera Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = DettaglioReversaliMandatiStorno.IdPianoContiFinSpese";
            whereCond = "IdRevMandStorno = " + IdRevMandStorno;
            orderBy = "IdDettRevMandStorno";
        }
    }
}
