using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GarviZo.Tests
{
    // Risponde ai MessageBox dei form come farebbe l'utente (Si'/OK, oppure la risposta data) e ne
    // annota i testi, cosi' i test passano per le conferme e vedono i messaggi mostrati
    public sealed class Messaggi : IDisposable
    {
        private readonly System.Threading.Timer _timer;
        private readonly HashSet<Form> _risposti = new HashSet<Form>();
        private readonly List<string> _testi = new List<string>();
        public DialogResult Risposta = DialogResult.Yes;

        public Messaggi()
        {
            _timer = new System.Threading.Timer(_ => Controlla(), null, 50, 50);
        }

        private void Controlla()
        {
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible || !f.IsHandleCreated)
                        continue;
                    lock (_testi)
                    {
                        if (_risposti.Contains(f))
                            continue;
                    }
                    string testo = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    MessageBoxButtons pulsanti = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    DialogResult risposta = pulsanti == MessageBoxButtons.OK ? DialogResult.OK : Risposta;
                    // il testo e' annotato prima della risposta: il test lo legge appena Show ritorna
                    lock (_testi)
                    {
                        _risposti.Add(f);
                        _testi.Add(testo);
                    }
                    try
                    {
                        f.BeginInvoke(new Action(() => f.DialogResult = risposta));
                    }
                    catch (Exception)
                    {
                        lock (_testi)
                        {
                            _risposti.Remove(f);
                            _testi.RemoveAt(_testi.Count - 1);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // elenco dei form cambiato, o finestra non ancora pronta: si riprova al giro dopo
            }
        }

        public List<string> Testi { get { lock (_testi) return _testi.ToList(); } }

        public string Ultimo { get { return Testi.LastOrDefault(); } }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
