namespace GarviZo.ServiceWeb {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="tiiscritti.users.service", ConfigurationName="ServiceWeb.ServizioWeb")]
    public interface ServizioWeb {
        
        // CODEGEN: Generating message contract since the operation ImportAlbo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/ImportAlbo", ReplyAction="tiiscritti.users.service/ServizioWeb/ImportAlboResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/ImportAlboUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.ImportAlboResponse ImportAlbo(GarviZo.ServiceWeb.ImportAlboRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/ImportAlbo", ReplyAction="tiiscritti.users.service/ServizioWeb/ImportAlboResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.ImportAlboResponse> ImportAlboAsync(GarviZo.ServiceWeb.ImportAlboRequest request);
        
        // CODEGEN: Generating message contract since the operation GetVar is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/GetVar", ReplyAction="tiiscritti.users.service/ServizioWeb/GetVarResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/GetVarUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.GetVarResponse GetVar(GarviZo.ServiceWeb.GetVarRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/GetVar", ReplyAction="tiiscritti.users.service/ServizioWeb/GetVarResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.GetVarResponse> GetVarAsync(GarviZo.ServiceWeb.GetVarRequest request);
        
        // CODEGEN: Generating message contract since the operation DeleteVar is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/DeleteVar", ReplyAction="tiiscritti.users.service/ServizioWeb/DeleteVarResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/DeleteVarUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.DeleteVarResponse DeleteVar(GarviZo.ServiceWeb.DeleteVarRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/DeleteVar", ReplyAction="tiiscritti.users.service/ServizioWeb/DeleteVarResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.DeleteVarResponse> DeleteVarAsync(GarviZo.ServiceWeb.DeleteVarRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdateAlbo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/UpdateAlbo", ReplyAction="tiiscritti.users.service/ServizioWeb/UpdateAlboResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/UpdateAlboUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.UpdateAlboResponse UpdateAlbo(GarviZo.ServiceWeb.UpdateAlboRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/UpdateAlbo", ReplyAction="tiiscritti.users.service/ServizioWeb/UpdateAlboResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.UpdateAlboResponse> UpdateAlboAsync(GarviZo.ServiceWeb.UpdateAlboRequest request);
        
        // CODEGEN: Generating message contract since the operation ImportMorosi is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/ImportMorosi", ReplyAction="tiiscritti.users.service/ServizioWeb/ImportMorosiResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/ImportMorosiUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.ImportMorosiResponse ImportMorosi(GarviZo.ServiceWeb.ImportMorosiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/ImportMorosi", ReplyAction="tiiscritti.users.service/ServizioWeb/ImportMorosiResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.ImportMorosiResponse> ImportMorosiAsync(GarviZo.ServiceWeb.ImportMorosiRequest request);
        
        // CODEGEN: Generating message contract since the operation UploadAlboFornitori is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/UploadAlboFornitori", ReplyAction="tiiscritti.users.service/ServizioWeb/UploadAlboFornitoriResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GarviZo.ServiceWeb.UserFriendlyError_DataContract), Action="tiiscritti.users.service/ServizioWeb/UploadAlboFornitoriUserFriendlyErrorFault", Name="UserFriendlyError_DataContract", Namespace="urn:tiiscritti:DataContract")]
        GarviZo.ServiceWeb.UploadAlboFornitoriResponse UploadAlboFornitori(GarviZo.ServiceWeb.UploadAlboFornitoriRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="tiiscritti.users.service/ServizioWeb/UploadAlboFornitori", ReplyAction="tiiscritti.users.service/ServizioWeb/UploadAlboFornitoriResponse")]
        System.Threading.Tasks.Task<GarviZo.ServiceWeb.UploadAlboFornitoriResponse> UploadAlboFornitoriAsync(GarviZo.ServiceWeb.UploadAlboFornitoriRequest request);
    }
}
