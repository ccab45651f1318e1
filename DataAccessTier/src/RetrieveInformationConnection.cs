/*
 * Reads the Server and DataBase attributes from Connection.config beside the executing assembly on
 * construction and exposes them as settable properties. It always reads Connection.config,
 * whichever file ConnectionManager selects.
 */
using System.IO;
using System.Reflection;
using System.Xml;


namespace DataAccessTier
{
	public class RetrieveInformationConnection
	{
		private string _serverName;
		private string _databaseName;

		public string ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}

		public string DataBaseName
		{
			get { return _databaseName; }
			set { _databaseName = value; }
		}
		
		public RetrieveInformationConnection()
		{
			RetrieveInformation();
		}

		public void RetrieveInformation()
		{
			XmlDocument Doc = new XmlDocument();
			Doc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location ) +  @"\Connection.config");
			XmlNode NodeName = Doc.DocumentElement.SelectSingleNode("connectionStrings");

			// The last child's values win; a child missing either attribute throws.
			foreach(XmlNode app in NodeName)
			{
				ServerName   = app.Attributes["Server"].Value.ToString();
				DataBaseName = app.Attributes["DataBase"].Value.ToString();
			}                  
		}
	}
}
