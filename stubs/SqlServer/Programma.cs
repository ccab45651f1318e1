// Stand-in di SQL Server: un piccolo server TDS che accetta le richieste di System.Data.SqlClient
// e le esegue su PostgreSQL, traducendo il T-SQL del progetto. Non fa parte del prodotto: esiste
// solo perche' SQL Server qui non si puo' avere. Ogni risultato viene da PostgreSQL.
//
//   dotnet SqlServerStandIn.dll                    server TDS (indirizzo e porta dalle impostazioni)
//   dotnet SqlServerStandIn.dll --script a.sql ... prepara il database ed esegue gli script T-SQL (batch divisi da GO)
//
// Impostazioni (variabili d'ambiente): SQLSERVER_INDIRIZZO, SQLSERVER_PORTA, SQLSERVER_UTENTE,
// SQLSERVER_PASSWORD (il login della stringa di connessione), SQLSERVER_POSTGRESQL (stringa Npgsql).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
	internal sealed class Impostazioni
	{
		static string Env(string nome, string predefinito) => Environment.GetEnvironmentVariable(nome) is string v && v != "" ? v : predefinito;
		public string Indirizzo = Env("SQLSERVER_INDIRIZZO", "127.0.0.1");
		public int Porta = int.Parse(Env("SQLSERVER_PORTA", "14330"));
		public string Utente = Env("SQLSERVER_UTENTE", "garvizo");
		public string Password = Env("SQLSERVER_PASSWORD", "garvizo");
		public string PostgreSql = Env("SQLSERVER_POSTGRESQL", "Host=127.0.0.1;Port=54330;Username=garvizo;Password=garvizo;Database=garvizo")
			+ ";Options=-c DateStyle=ISO,DMY";
	}

	internal static class Programma
	{
		// Cio' che PostgreSQL deve avere per comportarsi come SQL Server: testo senza distinzione
		// di maiuscole, bit confrontati e assegnati con 0/1, '+' tra stringhe, LIKE, @@identity, MONTH...
		const string Preambolo = @"
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_collation WHERE collname = 'ci') THEN
    CREATE COLLATION ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false);
  END IF;
END $$;
CREATE TABLE IF NOT EXISTS sqlserver_nomi (nome_min text PRIMARY KEY, nome text NOT NULL);
CREATE TABLE IF NOT EXISTS sqlserver_procedure (nome_min text PRIMARY KEY, parametri text NOT NULL, corpo text NOT NULL);
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
CREATE OR REPLACE FUNCTION bit_uguale(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION bit_diverso(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION bit_uguale(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $2 = ($1 <> 0)';
CREATE OR REPLACE FUNCTION bit_diverso(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $2 <> ($1 <> 0)';
CREATE OR REPLACE FUNCTION simile(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE
  AS $$ SELECT (lower($1 COLLATE ci) COLLATE ""C"") LIKE (lower($2 COLLATE ci) COLLATE ""C"") $$;
CREATE OR REPLACE FUNCTION non_simile(text, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT NOT simile($1, $2)';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~~') THEN
    CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bit_uguale);
    CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bit_diverso);
    CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = bit_uguale);
    CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = bit_diverso);
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    CREATE OPERATOR ~~~ (LEFTARG = text, RIGHTARG = text, FUNCTION = simile);
    CREATE OPERATOR !~~~ (LEFTARG = text, RIGHTARG = text, FUNCTION = non_simile);
  END IF;
END $$;
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM $1)::integer';
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM $1)::integer';
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM $1)::integer';
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION ultima_identita() RETURNS bigint LANGUAGE plpgsql AS
  $$ BEGIN RETURN lastval(); EXCEPTION WHEN object_not_in_prerequisite_state THEN RETURN NULL; END $$;
";

		// Dopo gli script: le sequenze delle colonne IDENTITY ripartono dopo le righe inserite con la chiave
		const string AllineaIdentita = @"
DO $$ DECLARE c record; BEGIN
  FOR c IN SELECT a.attrelid::regclass AS tab, a.attname FROM pg_attribute a JOIN pg_class k ON k.oid = a.attrelid
           WHERE a.attidentity <> '' AND k.relnamespace = 'public'::regnamespace LOOP
    EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), coalesce((SELECT max(%I) FROM %s), 0) + 1, false)', c.tab, c.attname, c.attname, c.tab);
  END LOOP;
END $$;";

		static int Main(string[] args)
		{
			var imp = new Impostazioni();
			if (args.Length > 0 && args[0] == "--script") return Script(imp, args.Skip(1).ToArray());
			using (var c = new NpgsqlConnection(imp.PostgreSql))
			{
				c.Open();
				Sessione.CaricaNomi(c);
			}
			var ascolto = new TcpListener(IPAddress.Parse(imp.Indirizzo), imp.Porta);
			ascolto.Start();
			Console.WriteLine($"Stand-in di SQL Server in ascolto su {imp.Indirizzo}:{imp.Porta}");
			while (true)
			{
				var client = ascolto.AcceptTcpClient();
				new Thread(() =>
				{
					try
					{
						using (client)
						using (var s = new Sessione(imp))
							s.Servi(client.GetStream());
					}
					catch (Exception e) when (!(e is OutOfMemoryException)) { Console.Error.WriteLine("Connessione chiusa: " + e.Message); }
				}) { IsBackground = true }.Start();
			}
		}

		static int Script(Impostazioni imp, string[] file)
		{
			using (var c = new NpgsqlConnection(imp.PostgreSql))
			{
				c.Open();
				using (var cmd = new NpgsqlCommand(Preambolo, c)) cmd.ExecuteNonQuery();
				Sessione.CaricaNomi(c);
			}
			using var s = new Sessione(imp);
			foreach (var f in file)
			{
				var batch = Regex.Split(File.ReadAllText(f), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
				foreach (var b in batch)
				{
					if (b.Trim() == "") continue;
					if (!s.EseguiTesto(b, new System.Collections.Generic.List<(string, object)>(), new Risposta(), false))
					{
						Console.Error.WriteLine($"{f}: {s.UltimoErrore}\n{b.Trim()}");
						return 1;
					}
				}
				Console.WriteLine($"{f}: {batch.Length} batch eseguiti");
			}
			using (var c = new NpgsqlConnection(imp.PostgreSql))
			{
				c.Open();
				using var cmd = new NpgsqlCommand(AllineaIdentita, c);
				cmd.ExecuteNonQuery();
			}
			return 0;
		}
	}
}
