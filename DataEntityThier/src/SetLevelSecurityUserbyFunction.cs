/*
 * Builds, for one user, a lookup from function description to a flag saying whether writing is
 * enabled. The data comes through DataInterface from LinkUserFunzioni joined to
 * TabellaFunzioniProcedura.
 */
using System;
using System.Collections;
using System.Data;
using DataAccessTier; 

namespace DataEntityThier
{
    public class SetLevelSecurityUserbyFunction
    {
        /// <summary>
        /// Static, so every instance and the FunctionForUser property share this one table. The
        /// Guid constructor clears and refills it, and the setter replaces it for all instances.
        /// </summary>
        private static Hashtable _functionForUser = new Hashtable();
        public Hashtable FunctionForUser
        {
            get { return _functionForUser; }
            set { _functionForUser = value; }
        }

        public SetLevelSecurityUserbyFunction(Guid userId)
        {
            DataInterface dataInterface = new DataInterface();
            DataTable dt = new DataTable();
            _functionForUser.Clear();
            dt = dataInterface.returnData("Descrizione, AbilitatoScrittura", "LinkUserFunzioni INNER JOIN TabellaFunzioniProcedura ON LinkUserFunzioni.IdFunzione = TabellaFunzioniProcedura.IdFunzione",
                                                    "UserId = '" + userId.ToString() + "'", "");
            foreach (DataRow dr in dt.Rows)
            {              
                // Keys are the description lowercased and trimmed, so lookups must use that form.
                // Two descriptions that become equal after this make Hashtable.Add throw. The flag
                // is parsed from text, so it must read as True or False.
                _functionForUser.Add(dr[0].ToString().ToLower().Trim(), Convert.ToBoolean(dr[1].ToString()));
            }
        }

        /// <summary>
        /// Leaves the shared table holding whatever the last Guid-based load put in it.
        /// </summary>
        public SetLevelSecurityUserbyFunction()
        {            
        }
    }
}
