using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace DataEntityThier
{
    // Parte principale di BilancioConsuntivo: campi, proprieta' e letture del piano dei conti
    // finanziario con i dati contabili del mese; la chiusura/apertura mensile del consuntivo
    public partial class BilancioConsuntivo
    {
        #region private variables

        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();
        private int _esercizio;
        private int _mese;
        private string _idEnte;
        private Guid _userId;
        private DateTime _dataSistema = DateTime.Today;
        private string _mastro = "";
        private string _codice = "";
        private string _titolo = "";
        private string _categoria = "";
        private List<EntityCapitolo> _listCapitoli;

        // colonne degli importi comuni a DatiContabiliFin e DatiRiepilogoFin
        private static readonly string[] colonneImporti = { "PrevisioniIniziali", "VariazioniPrevisioniPiù", "VariazioniPrevisioniMeno",
            "MovimentiStanziatiProvv", "MovimentiStanziatiDef", "Liquidazioni", "Ordinativi", "InizialeResidui", "StanziatoResiduiDef",
            "MaggioriResidui", "MinoriResidui", "LiquidatoResidui", "OrdinatoResidui", "PrevisioniInizialiCassa",
            "VariazioniPrevisioniCassaPiù", "VariazioniPrevisioniCassaMeno", "OrdinatoCassa" };

        #endregion

        #region proprietà

        public int Esercizio { get { return _esercizio; } set { _esercizio = value; } }
        /// <summary>
        /// Mese contabile di lavoro (0 = previsione)
        /// </summary>
        public int Mese { get { return _mese; } set { _mese = value; } }
        public string IdEnte { get { return _idEnte; } set { _idEnte = value; } }
        public Guid UserId { get { return _userId; } set { _userId = value; } }
        public DateTime DataSistema { get { return _dataSistema; } set { _dataSistema = value; } }
        /// <summary>
        /// Mastro del capitolo cercato (E entrate, U uscite)
        /// </summary>
        public string Mastro { get { return _mastro; } set { _mastro = value ?? ""; } }
        /// <summary>
        /// Codice del capitolo cercato, senza la lettera del mastro
        /// </summary>
        public string Codice { get { return _codice; } set { _codice = value ?? ""; } }
        public string Titolo { get { return _titolo; } set { _titolo = value ?? ""; } }
        public string Categoria { get { return _categoria; } set { _categoria = value ?? ""; } }
        /// <summary>
        /// Capitoli letti dall'ultima ricerca (null prima di ogni ricerca)
        /// </summary>
        public List<EntityCapitolo> ListCapitoli { get { return _listCapitoli; } set { _listCapitoli = value; } }

        #endregion

        #region Ricerca capitoli

        /// <summary>
        /// Carica in ListCapitoli i conti dell'esercizio e dell'ente il cui codice (mastro + codice)
        /// inizia con il testo o la cui descrizione lo contiene; "%" li carica tutti. Con
        /// soloCapitoli sono esclusi titoli e categorie (conti senza capitolo). Se Mastro e'
        /// valorizzato la ricerca si limita a quel mastro. Gli importi sono quelli del Mese quando
        /// e' valorizzato, altrimenti restano a zero.
        /// </summary>
        public void GetPianoContiByPartialCodiceorDescription(string testo, bool soloCapitoli)
        {
            string t = LetteraleSql((testo ?? "").Trim());
            string where = "PianoContiFin.Esercizio = " + _esercizio + " and PianoContiFin.IdEnte = " + IdEnteSql() +
                " and ((rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice) like '" + t + "%' or PianoContiFin.Codice like '" + t + "%'" +
                " or PianoContiFin.DescrizioneBreve like '%" + t + "%' or PianoContiFin.Descrizione like '%" + t + "%')";
            if (soloCapitoli)
                where += " and PianoContiFin.Capitolo is not null";
            if (_mastro.Trim() != "")
                where += " and PianoContiFin.Mastro = '" + LetteraleSql(_mastro.Trim()) + "'";
            _listCapitoli = LeggiCapitoli(where);
        }

        /// <summary>
        /// Carica in ListCapitoli il capitolo Mastro + Codice dell'esercizio e dell'ente con gli
        /// importi del Mese (lista vuota se non esiste).
        /// </summary>
        public void GetVoceBilancioByPianoConti()
        {
            _listCapitoli = LeggiCapitoli("PianoContiFin.Esercizio = " + _esercizio + " and PianoContiFin.IdEnte = " + IdEnteSql() +
                " and PianoContiFin.Mastro = '" + LetteraleSql(_mastro.Trim()) + "' and PianoContiFin.Codice = '" + LetteraleSql(_codice.Trim()) + "'");
        }

        private List<EntityCapitolo> LeggiCapitoli(string where)
        {
            List<EntityCapitolo> lista = new List<EntityCapitolo>();
            DataTable dt = _dataInterface.returnData("PianoContiFin.*, DatiContabiliFin.IdDatiContabiliFin as IdDatiContabili, DatiContabiliFin.Mese as MeseDati, " +
                "DatiContabiliFin.SeBloccatoStanziamento, DatiContabiliFin.SeBloccatoStanziamentoCassa, DatiContabiliFin." + string.Join(", DatiContabiliFin.", colonneImporti),
                "PianoContiFin left join DatiContabiliFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and DatiContabiliFin.Mese = " + _mese,
                where, "PianoContiFin.Mastro, PianoContiFin.Codice");
            if (dt == null)
                throw new Exception("Errore nella lettura del piano dei conti");

            foreach (DataRow dr in dt.Rows)
            {
                EntityCapitolo cap = new EntityCapitolo();
                cap.IdPianoContiFin = Convert.ToInt32(dr["IdPianoContiFin"]);
                cap.IdDatiContabiliFin = dr["IdDatiContabili"] == DBNull.Value ? 0 : Convert.ToInt32(dr["IdDatiContabili"]);
                cap.Esercizio = (short)_esercizio;
                cap.Mese = (short)_mese;
                cap.Mastro = dr["Mastro"].ToString();
                cap.Codice = dr["Codice"].ToString();
                cap.Titolo = Intero(dr["Titolo"]);
                cap.Categoria = Intero(dr["Categoria"]);
                cap.Capitolo = Intero(dr["Capitolo"]);
                cap.Partitaria = Intero(dr["Partitaria"]);
                cap.DescrizioneBreve = dr["DescrizioneBreve"].ToString();
                cap.Descrizione = dr["Descrizione"].ToString();
                cap.SeBloccatoStanziamento = dr["SeBloccatoStanziamento"] != DBNull.Value && Convert.ToBoolean(dr["SeBloccatoStanziamento"]);
                cap.SeBloccatoStanziamentoCassa = dr["SeBloccatoStanziamentoCassa"] != DBNull.Value && Convert.ToBoolean(dr["SeBloccatoStanziamentoCassa"]);
                cap.PrevisioniIniziali = Importo(dr["PrevisioniIniziali"]);
                cap.VariazioniPrevisioniPiù = Importo(dr["VariazioniPrevisioniPiù"]);
                cap.VariazioniPrevisioniMeno = Importo(dr["VariazioniPrevisioniMeno"]);
                cap.MovimentiStanziatiProvv = Importo(dr["MovimentiStanziatiProvv"]);
                cap.MovimentiStanziatiDef = Importo(dr["MovimentiStanziatiDef"]);
                cap.Liquidazioni = Importo(dr["Liquidazioni"]);
                cap.Ordinativi = Importo(dr["Ordinativi"]);
                cap.InizialeResidui = Importo(dr["InizialeResidui"]);
                cap.StanziatoResiduiDef = Importo(dr["StanziatoResiduiDef"]);
                cap.MaggioriResidui = Importo(dr["MaggioriResidui"]);
                cap.MinoriResidui = Importo(dr["MinoriResidui"]);
                cap.LiquidatoResidui = Importo(dr["LiquidatoResidui"]);
                cap.OrdinatoResidui = Importo(dr["OrdinatoResidui"]);
                cap.PrevisioniInizialiCassa = Importo(dr["PrevisioniInizialiCassa"]);
                cap.VariazioniPrevisioniCassaPiù = Importo(dr["VariazioniPrevisioniCassaPiù"]);
                cap.VariazioniPrevisioniCassaMeno = Importo(dr["VariazioniPrevisioniCassaMeno"]);
                cap.OrdinatoCassa = Importo(dr["OrdinatoCassa"]);
                lista.Add(cap);
            }
            return lista;
        }

        /// <summary>
        /// Controlla la variazione (positiva o negativa) di competenza e di cassa su un capitolo:
        /// una riduzione non puo' portare la disponibilita' sotto zero. Restituisce "" se la
        /// variazione e' ammessa; altrimenti il messaggio, con warning true quando il blocco dello
        /// stanziamento non e' attivo (la variazione si puo' forzare) e false quando lo e'.
        /// </summary>
        public string ControlloVarianteBilancioByPianoConti(decimal competenza, decimal cassa, EntityCapitolo capitolo, out bool warning)
        {
            string messaggio = "";
            warning = true;
            string nome = (capitolo.Mastro.Trim() + capitolo.Codice.Trim());

            if (competenza < 0 && capitolo.DisponibilitàCompetenza + competenza < 0)
            {
                messaggio += "Capitolo " + nome + ": la variante porta la disponibilità di competenza a " + (capitolo.DisponibilitàCompetenza + competenza).ToString("N2") + "\n";
                if (capitolo.SeBloccatoStanziamento)
                    warning = false;
            }
            if (cassa < 0 && capitolo.DisponibilitàCassa + cassa < 0)
            {
                messaggio += "Capitolo " + nome + ": la variante porta la disponibilità di cassa a " + (capitolo.DisponibilitàCassa + cassa).ToString("N2") + "\n";
                if (capitolo.SeBloccatoStanziamentoCassa)
                    warning = false;
            }
            if (messaggio == "")
                warning = false;
            return messaggio;
        }

        /// <summary>
        /// Per un conto di partitaria restituisce l'id del capitolo a cui appartiene (stesso
        /// mastro, titolo, categoria e capitolo, senza partitaria); "0" se il conto non e' una
        /// partitaria o il capitolo non c'e'.
        /// </summary>
        public string GetIdCapitoloDaPartitaria(string idCapitolo)
        {
            int id;
            if (!int.TryParse((idCapitolo ?? "").Trim(), out id))
                return "0";
            DataTable dt = _dataInterface.returnData("Cap.IdPianoContiFin", "PianoContiFin Par inner join PianoContiFin Cap on Cap.Esercizio = Par.Esercizio and Cap.IdEnte = Par.IdEnte " +
                "and Cap.Mastro = Par.Mastro and Cap.Titolo = Par.Titolo and Cap.Categoria = Par.Categoria and Cap.Capitolo = Par.Capitolo and Cap.Partitaria is null",
                "Par.IdPianoContiFin = " + id + " and Par.Partitaria is not null", "");
            if (dt == null || dt.Rows.Count == 0)
                return "0";
            return dt.Rows[0]["IdPianoContiFin"].ToString();
        }

        /// <summary>
        /// Totali del Mese per il titolo Titolo del mastro Mastro (somma dei capitoli, senza le
        /// partitarie che sono gia' comprese nel loro capitolo); una riga con le colonne di DatiContabiliFin
        /// </summary>
        public DataTable GetTitoloBilancio()
        {
            return TotaliBilancio("");
        }

        /// <summary>
        /// Totali del Mese per la categoria Categoria del titolo Titolo del mastro Mastro
        /// </summary>
        public DataTable GetCategoriaBilancio()
        {
            return TotaliBilancio(" and PianoContiFin.Categoria = " + util.normalize(_categoria, "int32"));
        }

        private DataTable TotaliBilancio(string condCategoria)
        {
            string campi = "";
            foreach (string colonna in colonneImporti)
                campi += (campi == "" ? "" : ", ") + "coalesce(sum(DatiContabiliFin." + colonna + "), 0) as " + colonna;
            DataTable dt = _dataInterface.returnData(campi, "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                "DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + _mese + " and PianoContiFin.IdEnte = " + IdEnteSql() +
                " and PianoContiFin.Mastro = '" + LetteraleSql(_mastro.Trim()) + "' and PianoContiFin.Titolo = " + util.normalize(_titolo, "int32") +
                condCategoria + " and PianoContiFin.Partitaria is null", "");
            if (dt == null)
                throw new Exception("Errore nella lettura dei totali di bilancio");
            return dt;
        }

        #endregion

        #region Chiusura mensile

        /// <summary>
        /// Chiude il mese precedente a Mese e apre Mese: i dati contabili dei capitoli
        /// (DatiContabiliFin) e i riepiloghi (DatiRiepilogoFin) dell'ente nel mese chiuso sono
        /// riportati nel nuovo mese, che parte dai valori progressivi del precedente, e
        /// UltimoMeseChiuso dell'esercizio diventa il mese chiuso. Gennaio non si apre (e' il primo
        /// mese dell'esercizio) e un mese gia' creato non si ricrea.
        /// </summary>
        public void ChiusuraeAperturaMensileConsuntivo()
        {
            bool seLock = false;
            XDocument xDoc = null;
            try
            {
                if (_esercizio == 0 || string.IsNullOrEmpty(_idEnte))
                    throw new Exception("Valorizzare l'esercizio di riferimento e l'identificativo dell'Ente");
                if (_mese == 1)
                    throw new Exception("Impossibile aprire il mese contabile di Gennaio, mese già aperto");
                if (_mese < 1 || _mese > 12)
                    throw new Exception("Mese contabile " + _mese + " non valido");

                int meseChiuso = _mese - 1;
                string idEnte = IdEnteSql();
                string daCapitoli = "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin";

                DataTable dt = _dataInterface.returnData("count(*) as Righe", daCapitoli,
                    "DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + _mese + " and PianoContiFin.IdEnte = " + idEnte, "");
                if (Convert.ToInt32(dt.Rows[0]["Righe"]) > 0)
                    throw new Exception("Mese in apertura già creato");
                dt = _dataInterface.returnData("count(*) as Righe", daCapitoli,
                    "DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + meseChiuso + " and PianoContiFin.IdEnte = " + idEnte, "");
                if (Convert.ToInt32(dt.Rows[0]["Righe"]) == 0)
                    throw new Exception("Mese precedente non ancora aperto");

                string importi = string.Join(", ", colonneImporti);
                string importiDc = "DatiContabiliFin." + string.Join(", DatiContabiliFin.", colonneImporti);

                if (!_dataInterface.ModifyTable(xDoc, _userId, "LocXBilancio", false))
                    throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                seLock = true;

                xDoc = new XDocument(new XElement("row",
                    new XElement("table1", new XAttribute("name", "DatiContabiliFin"), new XAttribute("action", ""),
                        new XAttribute("value", "Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, SeBloccatoStanziamento, SeBloccatoStanziamentoCassa, " + importi + ")" +
                            " Select DatiContabiliFin.Esercizio, " + _mese + ", DatiContabiliFin.Mastro, DatiContabiliFin.IdPianoContiFin, DatiContabiliFin.SeBloccatoStanziamento, DatiContabiliFin.SeBloccatoStanziamentoCassa, " + importiDc +
                            " From " + daCapitoli + " Where DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + meseChiuso + " and PianoContiFin.IdEnte = " + idEnte)),
                    new XElement("table2", new XAttribute("name", "DatiRiepilogoFin"), new XAttribute("action", ""),
                        new XAttribute("value", "Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, " + importi + ")" +
                            " Select Esercizio, Mastro, " + _mese + ", IdEnte, " + importi +
                            " From DatiRiepilogoFin Where Esercizio = " + _esercizio + " and Mese = " + meseChiuso + " and IdEnte = " + idEnte)),
                    new XElement("table3", new XAttribute("name", "EsercizioContabile"), new XAttribute("action", ""),
                        new XAttribute("value", "Update EsercizioContabile set UltimoMeseChiuso = " + meseChiuso + " Where Esercizio = " + _esercizio + " and IdEnte = " + idEnte))));

                // l'ultimo comando conferma la transazione aperta dalla riserva dell'ambiente
                if (!_dataInterface.ModifyTable(xDoc, _userId, "DatiContabiliFin", false))
                    throw new Exception("Chiusura interrotta per errato aggiornamento della base dati");
                seLock = false;
            }
            catch (Exception err)
            {
                if (seLock)
                    _dataInterface.ModifyTable(xDoc, _userId, "UnlocXBilancio", false);
                throw new Exception(err.Message);
            }
        }

        #endregion

        #region Allineamento esercizio successivo

        /// <summary>
        /// Prima di riportare un movimento nell'esercizio successivo controlla che vi esistano il
        /// fornitore/corrispondente (per codice di ricerca) e le delibere (per codice delibera) a
        /// cui il movimento e' legato.
        /// </summary>
        private void AllinearesiduiCheckDatiAggiunitivi(int idMovEserPrec)
        {
            DataTable dt = _dataInterface.returnData("FornitoriCorrispondenti.CodiceRicerca", "AccertamentiImpegni inner join FornitoriCorrispondenti on FornitoriCorrispondenti.IdFornCorrisp = AccertamentiImpegni.IdFornCorrisp",
                "AccertamentiImpegni.IdAccimp = " + idMovEserPrec + " and not exists (Select Tf.IdFornCorrisp from FornitoriCorrispondenti Tf where Tf.Esercizio = " + (_esercizio + 1) +
                " and Tf.IdEnte = " + IdEnteSql() + " and Tf.CodiceRicerca = FornitoriCorrispondenti.CodiceRicerca)", "");
            if (dt == null)
                throw new Exception("Verifica dati aggiuntivi del movimento non riuscita");
            if (dt.Rows.Count > 0)
                throw new Exception("Fornitore/corrispondente " + dt.Rows[0]["CodiceRicerca"].ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));

            dt = _dataInterface.returnData("TabellaCodificaDelibere.CodiceDelibera", "DettaglioAccertamentiImpegni inner join TabellaCodificaDelibere on TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera",
                "DettaglioAccertamentiImpegni.IdAccimp = " + idMovEserPrec + " and not exists (Select Tf.Id from TabellaCodificaDelibere Tf where Tf.Esercizio = " + (_esercizio + 1) +
                " and Tf.IdEnte = " + IdEnteSql() + " and Tf.CodiceDelibera = TabellaCodificaDelibere.CodiceDelibera)", "");
            if (dt == null)
                throw new Exception("Verifica dati aggiuntivi del movimento non riuscita");
            if (dt.Rows.Count > 0)
                throw new Exception("Delibera " + dt.Rows[0]["CodiceDelibera"].ToString().Trim() + " non trovata nell'esercizio " + (_esercizio + 1));
        }

        /// <summary>
        /// Riporta i dati di stampa del movimento id dell'esercizio sul movimento collegato
        /// dell'esercizio successivo (LinkEserciziAccimp), sostituendo quelli che vi fossero; se il
        /// movimento non e' collegato non fa nulla.
        /// </summary>
        public void AllineaDatiStampaMovimentoNuovoEsercizio(int id)
        {
            DataTable dtLink = _dataInterface.returnData("distinct IdAccimpNew", "LinkEserciziAccimp",
                "IdAccimpPrec = " + id + " and EsercizioPrec = " + _esercizio + " and EsercizioNew = " + (_esercizio + 1) + " and IdAccimpNew is not null", "");
            if (dtLink == null || dtLink.Rows.Count == 0)
                return;
            DataTable dtStampa = _dataInterface.returnData("IdDatiStampaMovimenti", "DatiStampaMovimenti", "IdAccImp = " + id, "");
            if (dtStampa == null || dtStampa.Rows.Count == 0)
                return;

            XElement row = new XElement("row");
            int k = 1;
            foreach (DataRow link in dtLink.Rows)
            {
                int idNew = Convert.ToInt32(link["IdAccimpNew"]);
                row.Add(new XElement("table" + k++, new XAttribute("name", "DatiStampaMovimenti"), new XAttribute("action", ""),
                    new XAttribute("value", "Delete from DatiStampaMovimenti where IdAccImp = " + idNew)));
                row.Add(new XElement("table" + k++, new XAttribute("name", "DatiStampaMovimenti"), new XAttribute("action", ""),
                    new XAttribute("value", "Insert into DatiStampaMovimenti (IdAccImp, DenominazioneForn, IndirizzoForn, CapLocalitaForn, DatiPagamento, Note)" +
                        " Select " + idNew + ", DenominazioneForn, IndirizzoForn, CapLocalitaForn, DatiPagamento, Note from DatiStampaMovimenti where IdDatiStampaMovimenti = " +
                        Convert.ToInt32(dtStampa.Rows[0]["IdDatiStampaMovimenti"]))));
            }
            if (!_dataInterface.ModifyTable(new XDocument(row), _userId, "DatiStampaMovimenti", false))
                throw new Exception("Errore nell'allineamento dei dati di stampa nell'esercizio " + (_esercizio + 1));
        }

        #endregion

        #region supporto

        // l'ente va nel testo SQL come numero: un valore non numerico e' rifiutato
        private string IdEnteSql()
        {
            long id;
            if (!long.TryParse((_idEnte ?? "").Trim(), out id))
                throw new Exception("Identificativo dell'Ente non valido");
            return id.ToString();
        }

        private static int Intero(object valore)
        {
            return valore == DBNull.Value ? 0 : Convert.ToInt32(valore);
        }

        private static decimal Importo(object valore)
        {
            return valore == DBNull.Value ? 0 : Convert.ToDecimal(valore);
        }

        #endregion
    }
}
