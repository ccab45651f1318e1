-- GarviZo: schema del database SQL Server (tabelle, viste, funzioni) ricavato da cio' che il
-- codice legge e scrive. Batch separati da GO; nessun vincolo oltre le chiavi primarie.
-- Le tabelle con INSERT posizionali (insert into T values (...) senza elenco colonne, o
-- insert into T select ...) hanno esattamente le colonne scritte, nell'ordine del codice;
-- la chiave IDENTITY resta fuori dai valori. I dati di riferimento sono in GarviZoDati.sql.

-- ============================================================================================
-- Sicurezza, sessione e sistema
-- ============================================================================================

-- Utenti.cs: insert posizionale di 12 valori, UserId da Select NewId(); password come hash PBKDF2 con sale
CREATE TABLE Utenti (
    UserId uniqueidentifier NOT NULL PRIMARY KEY,
    UserName nvarchar(256) NOT NULL,
    Password nvarchar(128) NOT NULL,
    Cognome nvarchar(100) NULL,
    Nome nvarchar(100) NULL,
    Email nvarchar(256) NULL,
    PasswordDomanda nvarchar(256) NULL,
    PasswordRisposta nvarchar(256) NULL,
    UtenteBloccato bit NOT NULL DEFAULT 0,
    DataCreazione datetime NULL,
    UltimaModificaPassword datetime NULL,
    UltimoBloccoUtente datetime NULL
)
GO

-- Ruoli: administrator, guest e ruoli ordinari (LoweredRoleName); mai scritta dal programma
CREATE TABLE Roles (
    RoleId uniqueidentifier NOT NULL PRIMARY KEY,
    RoleName nvarchar(256) NOT NULL,
    LoweredRoleName nvarchar(256) NOT NULL
)
GO

-- Utenti.cs: insert posizionale UserId, RoleId (un ruolo per utente)
CREATE TABLE UsersInRoles (
    UserId uniqueidentifier NOT NULL,
    RoleId uniqueidentifier NOT NULL,
    PRIMARY KEY (UserId, RoleId)
)
GO

-- DatiEnte.cs: insert posizionale IdUtente, IdEnte
CREATE TABLE UtentiEnte (
    IdUtentiEnte int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdUtente uniqueidentifier NOT NULL,
    IdEnte int NOT NULL
)
GO

-- SetLevelSecurityUserbyFunction.cs: Descrizione e' la chiave di LevelSecurityUser
CREATE TABLE TabellaFunzioniProcedura (
    IdFunzione int NOT NULL PRIMARY KEY,
    Descrizione nvarchar(100) NOT NULL
)
GO

-- Utenti.cs: insert posizionale IdFunzione, UserId, AbilitatoScrittura, IdEnte
CREATE TABLE LinkUserFunzioni (
    IdLinkFunzioni int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdFunzione int NOT NULL,
    UserId uniqueidentifier NOT NULL,
    AbilitatoScrittura bit NOT NULL DEFAULT 0,
    IdEnte int NULL
)
GO

-- LockEnvironment.cs: una sola riga, il cui blocco in transazione fa da mutex
CREATE TABLE LockEnvironment (
    Item nchar(1) NULL
)
GO

-- ModifyTable.cs: Insert into LogOperazioni values(@idUtente,@dataOperazione,@tipoOperazione,@comando,@idEnte)
CREATE TABLE LogOperazioni (
    IdLogOperazione int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdUtente uniqueidentifier NULL,
    DataOperazione datetime NULL,
    TipoOperazione nchar(1) NULL,
    Comando nvarchar(max) NULL,
    IdEnte int NULL
)
GO

-- DatiEnte.cs: insert posizionale di 14 valori
CREATE TABLE DatiEnte (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Codice nvarchar(10) NULL,
    RagioneSociale nvarchar(200) NULL,
    Indirizzo nvarchar(200) NULL,
    Cap nvarchar(5) NULL,
    Citta nvarchar(100) NULL,
    Provincia nvarchar(2) NULL,
    CodiceFiscale nvarchar(16) NULL,
    PartitaIVA nvarchar(11) NULL,
    CodiceIpa nvarchar(20) NULL,
    Email nvarchar(256) NULL,
    PEC nvarchar(256) NULL,
    AcronimoIPA nvarchar(20) NULL,
    SeSedeCentrale bit NOT NULL DEFAULT 0,
    IntestazioneStampa nvarchar(500) NULL
)
GO

-- GestioneEsercizi.cs: insert posizionale di 16 valori; DataChiusura valorizzata = anno chiuso
CREATE TABLE EsercizioContabile (
    Esercizio int NOT NULL,
    IdEnte int NOT NULL,
    DataApertura datetime NULL,
    DataChiusura datetime NULL,
    SeConsolidato bit NOT NULL DEFAULT 0,
    DataConsolidamento datetime NULL,
    UltimoMeseChiuso int NOT NULL DEFAULT 0,
    UltimoGiornoChiuso datetime NULL,
    UltimoAccertamentoProvv int NOT NULL DEFAULT 0,
    UltimoAccertamentoDef int NOT NULL DEFAULT 0,
    UltimaLiquidazioneEntrata int NOT NULL DEFAULT 0,
    UltimaReversale int NOT NULL DEFAULT 0,
    UltimoImpegnoProvv int NOT NULL DEFAULT 0,
    UltimoImpegnoDef int NOT NULL DEFAULT 0,
    UltimaLiquidazioneUscita int NOT NULL DEFAULT 0,
    UltimoMandato int NOT NULL DEFAULT 0,
    PRIMARY KEY (Esercizio, IdEnte)
)
GO

