/*
 * Builds a SQL Server connection from the connectionStrings section of an XML file in the
 * executing assembly's folder. Each read reloads the file and returns a new, unopened connection
 * that the caller must open and close.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using System.Data.SqlClient;

namespace DataAccessTier
{
	internal static class ConnectionManager
	{
		internal static SqlConnection ActiveConnection
		{
			get
			{
				SqlConnection conn;
				
				string strActiveConnection="";

				string stringaConnessione = "";
				string filename = Directory.GetCurrentDirectory()+"\\TestConnection.config";
				// A test file in the working directory takes precedence, then the marker file,
				// otherwise Connection.config is used.
				if (File.Exists(filename))
					stringaConnessione = @"\TestConnection.config";
				else if ( File.Exists(@"c:\temp\AppforceSrvdomainNetBios.tiservice") )
					stringaConnessione = @"\ConnectionNetBios.config";
				else
					stringaConnessione = @"\Connection.config";
	
				XmlDocument xmlDoc=new XmlDocument();
				xmlDoc.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location )+stringaConnessione);
				XmlNode xmlNode=xmlDoc.DocumentElement.SelectSingleNode("connectionStrings");

				// The last child's connectionString wins; with no children the string stays empty.
				foreach(XmlNode app in xmlNode)
				{
					strActiveConnection=app.Attributes["connectionString"].Value.ToString();				
				}                  

				
				conn =  new SqlConnection(strActiveConnection);
				return conn;
			}
		}
	}
}
