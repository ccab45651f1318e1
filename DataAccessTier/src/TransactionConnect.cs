/*
 * Shared slots for the open connection and transaction that ModifyAction and GetDatiTable join.
 */
using System.Data.SqlClient;

namespace DataAccessTier
{
	public static class TransactionConnect
	{
		
		public static SqlTransaction transStatic = null;
		public static SqlConnection connStatic = null; 
		
	}
}
