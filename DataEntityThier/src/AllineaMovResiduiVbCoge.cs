/*
 * Computes, in memory, the remaining amounts of commitment and assessment entries read through OLE
 * DB, and reads extra movement data for a single entry. EstraiResiduiFpag fills the shared DsDati
 * set. For each loaded entry, it fetches the entry's movements, the reversals of those movements
 * and the entry's own reversals. It then adjusts the entry's rai_comp, rai_iva, rai_perc and
 * rai_spese columns in place. Nothing is written back to the database. Each public method opens
 * its own connection from the stored connection string and closes it in finally.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;


namespace DataEntityThier
{
    public class AllineaMovResiduiVbCoge
    {

        /// <summary>
        /// Stays null until EstraiResiduiFpag runs, and each run replaces it with a new set holding
        /// dtAccimp and dtRfpagt.
        /// </summary>
        private DataSet _dsDati;
        private string _connectString;

        public DataSet DsDati
        {
            get
            {
                return _dsDati;
            }

        }
        /// <summary>
        /// Write-only; a new value affects only connections opened by later calls.
        /// </summary>
        public string ConnectString
        {
            set
            {
                _connectString = value;
            }
        }

        public AllineaMovResiduiVbCoge(string connectionString)
        {
            _connectString = connectionString;
        }
        /// <summary>
        /// Loads entries with rai_totale above zero whose rai_tipo is I, or A with rai_accimp 0,
        /// plus all of Rfpagt, and then nets each entry's four amount columns against its movements
        /// and reversals.
        /// </summary>
        public void EstraiResiduiFpag()
        {
            DataSet dsDati = new DataSet();
            OleDbDataAdapter cmd;
            OleDbConnection myConn = null;
            try
            {
                string connection = _connectString;

                myConn = new OleDbConnection(connection);
                myConn.Open();

                //estraggo accertamenti da allineare 
                string Stringa = "Select *, '' as Stato from Rainw where rai_totale >0 " +
                                 "and (rai_tipo = 'I' or (rai_tipo = 'A' and rai_accimp = 0))"
                                 ;
                // The constant Stato column gives every row an empty string column that callers
                // can fill.
                _dsDati = new DataSet();
                cmd = new OleDbDataAdapter(Stringa, myConn);
                cmd.Fill(_dsDati, "dtAccimp");

                Stringa = "Select * from Rfpagt";
                cmd = new OleDbDataAdapter(Stringa, myConn);
                cmd.Fill(_dsDati, "dtRfpagt");

                // Rows are changed in place while the loop runs, so DsDati exposes the adjusted
                // amounts afterwards.
                for (int i = 0; i < _dsDati.Tables["dtAccimp"].Rows.Count; i++)
                {
                    DataRow dr = _dsDati.Tables["dtAccimp"].Rows[i];
                    DataTable dtMov = new DataTable();
                    DataTable dtTmpMov = new DataTable();
                    DataTable dtTmpMovSto = new DataTable();
                   
                    //estraggo movimenti su accertamento
                    Stringa = "Select * from Rmrnw where Rmr_Accimp = ?";
                    cmd = new OleDbDataAdapter(Stringa, myConn);
                    // The key is year, type, number padded to four digits and prog; Rai_Anno 7,
                    // Rai_Tipo A, Rai_Num 15, Rai_Prog 2 give 7A00152. Numbers longer than four
                    // digits are not cut.
                    cmd.SelectCommand.Parameters.AddWithValue("@accimp", dr["Rai_Anno"].ToString() +
                        dr["Rai_Tipo"].ToString()
                        + dr["Rai_Num"].ToString().PadLeft(4, '0')
                        + dr["Rai_Prog"].ToString());
                    cmd.Fill(dtMov);

                    //ciclo posizioni estratte per cercare storni
                    foreach (DataRow item in dtMov.Rows)
                    {
                        DataTable dtStorno = new DataTable();
                        Stringa = "Select * from Rmrnw where Rmr_Storno = ?";
                        cmd = new OleDbDataAdapter(Stringa, myConn);
                        cmd.SelectCommand.Parameters.AddWithValue("@storno", item["Rmr_Anno"].ToString() +
                            item["Rmr_Tipo"].ToString()
                            + item["Rmr_Num"].ToString().PadLeft(4, '0')
                            + item["Rmr_Prog"].ToString());
                        // Each movement key, built the same way from its Rmr_ fields, is looked up
                        // as Rmr_Storno to find movements that reverse it.
                        cmd.Fill(dtStorno);
                        // Reversals are gathered in a separate table because adding rows to dtMov
                        // inside the foreach over dtMov would break the enumeration.
                        dtTmpMovSto.Merge(dtStorno);
                    }
                    // No primary key is set, so Merge appends the reversal rows; the next loop
                    // then subtracts them like any other movement.
                    dtMov.Merge(dtTmpMovSto);

                    //estraggo lo storno dell'accertamento
                    Stringa = "Select * from Rainw where Rai_storno = ?";
                    cmd = new OleDbDataAdapter(Stringa, myConn);
                    cmd.SelectCommand.Parameters.AddWithValue("@storno", dr["Rai_Anno"].ToString() +
                        dr["Rai_Tipo"].ToString()
                        + dr["Rai_Num"].ToString().PadLeft(4, '0')
                        + dr["Rai_Prog"].ToString());
                    cmd.Fill(dtTmpMov);

                    // Example: rai_comp 100 with movements of 30 and 20 ends at 100 - 30 - 20 =
                    // 50.
                    foreach (DataRow item in dtMov.Rows)
                    {
                        // Each movement or movement reversal lowers the entry's amounts. A null
                        // amount counts as zero.
                        dr["rai_comp"] = ImportoONullZero(dr["rai_comp"]) + ImportoONullZero(item["rmr_comp"])*-1;
                        dr["rai_iva"] = ImportoONullZero(dr["rai_iva"]) + ImportoONullZero(item["rmr_iva"])*-1;
                        dr["rai_perc"] = ImportoONullZero(dr["rai_perc"]) + ImportoONullZero(item["rmr_perc"])*-1;
                        dr["rai_spese"] = ImportoONullZero(dr["rai_spese"]) + ImportoONullZero(item["rmr_spese"])*-1;
                    }

                    foreach (DataRow item in dtTmpMov.Rows)
                    {
                        // Amounts of the entry's own reversals are added as stored, a null amount as zero.
                        dr["rai_comp"] = ImportoONullZero(dr["rai_comp"]) + ImportoONullZero(item["rai_comp"]);
                        dr["rai_iva"] = ImportoONullZero(dr["rai_iva"]) + ImportoONullZero(item["rai_iva"]);
                        dr["rai_perc"] = ImportoONullZero(dr["rai_perc"]) + ImportoONullZero(item["rai_perc"]);
                        dr["rai_spese"] = ImportoONullZero(dr["rai_spese"]) + ImportoONullZero(item["rai_spese"]);
                    }

				}


            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw new Exception(ex.Message);
            }
            finally
            {
				if (myConn != null)
				{
					myConn.Close();
				}

			}
        }

        /// <summary>
        /// Converts through the value's string form, so Convert.ToDecimal parses it with the
        /// current culture.
        /// </summary>
        internal static decimal ImportoONullZero(object valore)
        {
            return valore == DBNull.Value ? 0m : Convert.ToDecimal(valore.ToString());
        }

        /// <summary>
        /// Returns the DatiAggMov rows whose anno, Tipo, numero and progressivo match the row's
        /// rai_anno, rai_tipo, rai_num and rai_prog.
        /// </summary>
        public DataTable EstraDatiAggMov(DataRow rigaVbCoge)
        {
            DataTable dData = new DataTable();

            OleDbDataAdapter cmd;
            OleDbConnection myConn = null;
            try
            {
                string connection = _connectString;

                myConn = new OleDbConnection(connection);
                myConn.Open();

                // OLE DB binds ? placeholders by position, so the parameters below must be added
                // in this exact order.
                string Stringa = "Select * from DatiAggMov where anno = ? and Tipo = ? and numero = ? and progressivo = ?";
                cmd = new OleDbDataAdapter(Stringa, myConn);
                cmd.SelectCommand.Parameters.AddWithValue("@anno", rigaVbCoge["rai_anno"]);
                cmd.SelectCommand.Parameters.AddWithValue("@tipo", rigaVbCoge["rai_tipo"].ToString());
                cmd.SelectCommand.Parameters.AddWithValue("@numero", rigaVbCoge["rai_num"]);
                cmd.SelectCommand.Parameters.AddWithValue("@progressivo", rigaVbCoge["rai_prog"]);
                cmd.Fill(dData);

                // The finally block still closes the connection after the filled table is
                // returned.
                return dData;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
               if (myConn != null)
				{
					myConn.Close();
				}

			}
        }
    }
}
