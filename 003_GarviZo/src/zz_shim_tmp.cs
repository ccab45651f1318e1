// SOLO PER LA COMPILAZIONE DI PROVA (non in git)
using System; using System.Collections.Generic;
namespace GarviZo { public class frmGrid : childForm { public void AggiornaGrid(string s) { } } }
namespace DataEntityThier {
 public class AperturaNuovoAnno { public int Esercizio; public Guid UserId; public bool CreaNuovoAnno(List<string> s) { return true; } }
 public class BilancioConsuntivo { public int Esercizio, Mese; public string IdEnte; public Guid UserId; public DateTime DataSistema; public void RiallineamentoGlobaleResiduiEsistenti() { } }
}
