using System;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Collections;
namespace DataEntityThier
{
    /// <summary>
    /// Contract for a table editor: checks input values, builds XML insert, update and delete
    /// requests, and supplies grid and row queries.
    /// </summary>
    public interface ITable
    {
        /// <summary>
        /// Controllo dati inseriti prima dell'inserimento
        /// </summary>
        bool controlloDati(Hashtable item, out string message, out string focusname, out Boolean warning);

        /// <summary>
        /// Controllo dati inseriti a vide tral'inserimento
        /// </summary>
        bool controlloDatiTab(Hashtable item, out string message, out string focusnam, out Boolean warning);

        /// <summary>
        /// Genera XML Insert
        /// </summary>
        bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message);

        /// <summary>
        /// Genera XML Update
        /// </summary>
        bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message);

        /// <summary>
        /// Genera XML Delete
        /// </summary>
        bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message);

        /// <summary>
        /// Genero Query per visualizzare la griglia dei dati
        /// </summary>
        generaQuery generaQueryGrid(string tabella);

        /// <summary>
        /// Query
        /// </summary>
        DataRow query(string azioni, string where);
    }
}
