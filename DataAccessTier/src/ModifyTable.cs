/*
 * Applies a batch of inserts, updates, deletes and raw SQL described in an XML document as one SQL
 * Server transaction, logging each statement to LogOperazioni in that same transaction.
 * ModifyAction either joins the connection and transaction held in TransactionConnect, or opens
 * new ones and publishes them there so later calls share them until commit or rollback. It can
 * also take or release the environment lock through LockEnvironment, leaving the transaction open
 * between those calls. Keys generated for earlier elements are kept by element name so later
 * elements can reuse them.
 */
using System;
using System.Globalization;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Collections.Generic;


namespace DataAccessTier
{
	public class ModifyTable
	{
		/// <summary>
		/// Guid keys fetched with NewId for auto inserts, keyed by the table element's name (for
		/// example table1). They are rebuilt on each batch call and can be read afterwards.
		/// </summary>
		private Dictionary<string,Guid> dictUid;
		/// <summary>
		/// Identity values read after auto int32 inserts, keyed the same way.
		/// </summary>
		private Dictionary<string,int> dictInt;
		/// <summary>
		/// When true, a batch leaves its transaction and connection open in TransactionConnect, so
		/// a later call can add to it and commit. Any error resets it to false.
		/// </summary>
		private bool disableCommitTrans;
		public ModifyTable()
		{
			disableCommitTrans = false;
		}
		public Dictionary<string,Guid> DictUid
		{
			set
			{
				this.dictUid=value;
			}
			get
			{
				return this.dictUid;
			}
		}
		public Dictionary<string,int> DictInt
		{
			set
			{
				this.dictInt=value;
			}
			get
			{
				return this.dictInt;
			}
		}
		public bool DisableCommitTrans 
		{
			get
			{
				return disableCommitTrans;
			}
			set
			{
				disableCommitTrans = value;
			}
		}
		
