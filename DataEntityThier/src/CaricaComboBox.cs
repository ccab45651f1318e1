/*
 * Builds the key and text pairs used to fill the application's combo boxes. Each method reads its
 * rows through DataInterface.returnData, or builds them from the month enum, and returns a list of
 * MyCollection items. A table with no rows gives an empty list, without the blank entry that would
 * otherwise be added.
 */
using System.Collections.Generic;
using System.Data;

namespace DataEntityThier
{
    public class CaricaComboBox
    {
        /// <summary>
        /// Each CaricaComboBox has its own DataInterface, so its reads do not share that instance's
        /// cached table with other callers.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Lists every row of TipoIndirizzi with CodiceIndirizzo as the key. When aggiungiVuoto is
        /// true, an entry with an empty key and empty text comes first, but only if the table has
        /// rows.
        /// </summary>
        public List<MyCollection> CboTipoIndirizzo(bool aggiungiVuoto)
        {
            DataTable dt = _dataInterface.returnData("*", "TipoIndirizzi", "", "");
            List<MyCollection> result = new List<MyCollection>();
            if (dt.Rows.Count == 0)
                return result;
            else
            {
                if (aggiungiVuoto)
                    result.Add(new MyCollection("", ""));
                foreach (DataRow dr in dt.Rows)
                {
                    // The key is the raw column value, as an object, not converted to a string.
                    result.Add(new MyCollection(dr["CodiceIndirizzo"], dr["Descrizione"].ToString().Trim()));
                }
                return result;
            }
        }

        // Metodo per la ricostruzione di della combo delle sedi, in funzione dell'utente connesso!!!
        public List<MyCollection> CboSedi(string userId)
        {
			DataTable dt = null;
            // A null userId is not equal to "", so it takes the user branch and filters on an
            // empty IdUtente. An empty userId lists every ente that appears in UtentiEnte.
            if (userId != "")
                dt = _dataInterface.returnData("Id,RagioneSociale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = '" + (userId ?? "").Replace("'", "''") + "'", "");
            else
                dt = _dataInterface.returnData("Id,RagioneSociale", "DatiEnte", "DatiEnte.Id in (Select IdEnte from UtentiEnte)", "");
            List<MyCollection> sedi = new List<MyCollection>();
            if (dt.Rows.Count == 0)
                return sedi;
            else
            {
                // The "0" entry with empty text is added only when more than one sede is found. A
                // user with exactly one sede gets a list holding only that sede.
                if (dt.Rows.Count == 0 || dt.Rows.Count > 1)
                    sedi.Add(new MyCollection("0", ""));

                foreach (DataRow dr in dt.Rows)
                {
                    sedi.Add(new MyCollection(dr["Id"], dr["RagioneSociale"].ToString().Trim()));
                }
                return sedi;
            }
        }

        public List <MyCollection> CboModelli (string where)
        {
            // The where argument goes to returnData as given, and the rows are sorted by
            // CodiceModello in ascending order.
            DataTable dt = _dataInterface.returnData("*", "TabDefModelliWord", where,"CodiceModello Asc");
            List<MyCollection> result = new List<MyCollection>();
            if (dt.Rows.Count == 0)
                return result;
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The text shows the type and the code, for example "Lettera - L01" for
                    // TipologiaModello "Lettera" and CodiceModello "L01"; the key is IdModelli as
                    // a string.
                    result.Add(new MyCollection(dr["IdModelli"].ToString(), dr["TipologiaModello"].ToString().Trim() + " - " + dr["CodiceModello"].ToString().Trim()));
                }
                return result;
            }
        }

        /// <summary>
        /// Builds the month list in calendar order with no database access. Previsione comes first
        /// unless notPrevisione is true.
        /// </summary>
        public List<MyCollection> CboMesiBilancio(bool notPrevisione=false)
        {
            List<MyCollection> result = new List<MyCollection>();
            // For an int-based enum, GetHashCode returns the underlying integer, so each key is
            // the member's numeric value as a string and the text is the member name.
            if(!notPrevisione) result.Add(new MyCollection(MesiBilancio.MesiCalendario.Previsione.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Previsione.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Gennaio.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Gennaio.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Febbraio.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Febbraio.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Marzo.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Marzo.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Aprile.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Aprile.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Maggio.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Maggio.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Giugno.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Giugno.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Luglio.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Luglio.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Agosto.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Agosto.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Settembre.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Settembre.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Ottobre.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Ottobre.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Novembre.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Novembre.ToString()));
            result.Add(new MyCollection(MesiBilancio.MesiCalendario.Dicembre.GetHashCode().ToString(), MesiBilancio.MesiCalendario.Dicembre.ToString()));
            return result;
        }
    }

    /// <summary>
    /// A read-only pair built once by the constructor: getKey returns the object key and getValue
    /// returns the display text.
    /// </summary>
    public class MyCollection
    {
        private object _key;
        private string _value;

        public MyCollection(object key, string value)
        {
            _key = key;
            _value = value;
        }

        public object getKey
        {
            get { return _key; }
        }
        public string getValue
        {
            get { return _value; }
        }
    }
}
