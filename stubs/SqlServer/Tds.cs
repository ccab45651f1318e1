// Stand-in di SQL Server (server TDS che passa il lavoro a PostgreSQL): il protocollo TDS 7.4,
// solo cio' che System.Data.SqlClient invia qui. Pacchetti, token di risposta, tipi dei valori.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	internal static class TipoPacchetto
	{
		public const byte Batch = 1, Risposta = 4, Rpc = 3, Attenzione = 6, Login7 = 16, Transazione = 14, PreLogin = 18;
	}

	// Un messaggio del client: i pacchetti fino a quello con EOM, senza intestazioni
	internal sealed class Messaggio
	{
		public byte Tipo;
		public byte Stato;
		public byte[] Dati;
		public bool Reimposta => (Stato & 0x18) != 0; // RESETCONNECTION o RESETCONNECTIONSKIPTRAN
	}

	internal sealed class CanaleTds
	{
		readonly Stream flusso;
		public int DimensionePacchetto = 4096;
		byte idPacchetto;

		public CanaleTds(Stream flusso) { this.flusso = flusso; }

		public Messaggio Leggi()
		{
			var dati = new MemoryStream();
			var testata = new byte[8];
			Messaggio m = null;
			while (true)
			{
				if (!LeggiTutto(testata, 8)) return null;
				int lunghezza = (testata[2] << 8) | testata[3];
				var corpo = new byte[lunghezza - 8];
				if (!LeggiTutto(corpo, corpo.Length)) return null;
				if (m == null) m = new Messaggio { Tipo = testata[0], Stato = testata[1] };
				dati.Write(corpo, 0, corpo.Length);
				if ((testata[1] & 1) != 0) break;
			}
			m.Dati = dati.ToArray();
			return m;
		}

		bool LeggiTutto(byte[] b, int n)
		{
			int letti = 0;
			while (letti < n)
			{
				int r = flusso.Read(b, letti, n - letti);
				if (r <= 0) return false;
				letti += r;
			}
			return true;
		}

		public void Invia(byte tipo, byte[] dati)
		{
			int max = DimensionePacchetto - 8, pos = 0;
			do
			{
				int n = Math.Min(max, dati.Length - pos);
				var p = new byte[n + 8];
				p[0] = tipo;
				p[1] = (byte)(pos + n >= dati.Length ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				// Header bytes 4 to 7 stay 0, so no SPID is reported, where SQL Server puts the
				// session id.
				p[6] = ++idPacchetto;
				Array.Copy(dati, pos, p, 8, n);
				flusso.Write(p, 0, p.Length);
				pos += n;
			} while (pos < dati.Length);
			flusso.Flush();
		}
	}

	// Lettura dei dati di un messaggio (little endian, testo UCS-2)
	internal sealed class Lettore
	{
		readonly byte[] b;
		public int Pos;
		public Lettore(byte[] b, int pos = 0) { this.b = b; Pos = pos; }
		public bool Fine => Pos >= b.Length;
		public byte Byte() => b[Pos++];
		public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
		public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
		public long Long() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
		public byte[] Bytes(int n) { var v = new byte[n]; Array.Copy(b, Pos, v, 0, n); Pos += n; return v; }
		public string Testo(int caratteri) { var s = Encoding.Unicode.GetString(b, Pos, caratteri * 2); Pos += caratteri * 2; return s; }
		public string BVarchar() => Testo(Byte());
		public void SaltaIntestazioni() { if (b.Length >= 4) Pos += BitConverter.ToInt32(b, Pos); } // ALL_HEADERS

		// Un valore di parametro RPC: TYPE_INFO seguito dal valore; restituisce DBNull.Value per NULL
		public object Valore(out byte tipo)
		{
			tipo = Byte();
			switch (tipo)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: case 0x6E: // INTN BITN FLTN DATETIMN GUID MONEYN
				{
					Byte();
					int n = Byte();
					if (n == 0) return DBNull.Value;
					var d = Bytes(n);
					switch (tipo)
					{
						case 0x26: return n == 1 ? d[0] : n == 2 ? BitConverter.ToInt16(d, 0) : n == 4 ? BitConverter.ToInt32(d, 0) : (object)BitConverter.ToInt64(d, 0);
						case 0x68: return d[0] != 0;
						case 0x6D: return n == 4 ? BitConverter.ToSingle(d, 0) : (object)BitConverter.ToDouble(d, 0);
						case 0x24: return new Guid(d);
						case 0x6E: return n == 4 ? BitConverter.ToInt32(d, 0) / 10000m : (((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
						default:
							if (n == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2));
							return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) * 10 / 3.0));
					}
				}
				case 0x30: return Byte();        // INT1
				case 0x34: return BitConverter.ToInt16(Bytes(2), 0);
				case 0x38: return Int();
				case 0x7F: return Long();
				case 0x32: return Byte() != 0;
				case 0x6A: case 0x6C: // DECIMALN, NUMERICN
				{
					Byte(); Byte();
					int scala = Byte(), n = Byte();
					if (n == 0) return DBNull.Value;
					bool positivo = Byte() == 1;
					var mag = new BigInteger(Bytes(n - 1), isUnsigned: true);
					var v = (decimal)mag / (decimal)BigInteger.Pow(10, scala);
					return positivo ? v : -v;
				}
				case 0x28: // DATEN
				{
					int n = Byte();
					if (n == 0) return DBNull.Value;
					var d = Bytes(3);
					return new DateTime(1, 1, 1).AddDays(d[0] | d[1] << 8 | d[2] << 16);
				}
				case 0x2A: case 0x29: case 0x2B: // DATETIME2N, TIMEN, DATETIMEOFFSETN
				{
					int scala = Byte(), n = Byte();
					if (n == 0) return DBNull.Value;
					var d = Bytes(n);
					int lt = tipo == 0x29 ? n : tipo == 0x2A ? n - 3 : n - 5;
					long unita = 0;
					for (int i = lt - 1; i >= 0; i--) unita = unita << 8 | d[i];
					var ora = TimeSpan.FromTicks(unita * (long)Math.Pow(10, 7 - scala));
					if (tipo == 0x29) return ora;
					var data = new DateTime(1, 1, 1).AddDays(d[lt] | d[lt + 1] << 8 | d[lt + 2] << 16) + ora;
					// The offset is added and then dropped, so a datetimeoffset parameter arrives
					// as a plain DateTime with no offset.
					return tipo == 0x2B ? data.AddMinutes(BitConverter.ToInt16(d, lt + 3)) : data;
				}
				case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD: // testo e binari
				{
					int max = UShort();
					bool testo = tipo != 0xA5 && tipo != 0xAD, unicode = tipo == 0xE7 || tipo == 0xEF;
					// The collation is skipped, and 8-bit text is always read as Latin-1, where
					// SQL Server would use the code page of that collation.
					if (testo) Bytes(5); // collation
					byte[] d;
					if (max == 0xFFFF) d = Plp();
					else { int n = UShort(); d = n == 0xFFFF ? null : Bytes(n); }
					if (d == null) return DBNull.Value;
					return !testo ? d : unicode ? Encoding.Unicode.GetString(d) : (object)Encoding.Latin1.GetString(d);
				}
				case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
				{
					Int();
					if (tipo != 0x22) Bytes(5);
					int n = Int();
					if (n == -1) return DBNull.Value;
					var d = Bytes(n);
					return tipo == 0x63 ? Encoding.Unicode.GetString(d) : tipo == 0x23 ? Encoding.Latin1.GetString(d) : (object)d;
				}
				// Other types, such as xml or table-valued parameters, end here, and the request
				// then fails with error 50000.
				default: throw new NotSupportedException("Tipo di parametro TDS non gestito: 0x" + tipo.ToString("X2"));
			}
		}

		byte[] Plp()
		{
			ulong tot = (ulong)Long();
			if (tot == ulong.MaxValue) return null;
			var m = new MemoryStream();
			while (true)
			{
				int n = Int();
				if (n == 0) break;
				m.Write(Bytes(n), 0, n);
			}
			return m.ToArray();
		}
	}

	// Una colonna di un risultato, col tipo TDS con cui .NET riceve cio' che darebbe SQL Server
	internal sealed class ColonnaTds
	{
		public string Nome;
		public Type Tipo;              // tipo .NET dei valori letti da PostgreSQL
		public byte Precisione = 38, Scala;
		public bool Lungo;             // testo o binario oltre i 4000 caratteri / 8000 byte: PLP
		public bool Int64;             // bigint che non sta in un int
	}

	// Costruzione di una risposta fatta di token
	internal sealed class Risposta
	{
		readonly MemoryStream m = new MemoryStream();
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

		public byte[] Dati => m.ToArray();
		public bool Vuota => m.Length == 0;
		void B(byte v) => m.WriteByte(v);
		void U(ushort v) => m.Write(BitConverter.GetBytes(v));
		void I(int v) => m.Write(BitConverter.GetBytes(v));
		void L(long v) => m.Write(BitConverter.GetBytes(v));
		void Testo(string s) => m.Write(Encoding.Unicode.GetBytes(s));
		void BVarchar(string s) { B((byte)s.Length); Testo(s); }
		void USVarchar(string s) { U((ushort)s.Length); Testo(s); }

		public void EnvChange(byte tipo, string nuovo, string vecchio)
		{
			B(0xE3); U((ushort)(3 + 2 * (nuovo.Length + vecchio.Length))); B(tipo); BVarchar(nuovo); BVarchar(vecchio);
		}

		public void EnvChangeBinario(byte tipo, byte[] nuovo, byte[] vecchio)
		{
			B(0xE3); U((ushort)(3 + nuovo.Length + vecchio.Length)); B(tipo);
			B((byte)nuovo.Length); m.Write(nuovo); B((byte)vecchio.Length); m.Write(vecchio);
		}

		public void Collazione() => EnvChangeBinario(7, Collation, Array.Empty<byte>());

		public void LoginAck(string programma)
		{
			B(0xAD); U((ushort)(1 + 4 + 1 + programma.Length * 2 + 4));
			B(1); m.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarchar(programma); m.Write(new byte[] { 15, 0, 0x07, 0xD0 });
		}

		public void Messaggio(bool errore, int numero, byte classe, string testo, string server)
		{
			testo = testo.Length > 4000 ? testo.Substring(0, 4000) : testo;
			B(errore ? (byte)0xAA : (byte)0xAB);
			U((ushort)(4 + 1 + 1 + 2 + testo.Length * 2 + 1 + server.Length * 2 + 1 + 4));
			// The line number is always 1 and the procedure name empty, whatever statement failed.
			I(numero); B(1); B(classe); USVarchar(testo); BVarchar(server); BVarchar(""); I(1);
		}

		public const ushort Altro = 0x01, Errore = 0x02, Conteggio = 0x10, Attenzione = 0x20;

		// token: 0xFD DONE, 0xFE DONEPROC, 0xFF DONEINPROC
		long ultimoDone = -1;
		public void Done(byte token, ushort stato, ushort comando, long righe)
		{
			ultimoDone = m.Length;
			B(token); U(stato); U(comando); L(righe);
		}

		// L'ultimo DONE della risposta non annuncia altri risultati
		public void ChiudiUltimo()
		{
			if (ultimoDone < 0 || ultimoDone + 13 != m.Length) return;
			var b = m.GetBuffer();
			b[ultimoDone + 1] &= 0xFE;
		}

		public void StatoRitorno(int v) { B(0x79); I(v); }

		public void MetaDati(List<ColonnaTds> colonne)
		{
			B(0x81); U((ushort)colonne.Count);
			foreach (var c in colonne)
			{
				I(0); U(0x0001); // UserType, flags: nullable
				var t = c.Tipo;
				// No column is ever marked NOT NULL or identity, unlike SQL Server. Dates and
				// timestamps all go out as 8-byte datetime, and every decimal as 17-byte DECIMALN,
				// whatever their declared type.
				if (t == typeof(bool)) { B(0x68); B(1); }
				else if (t == typeof(short)) { B(0x26); B(2); }
				else if (t == typeof(int) || (t == typeof(long) && !c.Int64)) { B(0x26); B(4); }
				else if (t == typeof(long)) { B(0x26); B(8); }
				else if (t == typeof(decimal)) { B(0x6A); B(17); B(c.Precisione); B(c.Scala); }
				else if (t == typeof(double)) { B(0x6D); B(8); }
				else if (t == typeof(float)) { B(0x6D); B(4); }
				else if (t == typeof(DateTime)) { B(0x6F); B(8); }
				else if (t == typeof(Guid)) { B(0x24); B(16); }
				else if (t == typeof(byte[])) { B(0xA5); U(c.Lungo ? (ushort)0xFFFF : (ushort)8000); }
				else { B(0xE7); U(c.Lungo ? (ushort)0xFFFF : (ushort)8000); m.Write(Collation); }
				BVarchar(c.Nome);
			}
		}

		public void Riga(List<ColonnaTds> colonne, object[] valori)
		{
			B(0xD1);
			for (int i = 0; i < colonne.Count; i++)
			{
				var c = colonne[i];
				object v = valori[i];
				var t = c.Tipo;
				bool nullo = v == null || v is DBNull;
				if (t == typeof(string) || t == typeof(byte[]))
				{
					byte[] d = nullo ? null : v is byte[] bb ? bb : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
					if (c.Lungo)
					{
						if (d == null) { L(-1); continue; }
						L(d.Length);
						if (d.Length > 0) { I(d.Length); m.Write(d); }
						I(0);
					}
					else if (d == null) U(0xFFFF);
					else { U((ushort)d.Length); m.Write(d); }
					continue;
				}
				if (nullo) { B(0); continue; }
				if (t == typeof(bool)) { B(1); B((bool)v ? (byte)1 : (byte)0); }
				else if (t == typeof(short)) { B(2); m.Write(BitConverter.GetBytes((short)v)); }
				else if (t == typeof(int)) { B(4); I((int)v); }
				else if (t == typeof(long)) { if (c.Int64) { B(8); L((long)v); } else { B(4); I((int)(long)v); } }
				else if (t == typeof(double)) { B(8); m.Write(BitConverter.GetBytes((double)v)); }
				else if (t == typeof(float)) { B(4); m.Write(BitConverter.GetBytes((float)v)); }
				else if (t == typeof(Guid)) { B(16); m.Write(((Guid)v).ToByteArray()); }
				else if (t == typeof(DateTime))
				{
					var d = (DateTime)v;
					var base1900 = new DateTime(1900, 1, 1);
					// Because every date value is sent as datetime, fractions finer than 1/300 of
					// a second are rounded, where a datetime2 column in SQL Server would keep
					// them.
					int giorni = (int)Math.Floor((d - base1900).TotalDays);
					var ora = d - base1900.AddDays(giorni);
					B(8); I(giorni); I((int)Math.Round(ora.Ticks * 300.0 / TimeSpan.TicksPerSecond));
				}
				else if (t == typeof(decimal))
				{
					var x = Math.Round((decimal)v, c.Scala);
					var mag = BigInteger.Abs(new BigInteger(x * (decimal)BigInteger.Pow(10, c.Scala)));
					var d = mag.ToByteArray(isUnsigned: true);
					B(17); B(x < 0 ? (byte)0 : (byte)1);
					m.Write(d); m.Write(new byte[16 - d.Length]);
				}
			}
		}
	}
}
