// Stand-in del servizio web ServizioWeb (namespace tiiscritti.users.service) a cui GarviZo carica
// l'albo fornitori: il server vero non si puo' avere. Ascolta SOAP 1.1 su HTTP all'indirizzo
// dell'endpoint di GarviZo.exe.config e fa il lavoro di UploadAlboFornitori: decodifica il PDF e lo
// salva col suo nome nella cartella data. Risponde false se il file caricato non e' un PDF e un
// fault SOAP se la richiesta e' malformata; le altre operazioni del contratto non sono servite.
//
//   dotnet ServizioWebStandIn.dll
//
// Impostazioni (variabili d'ambiente): SERVIZIOWEB_INDIRIZZO (l'indirizzo dell'endpoint, per
// esempio http://127.0.0.1:8765/ServizioWeb.svc), SERVIZIOWEB_CARTELLA (dove salvare i file).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ServizioWebStandIn
{
	internal static class Programma
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace Servizio = "tiiscritti.users.service";
		const string AzioneUpload = "tiiscritti.users.service/ServizioWeb/UploadAlboFornitori";

		static string Env(string nome, string predefinito) => Environment.GetEnvironmentVariable(nome) is string v && v != "" ? v : predefinito;

		static int Main()
		{
			Uri indirizzo = new Uri(Env("SERVIZIOWEB_INDIRIZZO", "http://127.0.0.1:8765/ServizioWeb.svc"));
			string cartella = Env("SERVIZIOWEB_CARTELLA", Path.Combine(Path.GetTempPath(), "ServizioWeb"));
			Directory.CreateDirectory(cartella);

			HttpListener server = new HttpListener();
			server.Prefixes.Add(indirizzo.GetLeftPart(UriPartial.Authority) + "/");
			server.Start();
			Console.WriteLine("ServizioWeb in ascolto su " + indirizzo + ", file in " + cartella);
			while (true)
			{
				HttpListenerContext contesto = server.GetContext();
				try
				{
					Rispondi(contesto, indirizzo, cartella);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
				}
				finally
				{
					contesto.Response.Close();
				}
			}
		}

		static void Rispondi(HttpListenerContext contesto, Uri indirizzo, string cartella)
		{
			HttpListenerRequest richiesta = contesto.Request;
			if (richiesta.HttpMethod != "POST" || richiesta.Url.AbsolutePath.TrimEnd('/') != indirizzo.AbsolutePath.TrimEnd('/'))
			{
				contesto.Response.StatusCode = 404;
				return;
			}
			string azione = (richiesta.Headers["SOAPAction"] ?? "").Trim('"');
			XElement risposta;
			try
			{
				if (azione != AzioneUpload)
					throw new RichiestaErrata("Operazione non disponibile: " + azione);
				XElement operazione;
				try
				{
					XDocument busta = XDocument.Load(richiesta.InputStream);
					operazione = busta.Root?.Element(Soap + "Body")?.Element(Servizio + "UploadAlboFornitori");
				}
				catch (XmlException e)
				{
					throw new RichiestaErrata("Messaggio SOAP non valido: " + e.Message);
				}
				if (operazione == null)
					throw new RichiestaErrata("Manca l'elemento UploadAlboFornitori nel corpo del messaggio");
				risposta = new XElement(Servizio + "UploadAlboFornitoriResponse",
					new XElement(Servizio + "UploadAlboFornitoriResult", Carica(operazione, cartella) ? "true" : "false"));
			}
			catch (RichiestaErrata e)
			{
				// Fault SOAP 1.1 col dettaglio dichiarato dal contratto
				contesto.Response.StatusCode = 500;
				risposta = new XElement(Soap + "Fault",
					new XElement("faultcode", "s:Client"),
					new XElement("faultstring", e.Message),
					new XElement("detail", new XElement(XNamespace.Get("urn:tiiscritti:DataContract") + "UserFriendlyError_DataContract")));
			}
			XDocument uscita = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", risposta)));
			contesto.Response.ContentType = "text/xml; charset=utf-8";
			byte[] dati = new UTF8Encoding(false).GetBytes(uscita.ToString(SaveOptions.DisableFormatting));
			contesto.Response.OutputStream.Write(dati, 0, dati.Length);
		}

		/// <summary>
		/// UploadAlboFornitori(fileImage, FileName): fileImage e' il file in Base64, FileName il suo
		/// percorso sul client (Windows o no). Salva il file col solo nome; false se non e' un PDF.
		/// </summary>
		static bool Carica(XElement operazione, string cartella)
		{
			string immagine = (string)operazione.Element(Servizio + "fileImage");
			string percorso = (string)operazione.Element(Servizio + "FileName");
			if (immagine == null || percorso == null)
				throw new RichiestaErrata("Mancano fileImage o FileName");
			string nome = percorso.Substring(percorso.LastIndexOfAny(new[] { '\\', '/' }) + 1);
			if (nome == "" || nome == "." || nome == "..")
				throw new RichiestaErrata("Nome di file non valido: " + percorso);
			byte[] dati;
			try
			{
				dati = Convert.FromBase64String(immagine);
			}
			catch (FormatException)
			{
				throw new RichiestaErrata("fileImage non e' Base64");
			}
			if (dati.Length < 5 || Encoding.ASCII.GetString(dati, 0, 5) != "%PDF-")
				return false;
			File.WriteAllBytes(Path.Combine(cartella, nome), dati);
			Console.WriteLine("Salvato " + nome + " (" + dati.Length + " byte)");
			return true;
		}

		sealed class RichiestaErrata : Exception
		{
			public RichiestaErrata(string messaggio) : base(messaggio) { }
		}
	}
}
