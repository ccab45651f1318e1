using System;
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
    // Un MessageBox che nessun Messaggi attende bloccherebbe il test per sempre sotto Xvfb: dopo
    // qualche secondo la sentinella lo chiude (OK/Si') e ne scrive il testo, cosi' il test prosegue
    // e fallisce sulle sue verifiche invece di fermare tutta l'esecuzione
    internal static class Sentinella
    {
        [ModuleInitializer]
        internal static void Avvia()
        {
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(3000);
                    try
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        {
                            if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
                                continue;
                            string testo = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                            Console.WriteLine("Messaggio non atteso chiuso dalla sentinella: " + testo);
                            f.BeginInvoke(new Action(() => f.DialogResult = DialogResult.Yes));
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // elenco dei form cambiato durante la lettura: si riprova al giro dopo
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
        }
    }
}
