using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace GarviZo.Tests
{
    // Risponde ai MessageBox dei form come farebbe l'utente (Si'/OK, oppure la risposta data) e ne
    // annota i testi nel Messaggi aperto dal test. Un solo thread guarda le finestre aperte: un
    // messaggio mostrato senza un Messaggi aperto e' chiuso dopo qualche secondo e scritto
    // sull'uscita, cosi' il test prosegue e fallisce sulle sue verifiche invece di bloccarsi.
    public sealed class Messaggi : IDisposable
    {
        private static readonly object blocco = new object();
        private static Messaggi attivo;
        private static readonly Dictionary<Form, DateTime> visti = new Dictionary<Form, DateTime>();

        private readonly List<string> _testi = new List<string>();
        private readonly Messaggi _precedente;
        public DialogResult Risposta = DialogResult.Yes;

        public Messaggi()
        {
            lock (blocco)
            {
                _precedente = attivo;
                attivo = this;
            }
        }

        [ModuleInitializer]
        internal static void Avvia()
        {
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(30);
                    try
                    {
                        Controlla();
                    }
                    catch (Exception)
                    {
                        // elenco dei form cambiato, o finestra non pronta: si riprova al giro dopo
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        private static void Controlla()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
                    continue;
                string testo = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                MessageBoxButtons pulsanti = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                DialogResult risposta;
                lock (blocco)
                {
                    if (visti.ContainsKey(f) && visti[f] == DateTime.MaxValue)
                        continue;
                    if (attivo == null)
                    {
                        // nessun test lo attende: qualche secondo, poi si chiude e si segnala
                        if (!visti.ContainsKey(f))
                            visti[f] = DateTime.Now;
                        if (DateTime.Now - visti[f] < TimeSpan.FromSeconds(3))
                            continue;
                        Console.WriteLine("Messaggio non atteso, chiuso: " + testo);
                        risposta = DialogResult.Yes;
                    }
                    else
                    {
                        // il testo e' annotato prima della risposta: il test lo legge appena Show ritorna
                        attivo._testi.Add(testo);
                        risposta = attivo.Risposta;
                    }
                    visti[f] = DateTime.MaxValue;
                }
                if (pulsanti == MessageBoxButtons.OK)
                    risposta = DialogResult.OK;
                try
                {
                    f.BeginInvoke(new Action(() => f.DialogResult = risposta));
                }
                catch (Exception)
                {
                    // finestra non ancora pronta: al giro dopo di nuovo
                    lock (blocco)
                    {
                        visti.Remove(f);
                        if (attivo != null && attivo._testi.Count > 0)
                            attivo._testi.RemoveAt(attivo._testi.Count - 1);
                    }
                }
            }
            lock (blocco)
                foreach (Form chiuso in visti.Keys.Where(x => x.IsDisposed).ToList())
                    visti.Remove(chiuso);
        }

        public List<string> Testi { get { lock (blocco) return _testi.ToList(); } }

        public string Ultimo { get { return Testi.LastOrDefault(); } }

        public void Dispose()
        {
            lock (blocco)
                if (attivo == this)
                    attivo = _precedente;
        }
    }
}
