/*
 * Loads a user's rows with their lowercased role names for one site, excluding blocked users, then
 * keeps only rows whose stored password matches the given one. CalcolaHashPassword writes
 * "PBKDF2:salt:hash", and VerificaPassword splits that value and re-hashes with the stored salt
 * through Hash. Both therefore rely on Hash's fixed parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Cryptography;


namespace DataAccessTier
{
	public class GetValidateUser
	{
		
		public DataSet GetDatiUser(string username, string password,string idSede)
		{
			string sql="";
			SqlConnection conn = ConnectionManager.ActiveConnection;
			// The connection is opened here and closed in the finally block, on both success and
			// failure.
			conn.Open();
			try
			{
				sql = "select utenti.*,roles.LoweredRoleName from utenti \n";
				sql = sql + "            inner join UsersInRoles on UsersInRoles.UserId  = utenti.UserId \n"; 
				sql = sql + "            inner join Roles on Roles.RoleId = UsersInRoles.RoleId \n";
				sql = sql + "            inner join UtentiEnte on UtentiEnte.IdUtente = utenti.UserId and UtentiEnte.IdEnte = @idSede \n";
				sql = sql +  " where userName = @userName "; 
				sql = sql + " and UtenteBloccato = 0 ";
                
				DataSet DS = new DataSet();
                
                
				SqlDataAdapter commandGetTable = new SqlDataAdapter(sql, conn);
				commandGetTable.SelectCommand.Parameters.AddWithValue("@idSede", (object)idSede ?? DBNull.Value);
				commandGetTable.SelectCommand.Parameters.AddWithValue("@userName", username);
				// A user with several roles yields one row per role, and each row is checked
				// separately below.
				commandGetTable.Fill(DS,"utenti");	
				// la password si confronta con l'hash salvato, non nella query
				foreach (DataRow utente in DS.Tables["utenti"].Select())
					if (!VerificaPassword(password, utente["Password"].ToString()))
						utente.Delete();
				// This drops the rows marked Deleted, so a wrong password leaves an empty "utenti"
				// table.
				DS.AcceptChanges();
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
				conn.Close();
			}
		}

		// la password si salva come hash PBKDF2 con sale casuale: "PBKDF2:sale:hash" in base64
		public static string CalcolaHashPassword(string password)
		{
			byte[] sale = new byte[16];
			using (RandomNumberGenerator generatore = RandomNumberGenerator.Create())
				generatore.GetBytes(sale);
			return "PBKDF2:" + Convert.ToBase64String(sale) + ":" + Hash(password, sale);
		}

		// una password salvata in chiaro prima dell'hash resta valida finché non si cambia
		private static bool VerificaPassword(string password, string salvata)
		{
			string[] parti = salvata.Split(':');
			// Base64 never contains ':', so a well-formed value splits into exactly three parts.
			if (parti.Length != 3 || parti[0] != "PBKDF2")
				return salvata == password;
			return Hash(password, Convert.FromBase64String(parti[1])) == parti[2];
		}

		private static string Hash(string password, byte[] sale)
		{
			// Changing the 100000 iterations, SHA256 or 32-byte length makes every stored hash
			// fail verification.
			using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, sale, 100000, HashAlgorithmName.SHA256))
				return Convert.ToBase64String(pbkdf2.GetBytes(32));
		}
	}
}
