/*
 * Lock updates every LockEnvironment row inside the caller's transaction, so those row locks are
 * held until that transaction ends; UnLock ends it by rolling back, which also undoes the update.
 */
using System;
using System.Data;
using System.Data.SqlClient;




namespace DataAccessTier
{
	internal class LockEnvironment
	{
		public bool Lock(SqlTransaction trans, SqlConnection Conn)
		{
			try
			{
				string sql = "Update LockEnvironment set Item ='l'";
				SqlCommand command	=   new SqlCommand(sql,Conn);
				command.CommandType = System.Data.CommandType.Text;
				command.Connection	=   Conn;
				command.Transaction =   trans; 
				command.ExecuteNonQuery();
				return true;
			}
			catch(SqlException ex)
			{
				// SQL errors are rethrown with only the message.
				throw new Exception(ex.Message);
			}
		}

		public bool UnLock(SqlTransaction trans, SqlConnection Conn)
		{
			try
			{
				trans.Rollback();
				return true;
			}
			catch(SqlException ex)
			{
				throw new Exception(ex.Message);
			}
		}		
	}
}