-- ============================================================================================
-- Tabelle di base (tabelle.cs; copiate all'apertura del nuovo anno da AperturaNuovoAnno.cs)
-- ============================================================================================

CREATE TABLE TabellaCategorieFornCorrisp (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Categoria nvarchar(10) NULL,
    Esercizio int NULL,
    Descrizione nvarchar(100) NULL,
    IdEnte int NULL,
    SeAssociatoIscritti bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE TabellaModalitaPagRisc (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Codice nvarchar(10) NULL,
    Esercizio int NULL,
    Descrizione nvarchar(100) NULL,
    SePagamenti bit NOT NULL DEFAULT 0,
    SeRiscossioni bit NOT NULL DEFAULT 0,
    IdEnte int NULL
)
GO

-- Il codice (IdFormePagamento) si ripete ogni anno e per ogni ente
CREATE TABLE TabellaFormePagamento (
    IdFormePagamento nvarchar(5) NOT NULL,
    Esercizio int NOT NULL,
    Descrizione nvarchar(100) NULL,
    IdEnte int NOT NULL,
    SeAttiva bit NOT NULL DEFAULT 0,
    SePredefinita bit NOT NULL DEFAULT 0,
    PRIMARY KEY (IdFormePagamento, Esercizio, IdEnte)
)
GO

CREATE TABLE TabellaRitenuteFiscali (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodiceRitenuta nvarchar(10) NULL,
    Esercizio int NULL,
    Descrizione nvarchar(100) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE TabellaCausali770CU (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodiceCausale nvarchar(10) NULL,
    Esercizio int NULL,
    CausaleModello nvarchar(10) NULL,
    Descrizione nvarchar(200) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE TabellaCodificaDelibere (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodiceDelibera nvarchar(10) NULL,
    Esercizio int NULL,
    Descrizione nvarchar(100) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE TabellaBanche (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodiceAbi nvarchar(5) NULL,
    CodiceCab nvarchar(5) NULL,
    Descrizione nvarchar(100) NULL
)
GO

-- Aggiornata e cancellata per le cinque colonne della chiave
CREATE TABLE TabellaFirmeMovimenti (
    Esercizio int NOT NULL,
    IdEnte int NOT NULL,
    TipoMovimento nvarchar(2) NOT NULL,
    DataAttivazione datetime NOT NULL,
    DataDisattivazione datetime NOT NULL,
    Intestazione1 nvarchar(100) NULL,
    Firma1 nvarchar(100) NULL,
    Intestazione2 nvarchar(100) NULL,
    Firma2 nvarchar(100) NULL,
    PRIMARY KEY (Esercizio, IdEnte, TipoMovimento, DataAttivazione, DataDisattivazione)
)
GO

CREATE TABLE TabellaAliquoteIVA (
    IdIVA int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DataDecorrenza datetime NOT NULL,
    DataTermine datetime NOT NULL,
    Aliquota decimal(5,2) NOT NULL,
    SeSplitIVA bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE TabellaAliquotePercentuale (
    IdPercentuale int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DataDecorrenza datetime NOT NULL,
    DataTermine datetime NOT NULL,
    Aliquota decimal(5,2) NOT NULL
)
GO

CREATE TABLE TabellaAliquoteRitenutaFiscale (
    IdRitenutaFisc int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DataDecorrenza datetime NOT NULL,
    DataTermine datetime NOT NULL,
    Aliquota decimal(5,2) NOT NULL
)
GO

-- Codici catastali (Provincia EE per gli stati esteri)
CREATE TABLE Belfiore (
    Catastale nvarchar(4) NOT NULL PRIMARY KEY,
    Comune nvarchar(100) NULL,
    Provincia nvarchar(2) NULL
)
GO

CREATE TABLE TabDefModelliWord (
    IdModelli int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CodiceModello nvarchar(50) NULL,
    PathNameModello nvarchar(260) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE TipoIndirizzi (
    CodiceIndirizzo nvarchar(5) NOT NULL PRIMARY KEY,
    Descrizione nvarchar(50) NULL
)
GO

-- ============================================================================================
-- Anagrafiche, fornitori/corrispondenti, albo fornitori
-- ============================================================================================

-- AnagraficaPersona.cs (insert con elenco colonne), AperturaNuovoAnno.cs (copia posizionale di 13)
CREATE TABLE AnagraficaPersona (
    IdAnagrafica int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Cognome nvarchar(100) NULL,
    Nome nvarchar(100) NULL,
    DenominazioneAna nvarchar(200) NULL,
    SePersonaFisica bit NOT NULL DEFAULT 0,
    CodiceFiscale nvarchar(16) NULL,
    Sesso nchar(1) NULL,
    DataNascita date NULL,
    ComuneNascita nvarchar(100) NULL,
    ProvinciaNascita nvarchar(2) NULL,
    BelfioreNascita nvarchar(4) NULL,
    IdEnte int NULL,
    DummyRifOldDorlaTra int NULL,
    Esercizio int NULL
)
GO

-- La chiave e' l'IdAnagrafica della persona
CREATE TABLE Contatti (
    IdAnagraficaCnt int NOT NULL PRIMARY KEY,
    email nvarchar(256) NULL,
    pec nvarchar(256) NULL
)
GO

-- Insert posizionale con le colonne della griglia indirizzi, in quest'ordine
CREATE TABLE Indirizzi (
    Progressivo int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdAnagrafica int NOT NULL,
    CodiceIndirizzo nvarchar(5) NULL,
    Denominazione nvarchar(200) NULL,
    NumeroCivico nvarchar(10) NULL,
    Lettera nvarchar(5) NULL,
    Kma nvarchar(10) NULL,
    Kmb nvarchar(10) NULL,
    Palazzina nvarchar(10) NULL,
    Scala nvarchar(10) NULL,
    Piano nvarchar(10) NULL,
    Interno nvarchar(10) NULL,
    CAP nvarchar(5) NULL,
    Comune nvarchar(100) NULL,
    Provincia nvarchar(2) NULL,
    CodiceBelfiore nvarchar(4) NULL,
    Frazione nvarchar(100) NULL,
    Presso nvarchar(100) NULL,
    Telefono nvarchar(30) NULL,
    Fax nvarchar(30) NULL,
    CodiceCircoscrizione nvarchar(10) NULL
)
GO

-- FornitoriCorrispondenti.cs (insert con 27 colonne), AperturaNuovoAnno.cs (copia posizionale di 28).
-- Senza Denominazione e CodiceFiscale: le query le prendono non qualificate da ViewFornitoriCorrisp.
CREATE TABLE FornitoriCorrispondenti (
    IdFornCorrisp int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NOT NULL,
    IdCategoriaFornCorrisp int NOT NULL,
    Codice int NULL,
    IdAnagraficaPersona int NULL,
    [IdModalitàPagamento] int NULL,
    [IdModalitàRiscossione] int NULL,
    [ModalitàPagamento] nvarchar(200) NULL,
    [ModalitàRiscossione] nvarchar(200) NULL,
    IdRitenuteFiscali int NULL,
    Idcausali770CU int NULL,
    SeSoggettoRitenutaFiscale bit NOT NULL DEFAULT 0,
    SeSoggetto770CU bit NOT NULL DEFAULT 0,
    SeSoggettoIVA bit NOT NULL DEFAULT 0,
    SeSoggettoContributoPrev bit NOT NULL DEFAULT 0,
    IdTabellaBanche int NULL,
    CodiceAbi nvarchar(5) NULL,
    CodiceCab nvarchar(5) NULL,
    ContoCorrente nvarchar(20) NULL,
    Cin nvarchar(1) NULL,
    PiazzaCC nvarchar(50) NULL,
    PartitaIVA nvarchar(16) NULL,
    [CodiceAttivitàIVA] nvarchar(10) NULL,
    IdEnte int NOT NULL,
    CodiceRicerca nvarchar(20) NULL,
    IBAN nvarchar(34) NULL,
    Note nvarchar(500) NULL,
    IdAnagraficaTiIscritti int NULL,
    IdPercentuale int NULL
)
GO

-- AlboFornitori.cs: insert posizionale di 27 valori
CREATE TABLE AlboFornitori (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Rappresentante nvarchar(200) NULL,
    DataNascitaRapp datetime NULL,
    LuogoNascitaRapp nvarchar(100) NULL,
    RagioneSociale nvarchar(200) NULL,
    SeCategoriaFornitori bit NOT NULL DEFAULT 0,
    SeCategoriaConsulenti bit NOT NULL DEFAULT 0,
    CategorieMerceologiche nvarchar(max) NULL,
    SedeLegale nvarchar(200) NULL,
    Indirizzo nvarchar(200) NULL,
    CAP nvarchar(5) NULL,
    Provincia nvarchar(2) NULL,
    CodiceFiscale nvarchar(16) NULL,
    PartitaIVA nvarchar(11) NULL,
    Telefono nvarchar(30) NULL,
    Fax nvarchar(30) NULL,
    PostaElettronica nvarchar(256) NULL,
    PEC nvarchar(256) NULL,
    Banca nvarchar(100) NULL,
    Filiale nvarchar(100) NULL,
    IBAN nvarchar(34) NULL,
    DataDocumento datetime NULL,
    CodiceUnivocoCoge nvarchar(50) NULL,
    DocumentoAssociato nvarchar(260) NULL,
    HASHDocumento nvarchar(40) NULL,
    DataIscrizione datetime NULL,
    DataSospensione datetime NULL,
    DataCancellazione datetime NULL
)
GO

-- ============================================================================================
-- Bilancio: piano dei conti finanziario, dati contabili, varianti, piano economico-patrimoniale
-- ============================================================================================

-- PianoContiFin.cs: insert posizionale di 10 valori; senza colonna Mese
CREATE TABLE PianoContiFin (
    IdPianoContiFin int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    Mastro nvarchar(2) NULL,
    Codice nvarchar(20) NULL,
    Descrizione nvarchar(200) NULL,
    DescrizioneBreve nvarchar(100) NULL,
    Titolo int NULL,
    Categoria int NULL,
    Capitolo int NULL,
    Partitaria int NULL,
    IdEnte int NULL
)
GO

-- PianoContiFin.cs: insert posizionale di 23 valori, una riga per capitolo e mese (0 = previsione);
-- senza IdEnte e Codice
CREATE TABLE DatiContabiliFin (
    IdDatiContabiliFin int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    Mese int NULL,
    Mastro nvarchar(2) NULL,
    IdPianoContiFin int NULL,
    SeBloccatoStanziamento bit NOT NULL DEFAULT 0,
    PrevisioniIniziali decimal(18,2) NOT NULL DEFAULT 0,
    [VariazioniPrevisioniPiù] decimal(18,2) NOT NULL DEFAULT 0,
    VariazioniPrevisioniMeno decimal(18,2) NOT NULL DEFAULT 0,
    MovimentiStanziatiProvv decimal(18,2) NOT NULL DEFAULT 0,
    MovimentiStanziatiDef decimal(18,2) NOT NULL DEFAULT 0,
    Liquidazioni decimal(18,2) NOT NULL DEFAULT 0,
    Ordinativi decimal(18,2) NOT NULL DEFAULT 0,
    InizialeResidui decimal(18,2) NOT NULL DEFAULT 0,
    StanziatoResiduiDef decimal(18,2) NOT NULL DEFAULT 0,
    MaggioriResidui decimal(18,2) NOT NULL DEFAULT 0,
    MinoriResidui decimal(18,2) NOT NULL DEFAULT 0,
    LiquidatoResidui decimal(18,2) NOT NULL DEFAULT 0,
    OrdinatoResidui decimal(18,2) NOT NULL DEFAULT 0,
    PrevisioniInizialiCassa decimal(18,2) NOT NULL DEFAULT 0,
    [VariazioniPrevisioniCassaPiù] decimal(18,2) NOT NULL DEFAULT 0,
    VariazioniPrevisioniCassaMeno decimal(18,2) NOT NULL DEFAULT 0,
    OrdinatoCassa decimal(18,2) NOT NULL DEFAULT 0,
    SeBloccatoStanziamentoCassa bit NOT NULL DEFAULT 0
)
GO

-- Totali per anno, ente, mastro (E/U) e mese: il programma li aggiorna soltanto
CREATE TABLE DatiRiepilogoFin (
    IdDatiRiepilogoFin int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    Mastro nvarchar(2) NULL,
    Mese int NULL,
    PrevisioniIniziali decimal(18,2) NOT NULL DEFAULT 0,
    [VariazioniPrevisioniPiù] decimal(18,2) NOT NULL DEFAULT 0,
    VariazioniPrevisioniMeno decimal(18,2) NOT NULL DEFAULT 0,
    MovimentiStanziatiProvv decimal(18,2) NOT NULL DEFAULT 0,
    MovimentiStanziatiDef decimal(18,2) NOT NULL DEFAULT 0,
    Liquidazioni decimal(18,2) NOT NULL DEFAULT 0,
    Ordinativi decimal(18,2) NOT NULL DEFAULT 0,
    InizialeResidui decimal(18,2) NOT NULL DEFAULT 0,
    StanziatoResiduiDef decimal(18,2) NOT NULL DEFAULT 0,
    MaggioriResidui decimal(18,2) NOT NULL DEFAULT 0,
    MinoriResidui decimal(18,2) NOT NULL DEFAULT 0,
    LiquidatoResidui decimal(18,2) NOT NULL DEFAULT 0,
    OrdinatoResidui decimal(18,2) NOT NULL DEFAULT 0,
    PrevisioniInizialiCassa decimal(18,2) NOT NULL DEFAULT 0,
    [VariazioniPrevisioniCassaPiù] decimal(18,2) NOT NULL DEFAULT 0,
    VariazioniPrevisioniCassaMeno decimal(18,2) NOT NULL DEFAULT 0,
    OrdinatoCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdEnte int NULL
)
GO

-- VariantialBilancio.cs: insert con elenco di 13 colonne
CREATE TABLE TestaVariantiBilancio (
    IdVarianteBil int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    DataVariante datetime NULL,
    MeseConsolidamento int NULL,
    Note nvarchar(max) NULL,
    [EntrateCompVarPiù] decimal(18,2) NOT NULL DEFAULT 0,
    EntrateCompVarMeno decimal(18,2) NOT NULL DEFAULT 0,
    [EntrateCassaVarPiù] decimal(18,2) NOT NULL DEFAULT 0,
    EntrateCassaVarMeno decimal(18,2) NOT NULL DEFAULT 0,
    [UsciteCompVarPiù] decimal(18,2) NOT NULL DEFAULT 0,
    UsciteCompVarMeno decimal(18,2) NOT NULL DEFAULT 0,
    [UsciteCassaVarPiù] decimal(18,2) NOT NULL DEFAULT 0,
    UsciteCassaVarMeno decimal(18,2) NOT NULL DEFAULT 0,
    IdEnte int NULL,
    DataConsolidamento datetime NULL,
    IdCodificaDelibera int NULL,
    NumeroDelibera int NULL,
    DataDelibera datetime NULL
)
GO

-- VariantialBilancio.cs: insert posizionale di 8 valori; senza PrevisioniIniziali* e VariazioniPrevisioni*
CREATE TABLE DettaglioVariantiBilancio (
    IdDettVarianteBil int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdVarianteBil int NULL,
    IdPianoContiFin int NULL,
    [CompetenzaPiù] decimal(18,2) NOT NULL DEFAULT 0,
    CompetenzaMeno decimal(18,2) NOT NULL DEFAULT 0,
    [CassaPiù] decimal(18,2) NOT NULL DEFAULT 0,
    CassaMeno decimal(18,2) NOT NULL DEFAULT 0,
    PrevisioniCompetenza decimal(18,2) NOT NULL DEFAULT 0,
    PrevisioniCassa decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- PianoContiEconomicoStatoPatrimoniale.cs: insert posizionale di 9 valori
CREATE TABLE PianoContiPatrEcon (
    IdPatrEcon int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdEnte int NULL,
    CodificaConto nchar(1) NULL,
    TipoConto nvarchar(2) NULL,
    Gruppo nvarchar(5) NULL,
    Conto int NULL,
    SottoConto int NULL,
    Descrizione nvarchar(200) NULL,
    FlagStampa bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE DatiContabiliPatrimEcon (
    IdDettContabilePatrEcon int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdPatrEcon int NULL,
    Esercizio int NULL,
    ImpoEsercizioPrec decimal(18,2) NOT NULL DEFAULT 0,
    ImpoEsercizioAtt decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- IdFormePagamento e' il codice della forma di pagamento
CREATE TABLE LnkPianoContiPatrEconFin (
    IdLnkPatrEcon int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdPatrEcon int NULL,
    IdPianoContiFin int NULL,
    IdPatrimEcon int NULL,
    IdFormePagamento nvarchar(5) NULL,
    Formula nvarchar(50) NULL,
    Segno nchar(1) NULL
)
GO

CREATE TABLE LinkPianoContiFinCodiceRitenuta (
    IdLinkCodiceRitenuta int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdPianoContiFin int NULL,
    IdCodiceRitenuta int NULL,
    Esercizio int NULL
)
GO

CREATE TABLE LinkPianoContiFinSplitIva (
    IdLinkSplitIva int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdPianoContiFin int NULL
)
GO

-- ============================================================================================
-- Movimenti: accertamenti/impegni, reversali/mandati, storni, provvisori
-- ============================================================================================

-- BilancioConsuntivo.7.cs (insert con 10 colonne); le copie posizionali di AperturaNuovoAnno.cs
-- e BilancioConsuntivo.2/.5.cs scrivono come 11a colonna l'esercizio di destinazione
CREATE TABLE AccertamentiImpegni (
    IdAccImp int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    DataRiaccReimp datetime NULL,
    IdFornCorrisp int NULL,
    SeChiuso bit NOT NULL DEFAULT 0,
    SeAttivoContabIscritti bit NOT NULL DEFAULT 0,
    IdAccImpProvvisorio int NULL,
    EsercizioContabile int NULL
)
GO

-- Insert posizionale di 21 valori; i capitoli sono in PianoContiEsercizioAccImp
CREATE TABLE DettaglioAccertamentiImpegni (
    IdDettAccImp int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdAccImp int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    IdDettAccImpProvvisorio int NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL,
    DummyRaiProg int NULL,
    RimanenzaCompetenza decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaPercentuale decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaIva decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaSpese decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- Esercizio e' l'anno contabile in cui il dettaglio e' imputato
CREATE TABLE PianoContiEsercizioAccImp (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdDettAccImp int NULL,
    Esercizio int NULL,
    IdPianoContiFinCompetenzaMov int NULL,
    IdPianoContiFinPercentualeCassa int NULL,
    IdPianoContiFinIva int NULL,
    IdPianoContiFinSpese int NULL,
    IdEnte int NULL
)
GO

CREATE TABLE LinkEserciziAccimp (
    IdLinkEserciziAccImp int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EsercizioPrec int NULL,
    EsercizioNew int NULL,
    IdAccimpPrec int NULL,
    IdAccimpNew int NULL,
    IdDettAccimpPrec int NULL,
    IdDettAccimpNew int NULL
)
GO

CREATE TABLE AccertamentiImpegniProvvisori (
    IdAccImpProvvisorio int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    DataRiaccReimp datetime NULL,
    IdFornCorrisp int NULL,
    SeChiuso bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE DettaglioAccertamentiImpegniProvvisori (
    IdDettAccImpProvvisorio int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdAccImpProvvisorio int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinCompetenzaMov int NULL,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinPercentualeCassa int NULL,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinIva int NULL,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinSpese int NULL,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL,
    RimanenzaCompetenza decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaPercentuale decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaIva decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaSpese decimal(18,2) NOT NULL DEFAULT 0
)
GO

-- StornoAccertamentiImpegni.cs: insert con 8 colonne
CREATE TABLE AccertamentiImpegniStorno (
    IdAccImpStorno int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    DataRiaccReimp datetime NULL,
    IdFornCorrisp int NULL,
    IdAccImp int NULL
)
GO

-- StornoAccertamentiImpegni.cs: insert posizionale di 20 valori, in quest'ordine
CREATE TABLE DettaglioAccertamentiImpegniStorno (
    IdDettAccImpStorno int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdAccImpStorno int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    IdDettAccImp int NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinCompetenzaMov int NULL,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinPercentualeCassa int NULL,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinIva int NULL,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinSpese int NULL,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL
)
GO

-- IdFormePagRisc e' il codice di TabellaFormePagamento; IdRevMandRitenuta la reversale della ritenuta
CREATE TABLE ReversaliMandati (
    IdRevMand int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    IdFormePagRisc nvarchar(5) NULL,
    IdFornCorrisp int NULL,
    IdAccImp int NULL,
    IdRevMandRitenuta int NULL
)
GO

CREATE TABLE DettaglioReversaliMandati (
    IdDettRevMand int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdRevMand int NULL,
    IdDettAccImp int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinCompetenzaMov int NULL,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinPercentualeCassa int NULL,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinIva int NULL,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinSpese int NULL,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL,
    RimanenzaCompetenza decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaPercentuale decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaIva decimal(18,2) NOT NULL DEFAULT 0,
    RimanenzaSpese decimal(18,2) NOT NULL DEFAULT 0
)
GO

CREATE TABLE ReversaliMandatiStorno (
    IdRevMandStorno int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    IdFormePagRisc nvarchar(5) NULL,
    IdFornCorrisp int NULL,
    IdRevMand int NULL,
    IdRevMandRitenutaStorno int NULL
)
GO

CREATE TABLE DettaglioReversaliMandatiStorno (
    IdDettRevMandStorno int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdRevMandStorno int NULL,
    IdDettRevMand int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinCompetenzaMov int NULL,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinPercentualeCassa int NULL,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinIva int NULL,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinSpese int NULL,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL
)
GO

CREATE TABLE ReversaliMandatiProvvisori (
    IdRevMandProvvisorio int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    TipoMovimento nvarchar(2) NULL,
    Numero int NULL,
    IdEnte int NULL,
    DataEmissione datetime NULL,
    IdFormePagRisc nvarchar(5) NULL,
    IdFornCorrisp int NULL,
    IdAccImp int NULL,
    IdRevMandRitenutaProvvisorio int NULL
)
GO

CREATE TABLE DettaglioReversaliMandatiProvvisori (
    IdDettRevMandProvvisorio int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdRevMandProvvisorio int NULL,
    IdDettAccImp int NULL,
    IdCodificaDelibera int NULL,
    DataDelibera datetime NULL,
    NumeroDelibera int NULL,
    Contratto nvarchar(100) NULL,
    Causale nvarchar(500) NULL,
    Competenza decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinCompetenzaMov int NULL,
    PercentualeCassa decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinPercentualeCassa int NULL,
    Iva decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinIva int NULL,
    Spese decimal(18,2) NOT NULL DEFAULT 0,
    IdPianoContiFinSpese int NULL,
    Totale decimal(18,2) NOT NULL DEFAULT 0,
    AliquotaPercentualeIva decimal(5,2) NULL,
    AliquotaPercentualeCassa decimal(5,2) NULL,
    AliquotaPercentualeRitenutaFiscale decimal(5,2) NULL,
    AliquotaPercentualeRitenutaPrevidenziale decimal(5,2) NULL
)
GO

-- Collegamento mandato -> reversale dello split IVA (e analoghi per storni e provvisori)
CREATE TABLE LinkMandRevSplitIVA (
    IdRevMand int NOT NULL,
    IdRevSplitIVA int NOT NULL,
    PRIMARY KEY (IdRevMand, IdRevSplitIVA)
)
GO

CREATE TABLE LinkStornoMandRevSplitIVA (
    IdRevMandStorno int NOT NULL,
    IdRevSplitIVAStorno int NOT NULL,
    PRIMARY KEY (IdRevMandStorno, IdRevSplitIVAStorno)
)
GO

CREATE TABLE LinkProvvisorioMandRevSplitIVA (
    IdRevMandProvvisorio int NOT NULL,
    IdRevMandRitenutaProvvisorioSplit int NOT NULL,
    PRIMARY KEY (IdRevMandProvvisorio, IdRevMandRitenutaProvvisorioSplit)
)
GO

-- Dati di stampa del movimento: una sola delle sei chiavi e' valorizzata
CREATE TABLE DatiStampaMovimenti (
    IdDatiStampaMovimenti int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdAccImp int NULL,
    IdAccImpProvvisorio int NULL,
    IdAccImpStorno int NULL,
    IdRevMand int NULL,
    IdRevMandProvvisorio int NULL,
    IdRevMandStorno int NULL,
    DenominazioneForn nvarchar(200) NULL,
    IndirizzoForn nvarchar(200) NULL,
    CapLocalitaForn nvarchar(200) NULL,
    DatiPagamento nvarchar(500) NULL,
    Note nvarchar(max) NULL
)
GO

-- TipoMovimento: I saldo iniziale, M movimento extracontabile
CREATE TABLE MovimentiFormePagamento (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdFormePagamento nvarchar(5) NULL,
    Esercizio int NULL,
    TipoMovimento nchar(1) NULL,
    DataMovimento datetime NULL,
    Causale nvarchar(200) NULL,
    ImportoMovimento decimal(18,2) NOT NULL DEFAULT 0,
    IdEnte int NULL
)
GO

CREATE TABLE ProvvedimentiCompensazionePartiteGiro (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdReversale int NULL,
    IdReversaleStorno int NULL,
    DataProvvedimento datetime NULL
)
GO

CREATE TABLE RiferimentoPeriodiContabIscritti (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdAccImp int NULL,
    AnnoDa int NULL,
    AnnoA int NULL,
    IdEnte int NULL
)
GO

-- ============================================================================================
-- Parametri paghe/COGE/flussi (copiati e ripuntati all'apertura del nuovo anno)
-- ============================================================================================

CREATE TABLE ParmsAnagrafica (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    matricola nvarchar(20) NULL,
    cogeFCEntrata int NULL,
    cogeFCUscita int NULL,
    cognomeContratto nvarchar(100) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE ParmsAnagraficaImportiFissi (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdAnagrafica int NULL,
    Anno int NULL,
    Mese int NULL,
    IdContoCoge int NULL,
    Importo decimal(18,2) NOT NULL DEFAULT 0,
    IdEnte int NULL
)
GO

CREATE TABLE ParmsContiCoge (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdPianoContiFin int NULL,
    livello int NULL,
    descrizioneMovimento nvarchar(200) NULL,
    IdEnte int NULL
)
GO

CREATE TABLE ParmsContiPaghe (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    contoPaghe nvarchar(20) NULL,
    Descrizione nvarchar(200) NULL,
    IdContoCoge int NULL,
    IdEnte int NULL
)
GO

CREATE TABLE FlussiDistEsatContiCoge (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Esercizio int NULL,
    IdPianoContiFin int NULL,
    livello int NULL,
    descrizioneMovimento nvarchar(200) NULL,
    riferimentoColonnaFlusso nvarchar(50) NULL,
    cogeFCEntrata int NULL,
    cogeFCUscita int NULL,
    IdEnte int NULL
)
GO

CREATE TABLE FlussiDistEsatMovimentiCoge (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IdEnte int NULL,
    Esercizio int NULL,
    progOrdinativo int NULL,
    AnnoCompetenza int NULL,
    dataGenerazioneOrdinativo datetime NULL
)
GO

-- ============================================================================================
-- Funzioni
-- ============================================================================================

-- Data come testo gg/mm/aaaa (NULL resta NULL)
CREATE FUNCTION dbo.CNV_DATA_NORMAL (@Data datetime)
RETURNS nvarchar(10)
AS
BEGIN
    RETURN CONVERT(nvarchar(10), @Data, 103)
END
GO

-- Data di nascita come testo gg/mm/aaaa per le griglie
CREATE FUNCTION dbo.CNV_DATA_WORD (@Data datetime)
RETURNS nvarchar(10)
AS
BEGIN
    RETURN CONVERT(nvarchar(10), @Data, 103)
END
GO

-- ============================================================================================
-- Viste
-- ============================================================================================

-- Anagrafica degli iscritti al collegio; senza il database degli iscritti sono le persone
-- dell'anagrafica stessa (FornitoriCorrispondenti.IdAnagraficaTiIscritti punta a IdAnagrafica)
CREATE VIEW ViewAnagraficaPersonaTiIscritti
AS
SELECT IdAnagrafica, Cognome, Nome, DenominazioneAna, SePersonaFisica, CodiceFiscale, Sesso,
       DataNascita, ComuneNascita, ProvinciaNascita, BelfioreNascita
FROM AnagraficaPersona
GO

-- Fornitori/corrispondenti con i dati della persona (anagrafica o iscritto), categoria,
-- contatti e primo indirizzo. Senza IdAnagraficaPersona, IdAnagraficaTiIscritti, Numero,
-- DataEmissione e TipoMovimento: le query li leggono non qualificati dalle tabelle in join.
CREATE VIEW ViewFornitoriCorrisp
AS
SELECT F.IdFornCorrisp, F.Esercizio, F.IdEnte, F.CodiceRicerca, F.Codice, F.IdCategoriaFornCorrisp,
       T.Categoria,
       CASE WHEN F.IdAnagraficaPersona IS NULL THEN
            CASE WHEN V.SePersonaFisica <> 0 THEN rtrim(V.Cognome) + ' ' + rtrim(V.Nome) ELSE V.DenominazioneAna END
       ELSE
            CASE WHEN A.SePersonaFisica <> 0 THEN rtrim(A.Cognome) + ' ' + rtrim(A.Nome) ELSE A.DenominazioneAna END
       END AS Denominazione,
       CASE WHEN F.IdAnagraficaPersona IS NULL THEN V.Cognome ELSE A.Cognome END AS Cognome,
       CASE WHEN F.IdAnagraficaPersona IS NULL THEN V.Nome ELSE A.Nome END AS Nome,
       CASE WHEN F.IdAnagraficaPersona IS NULL THEN V.SePersonaFisica ELSE A.SePersonaFisica END AS SePersonaFisica,
       CASE WHEN F.IdAnagraficaPersona IS NULL THEN V.CodiceFiscale ELSE A.CodiceFiscale END AS CodiceFiscale,
       F.PartitaIVA AS PartitaIva,
       F.SeSoggettoRitenutaFiscale, F.SeSoggetto770CU, F.SeSoggettoIVA, F.SeSoggettoContributoPrev,
       F.IdRitenuteFiscali, F.IdPercentuale,
       C.email, C.pec, F.Note,
       rtrim(I.Denominazione) + ' ' + rtrim(I.NumeroCivico) AS Indirizzo,
       rtrim(I.CAP) + ' ' + rtrim(I.Comune) + ' (' + rtrim(I.Provincia) + ')' AS Localita,
       F.[ModalitàPagamento], F.[ModalitàRiscossione]
FROM FornitoriCorrispondenti F
LEFT JOIN TabellaCategorieFornCorrisp T ON T.Id = F.IdCategoriaFornCorrisp
LEFT JOIN AnagraficaPersona A ON A.IdAnagrafica = F.IdAnagraficaPersona
LEFT JOIN ViewAnagraficaPersonaTiIscritti V ON V.IdAnagrafica = F.IdAnagraficaTiIscritti
LEFT JOIN Contatti C ON C.IdAnagraficaCnt = A.IdAnagrafica
LEFT JOIN Indirizzi I ON I.Progressivo = (SELECT MIN(I2.Progressivo) FROM Indirizzi I2
                                          WHERE I2.IdAnagrafica = A.IdAnagrafica)
GO

-- Movimenti delle forme di pagamento: saldi iniziali (Tipo I), movimenti extracontabili (E),
-- reversali (+ totale) e mandati (- totale al netto di ritenuta e split IVA), storni col segno
-- del movimento stornato (i loro totali sono negativi: lo storno restituisce cio' che il
-- movimento aveva preso). Le reversali di ritenuta e di split IVA non muovono la cassa.
CREATE VIEW ViewRiepilogoFormePagamento
AS
SELECT M.IdFormePagamento AS Codice, M.Esercizio, M.IdEnte,
       CASE WHEN M.TipoMovimento = 'I' THEN 'I' ELSE 'E' END AS Tipo,
       M.DataMovimento, M.ImportoMovimento AS Totale
FROM MovimentiFormePagamento M
UNION ALL
SELECT R.IdFormePagRisc, R.Esercizio, R.IdEnte, R.TipoMovimento, R.DataEmissione,
       CASE WHEN R.TipoMovimento = 'R' THEN 1 ELSE -1 END *
       (ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandati D WHERE D.IdRevMand = R.IdRevMand), 0)
        - ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandati D WHERE D.IdRevMand = R.IdRevMandRitenuta), 0)
        - ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandati D
                  INNER JOIN LinkMandRevSplitIVA L ON L.IdRevSplitIVA = D.IdRevMand
                  WHERE L.IdRevMand = R.IdRevMand), 0))
FROM ReversaliMandati R
WHERE NOT EXISTS (SELECT * FROM ReversaliMandati RM WHERE RM.IdRevMandRitenuta = R.IdRevMand)
  AND NOT EXISTS (SELECT * FROM LinkMandRevSplitIVA L WHERE L.IdRevSplitIVA = R.IdRevMand)
UNION ALL
SELECT S.IdFormePagRisc, S.Esercizio, S.IdEnte, S.TipoMovimento, S.DataEmissione,
       CASE WHEN S.TipoMovimento = 'SR' THEN 1 ELSE -1 END *
       (ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandatiStorno D WHERE D.IdRevMandStorno = S.IdRevMandStorno), 0)
        - ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandatiStorno D WHERE D.IdRevMandStorno = S.IdRevMandRitenutaStorno), 0)
        - ISNULL((SELECT SUM(D.Totale) FROM DettaglioReversaliMandatiStorno D
                  INNER JOIN LinkStornoMandRevSplitIVA L ON L.IdRevSplitIVAStorno = D.IdRevMandStorno
                  WHERE L.IdRevMandStorno = S.IdRevMandStorno), 0))
FROM ReversaliMandatiStorno S
WHERE NOT EXISTS (SELECT * FROM ReversaliMandatiStorno SM WHERE SM.IdRevMandRitenutaStorno = S.IdRevMandStorno)
  AND NOT EXISTS (SELECT * FROM LinkStornoMandRevSplitIVA L WHERE L.IdRevSplitIVAStorno = S.IdRevMandStorno)
GO

-- Reversali (e storni di reversale) contabilizzate dalle ricevute: quelle emesse su
-- accertamenti attivi per la contabilizzazione degli iscritti, alla data di emissione
CREATE VIEW ViewMovimentiContabilizzazioneRicevute
AS
SELECT R.Esercizio AS AnnoOrdinativo, R.TipoMovimento AS TipoOrdinativo, R.Numero AS NumeroOrdinativo,
       R.DataEmissione AS DataContabilizzazione
FROM ReversaliMandati R
INNER JOIN AccertamentiImpegni A ON A.IdAccImp = R.IdAccImp
WHERE R.TipoMovimento = 'R' AND A.SeAttivoContabIscritti <> 0
UNION ALL
SELECT S.Esercizio, S.TipoMovimento, S.Numero, S.DataEmissione
FROM ReversaliMandatiStorno S
INNER JOIN ReversaliMandati R ON R.IdRevMand = S.IdRevMand
INNER JOIN AccertamentiImpegni A ON A.IdAccImp = R.IdAccImp
WHERE S.TipoMovimento = 'SR' AND A.SeAttivoContabIscritti <> 0
GO

-- Libro giornale: una riga per movimento (A, I, R, M e i loro storni) e capitolo, con la somma
-- degli importi imputati al capitolo (competenza, percentuale cassa, IVA, spese). Per
-- accertamenti/impegni EsercizioContabile e' l'anno di PianoContiEsercizioAccImp.
CREATE VIEW ViewNormalizeMovimentiByCapitolo
AS
SELECT D.IdEnte, D.IdMovimento, D.EsercizioContabile, D.Esercizio, D.TipoMovimento, D.Numero,
       D.DataEmissione, P.Mastro, P.Codice, D.Causale,
       SUM(CASE K.Voce WHEN 1 THEN D.Competenza WHEN 2 THEN D.PercentualeCassa
                       WHEN 3 THEN D.Iva ELSE D.Spese END) AS Importo,
       D.FormaPag
FROM (SELECT T.IdEnte, T.IdAccImp AS IdMovimento, PE.Esercizio AS EsercizioContabile, T.Esercizio,
             T.TipoMovimento, T.Numero, T.DataEmissione, DT.Causale,
             DT.Competenza, DT.PercentualeCassa, DT.Iva, DT.Spese,
             PE.IdPianoContiFinCompetenzaMov AS IdCapitoloCompetenza,
             PE.IdPianoContiFinPercentualeCassa AS IdCapitoloCassa,
             PE.IdPianoContiFinIva AS IdCapitoloIva, PE.IdPianoContiFinSpese AS IdCapitoloSpese,
             '' AS FormaPag
      FROM AccertamentiImpegni T
      INNER JOIN DettaglioAccertamentiImpegni DT ON DT.IdAccImp = T.IdAccImp
      INNER JOIN PianoContiEsercizioAccImp PE ON PE.IdDettAccImp = DT.IdDettAccImp
      UNION ALL
      SELECT T.IdEnte, T.IdAccImpStorno, T.Esercizio, T.Esercizio, T.TipoMovimento, T.Numero,
             T.DataEmissione, DT.Causale, DT.Competenza, DT.PercentualeCassa, DT.Iva, DT.Spese,
             DT.IdPianoContiFinCompetenzaMov, DT.IdPianoContiFinPercentualeCassa,
             DT.IdPianoContiFinIva, DT.IdPianoContiFinSpese, ''
      FROM AccertamentiImpegniStorno T
      INNER JOIN DettaglioAccertamentiImpegniStorno DT ON DT.IdAccImpStorno = T.IdAccImpStorno
      UNION ALL
      SELECT T.IdEnte, T.IdRevMand, T.Esercizio, T.Esercizio, T.TipoMovimento, T.Numero,
             T.DataEmissione, DT.Causale, DT.Competenza, DT.PercentualeCassa, DT.Iva, DT.Spese,
             DT.IdPianoContiFinCompetenzaMov, DT.IdPianoContiFinPercentualeCassa,
             DT.IdPianoContiFinIva, DT.IdPianoContiFinSpese, T.IdFormePagRisc
      FROM ReversaliMandati T
      INNER JOIN DettaglioReversaliMandati DT ON DT.IdRevMand = T.IdRevMand
      UNION ALL
      SELECT T.IdEnte, T.IdRevMandStorno, T.Esercizio, T.Esercizio, T.TipoMovimento, T.Numero,
             T.DataEmissione, DT.Causale, DT.Competenza, DT.PercentualeCassa, DT.Iva, DT.Spese,
             DT.IdPianoContiFinCompetenzaMov, DT.IdPianoContiFinPercentualeCassa,
             DT.IdPianoContiFinIva, DT.IdPianoContiFinSpese, T.IdFormePagRisc
      FROM ReversaliMandatiStorno T
      INNER JOIN DettaglioReversaliMandatiStorno DT ON DT.IdRevMandStorno = T.IdRevMandStorno) D
INNER JOIN (SELECT 1 AS Voce UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4) K ON 1 = 1
INNER JOIN PianoContiFin P ON P.IdPianoContiFin = CASE K.Voce WHEN 1 THEN D.IdCapitoloCompetenza
                                                              WHEN 2 THEN D.IdCapitoloCassa
                                                              WHEN 3 THEN D.IdCapitoloIva
                                                              ELSE D.IdCapitoloSpese END
GROUP BY D.IdEnte, D.IdMovimento, D.EsercizioContabile, D.Esercizio, D.TipoMovimento, D.Numero,
         D.DataEmissione, P.Mastro, P.Codice, D.Causale, D.FormaPag
GO

-- Anagrafica con residenza (primo indirizzo) e contatti, per la stampa unione di Word
CREATE VIEW ViewListaAnagrafica
AS
SELECT A.IdAnagrafica, A.Cognome, A.Nome, A.DenominazioneAna AS Denominazione, A.CodiceFiscale,
       A.Sesso, A.DataNascita, A.ComuneNascita, A.ProvinciaNascita,
       I.Denominazione AS Indirizzo, I.NumeroCivico, I.CAP, I.Comune, I.Provincia,
       C.email, C.pec, A.IdEnte, A.Esercizio
FROM AnagraficaPersona A
LEFT JOIN Indirizzi I ON I.Progressivo = (SELECT MIN(I2.Progressivo) FROM Indirizzi I2
                                          WHERE I2.IdAnagrafica = A.IdAnagrafica)
LEFT JOIN Contatti C ON C.IdAnagraficaCnt = A.IdAnagrafica
GO

-- Etichette: nominativo e indirizzo di residenza
CREATE VIEW ViewListaAnagraficaEtichette
AS
SELECT CASE WHEN A.SePersonaFisica <> 0 THEN rtrim(A.Cognome) + ' ' + rtrim(A.Nome) ELSE A.DenominazioneAna END AS Nominativo,
       rtrim(I.Denominazione) + ' ' + rtrim(I.NumeroCivico) AS IndirizzoResidenza,
       I.Comune AS ComuneResidenza, I.CAP AS CapResidenza, I.Provincia AS ProvinciaResidenza,
       A.IdAnagrafica, A.IdEnte, A.Esercizio
FROM AnagraficaPersona A
LEFT JOIN Indirizzi I ON I.Progressivo = (SELECT MIN(I2.Progressivo) FROM Indirizzi I2
                                          WHERE I2.IdAnagrafica = A.IdAnagrafica)
GO

-- Registro per la stampa unione: anagrafica con residenza (colonne scelte dal chiamante)
CREATE VIEW ViewRegistroWord
AS
SELECT A.IdAnagrafica, A.Cognome, A.Nome, A.DenominazioneAna AS Denominazione, A.CodiceFiscale,
       A.Sesso, A.DataNascita, A.ComuneNascita, A.ProvinciaNascita,
       I.Denominazione AS Indirizzo, I.NumeroCivico, I.CAP, I.Comune, I.Provincia,
       A.IdEnte, A.Esercizio
FROM AnagraficaPersona A
LEFT JOIN Indirizzi I ON I.Progressivo = (SELECT MIN(I2.Progressivo) FROM Indirizzi I2
                                          WHERE I2.IdAnagrafica = A.IdAnagrafica)
GO

-- Albo fornitori per la stampa unione (colonne scelte dal chiamante)
CREATE VIEW ViewAlboWord
AS
SELECT Id, RagioneSociale, Rappresentante, SedeLegale, Indirizzo, CAP, Provincia, CodiceFiscale,
       PartitaIVA, Telefono, Fax, PostaElettronica, PEC, CategorieMerceologiche,
       DataIscrizione, DataSospensione, DataCancellazione
FROM AlboFornitori
GO

-- Ricerca anagrafica: persone (F fisica, G giuridica); posizione giuridica e matricola
-- appartengono all'albo degli iscritti, assente qui. Esercizio e IdEnte servono al filtro
-- predefinito di generaQuery (RicercaAnagrafica non ne da' uno suo)
CREATE VIEW ViewAnag
AS
SELECT CASE WHEN SePersonaFisica <> 0 THEN 'F' ELSE 'G' END AS TipoAnagrafica,
       CONVERT(nvarchar(5), NULL) AS TipoPosizioneGiuridica,
       CONVERT(nvarchar(20), NULL) AS Matricola,
       Cognome, Nome, CodiceFiscale, Esercizio, IdEnte
FROM AnagraficaPersona
GO
