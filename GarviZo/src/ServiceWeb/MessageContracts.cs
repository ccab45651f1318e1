// Contratti dei messaggi del proxy ServizioWeb, nella forma del codice generato accanto
// (ImportAlboRequestBody.cs): solo i membri che il proxy usa.
namespace GarviZo.ServiceWeb {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ImportAlboRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ImportAlbo", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.ImportAlboRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ImportAlboResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ImportAlboResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.ImportAlboResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class ImportAlboResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool ImportAlboResult;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetVarRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetVar", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.GetVarRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class GetVarRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string idVar;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetVarResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetVarResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.GetVarResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class GetVarResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public GarviZo.ServiceWeb.COLLRMSR_CacheVariazioniAnagrafiche[] GetVarResult;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DeleteVarRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteVar", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.DeleteVarRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class DeleteVarRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string idVar;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DeleteVarResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DeleteVarResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.DeleteVarResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class DeleteVarResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool DeleteVarResult;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateAlboRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateAlbo", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.UpdateAlboRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class UpdateAlboRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public GarviZo.ServiceWeb.COLLRMSR_CacheVariazioniAnagrafiche cacheVarAna;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateAlboResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateAlboResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.UpdateAlboResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class UpdateAlboResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool UpdateAlboResult;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ImportMorosiRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ImportMorosi", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.ImportMorosiRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class ImportMorosiRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public GarviZo.ServiceWeb.COLLRMSR_morosi[] listMorosi;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ImportMorosiResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ImportMorosiResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.ImportMorosiResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class ImportMorosiResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool ImportMorosiResult;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadAlboFornitoriRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadAlboFornitori", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.UploadAlboFornitoriRequestBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class UploadAlboFornitoriRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string fileImage;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string FileName;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadAlboFornitoriResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UploadAlboFornitoriResponse", Namespace="tiiscritti.users.service", Order=0)]
        public GarviZo.ServiceWeb.UploadAlboFornitoriResponseBody Body;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class UploadAlboFornitoriResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool UploadAlboFornitoriResult;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
    public partial class UserFriendlyError_DataContract : object {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="COLLRMSR_CacheVariazioniAnagrafiche", Namespace="tiiscritti.users.service")]
    public partial class COLLRMSR_CacheVariazioniAnagrafiche : object {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="COLLRMSR_morosi", Namespace="tiiscritti.users.service")]
    public partial class COLLRMSR_morosi : object {
    }
}
