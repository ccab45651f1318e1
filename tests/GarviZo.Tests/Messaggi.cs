using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GarviZo.Tests
{
    // Risponde ai MessageBox dei form come farebbe l'utente (Si'/OK, oppure la risposta data) e ne
    // annota i testi, cosi' i test passano per le conferme e vedono i messaggi mostrati
    public sealed class Messaggi : System.IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 50 };
        public readonly List<string> Testi = new List<string>();
        public DialogResult Risposta = DialogResult.Yes;

        public Messaggi()
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
                        continue;
                    FieldInfo testo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Testi.Add((string)testo.GetValue(f));
                    MessageBoxButtons pulsanti = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    f.DialogResult = pulsanti == MessageBoxButtons.OK ? DialogResult.OK : Risposta;
                }
            };
            _timer.Start();
        }

        public string Ultimo { get { return Testi.LastOrDefault(); } }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
