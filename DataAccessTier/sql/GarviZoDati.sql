-- GarviZo: dati di riferimento per avviare e usare il programma su un database appena creato
-- da GarviZo.sql. L'anno contabile e' quello corrente alla creazione (YEAR/MONTH di GETDATE()).
-- Accesso amministratore: utente admin, password garvizo (salvata come hash PBKDF2, come la
-- confronta GetValidateUser), collegato a entrambi gli enti.

-- Enti: la sede centrale e una seconda sede
INSERT INTO DatiEnte (Codice, RagioneSociale, Indirizzo, Cap, Citta, Provincia, CodiceFiscale, PartitaIVA,
                      CodiceIpa, Email, PEC, AcronimoIPA, SeSedeCentrale, IntestazioneStampa)
VALUES ('001', 'ENTE DI ESEMPIO - SEDE CENTRALE', 'VIA ROMA 1', '00100', 'ROMA', 'RM', '80000000001', '00000000001',
        'ENTEES', 'segreteria@ente.esempio', 'ente@pec.esempio', 'EES', 1, 'ENTE DI ESEMPIO')
GO
INSERT INTO DatiEnte (Codice, RagioneSociale, Indirizzo, Cap, Citta, Provincia, CodiceFiscale, PartitaIVA,
                      CodiceIpa, Email, PEC, AcronimoIPA, SeSedeCentrale, IntestazioneStampa)
VALUES ('002', 'ENTE DI ESEMPIO - SEDE DI MILANO', 'VIA MANZONI 2', '20121', 'MILANO', 'MI', '80000000001', '00000000001',
        'ENTEES', 'milano@ente.esempio', 'milano@pec.esempio', 'EES', 0, 'ENTE DI ESEMPIO - SEDE DI MILANO')
GO

-- Ruoli: administrator (tutti i diritti), guest (sola lettura), utente (diritti da LinkUserFunzioni)
INSERT INTO Roles (RoleId, RoleName, LoweredRoleName) VALUES ('6a1f3c2e-0d5b-4e8a-9c71-1b2d3e4f5a01', 'Administrator', 'administrator')
GO
INSERT INTO Roles (RoleId, RoleName, LoweredRoleName) VALUES ('6a1f3c2e-0d5b-4e8a-9c71-1b2d3e4f5a02', 'Guest', 'guest')
GO
INSERT INTO Roles (RoleId, RoleName, LoweredRoleName) VALUES ('6a1f3c2e-0d5b-4e8a-9c71-1b2d3e4f5a03', 'Utente', 'utente')
GO

-- Amministratore, collegato a entrambi gli enti
INSERT INTO Utenti (UserId, UserName, Password, Cognome, Nome, Email, PasswordDomanda, PasswordRisposta,
                    UtenteBloccato, DataCreazione, UltimaModificaPassword, UltimoBloccoUtente)
VALUES ('0c9e5d4b-7a2f-4b1c-8e3d-2f6a7b8c9d01', 'admin', 'PBKDF2:6vk6F2I2eIi9XSrDYGN86w==:0Pnxjfynl7ppm2dkmwmnR51SVjFfOBg2Y1UzwQ7jEBA=', 'AMMINISTRATORE', 'SISTEMA', 'admin@ente.esempio',
        NULL, NULL, 0, GETDATE(), GETDATE(), NULL)
GO
INSERT INTO UsersInRoles (UserId, RoleId) VALUES ('0c9e5d4b-7a2f-4b1c-8e3d-2f6a7b8c9d01', '6a1f3c2e-0d5b-4e8a-9c71-1b2d3e4f5a01')
GO
INSERT INTO UtentiEnte (IdUtente, IdEnte) SELECT '0c9e5d4b-7a2f-4b1c-8e3d-2f6a7b8c9d01', Id FROM DatiEnte
GO

