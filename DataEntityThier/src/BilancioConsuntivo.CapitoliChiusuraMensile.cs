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
            string t = (testo ?? "").Trim();
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@IdEnte", IdEnteParametro() },
                { "@Inizio", t + "%" }, { "@Contiene", "%" + t + "%" } };
            string where = "PianoContiFin.Esercizio = @Esercizio and PianoContiFin.IdEnte = @IdEnte" +
                " and ((rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice) like @Inizio or PianoContiFin.Codice like @Inizio" +
                " or PianoContiFin.DescrizioneBreve like @Contiene or PianoContiFin.Descrizione like @Contiene)";
            if (soloCapitoli)
                where += " and PianoContiFin.Capitolo is not null";
            if (_mastro.Trim() != "")
            {
                where += " and PianoContiFin.Mastro = @Mastro";
                parametri.Add("@Mastro", _mastro.Trim());
            }
            _listCapitoli = LeggiCapitoli(where, parametri);
        }

        /// <summary>
        /// Carica in ListCapitoli il capitolo Mastro + Codice dell'esercizio e dell'ente con gli
        /// importi del Mese (lista vuota se non esiste).
        /// </summary>
        public void GetVoceBilancioByPianoConti()
        {
            _listCapitoli = LeggiCapitoli("PianoContiFin.Esercizio = @Esercizio and PianoContiFin.IdEnte = @IdEnte and PianoContiFin.Mastro = @Mastro and PianoContiFin.Codice = @Codice",
                new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@IdEnte", IdEnteParametro() }, { "@Mastro", _mastro.Trim() }, { "@Codice", _codice.Trim() } });
        }

        // parametri: i valori della condizione; @Mese lo aggiunge la lettura
        private List<EntityCapitolo> LeggiCapitoli(string where, Dictionary<string, object> parametri)
        {
            parametri.Add("@Mese", _mese);
            List<EntityCapitolo> lista = new List<EntityCapitolo>();
            DataTable dt = _dataInterface.returnData("PianoContiFin.*, DatiContabiliFin.IdDatiContabiliFin as IdDatiContabili, DatiContabiliFin.Mese as MeseDati, " +
                "DatiContabiliFin.SeBloccatoStanziamento, DatiContabiliFin.SeBloccatoStanziamentoCassa, DatiContabiliFin." + string.Join(", DatiContabiliFin.", colonneImporti),
                "PianoContiFin left join DatiContabiliFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and DatiContabiliFin.Mese = @Mese",
                where, "PianoContiFin.Mastro, PianoContiFin.Codice", parametri);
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
                "Par.IdPianoContiFin = @IdPianoContiFin and Par.Partitaria is not null", "", new Dictionary<string, object> { { "@IdPianoContiFin", id } });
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
            return TotaliBilancio("", null);
        }

        /// <summary>
        /// Totali del Mese per la categoria Categoria del titolo Titolo del mastro Mastro
        /// </summary>
        public DataTable GetCategoriaBilancio()
        {
            return TotaliBilancio(" and PianoContiFin.Categoria = @Categoria", util.valoreParametro(_categoria, "int32"));
        }

        // categoria: il valore di @Categoria in condCategoria
        private DataTable TotaliBilancio(string condCategoria, object categoria)
        {
            string campi = "";
            foreach (string colonna in colonneImporti)
                campi += (campi == "" ? "" : ", ") + "coalesce(sum(DatiContabiliFin." + colonna + "), 0) as " + colonna;
            DataTable dt = _dataInterface.returnData(campi, "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                "DatiContabiliFin.Esercizio = @Esercizio and DatiContabiliFin.Mese = @Mese and PianoContiFin.IdEnte = @IdEnte" +
                " and PianoContiFin.Mastro = @Mastro and PianoContiFin.Titolo = @Titolo" + condCategoria + " and PianoContiFin.Partitaria is null", "",
                new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@Mese", _mese }, { "@IdEnte", IdEnteParametro() }, { "@Mastro", _mastro.Trim() },
                    { "@Titolo", util.valoreParametro(_titolo, "int32") }, { "@Categoria", categoria } });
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
                int idEnte = IdEnteParametro();
                Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", _esercizio }, { "@Mese", _mese }, { "@MeseChiuso", meseChiuso }, { "@IdEnte", idEnte } };
                string daCapitoli = "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin";

                DataTable dt = _dataInterface.returnData("count(*) as Righe", daCapitoli,
                    "DatiContabiliFin.Esercizio = @Esercizio and DatiContabiliFin.Mese = @Mese and PianoContiFin.IdEnte = @IdEnte", "", parametri);
                if (Convert.ToInt32(dt.Rows[0]["Righe"]) > 0)
                    throw new Exception("Mese in apertura già creato");
                dt = _dataInterface.returnData("count(*) as Righe", daCapitoli,
                    "DatiContabiliFin.Esercizio = @Esercizio and DatiContabiliFin.Mese = @MeseChiuso and PianoContiFin.IdEnte = @IdEnte", "", parametri);
                if (Convert.ToInt32(dt.Rows[0]["Righe"]) == 0)
                    throw new Exception("Mese precedente non ancora aperto");

                string importi = string.Join(", ", colonneImporti);
                string importiDc = "DatiContabiliFin." + string.Join(", DatiContabiliFin.", colonneImporti);

                if (!_dataInterface.ModifyTable(xDoc, _userId, "LocXBilancio", false))
                    throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                seLock = true;

                // gli stessi valori per i comandi della chiusura
                XElement[] valori = { util.Parametro("@Esercizio", _esercizio), util.Parametro("@Mese", _mese), util.Parametro("@MeseChiuso", meseChiuso), util.Parametro("@IdEnte", idEnte) };
                xDoc = new XDocument(new XElement("row",
                    util.Comando(1, "DatiContabiliFin", "Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, SeBloccatoStanziamento, SeBloccatoStanziamentoCassa, " + importi + ")" +
                        " Select DatiContabiliFin.Esercizio, @Mese, DatiContabiliFin.Mastro, DatiContabiliFin.IdPianoContiFin, DatiContabiliFin.SeBloccatoStanziamento, DatiContabiliFin.SeBloccatoStanziamentoCassa, " + importiDc +
                        " From " + daCapitoli + " Where DatiContabiliFin.Esercizio = @Esercizio and DatiContabiliFin.Mese = @MeseChiuso and PianoContiFin.IdEnte = @IdEnte", valori),
                    util.Comando(2, "DatiRiepilogoFin", "Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, " + importi + ")" +
                        " Select Esercizio, Mastro, @Mese, IdEnte, " + importi +
                        " From DatiRiepilogoFin Where Esercizio = @Esercizio and Mese = @MeseChiuso and IdEnte = @IdEnte", valori),
                    util.Comando(3, "EsercizioContabile", "Update EsercizioContabile set UltimoMeseChiuso = @MeseChiuso Where Esercizio = @Esercizio and IdEnte = @IdEnte", valori),
                    new XElement("table4", new XAttribute("name", "LockEnvironment"), new XAttribute("action", ""),
                        new XAttribute("value", "Update LockEnvironment set Item = 'u'"))));

                // il comando conferma la transazione aperta dalla riserva dell'ambiente, che torna libero ('u')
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
            Dictionary<string, object> parametri = new Dictionary<string, object> { { "@IdAccImp", idMovEserPrec }, { "@EsercizioNuovo", _esercizio + 1 }, { "@IdEnte", IdEnteParametro() } };
            DataTable dt = _dataInterface.returnData("FornitoriCorrispondenti.CodiceRicerca", "AccertamentiImpegni inner join FornitoriCorrispondenti on FornitoriCorrispondenti.IdFornCorrisp = AccertamentiImpegni.IdFornCorrisp",
                "AccertamentiImpegni.IdAccimp = @IdAccImp and not exists (Select Tf.IdFornCorrisp from FornitoriCorrispondenti Tf where Tf.Esercizio = @EsercizioNuovo" +
                " and Tf.IdEnte = @IdEnte and Tf.CodiceRicerca = FornitoriCorrispondenti.CodiceRicerca)", "", parametri);
            if (dt == null)
                throw new Exception("Verifica dati aggiuntivi del movimento non riuscita");
            if (dt.Rows.Count > 0)
                throw new Exception("Fornitore/corrispondente " + dt.Rows[0]["CodiceRicerca"].ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));

            dt = _dataInterface.returnData("TabellaCodificaDelibere.CodiceDelibera", "DettaglioAccertamentiImpegni inner join TabellaCodificaDelibere on TabellaCodificaDelibere.Id = DettaglioAccertamentiImpegni.IdCodificaDelibera",
                "DettaglioAccertamentiImpegni.IdAccimp = @IdAccImp and not exists (Select Tf.Id from TabellaCodificaDelibere Tf where Tf.Esercizio = @EsercizioNuovo" +
                " and Tf.IdEnte = @IdEnte and Tf.CodiceDelibera = TabellaCodificaDelibere.CodiceDelibera)", "", parametri);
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
                "IdAccimpPrec = @IdAccImp and EsercizioPrec = @Esercizio and EsercizioNew = @EsercizioNuovo and IdAccimpNew is not null", "",
                new Dictionary<string, object> { { "@IdAccImp", id }, { "@Esercizio", _esercizio }, { "@EsercizioNuovo", _esercizio + 1 } });
            if (dtLink == null || dtLink.Rows.Count == 0)
                return;
            DataTable dtStampa = _dataInterface.returnData("IdDatiStampaMovimenti", "DatiStampaMovimenti", "IdAccImp = @IdAccImp", "", new Dictionary<string, object> { { "@IdAccImp", id } });
            if (dtStampa == null || dtStampa.Rows.Count == 0)
                return;

            XElement row = new XElement("row");
            int k = 1;
            foreach (DataRow link in dtLink.Rows)
            {
                XElement idNew = util.Parametro("@IdAccImpNew", Convert.ToInt32(link["IdAccimpNew"]));
                row.Add(util.Comando(k++, "DatiStampaMovimenti", "Delete from DatiStampaMovimenti where IdAccImp = @IdAccImpNew", idNew));
                row.Add(util.Comando(k++, "DatiStampaMovimenti", "Insert into DatiStampaMovimenti (IdAccImp, DenominazioneForn, IndirizzoForn, CapLocalitaForn, DatiPagamento, Note)" +
                    " Select @IdAccImpNew, DenominazioneForn, IndirizzoForn, CapLocalitaForn, DatiPagamento, Note from DatiStampaMovimenti where IdDatiStampaMovimenti = @IdDatiStampaMovimenti",
                    idNew, util.Parametro("@IdDatiStampaMovimenti", Convert.ToInt32(dtStampa.Rows[0]["IdDatiStampaMovimenti"]))));
            }
            if (!_dataInterface.ModifyTable(new XDocument(row), _userId, "DatiStampaMovimenti", false))
                throw new Exception("Errore nell'allineamento dei dati di stampa nell'esercizio " + (_esercizio + 1));
        }

        #endregion

        #region supporto

        // l'ente va nei parametri come numero: un valore non numerico e' rifiutato
        private int IdEnteParametro()
        {
            int id;
            if (!int.TryParse((_idEnte ?? "").Trim(), out id))
                throw new Exception("Identificativo dell'Ente non valido");
            return id;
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
