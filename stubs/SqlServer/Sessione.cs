// Stand-in di SQL Server (server TDS che passa il lavoro a PostgreSQL): una connessione del
// client, con la sua connessione a PostgreSQL. Login, batch SQL, RPC (sp_executesql e procedure
// per nome), richieste di transazione, reset delle connessioni del pool, attention.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
	internal sealed class Sessione : IDisposable
	{
		// grafia delle colonne dello schema (minuscole -> come le scrive il DDL), comune a tutte le sessioni
		internal static readonly ConcurrentDictionary<string, string> NomiSchema = new ConcurrentDictionary<string, string>();
		static readonly ConcurrentDictionary<string, List<string>> colonneInserimento = new ConcurrentDictionary<string, List<string>>();
		static readonly string NomeServer = Environment.MachineName;

		readonly Impostazioni imp;
		readonly NpgsqlConnection pg;
		NpgsqlTransaction tx;
		long descrittore;
		volatile bool attenzione;
		volatile NpgsqlCommand comandoInCorso;
		public string UltimoErrore;

		public Sessione(Impostazioni imp)
		{
			this.imp = imp;
			pg = new NpgsqlConnection(imp.PostgreSql);
			pg.Open();
		}

		public void Dispose() { tx?.Dispose(); pg.Dispose(); }

		public static void CaricaNomi(NpgsqlConnection c)
		{
			using var cmd = new NpgsqlCommand("SELECT nome_min, nome FROM sqlserver_nomi", c);
			using var rd = cmd.ExecuteReader();
			while (rd.Read()) NomiSchema.TryAdd(rd.GetString(0), rd.GetString(1));
		}

		// ------------------------------------------------------------ protocollo

		// Un thread legge i messaggi del client, cosi' un'attention arriva anche durante un'esecuzione:
		// annulla il comando in corso su PostgreSQL e la risposta di quella richiesta non si invia
		public void Servi(Stream flusso)
		{
			var canale = new CanaleTds(flusso);
			var coda = new BlockingCollection<Messaggio>();
			new Thread(() =>
			{
				try
				{
					for (var m = canale.Leggi(); m != null; m = canale.Leggi())
					{
						if (m.Tipo == TipoPacchetto.Attenzione)
						{
							attenzione = true;
							try { comandoInCorso?.Cancel(); } catch (Exception) { }
						}
						coda.Add(m);
					}
				}
				catch (Exception) { }
				coda.CompleteAdding();
			}) { IsBackground = true }.Start();
			foreach (var m in coda.GetConsumingEnumerable())
			{
				var r = new Risposta();
				if (m.Reimposta) AnnullaTransazione(); // connessione ripresa dal pool: si annulla cio' che era aperto
				try
				{
					switch (m.Tipo)
					{
						case TipoPacchetto.PreLogin:
							canale.Invia(TipoPacchetto.Risposta, PreLogin());
							continue;
						case TipoPacchetto.Login7:
							if (!Login(m.Dati, r, out int dimensione)) { canale.Invia(TipoPacchetto.Risposta, r.Dati); return; }
							canale.Invia(TipoPacchetto.Risposta, r.Dati);
							canale.DimensionePacchetto = dimensione;
							continue;
						case TipoPacchetto.Batch:
						{
							var l = new Lettore(m.Dati);
							l.SaltaIntestazioni();
							EseguiTesto(l.Testo((m.Dati.Length - l.Pos) / 2), new List<(string, object)>(), r, false);
							break;
						}
						case TipoPacchetto.Rpc: Rpc(m.Dati, r); break;
						case TipoPacchetto.Transazione: Transazione(m.Dati, r); break;
						case TipoPacchetto.Attenzione:
							attenzione = false;
							r.Done(0xFD, Risposta.Attenzione, 0, 0);
							break;
						default: return;
					}
				}
				catch (Exception e) when (!(e is IOException))
				{	// una richiesta che lo stand-in non sa leggere diventa un errore, la connessione resta
					r = new Risposta();
					Errore(r, 50000, e.Message, false);
				}
				if (attenzione) continue; // risposta annullata dal client
				if (r.Vuota) r.Done(0xFD, 0, 0, 0);
				r.ChiudiUltimo();
				canale.Invia(TipoPacchetto.Risposta, r.Dati);
			}
		}

		static byte[] PreLogin()
		{
			// VERSION, ENCRYPTION (non supportata), INSTOPT, THREADID, MARS, terminatore
			var opzioni = new (byte id, byte[] dati)[]
			{
				(0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 }),
			};
			var m = new MemoryStream();
			int pos = opzioni.Length * 5 + 1;
			foreach (var o in opzioni)
			{
				m.WriteByte(o.id); m.WriteByte((byte)(pos >> 8)); m.WriteByte((byte)pos); m.WriteByte(0); m.WriteByte((byte)o.dati.Length);
				pos += o.dati.Length;
			}
			m.WriteByte(0xFF);
			foreach (var o in opzioni) m.Write(o.dati);
			return m.ToArray();
		}

		bool Login(byte[] d, Risposta r, out int dimensione)
		{
			string Campo(int pos) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, pos), BitConverter.ToUInt16(d, pos + 2) * 2);
			dimensione = BitConverter.ToInt32(d, 8);
			if (dimensione < 512 || dimensione > 32767) dimensione = 4096;
			string utente = Campo(40), database = Campo(68);
			var pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
			Array.Copy(d, BitConverter.ToUInt16(d, 44), pw, 0, pw.Length);
			for (int i = 0; i < pw.Length; i++) { int b = pw[i] ^ 0xA5; pw[i] = (byte)(((b & 0x0F) << 4) | (b >> 4)); }
			// Only the one configured login is accepted, and the requested database is taken as
			// given, without checking that it exists. SQL Server refuses a login whose initial
			// database it cannot open.
			if (utente != imp.Utente || Encoding.Unicode.GetString(pw) != imp.Password)
			{
				r.Messaggio(true, 18456, 14, "Login failed for user '" + utente + "'.", NomeServer);
				r.Done(0xFD, Risposta.Errore, 0, 0);
				return false;
			}
			if (database == "") database = "master";
			r.EnvChange(1, database, "master");
			r.Collazione();
			r.EnvChange(2, "us_english", "");
			r.EnvChange(4, dimensione.ToString(), "4096");
			r.LoginAck("Microsoft SQL Server");
			r.Done(0xFD, 0, 0, 0);
			return true;
		}

		void Rpc(byte[] d, Risposta r)
		{
			var l = new Lettore(d);
			l.SaltaIntestazioni();
			int n = l.UShort();
			// Of the procedure ids the client can send, only the one for sp_executesql is
			// recognised. Any other id gives an empty name, and the call then ends with a
			// could-not-find-stored-procedure error.
			string nome = n == 0xFFFF ? (l.UShort() == 10 ? "sp_executesql" : "") : l.Testo(n);
			l.UShort(); // opzioni
			var par = new List<(string nome, object valore)>();
			while (!l.Fine)
			{
				string pn = l.BVarchar();
				// No RETURNVALUE token is ever sent, so output parameters get no value back from
				// this stub, unlike SQL Server.
				l.Byte(); // stato (parametri di output non usati)
				par.Add((pn, l.Valore(out _)));
			}
			bool ok;
			if (nome.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
				ok = EseguiTesto(Convert.ToString(par[0].valore), par.Skip(2).ToList(), r, true);
			else
				ok = EseguiProcedura(Traduttore.Tokenizza(nome).Last().Testo.ToLowerInvariant(), par, r);
			// The return status sent is always 0 when the call succeeds.
			if (ok) r.StatoRitorno(0);
			r.Done(0xFE, ok ? (ushort)0 : Risposta.Errore, 0, 0);
		}

		void Transazione(byte[] d, Risposta r)
		{
			var l = new Lettore(d);
			l.SaltaIntestazioni();
			int richiesta = l.UShort();
			try
			{
				switch (richiesta)
				{
					case 5: // TM_BEGIN_XACT
					{
						int livello = l.Byte();
						// Any transaction already open is rolled back before the new one starts,
						// so nothing nests the way a second BEGIN TRANSACTION nests in SQL Server.
						AnnullaTransazione();
						// Read uncommitted, and the value that keeps the current level, both
						// become PostgreSQL read committed, and snapshot shares repeatable read.
						tx = pg.BeginTransaction(livello == 3 || livello == 5 ? IsolationLevel.RepeatableRead : livello == 4 ? IsolationLevel.Serializable : IsolationLevel.ReadCommitted);
						r.EnvChangeBinario(8, BitConverter.GetBytes(++descrittore), Array.Empty<byte>());
						break;
					}
					case 7: case 8: // TM_COMMIT_XACT, TM_ROLLBACK_XACT
					{
						string nome = l.BVarchar();
						if (richiesta == 8 && nome != "" && tx != null) { tx.Rollback(nome); break; }
						if (tx != null) { if (richiesta == 7) tx.Commit(); else tx.Rollback(); tx.Dispose(); tx = null; }
						r.EnvChangeBinario(richiesta == 7 ? (byte)9 : (byte)10, Array.Empty<byte>(), BitConverter.GetBytes(descrittore));
						break;
					}
					// Outside a transaction, the save request is silently ignored.
					case 9: tx?.Save(l.BVarchar()); break; // TM_SAVE_XACT
				}
				r.Done(0xFD, 0, 0, 0);
			}
			catch (Exception e)
			{
				r.Messaggio(true, 3902, 16, e.Message, NomeServer);
				r.Done(0xFD, Risposta.Errore, 0, 0);
			}
		}

		void AnnullaTransazione()
		{
			if (tx == null) return;
			try { tx.Rollback(); } catch (Exception) { }
			tx.Dispose();
			tx = null;
		}

		// ------------------------------------------------------------ esecuzione

		// Esegue un testo T-SQL (batch o @stmt di sp_executesql) con i parametri dati per nome
		public bool EseguiTesto(string testo, List<(string nome, object valore)> par, Risposta r, bool inProc)
		{
			var posizioni = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			var valori = new List<object>();
			foreach (var p in par)
			{
				string nome = p.nome.StartsWith("@") ? p.nome : "@" + p.nome;
				if (posizioni.ContainsKey(nome)) continue;
				valori.Add(p.valore);
				posizioni[nome] = valori.Count;
			}
			var traduttore = new Traduttore(ColonneInserimento, posizioni);
			List<List<Token>> istruzioni;
			try { istruzioni = Traduttore.DividiIstruzioni(Traduttore.Tokenizza(testo)); }
			catch (Exception e) { return Errore(r, 102, e.Message, inProc); }
			foreach (var istruzione in istruzioni)
			{
				if (attenzione) return false;
				Traduzione tr;
				try { tr = traduttore.Traduci(istruzione); }
				catch (Exception e) { return Errore(r, 137, e.Message, inProc); }
				bool ok;
				if (tr.NuovaProcedura != null)
					ok = Esegui("INSERT INTO sqlserver_procedure VALUES ($1, $2, $3) ON CONFLICT (nome_min) DO UPDATE SET parametri = EXCLUDED.parametri, corpo = EXCLUDED.corpo",
						new object[] { tr.NuovaProcedura.Nome, string.Join(",", tr.NuovaProcedura.Parametri), tr.NuovaProcedura.Corpo }, null, r, inProc, null);
				else if (tr.ProceduraEliminata != null)
					ok = Esegui("DELETE FROM sqlserver_procedure WHERE nome_min = $1", new object[] { tr.ProceduraEliminata }, null, r, inProc, null);
				else if (tr.ProceduraDaEseguire != null)
				{	// EXEC nome valore, ... : valori letterali o parametri del batch, nell'ordine della procedura
					var arg = new List<(string, object)>();
					foreach (var a in Traduttore.DividiVirgole(tr.ArgomentiExec))
					{
						string nome = null;
						if (a.Count >= 3 && a[0].Tipo == TipoToken.Variabile && a[1].Simbolo("=")) { nome = a[0].Testo; a.RemoveRange(0, 2); }
						var k = a.Count > 0 ? a[a.Count - 1] : null;
						object v = k == null || k.Parola("null") ? DBNull.Value : k.Tipo == TipoToken.Stringa ? k.Testo.Replace("''", "'")
							: k.Tipo == TipoToken.Variabile && posizioni.TryGetValue(k.Testo, out int pos) ? valori[pos - 1]
							: decimal.Parse((a.Count > 1 && a[0].Simbolo("-") ? "-" : "") + k.Testo, System.Globalization.CultureInfo.InvariantCulture);
						arg.Add((nome, v));
					}
					ok = EseguiProcedura(tr.ProceduraDaEseguire, arg, r);
				}
				else if (tr.Sql == null) { r.Done(inProc ? (byte)0xFF : (byte)0xFD, Risposta.Altro, 0, 0); ok = true; }
				else
				{
					ok = Esegui(tr.Sql, valori.ToArray(), tr, r, inProc, istruzione[0].Min);
					if (ok && tr.Ddl)
					{
						colonneInserimento.Clear();
						foreach (var nome in tr.NomiSchema)
							if (NomiSchema.TryAdd(nome.ToLowerInvariant(), nome))
								Esegui("INSERT INTO sqlserver_nomi VALUES ($1, $2) ON CONFLICT DO NOTHING", new object[] { nome.ToLowerInvariant(), nome }, null, new Risposta(), true, null);
					}
				}
				// The first failing statement ends the whole text here, while SQL Server goes on
				// with the next statement after most statement-level errors.
				if (!ok) return false;
			}
			return true;
		}

		bool EseguiProcedura(string nome, List<(string nome, object valore)> arg, Risposta r)
		{
			string parametri = null, corpo = null;
			using (var cmd = new NpgsqlCommand("SELECT parametri, corpo FROM sqlserver_procedure WHERE nome_min = $1", pg, tx))
			{
				cmd.Parameters.Add(new NpgsqlParameter { Value = nome });
				using var rd = cmd.ExecuteReader();
				if (rd.Read()) { parametri = rd.GetString(0); corpo = rd.GetString(1); }
			}
			if (corpo == null) return Errore(r, 2812, "Could not find stored procedure '" + nome + "'.", true);
			var nomi = parametri.Split(',', StringSplitOptions.RemoveEmptyEntries);
			var par = new List<(string, object)>();
			for (int i = 0; i < arg.Count; i++)
				par.Add((arg[i].nome ?? (i < nomi.Length ? nomi[i] : "@p" + i), arg[i].valore));
			// SQL Server would use the declared default, or report the missing parameter, instead
			// of passing NULL.
			foreach (var n in nomi) // parametri non passati: NULL
				if (!par.Any(p => string.Equals(p.Item1, n, StringComparison.OrdinalIgnoreCase))) par.Add((n, DBNull.Value));
			return EseguiTesto(corpo, par, r, true);
		}

		bool Errore(Risposta r, int numero, string testo, bool inProc)
		{
			UltimoErrore = testo;
			// Every error is sent with severity 16, whatever its kind.
			r.Messaggio(true, numero, 16, testo, NomeServer);
			r.Done(inProc ? (byte)0xFF : (byte)0xFD, Risposta.Errore | Risposta.Altro, 0, 0);
			return false;
		}

		// Numeri di errore di SQL Server per le classi di errore di PostgreSQL piu' comuni
		static int NumeroErrore(string stato) => stato switch
		{
			"42P01" => 208, "42703" => 207, "42601" => 102, "23505" => 2627, "23502" => 515, "23503" => 547,
			"22P02" or "22007" or "22008" => 245, "22003" => 8115, "22012" => 8134, "42883" => 195, _ => 50000,
		};

		void Comando(string sql)
		{
			using var c = new NpgsqlCommand(sql, pg, tx);
			c.ExecuteNonQuery();
		}

		// Esegue un'istruzione su PostgreSQL e ne scrive i risultati; in una transazione un
		// SAVEPOINT fa si' che un errore annulli solo l'istruzione, come in SQL Server
		bool Esegui(string sql, object[] valori, Traduzione tr, Risposta r, bool inProc, string verbo)
		{
			byte token = inProc ? (byte)0xFF : (byte)0xFD;
			bool savepoint = tx != null;
			try
			{
				if (savepoint) Comando("SAVEPOINT sqlserver_istruzione");
				using (var cmd = new NpgsqlCommand(sql, pg, tx))
				{
					// sp_executesql accetta parametri che il comando non usa: PostgreSQL ne vuole il tipo
					var usati = Regex.Matches(sql, @"\$(\d+)\b").Select(m => int.Parse(m.Groups[1].Value)).ToHashSet();
					for (int i = 0; i < valori.Length; i++)
					{
						var p = Parametro(valori[i]);
						if (!usati.Contains(i + 1) && p.NpgsqlDbType == NpgsqlDbType.Unknown) p.NpgsqlDbType = NpgsqlDbType.Text;
						cmd.Parameters.Add(p);
					}
					comandoInCorso = cmd;
					using var rd = cmd.ExecuteReader();
					bool risultati = false;
					do
					{
						if (rd.FieldCount == 0) continue;
						risultati = true;
						var righe = new List<object[]>();
						while (rd.Read())
						{
							var riga = new object[rd.FieldCount];
							rd.GetValues(riga);
							for (int i = 0; i < riga.Length; i++)
								if (riga[i] is DateOnly data) riga[i] = data.ToDateTime(TimeOnly.MinValue); // date -> DateTime, come da SQL Server
							righe.Add(riga);
						}
						var colonne = Colonne(rd, righe, tr);
						r.MetaDati(colonne);
						foreach (var riga in righe) r.Riga(colonne, riga);
						r.Done(token, Risposta.Conteggio | Risposta.Altro, 0xC1, righe.Count);
					} while (rd.NextResult());
					if (!risultati)
					{
						// A row count is reported only for INSERT, DELETE and UPDATE. Other
						// statements without a result set get a DONE with no count.
						ushort cmdTds = verbo switch { "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
						bool conta = rd.RecordsAffected >= 0 && cmdTds != 0;
						r.Done(token, (ushort)(Risposta.Altro | (conta ? Risposta.Conteggio : 0)), cmdTds, conta ? rd.RecordsAffected : 0);
					}
				}
				comandoInCorso = null;
				if (savepoint) Comando("RELEASE SAVEPOINT sqlserver_istruzione");
				return true;
			}
			catch (Exception e) when (e is NpgsqlException || e is InvalidCastException || e is InvalidOperationException || e is OverflowException)
			{
				comandoInCorso = null;
				if (savepoint && tx != null) try { Comando("ROLLBACK TO SAVEPOINT sqlserver_istruzione"); } catch (Exception) { }
				var pe = e as PostgresException;
				return Errore(r, pe != null ? NumeroErrore(pe.SqlState) : 50000, pe != null ? pe.MessageText : e.Message, inProc);
			}
		}

		static NpgsqlParameter Parametro(object v)
		{
			var p = new NpgsqlParameter { Value = v ?? DBNull.Value };
			switch (v)
			{
				case string _: case DBNull _: case null: p.NpgsqlDbType = NpgsqlDbType.Unknown; break; // tipo dedotto da PostgreSQL
				case byte b: p.Value = (short)b; p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
				case DateTime _: p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
			}
			return p;
		}

		// Le colonne TDS di un risultato: nomi nella grafia della query o dello schema, tipi come da SQL Server
		static List<ColonnaTds> Colonne(NpgsqlDataReader rd, List<object[]> righe, Traduzione tr)
		{
			var colonne = new List<ColonnaTds>();
			for (int i = 0; i < rd.FieldCount; i++)
			{
				string nome = rd.GetName(i);
				if (nome == "?column?") nome = "";
				else if (tr != null && tr.NomiColonne.TryGetValue(nome, out var n1)) nome = n1;
				else if (NomiSchema.TryGetValue(nome, out var n2)) nome = n2;
				// The TDS type follows the values of this one result. A bigint column goes out as
				// int unless some value needs 64 bits, and text or binary goes out as max only if
				// a value is too long, so the same column can change type between results. SQL
				// Server always sends the declared type.
				var c = new ColonnaTds { Nome = nome, Tipo = rd.GetFieldType(i) };
				if (c.Tipo == typeof(DateOnly)) c.Tipo = typeof(DateTime);
				if (c.Tipo == typeof(decimal))
				{
					// numeric(p, s) dal tipo della colonna; senza, la scala massima dei valori
					var ps = Regex.Match(rd.GetDataTypeName(i), @"\((\d+), *(\d+)\)");
					// Without a declared precision and scale, the column gets precision 38 and the
					// largest scale among this result's values.
					int scala = ps.Success ? int.Parse(ps.Groups[2].Value) : righe.Select(x => x[i] is decimal d ? d.Scale : 0).DefaultIfEmpty(0).Max();
					c.Scala = (byte)Math.Min(scala, 28);
					c.Precisione = (byte)Math.Max(ps.Success ? int.Parse(ps.Groups[1].Value) : 38, c.Scala + 1);
				}
				else if (c.Tipo == typeof(long))
					c.Int64 = righe.Any(x => x[i] is long v && (v > int.MaxValue || v < int.MinValue));
				else if (c.Tipo == typeof(byte[]))
					c.Lungo = righe.Any(x => x[i] is byte[] b && b.Length > 8000);
				else if (c.Tipo == typeof(int) || c.Tipo == typeof(short) || c.Tipo == typeof(bool) || c.Tipo == typeof(double)
					|| c.Tipo == typeof(float) || c.Tipo == typeof(DateTime) || c.Tipo == typeof(Guid)) { }
				else
				{	// testo e ogni altro tipo: stringa
					// Any PostgreSQL type not matched above reaches the client as nvarchar text.
					c.Tipo = typeof(string);
					c.Lungo = righe.Any(x => x[i] != null && !(x[i] is DBNull) && Convert.ToString(x[i], System.Globalization.CultureInfo.InvariantCulture).Length > 4000);
				}
				colonne.Add(c);
			}
			return colonne;
		}

		List<string> ColonneInserimento(string tabella)
		{
			return colonneInserimento.GetOrAdd(tabella, t =>
			{
				using var cmd = new NpgsqlCommand("SELECT attname, attidentity <> '' OR attgenerated <> '' FROM pg_attribute " +
					"WHERE attrelid = to_regclass($1) AND attnum > 0 AND NOT attisdropped ORDER BY attnum", pg, tx);
				cmd.Parameters.Add(new NpgsqlParameter { Value = "\"" + t.Replace("\"", "\"\"") + "\"" });
				using var rd = cmd.ExecuteReader();
				var tutte = new List<(string, bool)>();
				while (rd.Read()) tutte.Add((rd.GetString(0), rd.GetBoolean(1)));
				return tutte.Any(x => x.Item2) ? tutte.Where(x => !x.Item2).Select(x => x.Item1).ToList() : null;
			});
		}
	}
}
