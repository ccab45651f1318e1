/*
 * Decides once, at construction, whether the current user may use the function named by funzione,
 * and stores the answer in UserEnable.
 */
using System;
using System.Collections;
using DataEntityThier;


namespace DataEntityThier
{
    public class LevelSecurityUser
    {
        private Boolean _userEnable;
        
        public Boolean UserEnable
        {
            set { _userEnable = value; }
            get { return _userEnable; }
        }
    
        //Costruttore
        public LevelSecurityUser(string funzione, string _userRoles, Boolean byPassCheckAnno = false) 
        {
            Hashtable user = new Hashtable();

            // The checks run in this order: a read-only year denies everyone, administrators
            // included, unless byPassCheckAnno is set. After that, the role guest denies and the
            // role administrator allows.
            if (GlobalEnvironment.SeAnnoSolaLettura && byPassCheckAnno == false)
            {
                this._userEnable = false;
                return;
            }


            if (_userRoles == "guest")
            {
                this._userEnable = false;
                return;
            }
            if (_userRoles == "administrator")
            {
                this._userEnable = true;
                return;
            }

            // For any other role the per-function table decides, and a null table denies.
            user = new SetLevelSecurityUserbyFunction().FunctionForUser;
            if (user == null)
            {
                this._userEnable = false; 
                return;
            }

            // Keys are compared with funzione case-insensitively after trimming. If no key
            // matches, UserEnable keeps its default of false; if several match, the last one wins.
            foreach (DictionaryEntry entry in user)
               if (entry.Key.ToString().ToLower().Trim() == funzione.ToLower().Trim())
                    this._userEnable = Convert.ToBoolean(entry.Value.ToString());
        }
    }
}
