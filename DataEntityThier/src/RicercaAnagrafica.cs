/*
 * Implements the ITable contract for a search over ViewAnag. Of its members, generaQueryGrid is
 * the one that yields a result: a generaQuery describing which columns a grid loads and from
 * where.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Linq;

namespace DataEntityThier
{
    public class RicercaAnagrafica : ITable
    {
        #region implementazione interfaccia
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            throw new System.NotImplementedException();
        }

        public bool controlloDatiTab(Hashtable item, out string message, out string focusnam, out bool warning)
        {
            throw new System.NotImplementedException();
        }

        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            throw new System.NotImplementedException();
        }

        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            throw new System.NotImplementedException();
        }

        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The tabella argument is not read, so the description is the same on every call. It
        /// selects six columns from ViewAnag, renaming TipoPosizioneGiuridica to PG and Matricola
        /// to NumIscr. whereCond and orderBy are left empty, so this description sets no filter and
        /// no ordering.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            var genera = new generaQuery();
            genera.itemName = "TipoAnagrafica,TipoPosizioneGiuridica as PG,Matricola as NumIscr,Cognome, Nome,CodiceFiscale";
            genera.tableName = "ViewAnag";
            genera.whereCond = "";
            genera.orderBy = "";
            return genera;
        }

        public DataRow query(string azioni, string where)
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