-- Anno contabile corrente aperto per ogni ente: il mese aperto e' quello in corso
INSERT INTO EsercizioContabile (Esercizio, IdEnte, DataApertura, DataChiusura, SeConsolidato, DataConsolidamento,
                                UltimoMeseChiuso, UltimoGiornoChiuso, UltimoAccertamentoProvv, UltimoAccertamentoDef,
                                UltimaLiquidazioneEntrata, UltimaReversale, UltimoImpegnoProvv, UltimoImpegnoDef,
                                UltimaLiquidazioneUscita, UltimoMandato)
SELECT YEAR(GETDATE()), Id, GETDATE(), NULL, 0, NULL, MONTH(GETDATE()) - 1, NULL, 0, 0, 0, 0, 0, 0, 0, 0
FROM DatiEnte
GO

-- Mutex delle elaborazioni: una sola riga
INSERT INTO LockEnvironment (Item) VALUES ('u')
GO

-- Funzioni controllate da LevelSecurityUser, scritte come nel codice (anche il refuso "acceertamenti")
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (1, 'categorie fornitori/corrispondenti')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (2, 'modalità pagamento/riscossione')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (3, 'codici ritenute fiscali')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (4, 'causali 770/cu')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (5, 'codifica delibere')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (6, 'banche')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (7, 'firme movimenti')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (8, 'aliquote iva')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (9, 'aliquote percentuale')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (10, 'aliquote ritenuta fiscale')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (11, 'accertamenti per contab ricevute')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (12, 'modelli word')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (13, 'codici catastali')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (14, 'dati ente')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (15, 'partite di giro a compensazione')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (16, 'accertamenti/impegni provvisori')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (17, 'reversali/mandati ordinari')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (18, 'storno reversali/mandati ordinari')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (19, 'storno accertamenti/impegni ordinari')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (20, 'storno acceertamenti/impegni ordinari')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (21, 'disponibilità liquide')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (22, 'cancellazione fornitori/corrisp. non movimentati')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (23, 'chiusura mensile')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (24, 'allineamento residui')
GO
INSERT INTO TabellaFunzioniProcedura (IdFunzione, Descrizione) VALUES (25, 'albo fornitori')
GO

-- Riepilogo del bilancio (mastri E/U) per la previsione (mese 0) e i mesi fino a quello in corso:
-- il programma aggiorna queste righe ma non le crea
INSERT INTO DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte)
SELECT YEAR(GETDATE()), M.Mastro, N.Mese, E.Id
FROM DatiEnte E,
     (SELECT 'E' AS Mastro UNION ALL SELECT 'U') M,
     (SELECT 0 AS Mese UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
      UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9
      UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12) N
WHERE N.Mese <= MONTH(GETDATE())
GO

