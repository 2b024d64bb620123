using System.Diagnostics;

namespace FenreTor.AppService.MaterialLoadServiceConsumer
{
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RoadLinkModel", Namespace = "http://schemas.datacontract.org/2004/07/QAAppService")]
    public class RoadLinkModel
    {
        private bool bEditedField;

        private bool bIsBridgeField;

        private bool bTunnelField;

        private int iGeoAreaIdField;

        private int iImportedPriorityIdField;

        private int iMunicipalityIdField;

        private int iPriorityIdField;

        private int iRoadAccountIdField;

        private int iRoadLinkIdField;

        private int iRoadLinkMapIdField;

        private int iRoadNumberIdField;

        private int iRoadResponsibleIdField;

        private int iRoadTypeIdField;

        private System.Nullable<int> lProtectionGradeField;

        private string strBridgeIdField;

        private string strRoadLinkNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bEdited
        {
            get
            {
                return this.bEditedField;
            }
            set
            {
                this.bEditedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bIsBridge
        {
            get
            {
                return this.bIsBridgeField;
            }
            set
            {
                this.bIsBridgeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bTunnel
        {
            get
            {
                return this.bTunnelField;
            }
            set
            {
                this.bTunnelField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iGeoAreaId
        {
            get
            {
                return this.iGeoAreaIdField;
            }
            set
            {
                this.iGeoAreaIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iImportedPriorityId
        {
            get
            {
                return this.iImportedPriorityIdField;
            }
            set
            {
                this.iImportedPriorityIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iMunicipalityId
        {
            get
            {
                return this.iMunicipalityIdField;
            }
            set
            {
                this.iMunicipalityIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iPriorityId
        {
            get
            {
                return this.iPriorityIdField;
            }
            set
            {
                this.iPriorityIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadAccountId
        {
            get
            {
                return this.iRoadAccountIdField;
            }
            set
            {
                this.iRoadAccountIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadLinkId
        {
            get
            {
                return this.iRoadLinkIdField;
            }
            set
            {
                this.iRoadLinkIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadLinkMapId
        {
            get
            {
                return this.iRoadLinkMapIdField;
            }
            set
            {
                this.iRoadLinkMapIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadNumberId
        {
            get
            {
                return this.iRoadNumberIdField;
            }
            set
            {
                this.iRoadNumberIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadResponsibleId
        {
            get
            {
                return this.iRoadResponsibleIdField;
            }
            set
            {
                this.iRoadResponsibleIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iRoadTypeId
        {
            get
            {
                return this.iRoadTypeIdField;
            }
            set
            {
                this.iRoadTypeIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> lProtectionGrade
        {
            get
            {
                return this.lProtectionGradeField;
            }
            set
            {
                this.lProtectionGradeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strBridgeId
        {
            get
            {
                return this.strBridgeIdField;
            }
            set
            {
                this.strBridgeIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strRoadLinkName
        {
            get
            {
                return this.strRoadLinkNameField;
            }
            set
            {
                this.strRoadLinkNameField = value;
            }
        }
    }
}
