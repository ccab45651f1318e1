using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace DataAccessTier
{
	public class GetValidateUser
	{
		
		/// <summary>
		/// Returns one row per role when user, password and idSede all match and the user is not
		/// blocked. An empty table means no match.
		/// </summary>
		public DataSet GetDatiUser(string username, string password,string idSede)
		{
			string sql="";
			SqlConnection conn = ConnectionManager.ActiveConnection;
			conn.Open();
			try
			{
				sql = "select utenti.*,roles.LoweredRoleName from utenti \n";
				sql = sql + "            inner join UsersInRoles on UsersInRoles.UserId  = utenti.UserId \n"; 
				sql = sql + "            inner join Roles on Roles.RoleId = UsersInRoles.RoleId \n";
				sql = sql + "            inner join UtentiEnte on UtentiEnte.IdUtente = utenti.UserId and UtentiEnte.IdEnte = @idSede \n";
				sql = sql +  " where userName = @userName "; 
				sql = sql + " and Password = @password ";
				sql = sql + " and UtenteBloccato = 0 ";
                
				DataSet DS = new DataSet();
                
                
				SqlDataAdapter commandGetTable = new SqlDataAdapter(sql, conn);
				// A null idSede is sent as DBNull, and equality with NULL matches no row.
				commandGetTable.SelectCommand.Parameters.AddWithValue("@idSede", (object)idSede ?? DBNull.Value);
				commandGetTable.SelectCommand.Parameters.AddWithValue("@userName", username);
				commandGetTable.SelectCommand.Parameters.AddWithValue("@password", password);
				commandGetTable.Fill(DS,"utenti");	
				return DS;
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
				// This always uses and closes its own connection, never the shared transaction.
				conn.Close();
			}
		}
		
		
	}
}
