namespace GarviZo.ServiceWeb {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServizioWebClient : System.ServiceModel.ClientBase<ServizioWeb>, ServizioWeb {
        
        public ServizioWebClient() {
        }
        
        public ServizioWebClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServizioWebClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServizioWebClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServizioWebClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportAlboResponse ServizioWeb.ImportAlbo(ImportAlboRequest request) {
            return base.Channel.ImportAlbo(request);
        }
        
        public bool ImportAlbo(COLLRM_Albo[] listAlbo, COLLRM_SANZIONI[] listSanzioni, COLLRM_StoricoSospensioni[] listStoricoSospensioni) {
            ImportAlboRequest inValue = new ImportAlboRequest();
            inValue.Body = new ImportAlboRequestBody();
            inValue.Body.listAlbo = listAlbo;
            inValue.Body.listSanzioni = listSanzioni;
            inValue.Body.listStoricoSospensioni = listStoricoSospensioni;
            ImportAlboResponse retVal = ((ServizioWeb)(this)).ImportAlbo(inValue);
            return retVal.Body.ImportAlboResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportAlboResponse> ServizioWeb.ImportAlboAsync(ImportAlboRequest request) {
            return base.Channel.ImportAlboAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportAlboResponse> ImportAlboAsync(COLLRM_Albo[] listAlbo, COLLRM_SANZIONI[] listSanzioni, COLLRM_StoricoSospensioni[] listStoricoSospensioni) {
            ImportAlboRequest inValue = new ImportAlboRequest();
            inValue.Body = new ImportAlboRequestBody();
            inValue.Body.listAlbo = listAlbo;
            inValue.Body.listSanzioni = listSanzioni;
            inValue.Body.listStoricoSospensioni = listStoricoSospensioni;
            return ((ServizioWeb)(this)).ImportAlboAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVarResponse ServizioWeb.GetVar(GetVarRequest request) {
            return base.Channel.GetVar(request);
        }
        
        public COLLRMSR_CacheVariazioniAnagrafiche[] GetVar(string idVar) {
            GetVarRequest inValue = new GetVarRequest();
            inValue.Body = new GetVarRequestBody();
            inValue.Body.idVar = idVar;
            GetVarResponse retVal = ((ServizioWeb)(this)).GetVar(inValue);
            return retVal.Body.GetVarResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVarResponse> ServizioWeb.GetVarAsync(GetVarRequest request) {
            return base.Channel.GetVarAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVarResponse> GetVarAsync(string idVar) {
            GetVarRequest inValue = new GetVarRequest();
            inValue.Body = new GetVarRequestBody();
            inValue.Body.idVar = idVar;
            return ((ServizioWeb)(this)).GetVarAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteVarResponse ServizioWeb.DeleteVar(DeleteVarRequest request) {
            return base.Channel.DeleteVar(request);
        }
        
        public bool DeleteVar(string idVar) {
            DeleteVarRequest inValue = new DeleteVarRequest();
            inValue.Body = new DeleteVarRequestBody();
            inValue.Body.idVar = idVar;
            DeleteVarResponse retVal = ((ServizioWeb)(this)).DeleteVar(inValue);
            return retVal.Body.DeleteVarResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteVarResponse> ServizioWeb.DeleteVarAsync(DeleteVarRequest request) {
            return base.Channel.DeleteVarAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteVarResponse> DeleteVarAsync(string idVar) {
            DeleteVarRequest inValue = new DeleteVarRequest();
            inValue.Body = new DeleteVarRequestBody();
            inValue.Body.idVar = idVar;
            return ((ServizioWeb)(this)).DeleteVarAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateAlboResponse ServizioWeb.UpdateAlbo(UpdateAlboRequest request) {
            return base.Channel.UpdateAlbo(request);
        }
        
        public bool UpdateAlbo(COLLRMSR_CacheVariazioniAnagrafiche cacheVarAna) {
            UpdateAlboRequest inValue = new UpdateAlboRequest();
            inValue.Body = new UpdateAlboRequestBody();
            inValue.Body.cacheVarAna = cacheVarAna;
            UpdateAlboResponse retVal = ((ServizioWeb)(this)).UpdateAlbo(inValue);
            return retVal.Body.UpdateAlboResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateAlboResponse> ServizioWeb.UpdateAlboAsync(UpdateAlboRequest request) {
            return base.Channel.UpdateAlboAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateAlboResponse> UpdateAlboAsync(COLLRMSR_CacheVariazioniAnagrafiche cacheVarAna) {
            UpdateAlboRequest inValue = new UpdateAlboRequest();
            inValue.Body = new UpdateAlboRequestBody();
            inValue.Body.cacheVarAna = cacheVarAna;
            return ((ServizioWeb)(this)).UpdateAlboAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ImportMorosiResponse ServizioWeb.ImportMorosi(ImportMorosiRequest request) {
            return base.Channel.ImportMorosi(request);
        }
        
        public bool ImportMorosi(COLLRMSR_morosi[] listMorosi) {
            ImportMorosiRequest inValue = new ImportMorosiRequest();
            inValue.Body = new ImportMorosiRequestBody();
            inValue.Body.listMorosi = listMorosi;
            ImportMorosiResponse retVal = ((ServizioWeb)(this)).ImportMorosi(inValue);
            return retVal.Body.ImportMorosiResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ImportMorosiResponse> ServizioWeb.ImportMorosiAsync(ImportMorosiRequest request) {
            return base.Channel.ImportMorosiAsync(request);
        }
        
        public System.Threading.Tasks.Task<ImportMorosiResponse> ImportMorosiAsync(COLLRMSR_morosi[] listMorosi) {
            ImportMorosiRequest inValue = new ImportMorosiRequest();
            inValue.Body = new ImportMorosiRequestBody();
            inValue.Body.listMorosi = listMorosi;
            return ((ServizioWeb)(this)).ImportMorosiAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadAlboFornitoriResponse ServizioWeb.UploadAlboFornitori(UploadAlboFornitoriRequest request) {
            return base.Channel.UploadAlboFornitori(request);
        }
        
        public bool UploadAlboFornitori(string fileImage, string FileName) {
            UploadAlboFornitoriRequest inValue = new UploadAlboFornitoriRequest();
            inValue.Body = new UploadAlboFornitoriRequestBody();
            inValue.Body.fileImage = fileImage;
            inValue.Body.FileName = FileName;
            UploadAlboFornitoriResponse retVal = ((ServizioWeb)(this)).UploadAlboFornitori(inValue);
            return retVal.Body.UploadAlboFornitoriResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadAlboFornitoriResponse> ServizioWeb.UploadAlboFornitoriAsync(UploadAlboFornitoriRequest request) {
            return base.Channel.UploadAlboFornitoriAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadAlboFornitoriResponse> UploadAlboFornitoriAsync(string fileImage, string FileName) {
            UploadAlboFornitoriRequest inValue = new UploadAlboFornitoriRequest();
            inValue.Body = new UploadAlboFornitoriRequestBody();
            inValue.Body.fileImage = fileImage;
            inValue.Body.FileName = FileName;
            return ((ServizioWeb)(this)).UploadAlboFornitoriAsync(inValue);
        }
    }
}
