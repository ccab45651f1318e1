/*
 * Removes or rewrites a residual commitment movement and keeps the running residual totals in line
 * with it. Both methods turn the amounts of the given rows into SQL statements, wrap them in one
 * XDocument and send it through _dataInterface.ModifyTable. They return an empty string on success
 * and throw on a failed write. AllineaResDeleteMov first refuses movements that other records
 * point to, then subtracts the movement's total and deletes it, and deletes its header once no
 * detail rows are left. AllineaResUpdateMov overwrites the amounts with the new ones from
 * rigaVbCoge and moves the totals by the difference between the old and new sums.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DataAccessTier;
using System.Xml.Linq;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// Deletes the TICOGE detail row given by rigaTICOGE["IdDettAccimp"] and takes its full
        /// amount off InizialeResidui and StanziatoResiduiDef for the current Esercizio and Mese.
        /// It returns an "Errore:" message instead of throwing when the row is still referenced, so
        /// callers must check the returned string as well as catch exceptions.
        /// </summary>
        private string AllineaResDeleteMov(DataRow rigaTICOGE)
        {
            try
            {
                XDocument fullQry;

                // The movement may be deleted only if no row in DettaglioReversaliMandati,
                // DettaglioReversaliMandatiProvvisori or DettaglioAccertamentiImpegniStorno
                // carries its IdDettAccimp; a single match in any of the three blocks the
                // deletion.
                DataTable dt = _dataInterface.returnData("IdDettAccimp", "DettaglioReversaliMandati", "IdDettAccimp = " + rigaTICOGE["IdDettAccimp"].ToString(),"");
                DataTable dt1 = _dataInterface.returnData("IdDettAccimp", "DettaglioReversaliMandatiProvvisori", "IdDettAccimp = " + rigaTICOGE["IdDettAccimp"].ToString(), "");
                DataTable dt2 = _dataInterface.returnData("IdDettAccimp", "DettaglioAccertamentiImpegniStorno", "IdDettAccimp = " + rigaTICOGE["IdDettAccimp"].ToString(), "");
                if (dt.Rows.Count > 0 || dt1.Rows.Count>0 || dt2.Rows.Count>0)
                    return "Errore: Il movimento in TICOGE è collegato ad altri movimenti, impossibile eliminarlo";
                else
                {
                    // The four amounts are read through ToString, so a DBNull column becomes an
                    // empty string and Convert.ToDecimal throws a FormatException, which reaches
                    // the caller through the catch below.
                    decimal _totimp = Convert.ToDecimal(rigaTICOGE["Competenza"].ToString());
                    decimal _totimpIva = Convert.ToDecimal(rigaTICOGE["Iva"].ToString());
                    decimal _totimpPerc = Convert.ToDecimal(rigaTICOGE["PercentualeCassa"].ToString());
                    decimal _totimpSpese = Convert.ToDecimal(rigaTICOGE["Spese"].ToString());
                    // The four parts are summed into one total that is subtracted from both
                    // residual columns; for example, Competenza 100, Iva 22, PercentualeCassa 4
                    // and Spese 0 give 126.
                    decimal _total = _totimp + _totimpIva + _totimpPerc + _totimpSpese;
                    // table1 finds its DatiContabiliFin rows through the PianoContiEsercizioAccImp
                    // link of this movement, so it is placed before table3, which deletes that
                    // link. In table2 the Mastro is 'E' when tipomovimento is "A" in any case and
                    // 'U' for every other value, and the rows are also filtered by IdEnte.
                    fullQry = new XDocument(new XElement("row",
                      new XElement("table1",
                          new XAttribute("name", "DatiContabiliFin"),
                          new XAttribute("action", ""),
                          new XAttribute("value", "Update DatiContabiliFin set  " +
                                          "[InizialeResidui] = [InizialeResidui] - " + util.normalize(_total.ToString(), "float") +
                                          ", [StanziatoResiduiDef] = [StanziatoResiduiDef] - " + util.normalize(_total.ToString(), "float") +
                                          " From DatiContabiliFin " +
                                          "inner join PianoContiEsercizioAccImp on PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov =  DatiContabiliFin.IdPianoContiFin " +
                                         " where DatiContabiliFin.Esercizio = " + Esercizio.ToString() + " and DatiContabiliFin.Mese = " + Mese.ToString() +
                                          " and PianoContiEsercizioAccImp.IdDettAccImp = " + rigaTICOGE["IdDettAccimp"].ToString()
                          )),
                                   new XElement("table2",
                              new XAttribute("name", "DatiRiepilogoFin"),
                              new XAttribute("action", ""),
                              new XAttribute("value", "Update DatiRiepilogoFin set  " +
                                          "[InizialeResidui] = [InizialeResidui] - " + util.normalize(_total.ToString(), "float") +
                                          ", [StanziatoResiduiDef] = [StanziatoResiduiDef] - " + util.normalize(_total.ToString(), "float") +
                                          " From DatiRiepilogoFin " +
                                          "where Esercizio = " + Esercizio.ToString() + " and Mese = " + Mese.ToString() +
                                          " And Mastro = '" + (rigaTICOGE["tipomovimento"].ToString().ToUpper() == "A" ? "E" : "U") + "' and IdEnte = " + IdEnte

                              )),
                          new XElement("table3",
                              new XAttribute("name", "PianoContiEsercizioAccImp"),
                              new XAttribute("action", ""),
                              new XAttribute("value", "delete from  PianoContiEsercizioAccImp" +
                                          " where  PianoContiEsercizioAccImp.IdDettAccImp = " + rigaTICOGE["IdDettAccimp"].ToString()
                              )),
                                  new XElement("table4",
                                              new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                              new XAttribute("action", ""),
                                              new XAttribute("value", " delete " +
                                                              " from DettaglioAccertamentiImpegni" +
                                                              " where IdDettAccimp = " + rigaTICOGE["IdDettAccimp"].ToString()

                                              )
                              )))
                              ;

                    // All four statements go in a single call. The entity name does not start with
                    // "LocX" or "UnlocX", so ModifyTable takes its plain branch, and true is
                    // passed as DisableCommit.
                    bool status = _dataInterface.ModifyTable(fullQry, UserId, "DettaglioAccertamentiImpegni", true);
                    if (status)
                    {
                        // After the detail row is gone, the header IdAccimp is looked up again; an
                        // empty result means this was its last detail row.
                        DataTable dtdetmp = _dataInterface.returnData("IdAccimp", "DettaglioAccertamentiImpegni", "IdAccimp = " + rigaTICOGE["IdAccimp"].ToString(), "");
                        if (dtdetmp.Rows.Count == 0)
                        {
                            // The print data for the header is deleted in the same document as the
                            // header itself, with DatiStampaMovimenti listed first.
                            fullQry = new XDocument(new XElement("row",
                          new XElement("table1",
                              new XAttribute("name", "DatiStampaMovimenti"),
                              new XAttribute("action", ""),
                              new XAttribute("value", "Delete from DatiStampaMovimenti " +
                                              " where DatiStampaMovimenti.IdAccImp = " + rigaTICOGE["IdAccimp"].ToString()
                              )),
                                  new XElement("table2",
                                              new XAttribute("name", "AccertamentiImpegni"),
                                              new XAttribute("action", ""),
                                              new XAttribute("value", " delete " +
                                                              " from AccertamentiImpegni" +
                                                              " where IdAccimp = " + rigaTICOGE["IdAccimp"].ToString()

                                              )
                              )))
                              ;

                            bool status2 = _dataInterface.ModifyTable(fullQry, UserId, "AccertamentiImpegni", true);
                            if (status2)
                            {
                                return "";
                            }
                            else
                                throw new Exception("Allineamento interrotto per errato aggiornamento della base dati");
                        }
                        else
                        {
                            // The header still has other detail rows, so it is left in place and
                            // the call ends successfully.
                            return "";
                        }
                    }
                    else
                        throw new Exception("Allineamento interrotto per errato aggiornamento della base dati");
                }

            }
            catch (Exception e1)
            {
                // Every exception, including the two thrown above, is rethrown as a new Exception
                // that carries only the original message.
                throw new Exception(e1.Message);
            }
        }

        /// <summary>
        /// Overwrites the TICOGE detail row with the amounts from rigaVbCoge and shifts the
        /// residual totals by the difference between the old and new sums. The rigaTICOGE values
        /// are the old state and the rigaVbCoge values are the new state.
        /// </summary>
        private string AllineaResUpdateMov(DataRow rigaVbCoge, DataRow rigaTICOGE)
        {
            try
            {
                XDocument fullQry;

                // New amounts: the Rai_comp, Rai_iva, Rai_perc and Rai_spese columns of
                // rigaVbCoge, summed into the new Totale.
                decimal _totImpComp = Convert.ToDecimal(rigaVbCoge["Rai_comp"].ToString());
                decimal _totImpIva = Convert.ToDecimal(rigaVbCoge["Rai_iva"].ToString());
                decimal _totImpPerc = Convert.ToDecimal(rigaVbCoge["Rai_perc"].ToString());
                decimal _totImpSpese = Convert.ToDecimal(rigaVbCoge["Rai_spese"].ToString());
                decimal _totGenImp = _totImpComp + _totImpIva + _totImpPerc + _totImpSpese;

                // Old amounts of the same four parts, read from the TICOGE row before it is
                // changed.
                decimal _totSommaTicoge = Convert.ToDecimal(rigaTICOGE["Competenza"].ToString());
                decimal _totImpIvaTicoge = Convert.ToDecimal(rigaTICOGE["Iva"].ToString());
                decimal _totImpPercTicoge = Convert.ToDecimal(rigaTICOGE["PercentualeCassa"].ToString());
                decimal _totImpSpeseTicoge = Convert.ToDecimal(rigaTICOGE["Spese"].ToString());
                // The totals are reduced by old minus new: an old sum of 126 and a new sum of 150
                // subtract -24, which raises InizialeResidui and StanziatoResiduiDef by 24. The
                // Mastro here comes from rigaVbCoge["rai_tipo"], not from the TICOGE row.
                decimal _totGenImpTicoge = _totSommaTicoge + _totImpIvaTicoge + _totImpPercTicoge + _totImpSpeseTicoge;


                // Each new remainder keeps the part already used: new minus (old minus old
                // remainder). For example, old Competenza 100 with RimanenzaCompetenza 30 has 70
                // used, so a new Competenza of 120 gives a RimanenzaCompetenza of 50, and a new
                // value below 70 gives a negative remainder.
                decimal RimanenzaComp = Convert.ToDecimal(rigaTICOGE["RimanenzaCompetenza"].ToString());
                decimal RimanenzaIva = Convert.ToDecimal(rigaTICOGE["RimanenzaIva"].ToString());
                decimal RimanenzaPerc = Convert.ToDecimal(rigaTICOGE["RimanenzaPercentuale"].ToString());
                decimal RimanenzaSpese = Convert.ToDecimal(rigaTICOGE["RimanenzaSpese"].ToString());


                // Aggiorno il movimento
                fullQry = new XDocument(new XElement("row",
                 new XElement("table1",
                    new XAttribute("name", "DettaglioAccertamentiImpegni"),
                    new XAttribute("action", ""),
                    new XAttribute("value", "Update DettaglioAccertamentiImpegni set Competenza = " + util.normalize(_totImpComp.ToString(), "float") +
                                            ",PercentualeCassa = " + util.normalize(_totImpPerc.ToString(), "float") +
                                            ",Iva = " + util.normalize(_totImpIva.ToString(), "float") +
                                            ",Spese = " + util.normalize(_totImpSpese.ToString(), "float") +
                                            ",Totale = " + util.normalize(_totGenImp.ToString(), "float") +
                                            ",RimanenzaCompetenza = " + util.normalize((_totImpComp - (_totSommaTicoge - RimanenzaComp)).ToString(), "float") +
                                            ",RimanenzaPercentuale = " + util.normalize((_totImpPerc - (_totImpPercTicoge - RimanenzaPerc)).ToString(), "float") +
                                            ",RimanenzaIva = " + util.normalize((_totImpIva - (_totImpIvaTicoge - RimanenzaIva)).ToString(), "float") +
                                            ",RimanenzaSpese = " + util.normalize((_totImpSpese - (_totImpSpeseTicoge - RimanenzaSpese)).ToString(), "float") +
                                            " from DettaglioAccertamentiImpegni" +
                                            " where IdDettAccimp = " + rigaTICOGE["IdDettAccimp"].ToString()
                    )),
                    new XElement("table2",
                        new XAttribute("name", "DatiRiepilogoFin"),
                        new XAttribute("action", ""),
                        new XAttribute("value", "Update DatiRiepilogoFin set  " +
                                        "[InizialeResidui] = [InizialeResidui] - " + util.normalize((_totGenImpTicoge - _totGenImp).ToString(), "float") +
                                        ", [StanziatoResiduiDef] = [StanziatoResiduiDef] - " + util.normalize((_totGenImpTicoge - _totGenImp).ToString(), "float") +
                                        " From DatiRiepilogoFin " +
                                        "where Esercizio = " + Esercizio.ToString() + " and Mese = " + Mese.ToString() +
                                        " And Mastro = '" + (rigaVbCoge["rai_tipo"].ToString().ToUpper() == "A" ? "E" : "U") + "' and IdEnte = " + IdEnte

                    )),
                        new XElement("table3",
                        new XAttribute("name", "DatiContabiliFin"),
                        new XAttribute("action", ""),
                        new XAttribute("value", "Update DatiContabiliFin set  " +
                                        "[InizialeResidui] = [InizialeResidui] - " + util.normalize((_totGenImpTicoge - _totGenImp).ToString(), "float") +
                                        ", [StanziatoResiduiDef] = [StanziatoResiduiDef] - " + util.normalize((_totGenImpTicoge - _totGenImp).ToString(), "float") +
                                        " From DatiContabiliFin " +
                                        "inner join PianoContiEsercizioAccImp on PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov =  DatiContabiliFin.IdPianoContiFin " +
                                        " where DatiContabiliFin.Esercizio = " + Esercizio.ToString() + " and DatiContabiliFin.Mese = " + Mese.ToString() +
                                        " and PianoContiEsercizioAccImp.IdDettAccImp = " + rigaTICOGE["IdDettAccimp"].ToString()
                        ))

                ))
                ;

                // The detail update and both total updates are sent in one call and succeed or
                // fail together as far as ModifyTable reports.
                bool status = _dataInterface.ModifyTable(fullQry, UserId, "DettaglioAccertamentiImpegni", true);
                if (status)
                {
                    return "";
                }
                else
                    throw new Exception("Allineamento interrotto per errato aggiornamento della base dati");
            }
            catch (Exception e1)
            {
                // Like the delete method, only the message of the caught exception is kept in the
                // rethrown one.
                throw new Exception(e1.Message);
            }
        }
    }
}
