using System;
using System.Collections.Generic;
using GarviZo.ServiceWeb;
using System.ServiceModel;

namespace GarviZo
{
    public delegate void SearchContextChangedHandler(List<field> fields);

    /// <summary>
    /// Value type: an item read from a List&lt;field&gt; is a copy, so edits must be stored back by
    /// index.
    /// </summary>
    public struct field
    {
        /// <summary>
        /// campo della tabella
        /// </summary>
        public String Field;
        /// <summary>
        /// campo di visualizzazione
        /// </summary>
        public String FriendlyName;
        /// <summary>
        /// valore di default del campo
        /// </summary>
        public String Value;
        /// <summary>
        /// tipo di campo
        /// </summary>
        public Type Type;
    }

    /// <summary>
    /// Static, so one table selection per process.
    /// </summary>
    public static class datiLink
    {
        public static int _idTable;
        public static String _tableType;
    }
}
