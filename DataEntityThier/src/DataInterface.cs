/*
 * Acts as the single gateway from the entity layer to the DataAccessTier classes for login checks,
 * generic reads and batched writes. Each method reads an appSettings switch and takes the
 * DataAccessTier path when the switch is not "Service". Errors are not thrown: they are shown in a
 * MessageBox and the method returns false or null. The result table and the write status are kept
 * in instance fields, and the id dictionaries filled by a plain ModifyTable call stay readable
 * through DictInt and DictUid until the next such call.
 */
using System.Windows.Forms;
using System.Data;
using DataAccessTier;
using System.Configuration;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace DataEntityThier
{
    //classe per la gestione delle informazioni dei dato generici
    public class DataInterface
    {
        /// <summary>
        /// Holds the last table read by isValidAccess or returnData on this instance; returnData
        /// hands this same object back to its caller.
        /// </summary>
        private DataTable dt;
        private bool statusInsert = false;
        /// <summary>
        /// Filled from the DataAccessTier ModifyTable after a write whose entity name starts with
        /// neither "LocX" nor "UnlocX"; other calls leave these values unchanged.
        /// </summary>
        private Dictionary<string, Guid> dictUid;
        private Dictionary<string, int> dictInt;

        public Dictionary<string, Guid> DictUid { get => dictUid; set => dictUid = value; }
        public Dictionary<string, int> DictInt { get => dictInt; set => dictInt = value; }

        public DataInterface()
        {
        }
        /// <summary>
        /// Checks the credentials u and p for sede idSede. On success it returns true with the
        /// user's id and role name; with no rows it returns false with an empty Guid and empty
        /// roles.
        /// </summary>
        public bool isValidAccess(string u, string p,string idSede, out Guid idutente, out string userRoles)
        {
            try
            {
                idutente = new Guid();
                userRoles = "";
                if (ConfigurationManager.AppSettings["Utenti"] == "Service")
                {

                }
                else
                {
                    GetValidateUser tabellaGetValidUser = new GetValidateUser();
                    dt = tabellaGetValidUser.GetDatiUser(u, p,idSede).Tables[0];
                }
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // When several rows match, each one overwrites the outputs, so the last row
                    // gives the id and the role.
                    foreach (DataRow row in dt.Rows)
                    {
                        idutente = new Guid(row["UserId"].ToString());
                        userRoles = row["LoweredRoleName"].ToString();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // A malformed UserId also ends here, because new Guid throws, and the user sees
                // the message instead of an exception.
                MessageBox.Show(ex.Message + " !", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                idutente = Guid.Empty;
                userRoles = "";
                return false;
            }
        }

        /// <summary>
        /// Reads itemName columns from tableName filtered by whereCond and sorted by orderBy. The
        /// optional parametri dictionary is passed through to GetTable unchanged.
        /// </summary>
        public DataTable returnData(string itemName, string tableName, string whereCond, string orderBy = "", Dictionary<string, object> parametri = null)
        {
            try
            {
                if (ConfigurationManager.AppSettings["ReturnAllTable"] == "Service")
                {

                }
                else
                {
                    GetTable tabellaGenerica = new GetTable();
                    dt = tabellaGenerica.GetDatiTable(itemName, tableName, whereCond, orderBy, parametri).Tables[0];
                }
                return dt;
            }
            catch (Exception ex)
            {
                // On failure the caller gets null, not an empty table.
                MessageBox.Show(ex.Message + " !", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        /// <summary>
        /// Sends the statements in xsql to the DataAccessTier ModifyTable on behalf of idutente and
        /// the selected ente. DisableCommit is copied to DisableCommitTrans before the call.
        /// </summary>
        public bool ModifyTable(XDocument xsql, Guid idutente, string entità, bool DisableCommit=false)
        {
            try
            {
                if (ConfigurationManager.AppSettings["entità"] == "Service")
                {
                }
                else
                {
                    ModifyTable tabellaModifyTable = new ModifyTable();
                    tabellaModifyTable.DisableCommitTrans = DisableCommit;
                    // The prefix check is ordinal and case-sensitive. "LocX" passes true and false
                    // as the two flags, "UnlocX" passes false and true, and any other name passes
                    // false for both.
                    if (entità.StartsWith("LocX", StringComparison.Ordinal))
                        statusInsert = tabellaModifyTable.ModifyAction(xsql, idutente, true, false, GlobalEnvironment.IdEnteSelezionato);
                    else
                        if (entità.StartsWith("UnlocX", StringComparison.Ordinal))
                        statusInsert = tabellaModifyTable.ModifyAction(xsql, idutente, false, true, GlobalEnvironment.IdEnteSelezionato);
                    else
                        {
                            statusInsert = tabellaModifyTable.ModifyAction(xsql, idutente, false, false, GlobalEnvironment.IdEnteSelezionato);
                            // Only this branch copies the id dictionaries from the tier object, so
                            // DictInt and DictUid keep the results of the last plain write.
                            dictInt = tabellaModifyTable.DictInt;
                            dictUid = tabellaModifyTable.DictUid;
                        }
                }

                return statusInsert;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " !", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
