// Stand-in di SQL Server (server TDS che passa il lavoro a PostgreSQL): traduzione del T-SQL
// che il progetto invia nel dialetto di PostgreSQL. Lavora sui token (stringhe, identificatori,
// parentesi quadre), mai sul testo grezzo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
	internal enum TipoToken { Parola, Identificatore, Stringa, Numero, Variabile, Simbolo, Fisso }

	internal sealed class Token
	{
		public TipoToken Tipo;
		public string Testo;     // parola, nome senza parentesi, contenuto della stringa, simbolo
		public int Inizio, Fine; // posizione nel testo sorgente
		public string Pg;        // testo di uscita per PostgreSQL, deciso dalla traduzione

		public Token(TipoToken tipo, string testo) { Tipo = tipo; Testo = testo; }
		public string Min => Testo.ToLowerInvariant();
		public bool Parola(string parola) => Tipo == TipoToken.Parola && string.Equals(Testo, parola, StringComparison.OrdinalIgnoreCase);
		public bool Simbolo(string s) => Tipo == TipoToken.Simbolo && Testo == s;
		public bool Nome => Tipo == TipoToken.Identificatore || (Tipo == TipoToken.Parola && !Traduttore.ParoleChiave.Contains(Testo));
		public override string ToString() => Pg ?? Testo;
	}

	// Una procedura memorizzata: il T-SQL del corpo, eseguito ogni volta con i parametri dati
	internal sealed class Procedura
	{
		public string Nome;
		public List<string> Parametri = new List<string>();
		public string Corpo;
	}

	// Il risultato della traduzione di un'istruzione T-SQL
	internal sealed class Traduzione
	{
		public string Sql;                     // null: nulla da eseguire su PostgreSQL
		public Dictionary<string, string> NomiColonne = new Dictionary<string, string>();
		public List<string> NomiSchema = new List<string>(); // grafie delle colonne create dal DDL
		public Procedura NuovaProcedura;       // CREATE PROCEDURE
		public string ProceduraEliminata;      // DROP PROCEDURE
		public string ProceduraDaEseguire;     // EXEC nome ...
		public List<Token> ArgomentiExec;
		public bool Ddl;
	}

	internal sealed class Traduttore
	{
		internal static readonly HashSet<string> ParoleChiave = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"add","all","alter","and","any","as","asc","begin","between","by","case","check","clustered","collate",
			"column","constraint","convert","create","cross","default","delete","desc","distinct","drop","else","end",
			"escape","exec","execute","exists","foreign","from","full","function","go","group","having","identity",
			"if","in","index","inner","insert","intersect","except","into","is","join","key","left","like","nocheck",
			"nonclustered","not","null","of","off","on","or","order","outer","percent","primary","proc","procedure",
			"references","return","right","select","set","table","then","top","union","unique","update","use",
			"values","view","when","where","with","print","returns","cascade","no","action","textimage_on","rowguidcol"
		};

		// Funzioni di SQL Server con un altro nome in PostgreSQL; le altre passano come sono
		// (month, year, day, getdate sono definite dal preambolo)
		static readonly Dictionary<string, string> Funzioni = new Dictionary<string, string>
		{
			["isnull"] = "coalesce", ["newid"] = "gen_random_uuid", ["len"] = "length", ["datalength"] = "octet_length",
		};

		static readonly HashSet<string> FunzioniTesto = new HashSet<string> { "substring", "left", "right", "rtrim", "ltrim", "upper", "lower", "len", "replace" };

		readonly Func<string, List<string>> colonneInserimento;
		readonly Dictionary<string, int> parametri;

		// colonneInserimento: per una tabella, le colonne di un INSERT posizionale quando ha colonne
		// IDENTITY (null altrimenti); parametri: @nome -> posizione ($n) per PostgreSQL
		public Traduttore(Func<string, List<string>> colonneInserimento, Dictionary<string, int> parametri)
		{
			this.colonneInserimento = colonneInserimento;
			this.parametri = parametri ?? new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		}

		// ---------------------------------------------------------------- token

		public static List<Token> Tokenizza(string s)
		{
			var t = new List<Token>();
			int i = 0;
			while (i < s.Length)
			{
				char c = s[i];
				int inizio = i;
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
				{
					int f = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = f < 0 ? s.Length : f + 2; continue;
				}
				Token tok;
				if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
				{
					if (c != '\'') i++;
					var sb = new StringBuilder();
					i++;
					while (i < s.Length)
					{
						if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append("''"); i += 2; continue; } i++; break; }
						sb.Append(s[i++]);
					}
					tok = new Token(TipoToken.Stringa, sb.ToString());
				}
				else if (c == '[' || c == '"')
				{
					// Double-quoted text always becomes an identifier, as in SQL Server with
					// QUOTED_IDENTIFIER ON. With QUOTED_IDENTIFIER OFF, SQL Server reads it as a
					// string, and a SET that turns the option off has no effect here.
					char chiusa = c == '[' ? ']' : '"';
					var sb = new StringBuilder();
					i++;
					while (i < s.Length)
					{
						if (s[i] == chiusa) { if (i + 1 < s.Length && s[i + 1] == chiusa) { sb.Append(chiusa); i += 2; continue; } i++; break; }
						sb.Append(s[i++]);
					}
					tok = new Token(TipoToken.Identificatore, sb.ToString());
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
				{
					while (i < s.Length && char.IsDigit(s[i])) i++;
					if (i < s.Length && s[i] == '.') { i++; while (i < s.Length && char.IsDigit(s[i])) i++; }
					if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < s.Length && char.IsDigit(s[i + 2]))))
					{ i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
					tok = new Token(TipoToken.Numero, s.Substring(inizio, i - inizio));
				}
				else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
				{
					i++;
					if (c == '@' && i < s.Length && s[i] == '@') i++;
					while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
					tok = new Token(c == '@' ? TipoToken.Variabile : TipoToken.Parola, s.Substring(inizio, i - inizio));
				}
				else
				{
					string due = i + 1 < s.Length ? s.Substring(i, 2) : "";
					if (due == "<>" || due == "<=" || due == ">=" || due == "!=" || due == "!<" || due == "!>") { tok = new Token(TipoToken.Simbolo, due); i += 2; }
					else { tok = new Token(TipoToken.Simbolo, c.ToString()); i++; }
				}
				tok.Inizio = inizio; tok.Fine = i;
				t.Add(tok);
			}
			return t;
		}

		// Divide un batch in istruzioni: sul ';' e, come fa SQL Server, all'inizio di ogni nuova istruzione
		public static List<List<Token>> DividiIstruzioni(List<Token> t)
		{
			var ris = new List<List<Token>>();
			var cur = new List<Token>();
			int prof = 0;
			bool haSelect = false, haSet = false;
			string tipo = null;
			foreach (var k in t)
			{
				if (k.Simbolo("(")) prof++;
				if (k.Simbolo(")")) prof--;
				if (prof == 0 && k.Simbolo(";")) { if (cur.Count > 0) ris.Add(cur); cur = new List<Token>(); tipo = null; haSelect = haSet = false; continue; }
				if (prof == 0 && cur.Count > 0 && k.Tipo == TipoToken.Parola)
				{
					var prec = cur[cur.Count - 1];
					string p = k.Min;
					bool nuova = false;
					if (p == "insert" || p == "create" || p == "alter" || p == "drop" || p == "exec" || p == "execute" || p == "use" || p == "print")
						nuova = true;
					else if (p == "update" || p == "delete") nuova = !prec.Parola("on") && !prec.Parola("for");
					else if (p == "select")
						nuova = !(prec.Parola("union") || prec.Parola("all") || prec.Parola("except") || prec.Parola("intersect") || prec.Parola("as") || prec.Simbolo("(")
							|| ((tipo == "insert" || tipo == "create") && !haSelect));
					else if (p == "set") nuova = !(tipo == "update" && !haSet);
					if (nuova) { ris.Add(cur); cur = new List<Token>(); tipo = null; haSelect = haSet = false; }
				}
				if (cur.Count == 0) tipo = k.Min;
				if (prof == 0 && (k.Parola("select") || k.Parola("values"))) haSelect = true;
				if (prof == 0 && k.Parola("set")) haSet = true;
				cur.Add(k);
			}
			if (cur.Count > 0) ris.Add(cur);
			return ris;
		}

		static int Chiusa(List<Token> t, int apertura)
		{
			int prof = 0;
			for (int i = apertura; i < t.Count; i++)
			{
				if (t[i].Simbolo("(")) prof++;
				else if (t[i].Simbolo(")") && --prof == 0) return i;
			}
			return t.Count - 1;
		}

		static Token Fisso(string testo) => new Token(TipoToken.Fisso, testo) { Pg = testo };
		static string Quota(string nome) => "\"" + nome.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

		// ---------------------------------------------------------------- istruzioni

		public Traduzione Traduci(List<Token> t)
		{
			var r = new Traduzione();
			TogliDbo(t);
			if (t.Count == 0) return r;
			string primo = t[0].Min, secondo = t.Count > 1 ? t[1].Min : "";
			// These statements produce nothing. SQL Server applies SET options and USE to the
			// session and returns PRINT text to the client as a message.
			if (primo == "set" || primo == "use" || primo == "print" || primo == "go") return r; // opzioni di sessione: nulla da fare
			if ((primo == "create" || primo == "alter") && (secondo == "procedure" || secondo == "proc"))
			{ r.NuovaProcedura = LeggiProcedura(t); return r; }
			if (primo == "drop" && (secondo == "procedure" || secondo == "proc"))
			{ r.ProceduraEliminata = t.Count > 2 ? t[t.Count - 1].Min : ""; return r; }
			if (primo == "exec" || primo == "execute")
			{ r.ProceduraDaEseguire = t[1].Min; r.ArgomentiExec = t.Skip(2).ToList(); return r; }
			if (primo == "create" || primo == "alter" || primo == "drop") r.Ddl = true;
			if (primo == "create" && secondo == "table") TraduciCreateTable(t, r);
			else if ((primo == "create" || primo == "alter") && secondo == "function") TraduciFunzione(t);
			else if ((primo == "create" || primo == "alter") && secondo == "view")
			{
				int @as = t.FindIndex(k => k.Parola("as"));
				t.RemoveRange(0, 2);
				t.InsertRange(0, new[] { Fisso("CREATE OR REPLACE VIEW") });
				NomiSelect(t, @as - 1, r.NomiSchema);
			}
			else if (primo == "alter" && secondo == "table")
			{	// ALTER TABLE t WITH CHECK ADD CONSTRAINT ...: senza WITH CHECK/NOCHECK
				for (int i = t.Count - 2; i >= 2; i--)
					if (t[i].Parola("with") && (t[i + 1].Parola("check") || t[i + 1].Parola("nocheck"))) t.RemoveRange(i, 2);
				var pulito = TogliOpzioni(t);
				t.Clear(); t.AddRange(pulito);
			}
			else if (primo == "insert") TraduciInsert(t);
			else if (primo == "update") TraduciUpdate(t);
			OrdinaNull(t);
			var nomi = new List<string>();
			if (primo == "select") NomiSelect(t, 0, nomi);
			foreach (var n in nomi) r.NomiColonne.TryAdd(n.ToLowerInvariant(), n);
			TraduciEspressioni(t, 0, t.Count, t.Count > 1 && t[1].Parola("index"));
			r.Sql = Componi(t);
			return r;
		}

		static string Componi(List<Token> t)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < t.Count; i++)
			{
				bool punto = t[i].Simbolo(".") || (i > 0 && t[i - 1].Simbolo("."));
				if (i > 0 && !punto) sb.Append(' ');
				sb.Append(t[i].Pg ?? t[i].Testo);
			}
			return sb.ToString();
		}

		// Toglie le opzioni di archiviazione di SQL Server: WITH (...) e ON [PRIMARY]
		static List<Token> TogliOpzioni(List<Token> t)
		{
			var r = new List<Token>();
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Parola("with") && i + 1 < t.Count && t[i + 1].Simbolo("(")) { i = Chiusa(t, i + 1); continue; }
				if ((t[i].Parola("on") || t[i].Parola("textimage_on")) && i + 1 < t.Count && !t[i + 1].Parola("delete") && !t[i + 1].Parola("update")) { i++; continue; }
				if (t[i].Parola("clustered") || t[i].Parola("nonclustered") || t[i].Parola("asc") || t[i].Parola("desc")) continue;
				r.Add(t[i]);
			}
			return r;
		}

		static void TogliDbo(List<Token> t)
		{
			for (int i = t.Count - 3; i >= 0; i--)
				if ((t[i].Tipo == TipoToken.Parola || t[i].Tipo == TipoToken.Identificatore) && t[i].Min == "dbo" && t[i + 1].Simbolo(".")
					&& (t[i + 2].Tipo == TipoToken.Parola || t[i + 2].Tipo == TipoToken.Identificatore))
					t.RemoveRange(i, 2);
		}

		// I nomi nella lista di una SELECT (a partire dall'indice della SELECT), come li scrive la query
		static void NomiSelect(List<Token> t, int da, List<string> nomi)
		{
			int i = t.FindIndex(Math.Max(da, 0), k => k.Parola("select"));
			if (i < 0) return;
			int prof = 0;
			for (i++; i < t.Count; i++)
			{
				var k = t[i];
				if (k.Simbolo("(")) prof++;
				else if (k.Simbolo(")")) prof--;
				else if (prof == 0 && k.Parola("from")) break;
				else if (k.Nome && !(i + 1 < t.Count && t[i + 1].Simbolo("("))) nomi.Add(k.Testo);
			}
		}

		// CREATE TABLE: tipi di SQL Server, IDENTITY, vincoli; le colonne di testo non distinguono maiuscole
		void TraduciCreateTable(List<Token> t, Traduzione r)
		{
			int ap = t.FindIndex(k => k.Simbolo("("));
			if (ap < 0) return;
			int ch = Chiusa(t, ap);
			var uscita = new List<Token>(t.Take(ap + 1));
			var voci = Dividi(t, ap + 1, ch, ",");
			for (int v = 0; v < voci.Count; v++)
			{
				var voce = voci[v];
				if (v > 0) uscita.Add(Fisso(","));
				if (voce.Count == 0) continue;
				if (voce[0].Nome && !voce[0].Parola("constraint") && !voce[0].Parola("primary") && !voce[0].Parola("unique") && !voce[0].Parola("foreign") && !voce[0].Parola("check"))
				{
					r.NomiSchema.Add(voce[0].Testo);
					uscita.Add(voce[0]);
					int i = 1;
					if (i < voce.Count && voce[i].Parola("as"))
					{	// colonna calcolata: il tipo lo deduce PostgreSQL da una vista? qui resta testo
						// The computed column is always a stored text column. SQL Server infers
						// its type from the expression and, unless it is PERSISTED, computes it on
						// each read.
						uscita.Add(Fisso("text GENERATED ALWAYS AS"));
						uscita.AddRange(voce.Skip(i + 1));
						uscita.Add(Fisso("STORED"));
						continue;
					}
					uscita.Add(Fisso(TipoPg(voce, ref i, true)));
					for (; i < voce.Count; i++)
					{
						var k = voce[i];
						if (k.Parola("identity"))
						{
							string inizio = "1", passo = "1";
							if (i + 1 < voce.Count && voce[i + 1].Simbolo("("))
							{
								int c = Chiusa(voce, i + 1);
								var arg = Dividi(voce, i + 2, c, ",");
								if (arg.Count == 2) { inizio = string.Concat(arg[0].Select(x => x.Testo)); passo = string.Concat(arg[1].Select(x => x.Testo)); }
								i = c;
							}
							// BY DEFAULT accepts explicit values in an INSERT. SQL Server rejects
							// an explicit value for an IDENTITY column unless SET IDENTITY_INSERT
							// is ON, and that SET is ignored here.
							uscita.Add(Fisso($"GENERATED BY DEFAULT AS IDENTITY (START WITH {inizio} INCREMENT BY {passo})"));
						}
						else if (k.Parola("clustered") || k.Parola("nonclustered") || k.Parola("rowguidcol") || k.Parola("sparse")) { }
						else if (k.Parola("collate")) i++;
						else uscita.Add(k);
					}
				}
				else
					uscita.AddRange(TogliOpzioni(voce));
			}
			uscita.Add(t[ch]); // le opzioni dopo la parentesi (ON [PRIMARY], TEXTIMAGE_ON ...) non servono
			t.Clear();
			t.AddRange(uscita);
		}

		public static List<List<Token>> DividiVirgole(List<Token> t) => t.Count == 0 ? new List<List<Token>>() : Dividi(t, 0, t.Count, ",");

		static List<List<Token>> Dividi(List<Token> t, int da, int a, string sep)
		{
			var ris = new List<List<Token>> { new List<Token>() };
			int prof = 0;
			for (int i = da; i < a; i++)
			{
				if (t[i].Simbolo("(")) prof++;
				if (t[i].Simbolo(")")) prof--;
				if (prof == 0 && t[i].Simbolo(sep)) { ris.Add(new List<Token>()); continue; }
				ris[ris.Count - 1].Add(t[i]);
			}
			return ris;
		}

		// Il tipo di SQL Server che inizia in t[i] (i avanza oltre il tipo) in quello di PostgreSQL
		static string TipoPg(List<Token> t, ref int i, bool colonna)
		{
			string nome = t[i].Min;
			i++;
			var arg = new List<string>();
			if (i < t.Count && t[i].Simbolo("("))
			{
				int c = Chiusa(t, i);
				arg = Dividi(t, i + 1, c, ",").Select(x => string.Concat(x.Select(k => k.Testo)).ToLowerInvariant()).ToList();
				i = c + 1;
			}
			string testo = colonna ? " COLLATE ci" : "";
			string a0 = arg.Count > 0 ? arg[0] : null;
			switch (nome)
			{
				case "int": case "integer": return "integer";
				case "bigint": return "bigint";
				// SQL Server's tinyint holds only 0 to 255, while smallint also accepts negative
				// values and values up to 32767.
				case "smallint": case "tinyint": return "smallint";
				case "bit": return "boolean";
				case "decimal": case "numeric": case "dec": return "numeric(" + (a0 ?? "18") + "," + (arg.Count > 1 ? arg[1] : "0") + ")";
				case "money": return "numeric(19,4)";
				case "smallmoney": return "numeric(10,4)";
				case "float": return a0 != null && int.Parse(a0, CultureInfo.InvariantCulture) <= 24 ? "real" : "double precision";
				case "real": return "real";
				// SQL Server's datetime rounds fractions of a second to increments of .000, .003
				// or .007, while timestamp(3) keeps any millisecond. For example, 12:00:00.001
				// stays .001 here but becomes .000 in SQL Server.
				case "datetime": return "timestamp(3)";
				case "smalldatetime": return "timestamp(0)";
				// SQL Server accepts datetime2 precision up to 7 and uses 7 when none is given.
				// Here precision is capped at 6, and a missing argument gives plain timestamp, so
				// only microseconds are kept.
				case "datetime2": return "timestamp" + (a0 != null ? "(" + Math.Min(6, int.Parse(a0, CultureInfo.InvariantCulture)) + ")" : "");
				// SQL Server's datetimeoffset keeps the offset it was given. timestamptz stores
				// the instant only and returns it in the session time zone.
				case "datetimeoffset": return "timestamptz";
				case "date": return "date";
				case "time": return "time";
				case "uniqueidentifier": return "uuid";
				case "char": case "nchar": return "char(" + (a0 ?? "1") + ")" + testo;
				case "varchar": case "nvarchar": case "sysname":
					// With no length in CAST or CONVERT, SQL Server's varchar and nvarchar mean 30
					// characters and longer text is cut. Here, outside a column definition, they
					// become unbounded varchar.
					return (a0 == null ? (colonna ? "varchar(" + (nome == "sysname" ? "128" : "1") + ")" : "varchar") : a0 == "max" ? "text" : "varchar(" + a0 + ")") + testo;
				case "text": case "ntext": case "xml": return "text" + testo;
				// SQL Server gives rowversion and timestamp columns a new value automatically on
				// every insert and update, while this bytea column receives none.
				case "varbinary": case "binary": case "image": case "rowversion": case "timestamp": return "bytea";
				default: return nome;
			}
		}

		// CREATE FUNCTION nome (@p tipo, ...) RETURNS tipo AS BEGIN RETURN espressione END:
		// una funzione SQL di PostgreSQL che calcola la stessa espressione
		void TraduciFunzione(List<Token> t)
		{
			int ap = t.FindIndex(k => k.Simbolo("(")), ch = Chiusa(t, ap);
			var posizioni = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			var tipi = new List<string>();
			foreach (var p in Dividi(t, ap + 1, ch, ",").Where(x => x.Count > 1))
			{
				int j = 1;
				tipi.Add(TipoPg(p, ref j, false));
				posizioni[p[0].Testo] = tipi.Count;
			}
			int i = t.FindIndex(ch, k => k.Parola("returns")) + 1;
			string ritorno = TipoPg(t, ref i, false);
			int ret = t.FindIndex(i, k => k.Parola("return")), fine = t.Count - 1;
			if (t[fine].Parola("end")) fine--;
			var corpo = t.GetRange(ret + 1, fine - ret);
			new Traduttore(colonneInserimento, posizioni).TraduciEspressioni(corpo, 0, corpo.Count, false);
			string testo = $"CREATE OR REPLACE FUNCTION {Quota(t[2].Testo)}({string.Join(", ", tipi)}) RETURNS {ritorno} LANGUAGE sql STABLE AS $$ SELECT {Componi(corpo)} $$";
			t.Clear();
			t.Add(Fisso(testo));
		}

		// CREATE PROCEDURE nome [@p tipo [= valore], ...] AS [BEGIN] corpo [END]: il corpo resta T-SQL
		static Procedura LeggiProcedura(List<Token> t)
		{
			var p = new Procedura { Nome = t[2].Min };
			int @as = t.FindIndex(3, k => k.Parola("as"));
			for (int i = 3; i < @as; i++)
				if (t[i].Tipo == TipoToken.Variabile && (i == 3 || t[i - 1].Simbolo(",") || t[i - 1].Simbolo("("))) p.Parametri.Add(t[i].Testo);
			int da = @as + 1, a = t.Count - 1;
			if (t[da].Parola("begin") && t[a].Parola("end")) { da++; a--; }
			p.Corpo = da <= a ? string.Join(" ", t.Skip(da).Take(a - da + 1).Select(TestoTSql)) : "";
			return p;
		}

		static string TestoTSql(Token k) => k.Tipo switch
		{
			TipoToken.Stringa => "'" + k.Testo + "'",
			TipoToken.Identificatore => "[" + k.Testo.Replace("]", "]]") + "]",
			_ => k.Testo,
		};

		// INSERT posizionale (senza elenco di colonne): SQL Server salta le colonne IDENTITY
		void TraduciInsert(List<Token> t)
		{
			int i = 1;
			if (i < t.Count && t[i].Parola("into")) i++;
			if (i >= t.Count) return;
			var tabella = t[i];
			if (i + 1 < t.Count && (t[i + 1].Parola("values") || t[i + 1].Parola("select")))
			{
				var colonne = colonneInserimento?.Invoke(tabella.Min);
				if (colonne != null)
					t.Insert(i + 1, Fisso("(" + string.Join(", ", colonne.Select(Quota)) + ")"));
			}
		}

		// UPDATE t SET ... FROM t JOIN ... WHERE ...: PostgreSQL non ripete la tabella di destinazione nel FROM
		void TraduciUpdate(List<Token> t)
		{
			int set = IndiceProf0(t, 0, "set");
			if (set < 0) return;
			int from = IndiceProf0(t, set, "from"), where = IndiceProf0(t, from < 0 ? set : from, "where");
			int fineSet = from >= 0 ? from : where >= 0 ? where : t.Count;
			// a sinistra di "=" PostgreSQL vuole il nome della colonna senza tabella
			var assegnazioni = Dividi(t, set + 1, fineSet, ",");
			var nuovoSet = new List<Token>();
			foreach (var a in assegnazioni)
			{
				if (nuovoSet.Count > 0) nuovoSet.Add(Fisso(","));
				int uguale = a.FindIndex(k => k.Simbolo("="));
				if (uguale > 1) a.RemoveRange(0, uguale - 1);
				nuovoSet.AddRange(a);
			}
			var destinazione = t[1];
			if (from < 0) { t.RemoveRange(set + 1, fineSet - set - 1); t.InsertRange(set + 1, nuovoSet); return; }
			int fineFrom = where >= 0 ? where : t.Count;
			// elementi del FROM: (tabella, alias, tipo di join, condizione ON)
			var elementi = new List<(List<Token> tab, string alias, string join, List<Token> on)>();
			int prof = 0, j = from + 1;
			string tipoJoin = "inner";
			var corrente = new List<Token>();
			var cond = new List<Token>();
			bool inOn = false;
			void Chiudi()
			{
				if (corrente.Count == 0) return;
				var tab = new List<Token>(corrente);
				string alias = null;
				if (tab.Count >= 2 && tab[tab.Count - 1].Nome && !tab[tab.Count - 2].Simbolo("."))
				{
					alias = tab[tab.Count - 1].Min;
					tab.RemoveAt(tab.Count - 1);
					if (tab[tab.Count - 1].Parola("as")) tab.RemoveAt(tab.Count - 1);
				}
				elementi.Add((tab, alias, tipoJoin, new List<Token>(cond)));
				corrente.Clear(); cond.Clear(); inOn = false;
			}
			for (; j < fineFrom; j++)
			{
				var k = t[j];
				if (k.Simbolo("(")) prof++;
				if (k.Simbolo(")")) prof--;
				if (prof == 0 && (k.Simbolo(",") || k.Parola("join") || k.Parola("inner") || k.Parola("left") || k.Parola("right") || k.Parola("full") || k.Parola("cross") || k.Parola("outer")))
				{
					if (k.Simbolo(",") || k.Parola("inner") || k.Parola("left") || k.Parola("right") || k.Parola("full") || k.Parola("cross") || (k.Parola("join") && !(t[j - 1].Parola("inner") || t[j - 1].Parola("left") || t[j - 1].Parola("right") || t[j - 1].Parola("full") || t[j - 1].Parola("cross") || t[j - 1].Parola("outer"))))
					{
						Chiudi();
						tipoJoin = k.Simbolo(",") || k.Parola("inner") || k.Parola("join") || k.Parola("cross") ? "inner" : "outer";
					}
					continue;
				}
				if (prof == 0 && k.Parola("on")) { inOn = true; continue; }
				(inOn ? cond : corrente).Add(k);
			}
			Chiudi();
			string dest = destinazione.Min;
			int bersaglio = elementi.FindIndex(e => e.alias == dest || (e.alias == null && e.tab.Count == 1 && e.tab[0].Min == dest));
			var where0 = where >= 0 ? t.GetRange(where + 1, t.Count - where - 1) : new List<Token>();
			var uscita = new List<Token> { t[0] };
			var condizioni = new List<List<Token>>();
			if (bersaglio >= 0 && elementi.All(e => e.join == "inner"))
			{
				var b = elementi[bersaglio];
				uscita.AddRange(b.tab);
				if (b.alias != null) { uscita.Add(Fisso("AS")); uscita.Add(new Token(TipoToken.Identificatore, b.alias)); }
				uscita.Add(t[set]);
				uscita.AddRange(nuovoSet);
				bool primo = true;
				for (int e = 0; e < elementi.Count; e++)
				{
					if (elementi[e].on.Count > 0) condizioni.Add(elementi[e].on);
					if (e == bersaglio) continue;
					uscita.Add(Fisso(primo ? "FROM" : ","));
					primo = false;
					uscita.AddRange(elementi[e].tab);
					if (elementi[e].alias != null) uscita.Add(new Token(TipoToken.Identificatore, elementi[e].alias));
				}
			}
			else
			{	// join esterni: la tabella di destinazione si lega alla sua copia nel FROM per ctid
				string rif = bersaglio >= 0 ? (elementi[bersaglio].alias ?? elementi[bersaglio].tab[0].Min) : dest;
				var tabDest = bersaglio >= 0 ? elementi[bersaglio].tab : new List<Token> { destinazione };
				uscita.AddRange(tabDest);
				uscita.Add(Fisso("AS sqlserver_destinazione"));
				uscita.Add(t[set]);
				uscita.AddRange(nuovoSet);
				uscita.AddRange(t.GetRange(from, fineFrom - from));
				condizioni.Add(new List<Token> { Fisso("sqlserver_destinazione.ctid = " + Quota(rif) + ".ctid") });
			}
			if (where0.Count > 0) condizioni.Add(where0);
			for (int c = 0; c < condizioni.Count; c++)
			{
				uscita.Add(Fisso(c == 0 ? "WHERE (" : "AND ("));
				uscita.AddRange(condizioni[c]);
				uscita.Add(Fisso(")"));
			}
			t.Clear();
			t.AddRange(uscita);
		}

		// ORDER BY: SQL Server mette i NULL prima in ordine crescente e dopo in decrescente,
		// PostgreSQL al contrario; ogni voce riceve NULLS FIRST (ASC) o NULLS LAST (DESC)
		static void OrdinaNull(List<Token> t)
		{
			for (int i = t.Count - 2; i >= 0; i--)
			{
				if (!t[i].Parola("order") || !t[i + 1].Parola("by")) continue;
				var fini = new List<int>();
				int prof = 0, j = i + 2;
				for (; j < t.Count; j++)
				{
					if (t[j].Simbolo("(")) prof++;
					else if (t[j].Simbolo(")") && --prof < 0) break;
					else if (prof == 0 && (t[j].Simbolo(";") || t[j].Parola("union") || t[j].Parola("except") || t[j].Parola("intersect") || t[j].Parola("for") || t[j].Min == "option" || t[j].Min == "offset")) break;
					else if (prof == 0 && t[j].Simbolo(",")) fini.Add(j);
				}
				fini.Add(j);
				for (int f = fini.Count - 1; f >= 0; f--)
					t.Insert(fini[f], Fisso(t[fini[f] - 1].Parola("desc") ? "NULLS LAST" : "NULLS FIRST"));
			}
		}

		static int IndiceProf0(List<Token> t, int da, string parola)
		{
			int prof = 0;
			for (int i = Math.Max(da, 0); i < t.Count; i++)
			{
				if (t[i].Simbolo("(")) prof++;
				else if (t[i].Simbolo(")")) prof--;
				else if (prof == 0 && t[i].Parola(parola)) return i;
			}
			return -1;
		}

		// ---------------------------------------------------------------- espressioni

		// Nomi, funzioni, CONVERT, TOP, LIKE, @@identity e parametri, nell'intervallo [da, a)
		void TraduciEspressioni(List<Token> t, int da, int a, bool createIndex)
		{
			for (int i = da; i < t.Count; i++)
			{
				var k = t[i];
				if (k.Pg != null) continue;
				var succ = i + 1 < t.Count ? t[i + 1] : null;
				var prec = i > 0 ? t[i - 1] : null;
				switch (k.Tipo)
				{
					case TipoToken.Stringa: k.Pg = "'" + k.Testo + "'"; break;
					case TipoToken.Identificatore: k.Pg = Quota(k.Testo); break;
					case TipoToken.Variabile:
						if (k.Min == "@@identity") k.Pg = "ultima_identita()";
						else if (parametri.TryGetValue(k.Testo, out int n)) k.Pg = "$" + n;
						else throw new InvalidOperationException("Must declare the scalar variable \"" + k.Testo + "\".");
						break;
					case TipoToken.Parola:
						string min = k.Min;
						if (min == "convert" && succ != null && succ.Simbolo("("))
						{	// CONVERT(tipo, espressione) -> CAST(espressione AS tipo)
							int c = Chiusa(t, i + 1), j = i + 2;
							string tipo = TipoPg(t, ref j, false);
							if (j < c && t[j].Simbolo(","))
							{
								var arg = Dividi(t, j + 1, c, ",");
								// Only styles 103, 104, 105, 112, 120 and 121 get their own
								// format, and any other style number gives YYYY-MM-DD. SQL Server
								// formats each style its own way, for example 101 as mm/dd/yyyy.
								// The style is used only when the target type contains char.
								string formato = arg.Count > 1 ? arg[1][0].Testo switch
								{
									"103" => "DD/MM/YYYY", "104" => "DD.MM.YYYY", "105" => "DD-MM-YYYY", "112" => "YYYYMMDD",
									"120" => "YYYY-MM-DD HH24:MI:SS", "121" => "YYYY-MM-DD HH24:MI:SS.MS", _ => "YYYY-MM-DD",
								} : null;
								t.RemoveRange(i, c - i + 1);
								if (formato != null && tipo.Contains("char"))
									t.InsertRange(i, new[] { Fisso("CAST ( to_char (") }.Concat(arg[0]).Concat(new[] { Fisso(", '" + formato + "' ) AS " + tipo + " )") }));
								else
									t.InsertRange(i, new[] { Fisso("CAST ( ") }.Concat(arg[0]).Concat(new[] { Fisso(" AS " + tipo + " )") }));
							}
							continue;
						}
						if (min == "cast" && succ != null && succ.Simbolo("("))
						{
							int c = Chiusa(t, i + 1), @as = -1, prof = 0;
							for (int j = i + 2; j < c; j++)
							{
								if (t[j].Simbolo("(")) prof++; else if (t[j].Simbolo(")")) prof--;
								else if (prof == 0 && t[j].Parola("as")) @as = j;
							}
							if (@as > 0)
							{
								int j = @as + 1;
								string tipo = TipoPg(t, ref j, false);
								t.RemoveRange(@as + 1, j - @as - 1);
								t.Insert(@as + 1, Fisso(tipo));
							}
							k.Pg = "CAST";
							break;
						}
						if (min == "top" && succ != null)
						{	// TOP n -> LIMIT n in fondo alla stessa SELECT
							// Only the count n moves into LIMIT. TOP n PERCENT and TOP n WITH
							// TIES, which SQL Server supports, keep their PERCENT or WITH TIES
							// words in place.
							int fine = i + 2;
							string n = succ.Testo;
							if (succ.Simbolo("(")) { int c = Chiusa(t, i + 1); n = string.Concat(t.Skip(i + 2).Take(c - i - 2).Select(x => x.Testo)); fine = c + 1; }
							t.RemoveRange(i, fine - i);
							int prof = 0, j = i;
							for (; j < t.Count; j++)
							{
								if (t[j].Simbolo("(")) prof++;
								else if (t[j].Simbolo(")") && --prof < 0) break;
								else if (prof == 0 && (t[j].Parola("union") || t[j].Simbolo(";"))) break;
							}
							t.Insert(j, Fisso("LIMIT " + n));
							i--;
							continue;
						}
						if (ParoleChiave.Contains(min) && !((min == "left" || min == "right") && succ != null && succ.Simbolo("(")))
						{
							if (min == "like")
							{
								if (prec != null && prec.Parola("not")) { prec.Pg = ""; k.Pg = "!~~~"; }
								else k.Pg = "~~~";
							}
							else k.Pg = k.Testo.ToUpperInvariant();
						}
						else if (succ != null && succ.Simbolo("(") && !(prec != null && (prec.Parola("into") || prec.Parola("table") || prec.Parola("view") || prec.Parola("references") || prec.Parola("update") || (createIndex && prec.Parola("on")))))
						{
							// LEN becomes length, which counts trailing spaces of varchar and text
							// values, while SQL Server's LEN ignores trailing spaces. ISNULL
							// becomes coalesce, whose result type follows all its arguments, while
							// SQL Server's ISNULL takes the type of its first argument.
							k.Pg = Funzioni.TryGetValue(min, out var f) ? f : min;
							if (FunzioniTesto.Contains(min))
							{	// SQL Server converte da se' il primo argomento in testo (date, numeri)
								int c = Chiusa(t, i + 1), fine = i + 2, prof = 0;
								for (; fine < c; fine++)
								{
									if (t[fine].Simbolo("(")) prof++; else if (t[fine].Simbolo(")")) prof--;
									else if (prof == 0 && t[fine].Simbolo(",")) break;
								}
								t.Insert(fine, Fisso("AS text )"));
								t.Insert(i + 2, Fisso("CAST ("));
							}
						}
						else k.Pg = Quota(k.Testo);
						break;
				}
			}
		}
	}
}
