using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace DataAccessTier
{
	
	public class GetTable
	{
		
		// parametri: i valori dei @nome usati in whereCond (o nelle altre parti del comando)
		public DataSet GetDatiTable(string itemName ,string tableName, string whereCond,string orderBy, Dictionary<string, object> parametri = null)
		{
			SqlConnection conn = ConnectionManager.ActiveConnection;
			SqlTransaction trans=null;

			
			// When a shared transaction is open, the query runs on its connection and inside it,
			// so it sees that transaction's uncommitted changes; that connection is not opened
			// here.
			if (TransactionConnect.connStatic != null)
			{
				conn=TransactionConnect.connStatic;
				trans=TransactionConnect.transStatic;
			}
			else
				{
					conn.Open();
				}
				
				try
				{
					/*
					 * se si ha una stored procedure in orderBy va messo "STORED" e in tableName il nome della stored procedure
					 * e in itemName vanno messi i nomi dei parametri della stored procedure separati da virgola e in whereCond i valori
					 * dei parametri separati anch'essi da virgola come nell'esempio sotto:
					 * GetTable(TableNamee,"ItemDescription,ItemValue,ItemCode ","","")
					 * 
					 */
					
					if (orderBy == "STORED")
					{
						DataSet DS = new DataSet();
						SqlCommand command = new SqlCommand(tableName);
						command.CommandType = System.Data.CommandType.StoredProcedure;
						command.Connection = conn;
						
						if (trans!=null)
							command.Transaction=trans;
					
						// Names and values are paired by position, so whereCond needs at least as
						// many comma-separated values as itemName has names. Each value is passed
						// as a string.
						string[] nomiParametri = itemName.Split(',');
						string[] valoriParametri = whereCond.Split(',');
						// The single name "none" means the procedure is called without parameters.
						if(itemName!="none")
						{
							for (int i=0;i<nomiParametri.Length;i++)
							{
								command.Parameters.AddWithValue(nomiParametri[i],valoriParametri[i]);
							}
						}
						
						SqlDataAdapter commandGetTable = new SqlDataAdapter(command);
						commandGetTable.Fill(DS);
						return DS;
					}
					else
					{
						
						string sql="";
						DataSet DS = new DataSet();
					
						sql="Select "+itemName.Trim();
						sql = sql+" From " + tableName.Trim();
						// whereCond and orderBy must not be null, because calling Equals on null
						// throws. Empty strings just leave out their clause.
						if (!whereCond.Equals(null) & !whereCond.Equals(string.Empty))
						{
							sql = sql + " where " + whereCond.Trim();
						}
						if (!orderBy.Equals(null) & !orderBy.Equals(string.Empty))
						{
							sql = sql +" order by " + orderBy.Trim();
						}
						SqlCommand command = new SqlCommand(sql);
						command.CommandType = System.Data.CommandType.Text;
						command.Connection = conn;
						if (parametri != null)
							foreach (KeyValuePair<string, object> p in parametri)
								command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
					
						if (trans!=null)
							command.Transaction=trans;
					
						SqlDataAdapter commandGetTable = new SqlDataAdapter(command);
						// The result table in the DataSet is named after tableName as passed,
						// untrimmed.
						commandGetTable.Fill(DS,tableName);
						return DS;
					}
				}
				catch(SqlException ex)
				{
					throw new Exception(ex.Message);
				}
				catch(Exception ex0)
				{
					throw new Exception(ex0.Message);
				}
				finally
				{
					// The connection is closed only if it was opened here. The shared one stays
					// open for whoever owns the transaction.
					if (trans==null)
						conn.Close();
				}
			
		}


	}
}
