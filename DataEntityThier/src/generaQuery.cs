/*
 * Holds the parts of a query as plain strings: selected item, table, filter and ordering. The
 * filter falls back to the globally selected year and entity when it is empty.
 */
namespace DataEntityThier
{
    public class generaQuery
    {
        private string _itemName;
        private string _tableName;
        private string _whereCond;
        private string _orderBy;

        public string itemName
        {
            set { _itemName = value; }
            get { return _itemName;  }
        }
        public string tableName
        {
            set { _tableName = value; }
            get { return _tableName; }
        }
        public string whereCond
        {
            set { _whereCond = value; }
            get
            {
                // Only an empty string triggers the default filter, and null is returned as null.
                // The default restricts rows to the selected year and entity, so an id of "12"
                // gives IdEnte = 12, and a non-numeric id becomes 0.
                if (_whereCond == "")
                {
                    int idEnte;
                    int.TryParse(GlobalEnvironment.IdEnteSelezionato, out idEnte);
                    return "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and IdEnte = " + idEnte;
                }
                else
                    return _whereCond;
            }
        }
        public string orderBy
        {
            set { _orderBy = value; }
            get { return _orderBy; }
        }
    }
}
