namespace GarviZo.ServiceWeb {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="COLLRM_Albo", Namespace="tiiscritti.users.service")]
    [System.SerializableAttribute()]
    public partial class COLLRM_Albo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CognomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeField;
        
        private int NumeroIscrizioneField;
        
        private System.DateTime DataIscrizioneField;
        
        private System.Nullable<System.DateTime> DataPrimaIscrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PosizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IndirizzoResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalitàResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProvinciaResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CapResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefissoTelefonoResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroTelefonoResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IndirizzoPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalitàPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProvinciaPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CapPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefissoTelefonoPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroTelefonoPostaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IndirizzoStudioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalitàStudioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProvinciaStudioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CapStudioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefissoTelefonoStudioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroTelefonoStudioField;
        
        private System.Nullable<int> AnnoDiplomaField;
        
        private System.Nullable<System.DateTime> DataSospensioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceMotivoSospensioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotivoSospensioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        private System.Nullable<System.DateTime> DataCancellazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceMotivoCancellazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotivoCancellazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalitàDiNascitaField;
        
        private System.Nullable<System.DateTime> DataDiNascitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PartitaIVAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceIVAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MatricolaCassaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PosizioneCassaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizionePosizioneCassaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceAttivitàField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneAttivitàField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitoloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PECField;
        
        private System.Nullable<System.DateTime> FirmaDigConsegnaField;
        
        private System.Nullable<System.DateTime> FirmaDigRitiroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrefissoMobileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroMobileField;
        
        private bool SeVisibilePostaField;
        
        private bool SeVisibileNumeroMobileField;
        
        private bool SeVisibilePartitaIVAField;

        private System.DateTime TimeStampAggiornamentoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Cognome {
            get {
                return this.CognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.CognomeField, value) != true)) {
                    this.CognomeField = value;
                    this.RaisePropertyChanged("Cognome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Nome {
            get {
                return this.NomeField;
            }
            set {
                if ((object.ReferenceEquals(this.NomeField, value) != true)) {
                    this.NomeField = value;
                    this.RaisePropertyChanged("Nome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int NumeroIscrizione {
            get {
                return this.NumeroIscrizioneField;
            }
            set {
                if ((this.NumeroIscrizioneField.Equals(value) != true)) {
                    this.NumeroIscrizioneField = value;
                    this.RaisePropertyChanged("NumeroIscrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.DateTime DataIscrizione {
            get {
                return this.DataIscrizioneField;
            }
            set {
                if ((this.DataIscrizioneField.Equals(value) != true)) {
                    this.DataIscrizioneField = value;
                    this.RaisePropertyChanged("DataIscrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<System.DateTime> DataPrimaIscrizione {
            get {
                return this.DataPrimaIscrizioneField;
            }
            set {
                if ((this.DataPrimaIscrizioneField.Equals(value) != true)) {
                    this.DataPrimaIscrizioneField = value;
                    this.RaisePropertyChanged("DataPrimaIscrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string Posizione {
            get {
                return this.PosizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.PosizioneField, value) != true)) {
                    this.PosizioneField = value;
                    this.RaisePropertyChanged("Posizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string IndirizzoResidenza {
            get {
                return this.IndirizzoResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.IndirizzoResidenzaField, value) != true)) {
                    this.IndirizzoResidenzaField = value;
                    this.RaisePropertyChanged("IndirizzoResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string LocalitàResidenza {
            get {
                return this.LocalitàResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalitàResidenzaField, value) != true)) {
                    this.LocalitàResidenzaField = value;
                    this.RaisePropertyChanged("LocalitàResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ProvinciaResidenza {
            get {
                return this.ProvinciaResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.ProvinciaResidenzaField, value) != true)) {
                    this.ProvinciaResidenzaField = value;
                    this.RaisePropertyChanged("ProvinciaResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string CapResidenza {
            get {
                return this.CapResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.CapResidenzaField, value) != true)) {
                    this.CapResidenzaField = value;
                    this.RaisePropertyChanged("CapResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string PrefissoTelefonoResidenza {
            get {
                return this.PrefissoTelefonoResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.PrefissoTelefonoResidenzaField, value) != true)) {
                    this.PrefissoTelefonoResidenzaField = value;
                    this.RaisePropertyChanged("PrefissoTelefonoResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string NumeroTelefonoResidenza {
            get {
                return this.NumeroTelefonoResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroTelefonoResidenzaField, value) != true)) {
                    this.NumeroTelefonoResidenzaField = value;
                    this.RaisePropertyChanged("NumeroTelefonoResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string IndirizzoPostale {
            get {
                return this.IndirizzoPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.IndirizzoPostaleField, value) != true)) {
                    this.IndirizzoPostaleField = value;
                    this.RaisePropertyChanged("IndirizzoPostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string LocalitàPostale {
            get {
                return this.LocalitàPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalitàPostaleField, value) != true)) {
                    this.LocalitàPostaleField = value;
                    this.RaisePropertyChanged("LocalitàPostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ProvinciaPostale {
            get {
                return this.ProvinciaPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.ProvinciaPostaleField, value) != true)) {
                    this.ProvinciaPostaleField = value;
                    this.RaisePropertyChanged("ProvinciaPostale");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string CapPostale {
            get {
                return this.CapPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.CapPostaleField, value) != true)) {
                    this.CapPostaleField = value;
                    this.RaisePropertyChanged("CapPostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string PrefissoTelefonoPostale {
            get {
                return this.PrefissoTelefonoPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.PrefissoTelefonoPostaleField, value) != true)) {
                    this.PrefissoTelefonoPostaleField = value;
                    this.RaisePropertyChanged("PrefissoTelefonoPostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string NumeroTelefonoPostale {
            get {
                return this.NumeroTelefonoPostaleField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroTelefonoPostaleField, value) != true)) {
                    this.NumeroTelefonoPostaleField = value;
                    this.RaisePropertyChanged("NumeroTelefonoPostale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string IndirizzoStudio {
            get {
                return this.IndirizzoStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.IndirizzoStudioField, value) != true)) {
                    this.IndirizzoStudioField = value;
                    this.RaisePropertyChanged("IndirizzoStudio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string LocalitàStudio {
            get {
                return this.LocalitàStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalitàStudioField, value) != true)) {
                    this.LocalitàStudioField = value;
                    this.RaisePropertyChanged("LocalitàStudio");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string ProvinciaStudio {
            get {
                return this.ProvinciaStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.ProvinciaStudioField, value) != true)) {
                    this.ProvinciaStudioField = value;
                    this.RaisePropertyChanged("ProvinciaStudio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string CapStudio {
            get {
                return this.CapStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.CapStudioField, value) != true)) {
                    this.CapStudioField = value;
                    this.RaisePropertyChanged("CapStudio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string PrefissoTelefonoStudio {
            get {
                return this.PrefissoTelefonoStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.PrefissoTelefonoStudioField, value) != true)) {
                    this.PrefissoTelefonoStudioField = value;
                    this.RaisePropertyChanged("PrefissoTelefonoStudio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string NumeroTelefonoStudio {
            get {
                return this.NumeroTelefonoStudioField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroTelefonoStudioField, value) != true)) {
                    this.NumeroTelefonoStudioField = value;
                    this.RaisePropertyChanged("NumeroTelefonoStudio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public System.Nullable<int> AnnoDiploma {
            get {
                return this.AnnoDiplomaField;
            }
            set {
                if ((this.AnnoDiplomaField.Equals(value) != true)) {
                    this.AnnoDiplomaField = value;
                    this.RaisePropertyChanged("AnnoDiploma");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public System.Nullable<System.DateTime> DataSospensione {
            get {
                return this.DataSospensioneField;
            }
            set {
                if ((this.DataSospensioneField.Equals(value) != true)) {
                    this.DataSospensioneField = value;
                    this.RaisePropertyChanged("DataSospensione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string CodiceMotivoSospensione {
            get {
                return this.CodiceMotivoSospensioneField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceMotivoSospensioneField, value) != true)) {
                    this.CodiceMotivoSospensioneField = value;
                    this.RaisePropertyChanged("CodiceMotivoSospensione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string MotivoSospensione {
            get {
                return this.MotivoSospensioneField;
            }
            set {
                if ((object.ReferenceEquals(this.MotivoSospensioneField, value) != true)) {
                    this.MotivoSospensioneField = value;
                    this.RaisePropertyChanged("MotivoSospensione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string CodiceFiscale {
            get {
                return this.CodiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceFiscaleField, value) != true)) {
                    this.CodiceFiscaleField = value;
                    this.RaisePropertyChanged("CodiceFiscale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public System.Nullable<System.DateTime> DataCancellazione {
            get {
                return this.DataCancellazioneField;
            }
            set {
                if ((this.DataCancellazioneField.Equals(value) != true)) {
                    this.DataCancellazioneField = value;
                    this.RaisePropertyChanged("DataCancellazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string CodiceMotivoCancellazione {
            get {
                return this.CodiceMotivoCancellazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceMotivoCancellazioneField, value) != true)) {
                    this.CodiceMotivoCancellazioneField = value;
                    this.RaisePropertyChanged("CodiceMotivoCancellazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string MotivoCancellazione {
            get {
                return this.MotivoCancellazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.MotivoCancellazioneField, value) != true)) {
                    this.MotivoCancellazioneField = value;
                    this.RaisePropertyChanged("MotivoCancellazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string LocalitàDiNascita {
            get {
                return this.LocalitàDiNascitaField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalitàDiNascitaField, value) != true)) {
                    this.LocalitàDiNascitaField = value;
                    this.RaisePropertyChanged("LocalitàDiNascita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public System.Nullable<System.DateTime> DataDiNascita {
            get {
                return this.DataDiNascitaField;
            }
            set {
                if ((this.DataDiNascitaField.Equals(value) != true)) {
                    this.DataDiNascitaField = value;
                    this.RaisePropertyChanged("DataDiNascita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string PartitaIVA {
            get {
                return this.PartitaIVAField;
            }
            set {
                if ((object.ReferenceEquals(this.PartitaIVAField, value) != true)) {
                    this.PartitaIVAField = value;
                    this.RaisePropertyChanged("PartitaIVA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public string CodiceIVA {
            get {
                return this.CodiceIVAField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceIVAField, value) != true)) {
                    this.CodiceIVAField = value;
                    this.RaisePropertyChanged("CodiceIVA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string MatricolaCassa {
            get {
                return this.MatricolaCassaField;
            }
            set {
                if ((object.ReferenceEquals(this.MatricolaCassaField, value) != true)) {
                    this.MatricolaCassaField = value;
                    this.RaisePropertyChanged("MatricolaCassa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public string PosizioneCassa {
            get {
                return this.PosizioneCassaField;
            }
            set {
                if ((object.ReferenceEquals(this.PosizioneCassaField, value) != true)) {
                    this.PosizioneCassaField = value;
                    this.RaisePropertyChanged("PosizioneCassa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string DescrizionePosizioneCassa {
            get {
                return this.DescrizionePosizioneCassaField;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizionePosizioneCassaField, value) != true)) {
                    this.DescrizionePosizioneCassaField = value;
                    this.RaisePropertyChanged("DescrizionePosizioneCassa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public string CodiceAttività {
            get {
                return this.CodiceAttivitàField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceAttivitàField, value) != true)) {
                    this.CodiceAttivitàField = value;
                    this.RaisePropertyChanged("CodiceAttività");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=40)]
        public string DescrizioneAttività {
            get {
                return this.DescrizioneAttivitàField;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizioneAttivitàField, value) != true)) {
                    this.DescrizioneAttivitàField = value;
                    this.RaisePropertyChanged("DescrizioneAttività");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=41)]
        public string Posta {
            get {
                return this.PostaField;
            }
            set {
                if ((object.ReferenceEquals(this.PostaField, value) != true)) {
                    this.PostaField = value;
                    this.RaisePropertyChanged("Posta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=42)]
        public string Titolo {
            get {
                return this.TitoloField;
            }
            set {
                if ((object.ReferenceEquals(this.TitoloField, value) != true)) {
                    this.TitoloField = value;
                    this.RaisePropertyChanged("Titolo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=43)]
        public string PEC {
            get {
                return this.PECField;
            }
            set {
                if ((object.ReferenceEquals(this.PECField, value) != true)) {
                    this.PECField = value;
                    this.RaisePropertyChanged("PEC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=44)]
        public System.Nullable<System.DateTime> FirmaDigConsegna {
            get {
                return this.FirmaDigConsegnaField;
            }
            set {
                if ((this.FirmaDigConsegnaField.Equals(value) != true)) {
                    this.FirmaDigConsegnaField = value;
                    this.RaisePropertyChanged("FirmaDigConsegna");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=45)]
        public System.Nullable<System.DateTime> FirmaDigRitiro {
            get {
                return this.FirmaDigRitiroField;
            }
            set {
                if ((this.FirmaDigRitiroField.Equals(value) != true)) {
                    this.FirmaDigRitiroField = value;
                    this.RaisePropertyChanged("FirmaDigRitiro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=46)]
        public string PrefissoMobile {
            get {
                return this.PrefissoMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.PrefissoMobileField, value) != true)) {
                    this.PrefissoMobileField = value;
                    this.RaisePropertyChanged("PrefissoMobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=47)]
        public string NumeroMobile {
            get {
                return this.NumeroMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroMobileField, value) != true)) {
                    this.NumeroMobileField = value;
                    this.RaisePropertyChanged("NumeroMobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=48)]
        public bool SeVisibilePosta {
            get {
                return this.SeVisibilePostaField;
            }
            set {
                if ((this.SeVisibilePostaField.Equals(value) != true)) {
                    this.SeVisibilePostaField = value;
                    this.RaisePropertyChanged("SeVisibilePosta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public bool SeVisibileNumeroMobile {
            get {
                return this.SeVisibileNumeroMobileField;
            }
            set {
                if ((this.SeVisibileNumeroMobileField.Equals(value) != true)) {
                    this.SeVisibileNumeroMobileField = value;
                    this.RaisePropertyChanged("SeVisibileNumeroMobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
        public bool SeVisibilePartitaIVA {
            get {
                return this.SeVisibilePartitaIVAField;
            }
            set {
                if ((this.SeVisibilePartitaIVAField.Equals(value) != true)) {
                    this.SeVisibilePartitaIVAField = value;
                    this.RaisePropertyChanged("SeVisibilePartitaIVA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=51)]
        public System.DateTime TimeStampAggiornamento {
            get {
                return this.TimeStampAggiornamentoField;
            }
            set {
                if ((this.TimeStampAggiornamentoField.Equals(value) != true)) {
                    this.TimeStampAggiornamentoField = value;
                    this.RaisePropertyChanged("TimeStampAggiornamento");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="COLLRM_SANZIONI", Namespace="tiiscritti.users.service")]
    [System.SerializableAttribute()]
    public partial class COLLRM_SANZIONI : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private int NumeroIscrizioneField;
        
        private System.DateTime DataDeliberaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotivoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int NumeroIscrizione {
            get {
                return this.NumeroIscrizioneField;
            }
            set {
                if ((this.NumeroIscrizioneField.Equals(value) != true)) {
                    this.NumeroIscrizioneField = value;
                    this.RaisePropertyChanged("NumeroIscrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime DataDelibera {
            get {
                return this.DataDeliberaField;
            }
            set {
                if ((this.DataDeliberaField.Equals(value) != true)) {
                    this.DataDeliberaField = value;
                    this.RaisePropertyChanged("DataDelibera");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Motivo {
            get {
                return this.MotivoField;
            }
            set {
                if ((object.ReferenceEquals(this.MotivoField, value) != true)) {
                    this.MotivoField = value;
                    this.RaisePropertyChanged("Motivo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="COLLRM_StoricoSospensioni", Namespace="tiiscritti.users.service")]
    [System.SerializableAttribute()]
    public partial class COLLRM_StoricoSospensioni : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private int NumeroIscrizioneField;
        
        private System.DateTime DataSospensioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotivoField;
        
        private System.Nullable<System.DateTime> DataRevocaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int NumeroIscrizione {
            get {
                return this.NumeroIscrizioneField;
            }
            set {
                if ((this.NumeroIscrizioneField.Equals(value) != true)) {
                    this.NumeroIscrizioneField = value;
                    this.RaisePropertyChanged("NumeroIscrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime DataSospensione {
            get {
                return this.DataSospensioneField;
            }
            set {
                if ((this.DataSospensioneField.Equals(value) != true)) {
                    this.DataSospensioneField = value;
                    this.RaisePropertyChanged("DataSospensione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Motivo {
            get {
                return this.MotivoField;
            }
            set {
                if ((object.ReferenceEquals(this.MotivoField, value) != true)) {
                    this.MotivoField = value;
                    this.RaisePropertyChanged("Motivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<System.DateTime> DataRevoca {
            get {
                return this.DataRevocaField;
            }
            set {
                if ((this.DataRevocaField.Equals(value) != true)) {
                    this.DataRevocaField = value;
                    this.RaisePropertyChanged("DataRevoca");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