-- Piano dei conti economico (C costi, R ricavi) e dello stato patrimoniale (A attivita',
-- P passivita') dell'anno corrente per ogni ente: i gruppi principali, con i loro importi; conti e
-- sottoconti si aggiungono sotto di essi dal form
INSERT INTO PianoContiPatrEcon (Esercizio, IdEnte, CodificaConto, TipoConto, Gruppo, Conto, SottoConto, Descrizione, FlagStampa)
SELECT YEAR(GETDATE()), E.Id, G.CodificaConto, G.TipoConto, G.Gruppo, NULL, NULL, G.Descrizione, 1
FROM DatiEnte E,
     (SELECT 'E' AS CodificaConto, 'R' AS TipoConto, 'A' AS Gruppo, 'VALORE DELLA PRODUZIONE' AS Descrizione
      UNION ALL SELECT 'E', 'C', 'B', 'COSTI DELLA PRODUZIONE'
      UNION ALL SELECT 'P', 'A', 'B', 'IMMOBILIZZAZIONI'
      UNION ALL SELECT 'P', 'A', 'C', 'ATTIVO CIRCOLANTE'
      UNION ALL SELECT 'P', 'P', 'A', 'PATRIMONIO NETTO'
      UNION ALL SELECT 'P', 'P', 'D', 'DEBITI') G
GO
INSERT INTO DatiContabiliPatrimEcon (IdPatrEcon, Esercizio, ImpoEsercizioPrec, ImpoEsercizioAtt)
SELECT IdPatrEcon, Esercizio, 0, 0 FROM PianoContiPatrEcon
GO

-- Forme di pagamento (disponibilita' liquide) dell'anno corrente per ogni ente
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT 'C', YEAR(GETDATE()), 'CASSA CONTANTI', Id, 1, 0 FROM DatiEnte
GO
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT '1', YEAR(GETDATE()), 'BANCA - CONTO DI TESORERIA', Id, 1, 1 FROM DatiEnte
GO
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT '2', YEAR(GETDATE()), 'BANCA - SECONDO CONTO', Id, 1, 0 FROM DatiEnte
GO
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT '3', YEAR(GETDATE()), 'BANCA - TERZO CONTO', Id, 1, 0 FROM DatiEnte
GO
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT 'E', YEAR(GETDATE()), 'CASSA ECONOMALE', Id, 1, 0 FROM DatiEnte
GO
INSERT INTO TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita)
SELECT 'P', YEAR(GETDATE()), 'CONTO CORRENTE POSTALE', Id, 1, 0 FROM DatiEnte
GO

-- Tipi delibera dell'anno corrente per ogni ente: i form dei movimenti leggono sempre il tipo
-- scelto (la voce vuota, se nessuno), e senza righe la loro lista resta senza voci
INSERT INTO TabellaCodificaDelibere (CodiceDelibera, Esercizio, Descrizione, IdEnte)
SELECT 'DG', YEAR(GETDATE()), 'DELIBERA DI GIUNTA', Id FROM DatiEnte
GO
INSERT INTO TabellaCodificaDelibere (CodiceDelibera, Esercizio, Descrizione, IdEnte)
SELECT 'DD', YEAR(GETDATE()), 'DETERMINA DIRIGENZIALE', Id FROM DatiEnte
GO

-- Aliquote in vigore oggi: una riga per tabella (IVA con split payment)
INSERT INTO TabellaAliquoteIVA (DataDecorrenza, DataTermine, Aliquota, SeSplitIVA)
VALUES ('2015-01-01', '2099-12-31', 22.00, 1)
GO
INSERT INTO TabellaAliquotePercentuale (DataDecorrenza, DataTermine, Aliquota)
VALUES ('2015-01-01', '2099-12-31', 4.00)
GO
INSERT INTO TabellaAliquoteRitenutaFiscale (DataDecorrenza, DataTermine, Aliquota)
VALUES ('2015-01-01', '2099-12-31', 20.00)
GO

-- Tipi di indirizzo
INSERT INTO TipoIndirizzi (CodiceIndirizzo, Descrizione) VALUES ('R', 'RESIDENZA')
GO
INSERT INTO TipoIndirizzi (CodiceIndirizzo, Descrizione) VALUES ('D', 'DOMICILIO')
GO
INSERT INTO TipoIndirizzi (CodiceIndirizzo, Descrizione) VALUES ('S', 'SEDE LEGALE')
GO
INSERT INTO TipoIndirizzi (CodiceIndirizzo, Descrizione) VALUES ('C', 'CORRISPONDENZA')
GO

-- Alcuni codici catastali (EE per gli stati esteri); gli altri si aggiungono da FrmTabellaS
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('H501', 'ROMA', 'RM')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('F205', 'MILANO', 'MI')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('F839', 'NAPOLI', 'NA')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('L219', 'TORINO', 'TO')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('G273', 'PALERMO', 'PA')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('A944', 'BOLOGNA', 'BO')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('D612', 'FIRENZE', 'FI')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('Z110', 'FRANCIA', 'EE')
GO
INSERT INTO Belfiore (Catastale, Comune, Provincia) VALUES ('Z112', 'GERMANIA', 'EE')
GO
