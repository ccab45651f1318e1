namespace GarviZo.ServiceWeb {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="tiiscritti.users.service")]
    public class ImportAlboRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public GarviZo.ServiceWeb.COLLRM_Albo[] listAlbo;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public GarviZo.ServiceWeb.COLLRM_SANZIONI[] listSanzioni;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public GarviZo.ServiceWeb.COLLRM_StoricoSospensioni[] listStoricoSospensioni;

        public ImportAlboRequestBody() {
        }
        
        public ImportAlboRequestBody(GarviZo.ServiceWeb.COLLRM_Albo[] listAlbo, GarviZo.ServiceWeb.COLLRM_SANZIONI[] listSanzioni, GarviZo.ServiceWeb.COLLRM_StoricoSospensioni[] listStoricoSospensioni) {
            this.listAlbo = listAlbo;
            this.listSanzioni = listSanzioni;
            this.listStoricoSospensioni = listStoricoSospensioni;
        }
    }
}
