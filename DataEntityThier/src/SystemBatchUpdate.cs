/*
 * Runs a batch job chosen by number over the person registry. Function 1 reads people whose tax
 * code is missing or a placeholder and computes a new one for each. The new codes go into an
 * in-memory table and are not written back. Callers set NumeroFunzione, call EseguiBatch, then
 * read DTRisultati, Message and Letti.
 */
using System;
using System.Data;
using DataEntityThier;


namespace DataEntityThier
{
    public class SystemBatchUpdate
    {

        private bool _ckSimulazione;
        private int _numeroFunzione;
        private DataTable _dTRisultati;
        private string _message;
        private int _letti;
        private int _scritti;
public bool CkSimulazione { get => _ckSimulazione; set => _ckSimulazione = value; }
        public int NumeroFunzione { get => _numeroFunzione; set => _numeroFunzione = value; }
        public DataTable DTRisultati { get => _dTRisultati; set => _dTRisultati = value; }
        public string Message { get => _message; set => _message = value; }
        public int Letti { get => _letti; set => _letti = value; }
        public int Scritti { get => _scritti; set => _scritti = value; }

        public SystemBatchUpdate()
        {
            this._ckSimulazione = true;
            this._numeroFunzione = 0;
            this._letti = 0;
            this._scritti = 0;
        }
        //EseguiBatch
        //<summary>Il metodo  esegue un batch richiesto dall'utente numeri prevista</summary>
        public   bool EseguiBatch()
        {
            // Any number other than 1, including the default 0, does nothing and still returns
            // true.
            switch (_numeroFunzione.ToString())
            {
                case "1":
                    return Batch1();
                default:
                    return true;
            }

        }

        //Batch 01
        //<summary>Il metodo  calcola il codice fiscale se errato</summary>
        private bool Batch1()
        {
            // Clears the text of any earlier failure before this run.
            _message = "";
            DataInterface d = new DataInterface();
            UtilitiesSupport c = new UtilitiesSupport();
            GeneraCodiceFiscale g = new GeneraCodiceFiscale();
            try
            {
                // Picks only rows that have every input the code needs. It skips sex 'X', year
                // '9999' and Belfiore codes starting with 'X'. The two empty extra columns hold
                // each row's new code or its error note.
                DataTable dtAnagrafica = d.returnData("IdAnagrafica,cognome,nome,dbo.CNV_DATA_NORMAL(datanascita) as datanascita,belfiorenascita, sesso,CodiceFiscale, '' as CodFisNew,'' as Segnalazione",
                    "AnagraficaPersona",
                    "not cognome is null and " +
                    " not nome is null and " +
                    " not datanascita is null and " +
                    " not sesso is null and " +
                    " not belfiorenascita is null and " +
                    " sesso <> 'X' and " +
                    " substring(datanascita,1,4) <> '9999' and " +
                    " LEFT(belfiorenascita,1)  <> 'X' and " +
                    " (left(codicefiscale,6) in ('XXXXXX','YYYYYY') or codicefiscale = '' or codicefiscale is null)", "Cognome,Nome");
                // Counts the rows selected, including those later flagged for a bad date.
                _letti = dtAnagrafica.Rows.Count;
                foreach (DataRow r in dtAnagrafica.Rows)
                {
                    // The same generator is reused for every row, so each input is set before
                    // Codice_Fiscale is read.
                    g.Cognome = r["Cognome"].ToString().ToUpper();
                    g.Nome = r["Nome"].ToString().ToUpper();
                    g.Belfiore = r["BelfioreNascita"].ToString().ToUpper();
                    if (c.IsDate(r["DataNascita"].ToString(),true))
                    {
                        g.Data_Nascita = Convert.ToDateTime(r["DataNascita"].ToString());
                        // Any value other than "M", such as "F", counts as female.
                        if (r["Sesso"].ToString().ToUpper() == "M")
                            g.Sesso = true;
                        else
                            g.Sesso = false;
                        // Rows whose date fails the check keep an empty CodFisNew and get a note
                        // instead.
                        r["CodFisNew"] = g.Codice_Fiscale;
                    }
                    else
                        r["Segnalazione"] = "Data nascita Errata";
                 }
                _dTRisultati = dtAnagrafica;
                return  true;
            }
            catch (Exception e)
            {
                // On any exception the method returns false with the error text in Message, and
                // DTRisultati is left unassigned.
                _message = e.Message;
                return false;
            }

        }

    }
}
