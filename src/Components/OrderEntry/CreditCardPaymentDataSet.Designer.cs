namespace CALBETEC.Mercury.Components.OrderEntry {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("CreditCardPaymentDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public class CreditCardPaymentDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.Serializable()]
        public class GetCreditCardPaymentsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnID;
            
            private global::System.Data.DataColumn columnCREDIT_CARD_TYP_ID;
            
            private global::System.Data.DataColumn columnEXPIRATION_DATE;
            
            private global::System.Data.DataColumn columnSETTLEMENT_ID;
            
            private global::System.Data.DataColumn columnAUTH_NBR;
            
            private global::System.Data.DataColumn columnCREDIT_CARD_NBR;
            
            private global::System.Data.DataColumn columnCHARGE_DATE;
            
            private global::System.Data.DataColumn columnCARDHOLDER_NAME;
            
            private global::System.Data.DataColumn columnLOCAL_DELIVERY_IND;
            
            private global::System.Data.DataColumn columnCHARGE_AMT;
            
            private global::System.Data.DataColumn columnSALE_ID;
            
            private global::System.Data.DataColumn columnCARDHOLDER_PRESENT_IND;
            
            private global::System.Data.DataColumn columnTRACK_1;
            
            private global::System.Data.DataColumn columnTRACK_2;
            
            private global::System.Data.DataColumn columnPIN_NUMBER;
            
            private global::System.Data.DataColumn columnEMP_ID;
            
            private global::System.Data.DataColumn columnACTION_CD;
            
            private global::System.Data.DataColumn columnAVS_CD;
            
            private global::System.Data.DataColumn columnACTION_CODE;
            
            private global::System.Data.DataColumn columnBATCH_NBR;
            
            private global::System.Data.DataColumn columnBATCH_ITEM_NBR;
            
            private global::System.Data.DataColumn columnSTORE_ID;
            
            private global::System.Data.DataColumn columnCREDIT_CARD_CENTER;
            
            private global::System.Data.DataColumn columnSETTLEMENT_ACTION_CODE;
            
            private global::System.Data.DataColumn columnSETTLEMENT_ACTION_VERB;
            
            private global::System.Data.DataColumn columnSETTLEMENT_ITEM_NUM;
            
            private global::System.Data.DataColumn columnSTATE;
            
            private global::System.Data.DataColumn columnTRANS_IDENTIFIER;
            
            private global::System.Data.DataColumn columnVALIDATION_CODE;
            
            private global::System.Data.DataColumn columnAUTH_SOURCE_CODE;
            
            private global::System.Data.DataColumn columnACI;
            
            private global::System.Data.DataColumn columnCREDIT_CARD_NBR_ENC;
            
            private global::System.Data.DataColumn columnEXPIRATION_DATE_ENC;
            
            private global::System.Data.DataColumn columnTRACK_1_ENC;
            
            private global::System.Data.DataColumn columnTRACK_2_ENC;
            
            private global::System.Data.DataColumn columnCLIENT_TRANSACTION_ID;
            
            private global::System.Data.DataColumn columnCCAPI_TRANSACTION_ID;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsDataTable() {
                this.TableName = "GetCreditCardPayments";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetCreditCardPaymentsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected GetCreditCardPaymentsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CREDIT_CARD_TYP_IDColumn {
                get {
                    return this.columnCREDIT_CARD_TYP_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EXPIRATION_DATEColumn {
                get {
                    return this.columnEXPIRATION_DATE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SETTLEMENT_IDColumn {
                get {
                    return this.columnSETTLEMENT_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AUTH_NBRColumn {
                get {
                    return this.columnAUTH_NBR;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CREDIT_CARD_NBRColumn {
                get {
                    return this.columnCREDIT_CARD_NBR;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CHARGE_DATEColumn {
                get {
                    return this.columnCHARGE_DATE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CARDHOLDER_NAMEColumn {
                get {
                    return this.columnCARDHOLDER_NAME;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LOCAL_DELIVERY_INDColumn {
                get {
                    return this.columnLOCAL_DELIVERY_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CHARGE_AMTColumn {
                get {
                    return this.columnCHARGE_AMT;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SALE_IDColumn {
                get {
                    return this.columnSALE_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CARDHOLDER_PRESENT_INDColumn {
                get {
                    return this.columnCARDHOLDER_PRESENT_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TRACK_1Column {
                get {
                    return this.columnTRACK_1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TRACK_2Column {
                get {
                    return this.columnTRACK_2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PIN_NUMBERColumn {
                get {
                    return this.columnPIN_NUMBER;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EMP_IDColumn {
                get {
                    return this.columnEMP_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ACTION_CDColumn {
                get {
                    return this.columnACTION_CD;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVS_CDColumn {
                get {
                    return this.columnAVS_CD;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ACTION_CODEColumn {
                get {
                    return this.columnACTION_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BATCH_NBRColumn {
                get {
                    return this.columnBATCH_NBR;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn BATCH_ITEM_NBRColumn {
                get {
                    return this.columnBATCH_ITEM_NBR;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn STORE_IDColumn {
                get {
                    return this.columnSTORE_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CREDIT_CARD_CENTERColumn {
                get {
                    return this.columnCREDIT_CARD_CENTER;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SETTLEMENT_ACTION_CODEColumn {
                get {
                    return this.columnSETTLEMENT_ACTION_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SETTLEMENT_ACTION_VERBColumn {
                get {
                    return this.columnSETTLEMENT_ACTION_VERB;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SETTLEMENT_ITEM_NUMColumn {
                get {
                    return this.columnSETTLEMENT_ITEM_NUM;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn STATEColumn {
                get {
                    return this.columnSTATE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TRANS_IDENTIFIERColumn {
                get {
                    return this.columnTRANS_IDENTIFIER;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn VALIDATION_CODEColumn {
                get {
                    return this.columnVALIDATION_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AUTH_SOURCE_CODEColumn {
                get {
                    return this.columnAUTH_SOURCE_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ACIColumn {
                get {
                    return this.columnACI;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CREDIT_CARD_NBR_ENCColumn {
                get {
                    return this.columnCREDIT_CARD_NBR_ENC;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EXPIRATION_DATE_ENCColumn {
                get {
                    return this.columnEXPIRATION_DATE_ENC;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TRACK_1_ENCColumn {
                get {
                    return this.columnTRACK_1_ENC;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TRACK_2_ENCColumn {
                get {
                    return this.columnTRACK_2_ENC;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CLIENT_TRANSACTION_IDColumn {
                get {
                    return this.columnCLIENT_TRANSACTION_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CCAPI_TRANSACTION_IDColumn {
                get {
                    return this.columnCCAPI_TRANSACTION_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRow this[int index] {
                get {
                    return ((GetCreditCardPaymentsRow)(this.Rows[index]));
                }
            }
            
            public event GetCreditCardPaymentsRowChangeEventHandler GetCreditCardPaymentsRowChanging;
            
            public event GetCreditCardPaymentsRowChangeEventHandler GetCreditCardPaymentsRowChanged;
            
            public event GetCreditCardPaymentsRowChangeEventHandler GetCreditCardPaymentsRowDeleting;
            
            public event GetCreditCardPaymentsRowChangeEventHandler GetCreditCardPaymentsRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddGetCreditCardPaymentsRow(GetCreditCardPaymentsRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRow AddGetCreditCardPaymentsRow(int ID, int CREDIT_CARD_TYP_ID, System.DateTime EXPIRATION_DATE, int SETTLEMENT_ID, string AUTH_NBR, string CREDIT_CARD_NBR, System.DateTime CHARGE_DATE, string CARDHOLDER_NAME, short LOCAL_DELIVERY_IND, decimal CHARGE_AMT, int SALE_ID, short CARDHOLDER_PRESENT_IND, string TRACK_1, string TRACK_2, string PIN_NUMBER, int EMP_ID, string ACTION_CD, string AVS_CD, string ACTION_CODE, short BATCH_NBR, short BATCH_ITEM_NBR, int STORE_ID, string CREDIT_CARD_CENTER, string SETTLEMENT_ACTION_CODE, string SETTLEMENT_ACTION_VERB, int SETTLEMENT_ITEM_NUM, short STATE, string TRANS_IDENTIFIER, string VALIDATION_CODE, string AUTH_SOURCE_CODE, string ACI, byte[] CREDIT_CARD_NBR_ENC, byte[] EXPIRATION_DATE_ENC, byte[] TRACK_1_ENC, byte[] TRACK_2_ENC, string CLIENT_TRANSACTION_ID, long CCAPI_TRANSACTION_ID) {
                GetCreditCardPaymentsRow rowGetCreditCardPaymentsRow = ((GetCreditCardPaymentsRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ID,
                        CREDIT_CARD_TYP_ID,
                        EXPIRATION_DATE,
                        SETTLEMENT_ID,
                        AUTH_NBR,
                        CREDIT_CARD_NBR,
                        CHARGE_DATE,
                        CARDHOLDER_NAME,
                        LOCAL_DELIVERY_IND,
                        CHARGE_AMT,
                        SALE_ID,
                        CARDHOLDER_PRESENT_IND,
                        TRACK_1,
                        TRACK_2,
                        PIN_NUMBER,
                        EMP_ID,
                        ACTION_CD,
                        AVS_CD,
                        ACTION_CODE,
                        BATCH_NBR,
                        BATCH_ITEM_NBR,
                        STORE_ID,
                        CREDIT_CARD_CENTER,
                        SETTLEMENT_ACTION_CODE,
                        SETTLEMENT_ACTION_VERB,
                        SETTLEMENT_ITEM_NUM,
                        STATE,
                        TRANS_IDENTIFIER,
                        VALIDATION_CODE,
                        AUTH_SOURCE_CODE,
                        ACI,
                        CREDIT_CARD_NBR_ENC,
                        EXPIRATION_DATE_ENC,
                        TRACK_1_ENC,
                        TRACK_2_ENC,
                        CLIENT_TRANSACTION_ID,
                        CCAPI_TRANSACTION_ID};
                rowGetCreditCardPaymentsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowGetCreditCardPaymentsRow);
                return rowGetCreditCardPaymentsRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRow FindByID(int ID) {
                return ((GetCreditCardPaymentsRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                GetCreditCardPaymentsDataTable cln = ((GetCreditCardPaymentsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new GetCreditCardPaymentsDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnCREDIT_CARD_TYP_ID = base.Columns["CREDIT_CARD_TYP_ID"];
                this.columnEXPIRATION_DATE = base.Columns["EXPIRATION_DATE"];
                this.columnSETTLEMENT_ID = base.Columns["SETTLEMENT_ID"];
                this.columnAUTH_NBR = base.Columns["AUTH_NBR"];
                this.columnCREDIT_CARD_NBR = base.Columns["CREDIT_CARD_NBR"];
                this.columnCHARGE_DATE = base.Columns["CHARGE_DATE"];
                this.columnCARDHOLDER_NAME = base.Columns["CARDHOLDER_NAME"];
                this.columnLOCAL_DELIVERY_IND = base.Columns["LOCAL_DELIVERY_IND"];
                this.columnCHARGE_AMT = base.Columns["CHARGE_AMT"];
                this.columnSALE_ID = base.Columns["SALE_ID"];
                this.columnCARDHOLDER_PRESENT_IND = base.Columns["CARDHOLDER_PRESENT_IND"];
                this.columnTRACK_1 = base.Columns["TRACK_1"];
                this.columnTRACK_2 = base.Columns["TRACK_2"];
                this.columnPIN_NUMBER = base.Columns["PIN_NUMBER"];
                this.columnEMP_ID = base.Columns["EMP_ID"];
                this.columnACTION_CD = base.Columns["ACTION_CD"];
                this.columnAVS_CD = base.Columns["AVS_CD"];
                this.columnACTION_CODE = base.Columns["ACTION_CODE"];
                this.columnBATCH_NBR = base.Columns["BATCH_NBR"];
                this.columnBATCH_ITEM_NBR = base.Columns["BATCH_ITEM_NBR"];
                this.columnSTORE_ID = base.Columns["STORE_ID"];
                this.columnCREDIT_CARD_CENTER = base.Columns["CREDIT_CARD_CENTER"];
                this.columnSETTLEMENT_ACTION_CODE = base.Columns["SETTLEMENT_ACTION_CODE"];
                this.columnSETTLEMENT_ACTION_VERB = base.Columns["SETTLEMENT_ACTION_VERB"];
                this.columnSETTLEMENT_ITEM_NUM = base.Columns["SETTLEMENT_ITEM_NUM"];
                this.columnSTATE = base.Columns["STATE"];
                this.columnTRANS_IDENTIFIER = base.Columns["TRANS_IDENTIFIER"];
                this.columnVALIDATION_CODE = base.Columns["VALIDATION_CODE"];
                this.columnAUTH_SOURCE_CODE = base.Columns["AUTH_SOURCE_CODE"];
                this.columnACI = base.Columns["ACI"];
                this.columnCREDIT_CARD_NBR_ENC = base.Columns["CREDIT_CARD_NBR_ENC"];
                this.columnEXPIRATION_DATE_ENC = base.Columns["EXPIRATION_DATE_ENC"];
                this.columnTRACK_1_ENC = base.Columns["TRACK_1_ENC"];
                this.columnTRACK_2_ENC = base.Columns["TRACK_2_ENC"];
                this.columnCLIENT_TRANSACTION_ID = base.Columns["CLIENT_TRANSACTION_ID"];
                this.columnCCAPI_TRANSACTION_ID = base.Columns["CCAPI_TRANSACTION_ID"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnCREDIT_CARD_TYP_ID = new global::System.Data.DataColumn("CREDIT_CARD_TYP_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREDIT_CARD_TYP_ID);
                this.columnEXPIRATION_DATE = new global::System.Data.DataColumn("EXPIRATION_DATE", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEXPIRATION_DATE);
                this.columnSETTLEMENT_ID = new global::System.Data.DataColumn("SETTLEMENT_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSETTLEMENT_ID);
                this.columnAUTH_NBR = new global::System.Data.DataColumn("AUTH_NBR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAUTH_NBR);
                this.columnCREDIT_CARD_NBR = new global::System.Data.DataColumn("CREDIT_CARD_NBR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREDIT_CARD_NBR);
                this.columnCHARGE_DATE = new global::System.Data.DataColumn("CHARGE_DATE", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCHARGE_DATE);
                this.columnCARDHOLDER_NAME = new global::System.Data.DataColumn("CARDHOLDER_NAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCARDHOLDER_NAME);
                this.columnLOCAL_DELIVERY_IND = new global::System.Data.DataColumn("LOCAL_DELIVERY_IND", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLOCAL_DELIVERY_IND);
                this.columnCHARGE_AMT = new global::System.Data.DataColumn("CHARGE_AMT", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCHARGE_AMT);
                this.columnSALE_ID = new global::System.Data.DataColumn("SALE_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSALE_ID);
                this.columnCARDHOLDER_PRESENT_IND = new global::System.Data.DataColumn("CARDHOLDER_PRESENT_IND", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCARDHOLDER_PRESENT_IND);
                this.columnTRACK_1 = new global::System.Data.DataColumn("TRACK_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_1);
                this.columnTRACK_2 = new global::System.Data.DataColumn("TRACK_2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_2);
                this.columnPIN_NUMBER = new global::System.Data.DataColumn("PIN_NUMBER", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPIN_NUMBER);
                this.columnEMP_ID = new global::System.Data.DataColumn("EMP_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEMP_ID);
                this.columnACTION_CD = new global::System.Data.DataColumn("ACTION_CD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnACTION_CD);
                this.columnAVS_CD = new global::System.Data.DataColumn("AVS_CD", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVS_CD);
                this.columnACTION_CODE = new global::System.Data.DataColumn("ACTION_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnACTION_CODE);
                this.columnBATCH_NBR = new global::System.Data.DataColumn("BATCH_NBR", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBATCH_NBR);
                this.columnBATCH_ITEM_NBR = new global::System.Data.DataColumn("BATCH_ITEM_NBR", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBATCH_ITEM_NBR);
                this.columnSTORE_ID = new global::System.Data.DataColumn("STORE_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSTORE_ID);
                this.columnCREDIT_CARD_CENTER = new global::System.Data.DataColumn("CREDIT_CARD_CENTER", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREDIT_CARD_CENTER);
                this.columnSETTLEMENT_ACTION_CODE = new global::System.Data.DataColumn("SETTLEMENT_ACTION_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSETTLEMENT_ACTION_CODE);
                this.columnSETTLEMENT_ACTION_VERB = new global::System.Data.DataColumn("SETTLEMENT_ACTION_VERB", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSETTLEMENT_ACTION_VERB);
                this.columnSETTLEMENT_ITEM_NUM = new global::System.Data.DataColumn("SETTLEMENT_ITEM_NUM", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSETTLEMENT_ITEM_NUM);
                this.columnSTATE = new global::System.Data.DataColumn("STATE", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSTATE);
                this.columnTRANS_IDENTIFIER = new global::System.Data.DataColumn("TRANS_IDENTIFIER", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRANS_IDENTIFIER);
                this.columnVALIDATION_CODE = new global::System.Data.DataColumn("VALIDATION_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVALIDATION_CODE);
                this.columnAUTH_SOURCE_CODE = new global::System.Data.DataColumn("AUTH_SOURCE_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAUTH_SOURCE_CODE);
                this.columnACI = new global::System.Data.DataColumn("ACI", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnACI);
                this.columnCREDIT_CARD_NBR_ENC = new global::System.Data.DataColumn("CREDIT_CARD_NBR_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREDIT_CARD_NBR_ENC);
                this.columnEXPIRATION_DATE_ENC = new global::System.Data.DataColumn("EXPIRATION_DATE_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEXPIRATION_DATE_ENC);
                this.columnTRACK_1_ENC = new global::System.Data.DataColumn("TRACK_1_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_1_ENC);
                this.columnTRACK_2_ENC = new global::System.Data.DataColumn("TRACK_2_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_2_ENC);
                this.columnCLIENT_TRANSACTION_ID = new global::System.Data.DataColumn("CLIENT_TRANSACTION_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCLIENT_TRANSACTION_ID);
                this.columnCCAPI_TRANSACTION_ID = new global::System.Data.DataColumn("CCAPI_TRANSACTION_ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCCAPI_TRANSACTION_ID);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnCREDIT_CARD_TYP_ID.AllowDBNull = false;
                this.columnEXPIRATION_DATE.AllowDBNull = false;
                this.columnAUTH_NBR.MaxLength = 10;
                this.columnCREDIT_CARD_NBR.AllowDBNull = false;
                this.columnCREDIT_CARD_NBR.MaxLength = 24;
                this.columnCHARGE_DATE.AllowDBNull = false;
                this.columnCARDHOLDER_NAME.AllowDBNull = false;
                this.columnCARDHOLDER_NAME.MaxLength = 70;
                this.columnCHARGE_AMT.AllowDBNull = false;
                this.columnCARDHOLDER_PRESENT_IND.AllowDBNull = false;
                this.columnTRACK_1.MaxLength = 76;
                this.columnTRACK_2.MaxLength = 76;
                this.columnPIN_NUMBER.MaxLength = 16;
                this.columnACTION_CD.MaxLength = 1024;
                this.columnAVS_CD.MaxLength = 1;
                this.columnACTION_CODE.MaxLength = 3;
                this.columnSTORE_ID.AllowDBNull = false;
                this.columnCREDIT_CARD_CENTER.MaxLength = 4;
                this.columnSETTLEMENT_ACTION_CODE.MaxLength = 20;
                this.columnSETTLEMENT_ACTION_VERB.MaxLength = 20;
                this.columnSTATE.AllowDBNull = false;
                this.columnTRANS_IDENTIFIER.MaxLength = 20;
                this.columnVALIDATION_CODE.MaxLength = 20;
                this.columnAUTH_SOURCE_CODE.MaxLength = 20;
                this.columnACI.MaxLength = 20;
                this.columnCLIENT_TRANSACTION_ID.MaxLength = 64;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRow NewGetCreditCardPaymentsRow() {
                return ((GetCreditCardPaymentsRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GetCreditCardPaymentsRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(GetCreditCardPaymentsRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.GetCreditCardPaymentsRowChanged != null)) {
                    this.GetCreditCardPaymentsRowChanged(this, new GetCreditCardPaymentsRowChangeEvent(((GetCreditCardPaymentsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.GetCreditCardPaymentsRowChanging != null)) {
                    this.GetCreditCardPaymentsRowChanging(this, new GetCreditCardPaymentsRowChangeEvent(((GetCreditCardPaymentsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.GetCreditCardPaymentsRowDeleted != null)) {
                    this.GetCreditCardPaymentsRowDeleted(this, new GetCreditCardPaymentsRowChangeEvent(((GetCreditCardPaymentsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.GetCreditCardPaymentsRowDeleting != null)) {
                    this.GetCreditCardPaymentsRowDeleting(this, new GetCreditCardPaymentsRowChangeEvent(((GetCreditCardPaymentsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveGetCreditCardPaymentsRow(GetCreditCardPaymentsRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                CreditCardPaymentDataSet ds = new CreditCardPaymentDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "GetCreditCardPaymentsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GetCreditCardPaymentsRow : global::System.Data.DataRow {
            
            private GetCreditCardPaymentsDataTable tableGetCreditCardPayments;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetCreditCardPaymentsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGetCreditCardPayments = ((GetCreditCardPaymentsDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableGetCreditCardPayments.IDColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CREDIT_CARD_TYP_ID {
                get {
                    return ((int)(this[this.tableGetCreditCardPayments.CREDIT_CARD_TYP_IDColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CREDIT_CARD_TYP_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime EXPIRATION_DATE {
                get {
                    return ((global::System.DateTime)(this[this.tableGetCreditCardPayments.EXPIRATION_DATEColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.EXPIRATION_DATEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SETTLEMENT_ID {
                get {
                    try {
                        return ((int)(this[this.tableGetCreditCardPayments.SETTLEMENT_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SETTLEMENT_ID\' in table \'GetCreditCardPayments\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.SETTLEMENT_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AUTH_NBR {
                get {
                    try {
                        return ((string)(this[this.tableGetCreditCardPayments.AUTH_NBRColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AUTH_NBR\' in table \'GetCreditCardPayments\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.AUTH_NBRColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CREDIT_CARD_NBR {
                get {
                    return ((string)(this[this.tableGetCreditCardPayments.CREDIT_CARD_NBRColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CREDIT_CARD_NBRColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime CHARGE_DATE {
                get {
                    return ((global::System.DateTime)(this[this.tableGetCreditCardPayments.CHARGE_DATEColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CHARGE_DATEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CARDHOLDER_NAME {
                get {
                    return ((string)(this[this.tableGetCreditCardPayments.CARDHOLDER_NAMEColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CARDHOLDER_NAMEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short LOCAL_DELIVERY_IND {
                get {
                    try {
                        return ((short)(this[this.tableGetCreditCardPayments.LOCAL_DELIVERY_INDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LOCAL_DELIVERY_IND\' in table \'GetCreditCardPayments\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.LOCAL_DELIVERY_INDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal CHARGE_AMT {
                get {
                    return ((decimal)(this[this.tableGetCreditCardPayments.CHARGE_AMTColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CHARGE_AMTColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SALE_ID {
                get {
                    try {
                        return ((int)(this[this.tableGetCreditCardPayments.SALE_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SALE_ID\' in table \'GetCreditCardPayments\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.SALE_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short CARDHOLDER_PRESENT_IND {
                get {
                    return ((short)(this[this.tableGetCreditCardPayments.CARDHOLDER_PRESENT_INDColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.CARDHOLDER_PRESENT_INDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TRACK_1 {
                get {
                    if ((this.IsTRACK_1Null() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.TRACK_1Column]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.TRACK_1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TRACK_2 {
                get {
                    if ((this.IsTRACK_2Null() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.TRACK_2Column]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.TRACK_2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PIN_NUMBER {
                get {
                    if ((this.IsPIN_NUMBERNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.PIN_NUMBERColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.PIN_NUMBERColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EMP_ID {
                get {
                    try {
                        return ((int)(this[this.tableGetCreditCardPayments.EMP_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EMP_ID\' in table \'GetCreditCardPayments\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.EMP_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ACTION_CD {
                get {
                    if ((this.IsACTION_CDNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.ACTION_CDColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.ACTION_CDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVS_CD {
                get {
                    if ((this.IsAVS_CDNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.AVS_CDColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.AVS_CDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ACTION_CODE {
                get {
                    if ((this.IsACTION_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.ACTION_CODEColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.ACTION_CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short BATCH_NBR {
                get {
                    try {
                        return ((short)(this[this.tableGetCreditCardPayments.BATCH_NBRColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BATCH_NBR\' in table \'GetCreditCardPayments\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.BATCH_NBRColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short BATCH_ITEM_NBR {
                get {
                    try {
                        return ((short)(this[this.tableGetCreditCardPayments.BATCH_ITEM_NBRColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BATCH_ITEM_NBR\' in table \'GetCreditCardPayments\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.BATCH_ITEM_NBRColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int STORE_ID {
                get {
                    return ((int)(this[this.tableGetCreditCardPayments.STORE_IDColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.STORE_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CREDIT_CARD_CENTER {
                get {
                    if ((this.IsCREDIT_CARD_CENTERNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.CREDIT_CARD_CENTERColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.CREDIT_CARD_CENTERColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SETTLEMENT_ACTION_CODE {
                get {
                    if ((this.IsSETTLEMENT_ACTION_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_CODEColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SETTLEMENT_ACTION_VERB {
                get {
                    if ((this.IsSETTLEMENT_ACTION_VERBNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_VERBColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_VERBColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SETTLEMENT_ITEM_NUM {
                get {
                    try {
                        return ((int)(this[this.tableGetCreditCardPayments.SETTLEMENT_ITEM_NUMColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SETTLEMENT_ITEM_NUM\' in table \'GetCreditCardPayments\' i" +
                                "s DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.SETTLEMENT_ITEM_NUMColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short STATE {
                get {
                    return ((short)(this[this.tableGetCreditCardPayments.STATEColumn]));
                }
                set {
                    this[this.tableGetCreditCardPayments.STATEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TRANS_IDENTIFIER {
                get {
                    if ((this.IsTRANS_IDENTIFIERNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.TRANS_IDENTIFIERColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.TRANS_IDENTIFIERColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VALIDATION_CODE {
                get {
                    if ((this.IsVALIDATION_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.VALIDATION_CODEColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.VALIDATION_CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AUTH_SOURCE_CODE {
                get {
                    if ((this.IsAUTH_SOURCE_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.AUTH_SOURCE_CODEColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.AUTH_SOURCE_CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ACI {
                get {
                    if ((this.IsACINull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.ACIColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.ACIColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] CREDIT_CARD_NBR_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tableGetCreditCardPayments.CREDIT_CARD_NBR_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CREDIT_CARD_NBR_ENC\' in table \'GetCreditCardPayments\'" +
                                " is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.CREDIT_CARD_NBR_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] EXPIRATION_DATE_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tableGetCreditCardPayments.EXPIRATION_DATE_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EXPIRATION_DATE_ENC\' in table \'GetCreditCardPayments" +
                                "\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.EXPIRATION_DATE_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] TRACK_1_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tableGetCreditCardPayments.TRACK_1_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TRACK_1_ENC\' in table \'GetCreditCardPayments\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.TRACK_1_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] TRACK_2_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tableGetCreditCardPayments.TRACK_2_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TRACK_2_ENC\' in table \'GetCreditCardPayments\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.TRACK_2_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CLIENT_TRANSACTION_ID {
                get {
                    if ((this.IsCLIENT_TRANSACTION_IDNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tableGetCreditCardPayments.CLIENT_TRANSACTION_IDColumn]));
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.CLIENT_TRANSACTION_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long CCAPI_TRANSACTION_ID {
                get {
                    try {
                        return ((long)(this[this.tableGetCreditCardPayments.CCAPI_TRANSACTION_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CCAPI_TRANSACTION_ID\' in table \'GetCreditCardPayments\' " +
                                "is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetCreditCardPayments.CCAPI_TRANSACTION_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSETTLEMENT_IDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.SETTLEMENT_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSETTLEMENT_IDNull() {
                this[this.tableGetCreditCardPayments.SETTLEMENT_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAUTH_NBRNull() {
                return this.IsNull(this.tableGetCreditCardPayments.AUTH_NBRColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAUTH_NBRNull() {
                this[this.tableGetCreditCardPayments.AUTH_NBRColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLOCAL_DELIVERY_INDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.LOCAL_DELIVERY_INDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLOCAL_DELIVERY_INDNull() {
                this[this.tableGetCreditCardPayments.LOCAL_DELIVERY_INDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSALE_IDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.SALE_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSALE_IDNull() {
                this[this.tableGetCreditCardPayments.SALE_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_1Null() {
                return this.IsNull(this.tableGetCreditCardPayments.TRACK_1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_1Null() {
                this[this.tableGetCreditCardPayments.TRACK_1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_2Null() {
                return this.IsNull(this.tableGetCreditCardPayments.TRACK_2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_2Null() {
                this[this.tableGetCreditCardPayments.TRACK_2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIN_NUMBERNull() {
                return this.IsNull(this.tableGetCreditCardPayments.PIN_NUMBERColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIN_NUMBERNull() {
                this[this.tableGetCreditCardPayments.PIN_NUMBERColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEMP_IDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.EMP_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEMP_IDNull() {
                this[this.tableGetCreditCardPayments.EMP_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsACTION_CDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.ACTION_CDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetACTION_CDNull() {
                this[this.tableGetCreditCardPayments.ACTION_CDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVS_CDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.AVS_CDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVS_CDNull() {
                this[this.tableGetCreditCardPayments.AVS_CDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsACTION_CODENull() {
                return this.IsNull(this.tableGetCreditCardPayments.ACTION_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetACTION_CODENull() {
                this[this.tableGetCreditCardPayments.ACTION_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBATCH_NBRNull() {
                return this.IsNull(this.tableGetCreditCardPayments.BATCH_NBRColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBATCH_NBRNull() {
                this[this.tableGetCreditCardPayments.BATCH_NBRColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBATCH_ITEM_NBRNull() {
                return this.IsNull(this.tableGetCreditCardPayments.BATCH_ITEM_NBRColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBATCH_ITEM_NBRNull() {
                this[this.tableGetCreditCardPayments.BATCH_ITEM_NBRColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCREDIT_CARD_CENTERNull() {
                return this.IsNull(this.tableGetCreditCardPayments.CREDIT_CARD_CENTERColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCREDIT_CARD_CENTERNull() {
                this[this.tableGetCreditCardPayments.CREDIT_CARD_CENTERColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSETTLEMENT_ACTION_CODENull() {
                return this.IsNull(this.tableGetCreditCardPayments.SETTLEMENT_ACTION_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSETTLEMENT_ACTION_CODENull() {
                this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSETTLEMENT_ACTION_VERBNull() {
                return this.IsNull(this.tableGetCreditCardPayments.SETTLEMENT_ACTION_VERBColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSETTLEMENT_ACTION_VERBNull() {
                this[this.tableGetCreditCardPayments.SETTLEMENT_ACTION_VERBColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSETTLEMENT_ITEM_NUMNull() {
                return this.IsNull(this.tableGetCreditCardPayments.SETTLEMENT_ITEM_NUMColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSETTLEMENT_ITEM_NUMNull() {
                this[this.tableGetCreditCardPayments.SETTLEMENT_ITEM_NUMColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRANS_IDENTIFIERNull() {
                return this.IsNull(this.tableGetCreditCardPayments.TRANS_IDENTIFIERColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRANS_IDENTIFIERNull() {
                this[this.tableGetCreditCardPayments.TRANS_IDENTIFIERColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVALIDATION_CODENull() {
                return this.IsNull(this.tableGetCreditCardPayments.VALIDATION_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVALIDATION_CODENull() {
                this[this.tableGetCreditCardPayments.VALIDATION_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAUTH_SOURCE_CODENull() {
                return this.IsNull(this.tableGetCreditCardPayments.AUTH_SOURCE_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAUTH_SOURCE_CODENull() {
                this[this.tableGetCreditCardPayments.AUTH_SOURCE_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsACINull() {
                return this.IsNull(this.tableGetCreditCardPayments.ACIColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetACINull() {
                this[this.tableGetCreditCardPayments.ACIColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCREDIT_CARD_NBR_ENCNull() {
                return this.IsNull(this.tableGetCreditCardPayments.CREDIT_CARD_NBR_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCREDIT_CARD_NBR_ENCNull() {
                this[this.tableGetCreditCardPayments.CREDIT_CARD_NBR_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEXPIRATION_DATE_ENCNull() {
                return this.IsNull(this.tableGetCreditCardPayments.EXPIRATION_DATE_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEXPIRATION_DATE_ENCNull() {
                this[this.tableGetCreditCardPayments.EXPIRATION_DATE_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_1_ENCNull() {
                return this.IsNull(this.tableGetCreditCardPayments.TRACK_1_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_1_ENCNull() {
                this[this.tableGetCreditCardPayments.TRACK_1_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_2_ENCNull() {
                return this.IsNull(this.tableGetCreditCardPayments.TRACK_2_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_2_ENCNull() {
                this[this.tableGetCreditCardPayments.TRACK_2_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCLIENT_TRANSACTION_IDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.CLIENT_TRANSACTION_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCLIENT_TRANSACTION_IDNull() {
                this[this.tableGetCreditCardPayments.CLIENT_TRANSACTION_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCCAPI_TRANSACTION_IDNull() {
                return this.IsNull(this.tableGetCreditCardPayments.CCAPI_TRANSACTION_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCCAPI_TRANSACTION_IDNull() {
                this[this.tableGetCreditCardPayments.CCAPI_TRANSACTION_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GetCreditCardPaymentsRowChangeEvent : global::System.EventArgs {
            
            private GetCreditCardPaymentsRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRowChangeEvent(GetCreditCardPaymentsRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GetCreditCardPaymentsRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        public delegate void GetCreditCardPaymentsRowChangeEventHandler(object sender, GetCreditCardPaymentsRowChangeEvent e);

        private GetCreditCardPaymentsDataTable tableGetCreditCardPayments;

        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CreditCardPaymentDataSet() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected CreditCardPaymentDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                global::System.Xml.XmlTextReader schemaReader = new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema));
                schemaReader.DtdProcessing = global::System.Xml.DtdProcessing.Prohibit;
                schemaReader.XmlResolver = null;
                ds.ReadXmlSchema(schemaReader);
                if ((ds.Tables["GetCreditCardPayments"] != null)) {
                    base.Tables.Add(new GetCreditCardPaymentsDataTable(ds.Tables["GetCreditCardPayments"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                global::System.Xml.XmlTextReader schemaReader = new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema));
                schemaReader.DtdProcessing = global::System.Xml.DtdProcessing.Prohibit;
                schemaReader.XmlResolver = null;
                this.ReadXmlSchema(schemaReader);
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GetCreditCardPaymentsDataTable GetCreditCardPayments {
            get {
                return this.tableGetCreditCardPayments;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            CreditCardPaymentDataSet cln = ((CreditCardPaymentDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["GetCreditCardPayments"] != null)) {
                    base.Tables.Add(new GetCreditCardPaymentsDataTable(ds.Tables["GetCreditCardPayments"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableGetCreditCardPayments = ((GetCreditCardPaymentsDataTable)(base.Tables["GetCreditCardPayments"]));
            if ((initTable == true)) {
                if ((this.tableGetCreditCardPayments != null)) {
                    this.tableGetCreditCardPayments.InitVars();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "CreditCardPaymentDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/CreditCardPaymentDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableGetCreditCardPayments = new GetCreditCardPaymentsDataTable();
            base.Tables.Add(this.tableGetCreditCardPayments);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeGetCreditCardPayments() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            CreditCardPaymentDataSet ds = new CreditCardPaymentDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
    }
}

#pragma warning restore 1591