		public bool ModifyAction(XDocument xsql, Guid idUtente, bool onlyLock, bool onlyUnLock, string idEnte)
		{
			SqlConnection conn=null;
			SqlTransaction trans=null;
			bool inTransactionConnect = true;
			
			if (TransactionConnect.connStatic != null)
			{
				conn=TransactionConnect.connStatic;
				trans=TransactionConnect.transStatic;
			}
			else
				{
					// The new connection and transaction are published so that GetDatiTable and
					// later calls run inside them.
					conn = ConnectionManager.ActiveConnection;
					conn.Open();
					trans = conn.BeginTransaction();
					TransactionConnect.connStatic = conn;
					TransactionConnect.transStatic = trans;
				}
			
			try
			{

				if (onlyLock)
				{
					LockEnvironment L = new LockEnvironment();
					L.Lock(trans,conn);
					// Stops the finally block from closing the connection, so the lock transaction
					// stays open until a later onlyUnLock call.
					inTransactionConnect=false;
				}
				else
				{
				
					if (onlyUnLock)
					{
						LockEnvironment L = new LockEnvironment();
						// Rolling back releases the lock and discards everything else done in the
						// shared transaction.
						L.UnLock(trans,conn);
						inTransactionConnect=true;
						TransactionConnect.connStatic = null;
						TransactionConnect.transStatic = null;
					}
					else
					{
						string sql="";
						string sqlKey="";
						string sqlCmdLog="";
						// These are reset per batch, so autogenerate references resolve only to
						// keys made earlier in the same document, in document order.
						DictUid=new Dictionary<string,System.Guid>();
						DictInt=new Dictionary<string,int>();

						foreach (var element in xsql.Elements("row").Elements())
						{
							// Only children whose names start with table are processed. A name
							// shorter than five characters makes Substring throw, which rolls back
							// the batch.
							if (element.Name.ToString().Substring(0,5)=="table") 
							{
								string tableName=element.Name.ToString();
								string orderByQry = "";
								string operation=element.Attribute("action").Value;
								sql=element.Attribute("action").Value + " ";
								
								// Example: name T, values (A,B), auto no, with items int 5 and
								// string O'Neil, gives insert into T (A,B)  values (5,'O''Neil').
								if (operation=="insert")
								{
									sql = sql + "into ";
									sql = sql + element.Attribute("name").Value + " ";
									sql = sql + element.Attribute("values").Value + " ";
						
									if (element.Attribute("auto").Value.Equals("yes"))
									{
										// genero e traccio la primo chiave uid o int (caso 99% al 1%)
										if (element.Attribute("primarykeytype").Value.Equals("guid"))
										{
											// The Guid is fetched before the insert so it can be
											// written as the first value and kept for later
											// elements.
											sqlKey = "Select NewId()";
											SqlCommand sqlCmdKey = new SqlCommand(sqlKey, conn);
											sqlCmdKey.Connection = conn;
											sqlCmdKey.Transaction = trans;
											Guid newRef = new Guid(sqlCmdKey.ExecuteScalar().ToString());
											sqlCmdKey.Dispose();

											// Add to dictionarry table-IdNew
											DictUid.Add(tableName,newRef);
											sql = sql + " values ('" + newRef.ToString() + "'," ; 
										}
										else
										{
											// For int32 keys no key value is written; the key is
											// read back through @@identity after the insert runs.
											sql = sql + " values (" ; 
										}
									}
									else
										sql=sql +  " values (" ;
								}
					
								if (operation=="delete")
								{
									sql = sql + "from ";
									sql = sql + element.Attribute("name").Value + " ";
									// Builds the where clause: primarykeyname Id, type int32 and
									// value 7 give where Id = 7.
									orderByQry = "where " + element.Attribute("primarykeyname").Value + " = " + formatValue(element.Attribute("primarykeytype").Value, element.Attribute("primarykeyvalue").Value);
									// nkeyaggiuntive counts extra key columns, read from
									// primarykeyname1, primarykeytype1, primarykeyvalue1 and so
									// on; 0 keeps only the first key.
									for(int i=1;i<=Convert.ToInt32(element.Attribute("nkeyaggiuntive").Value); i++)
									{
										orderByQry = orderByQry +  " and " + element.Attribute("primarykeyname" + i.ToString()).Value + " = " + formatValue(element.Attribute("primarykeytype" + i.ToString()).Value, element.Attribute("primarykeyvalue" + i.ToString()).Value);
									}
									
								}
					
								if (operation=="update")
								{

									orderByQry = "where " + element.Attribute("primarykeyname").Value + " = " + formatValue(element.Attribute("primarykeytype").Value, element.Attribute("primarykeyvalue").Value);
									
									for(int i=1;i<=Convert.ToInt32(element.Attribute("nkeyaggiuntive").Value); i++)
									{
										orderByQry = orderByQry +  " and " + element.Attribute("primarykeyname" + i.ToString()).Value + " = " + formatValue(element.Attribute("primarykeytype" + i.ToString()).Value, element.Attribute("primarykeyvalue" + i.ToString()).Value);
									}
									
									sql = sql + element.Attribute("name").Value + " ";
									sql = sql + " set ";
								}
								
								if (operation=="" || operation=="insertSQL")
								{
									// The value attribute is used verbatim and itemvalue children
									// are ignored, but param children are still bound.
									sql=element.Attribute("value").Value;
								}

								foreach (XElement item in element.Descendants("itemvalue"))
								{

									if (operation=="insert")
									{
										// autogenerate reuses the key made for the element named
										// in the table attribute; if there is no such key, the
										// code throws and the batch rolls back.
										if (item.Attribute("value").Value=="autogenerate")
										{
											switch(item.Attribute("type").Value) 
											{
												case "guid":
													Guid refGuid;
													if (DictUid.TryGetValue(item.Attribute("table").Value.ToString(),out refGuid))
														sql = sql +  "'" + refGuid + "'," ; 
													else 
														throw new Exception("Chiave invalida"); 
											
													break;
												case "int32":
													int refInt;
													if (DictInt.TryGetValue(item.Attribute("table").Value.ToString(),out refInt))
														sql = sql + refInt.ToString() + "," ; 
													else 
													throw new Exception("Chiave invalida");
													
													break;
												default:
													throw new Exception("Chiave invalida");
													
											}
										}
										else
										{
											sql = sql + formatValue(item.Attribute("type").Value, item.Attribute("value").Value) + ",";
										}
									}
							
									if (operation=="update")
									{
										sql = sql + item.Attribute("itemname").Value + " = "  ;
										sql = sql +  formatValue(item.Attribute("type").Value, item.Attribute("value").Value) + ",";
									}
							
								}
						
								// Drops the last comma: for update it becomes a space before the
								// where clause, and for insert it closes the values list.
								if (sql.Substring(sql.Length-1,1)==",")
								{
									if (operation=="update")
										sql= sql.Substring(0,sql.Length-1) + " ";
									if (operation=="insert")
										sql= sql.Substring(0,sql.Length-1) + ")";
								}
						
								sql=sql + orderByQry;
								// for log
								sqlKey=sql;
								SqlCommand sqlCmd = new SqlCommand(sql,conn);
								sqlCmd.Connection = conn;
								sqlCmd.Transaction = trans;
								// param children bind @name placeholders for any operation.
								foreach (XElement p in element.Elements("param"))
									sqlCmd.Parameters.AddWithValue(p.Attribute("name").Value, valoreParametro(p));
								sqlCmd.ExecuteNonQuery();		
								sqlCmd.Dispose();
						
								// The identity is read right after the insert, on the same
								// connection and transaction. A second key under the same element
								// name makes Add throw.
								if (operation=="insert")
								{
									// genero e traccio la primo chiave uid o int (caso 99% al 1%)
									if (element.Attribute("auto").Value.Equals("yes"))
									{
										if (element.Attribute("primarykeytype").Value.Equals("int32"))
										{
											sqlKey = "Select @@identity";
											SqlCommand sqlCmdKey = new SqlCommand(sqlKey, conn);
											sqlCmdKey.Connection = conn;
											sqlCmdKey.Transaction = trans;
											int newRefInt = Convert.ToInt32(sqlCmdKey.ExecuteScalar().ToString());
											sqlCmdKey.Dispose();

											// Add to dictionarry table-IdNew
											DictInt.Add(tableName,newRefInt);
										}
									}
								}
								
								if (operation=="insertSQL")
								{
									// genero e traccio la primo chiave uid o int (caso 99% al 1%)
									if (element.Attribute("auto").Value.Equals("yes"))
									{
										if (element.Attribute("primarykeytype").Value.Equals("int32"))
										{
											sqlKey = "Select @@identity";
											SqlCommand sqlCmdKey = new SqlCommand(sqlKey, conn);
											sqlCmdKey.Connection = conn;
											sqlCmdKey.Transaction = trans;
											int newRefInt = Convert.ToInt32(sqlCmdKey.ExecuteScalar().ToString());
											sqlCmdKey.Dispose();

											// Add to dictionarry table-IdNew
											DictInt.Add(tableName,newRefInt);
										}
									}
								}
						
								// log
								sqlCmdLog = "Insert into LogOperazioni values(@idUtente,@dataOperazione,@tipoOperazione,@comando,@idEnte)";
						
								// The log row shares the transaction, so a rollback removes it
								// together with the change it records.
								sqlCmd = new SqlCommand(sqlCmdLog,conn);
								sqlCmd.Parameters.AddWithValue("@idUtente", idUtente.ToString());
								sqlCmd.Parameters.AddWithValue("@dataOperazione", Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"));
								// Stores the action's first letter (i, u or d), or B when the
								// action is empty.
								sqlCmd.Parameters.AddWithValue("@tipoOperazione", (operation!="")?operation.Substring(0,1):"B");
								sqlCmd.Parameters.AddWithValue("@comando", sqlKey);
								sqlCmd.Parameters.AddWithValue("@idEnte", (object)idEnte ?? DBNull.Value);
								sqlCmd.Connection = conn;
								sqlCmd.Transaction = trans;
								sqlCmd.ExecuteNonQuery();		
								sqlCmd.Dispose();			
							}
						}

						// With commits disabled, the transaction stays open in TransactionConnect
						// for a later call to finish.
						if (!disableCommitTrans)
						{
							trans.Commit();
							TransactionConnect.connStatic = null;
							TransactionConnect.transStatic = null;
						}

	
					}
				}
			}
			catch(SqlException ex)
			{
				// Clears the shared slots so the next call starts with a fresh connection and
				// transaction.
				trans.Rollback();
				TransactionConnect.connStatic = null;
				TransactionConnect.transStatic = null;
				disableCommitTrans = false;
				throw new Exception(ex.Message);
			}
			catch(Exception ex)
			{
				trans.Rollback();
				TransactionConnect.connStatic = null;
				TransactionConnect.transStatic = null;
				disableCommitTrans = false;
				throw new Exception(ex.Message);
			}
			finally 
			{
				// Closes only when the transaction ended here; the lock path and disabled commits
				// keep the connection open. After an error, disableCommitTrans is already false,
				// so the connection closes.
				if (inTransactionConnect)
				{
					if (!disableCommitTrans)
					{
						conn.Close();
						TransactionConnect.connStatic = null;
						TransactionConnect.transStatic = null;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Only string, guid and system.guid, matched case-sensitively, get single quotes; other
		/// types are written unquoted.
		/// </summary>
		private string returnType(string itemType)
		{
			if (itemType=="string" | itemType=="guid" | itemType=="system.guid")
				return "'";
			else
				return "";
		}

		// <param name="@nome" type="Int32|Decimal|DateTime|String|Boolean|Guid" value="..."/> accanto al
		// comando: il valore col suo tipo .NET (senza value: null)
		private object valoreParametro(XElement p)
		{
			if (p.Attribute("value") == null)
				return DBNull.Value;
			string tipo = p.Attribute("type").Value;
			// Guid is handled separately because Convert.ChangeType cannot turn a string into a
			// Guid.
			if (tipo == "Guid")
				return new Guid(p.Attribute("value").Value);
			// type must name a System type exactly; for example, Decimal with value 3.5 gives 3.5m
			// in any current culture.
			return Convert.ChangeType(p.Attribute("value").Value, Type.GetType("System." + tipo), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Doubles single quotes inside quoted values, so O'Neil becomes 'O''Neil', while int 5
		/// stays 5.
		/// </summary>
		private string formatValue(string itemType, string itemValue)
		{
			string quote = returnType(itemType);
			if (quote == "'" && itemValue != null)
				itemValue = itemValue.Replace("'", "''");
			return quote + itemValue + quote;
		}

	}
}
