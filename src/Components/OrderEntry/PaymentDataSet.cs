/*
 * Holds payment records in memory as a typed ADO.NET DataSet with one table, Payment, whose
 * thirty-one columns are read and written through typed properties on each row. PaymentDataSet
 * owns the table and keeps a cached reference to it; PaymentDataTable defines the columns and
 * constraints, caches one DataColumn field per column, and turns the base row events into typed
 * events; PaymentRow reaches every field through those cached column fields. Whenever a schema is
 * replaced rather than built by InitClass (deserialization, XML reading, cloning, table removal),
 * InitVars has to run afterwards, or the cached table and column fields keep pointing at stale or
 * missing objects. Schema and data can travel as binary serialization, as XML with an inline
 * schema, or as XML without one, and each path ends by rebinding those references.
 */
namespace CALBETEC.Mercury.Components.OrderEntry {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("PaymentDataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public class PaymentDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached reference to the Payment table that the Payment property returns. InitClass sets
        /// it directly and InitVars refreshes it by looking up the name Payment in Tables, so it is
        /// null whenever no table of that name is present.
        /// </summary>
        private PaymentDataTable tablePayment;

        /// <summary>
        /// Backing value for the SchemaSerializationMode override. Because the value lives in this
        /// field, Clone copies it to the new set by hand; InitClass also assigns IncludeSchema, so
        /// every set built through the public constructor starts with that mode.
        /// </summary>
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        /// <summary>
        /// Builds the default single-table schema between BeginInit and EndInit, so the table and
        /// its unique constraint are added as one initialisation. The SchemaChanged handler is
        /// hooked only after InitClass has added the table, and it reacts only to removals, so a
        /// later Tables.Remove refreshes the cached reference instead of leaving Payment pointing
        /// at a detached table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PaymentDataSet() {
            this.BeginInit();
            this.InitClass();
            // One handler instance serves both the table and relation collections; either kind of
            // removal triggers the same full rebind in InitVars.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        /// <summary>
        /// Deserialization constructor. The final false passed to the base keeps it from building
        /// the schema itself, so one of the two branches below has to produce the schema before row
        /// data is loaded. Both branches end with the SchemaChanged handler hooked, matching the
        /// public constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected PaymentDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            // For binary payloads this branch only rebinds, so the tables must already be in place
            // once the base constructor returns. InitVars(false) sets tablePayment but skips
            // rebinding the columns; the table's own serialization constructor calls its InitVars
            // for that.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // XML payloads carry the schema as a string under the key XmlSchema; it has to be
            // applied before GetSerializationData below loads the rows into it.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // With an inline schema, the schema is first staged in a plain DataSet, so that a
            // typed PaymentDataTable can be added under the name Payment before the staged columns
            // are merged into it.
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Payment"] != null)) {
                    // The copying constructor takes only the table name and table-level settings,
                    // no columns; Merge below supplies them. If the staged schema holds no table
                    // named Payment, nothing is added and the Payment property stays null after
                    // InitVars.
                    base.Tables.Add(new PaymentDataTable(ds.Tables["Payment"]));
                }
                // Set-level settings are copied from the staged schema before Merge, so the merged
                // content is interpreted under the incoming name, namespace, locale, case rule and
                // constraint setting rather than the defaults.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merge with preserveChanges false and MissingSchemaAction.Add adds the staged
                // columns and constraints that the typed table lacks. It has to follow the
                // Tables.Add above: without a Payment table already present, the staged table
                // would arrive as a copy of the plain staged table and the cast in InitVars would
                // no longer match.
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                // Now that Merge has created the columns, this rebinds tablePayment and, through
                // it, every column field of the table.
                this.InitVars();
            }
            else {
                // Without an inline schema the string is read straight into this set.
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            // Loads the serialized rows into whichever schema the branches above produced, so it
            // must come after them.
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        /// <summary>
        /// Returns the cached field rather than looking the table up in Tables, so it is only as
        /// current as the last InitClass or InitVars; it is null when the set holds no table named
        /// Payment.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PaymentDataTable Payment {
            get {
                return this.tablePayment;
            }
        }
        
        /// <summary>
        /// The value is held in this class's own field; InitClass sets IncludeSchema and Clone
        /// carries the current value over to the copy.
        /// </summary>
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
        
        /// <summary>
        /// Returns the same base collection; the redeclaration changes only the designer
        /// serialization visibility to Hidden. Typed access to the table goes through the Payment
        /// property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        /// <summary>
        /// Same pattern as Tables. InitClass defines no relations, so this collection stays empty
        /// unless a caller adds relations or a merged schema brings some in.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        /// <summary>
        /// Builds the same single-table schema as the public constructor, between BeginInit and
        /// EndInit, but hooks no SchemaChanged handler, so removals made afterwards do not refresh
        /// tablePayment automatically.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        /// base.Clone returns a new instance of this type with a copy of the schema and no rows.
        /// The copy's cached table field must then be rebound with InitVars, or its Payment
        /// property would not point at the cloned table; the serialization mode lives in a field of
        /// this class, so it is copied by hand.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            PaymentDataSet cln = ((PaymentDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        /// <summary>
        /// Returning false keeps designer serialization from writing out the Tables collection; the
        /// constructor rebuilds its content.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        /// <summary>
        /// Same as ShouldSerializeTables, for the Relations collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        /// <summary>
        /// Reached when the set is read back through IXmlSerializable. The mode is taken from the
        /// incoming XML, not from this set's SchemaSerializationMode property. If the XML embeds a
        /// schema, the set is rebuilt through a staging DataSet in the same way as the
        /// deserialization constructor; otherwise the XML is read into the schema already present.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                // Reset empties the set, so the incoming schema is not merged on top of the table
                // InitClass created.
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                // ReadXml on the staging set reads the inline schema and the rows together, so the
                // Merge below brings in rows as well as columns.
                ds.ReadXml(reader);
                if ((ds.Tables["Payment"] != null)) {
                    base.Tables.Add(new PaymentDataTable(ds.Tables["Payment"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Rows come across with preserveChanges false, so the values read from the XML are
                // taken as they are; InitVars then binds the column fields that Merge just
                // created.
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // The reader's data lands in the existing schema; InitVars then rebinds the cached
                // fields to whatever Tables holds after reading.
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        /// <summary>
        /// Returns the set's current schema as an XmlSchema object by writing it to an in-memory
        /// buffer and parsing it back. Passing null as the encoding makes XmlTextWriter write UTF-8
        /// without an encoding attribute.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // Writing left the stream position at the end; without rewinding, XmlSchema.Read would
            // find no content to parse.
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Full rebind: the table reference plus every column field of that table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        /// <summary>
        /// Casts whatever is registered under the name Payment: a missing table yields null and
        /// skips the column rebind, while a table of another type under that name makes the cast
        /// throw. The deserialization constructor's binary branch is the only caller here that
        /// passes false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tablePayment = ((PaymentDataTable)(base.Tables["Payment"]));
            if ((initTable == true)) {
                if ((this.tablePayment != null)) {
                    this.tablePayment.InitVars();
                }
            }
        }
        
        /// <summary>
        /// Sets the set-level name, prefix and namespace used when the set is written as XML, and
        /// creates the single typed table. With EnforceConstraints true, the unique ID constraint
        /// and the non-null rules are checked as rows are added or changed. Fields are assigned
        /// directly here, so no InitVars call is needed afterwards.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "PaymentDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/PaymentDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tablePayment = new PaymentDataTable();
            base.Tables.Add(this.tablePayment);
        }
        
        /// <summary>
        /// Returning false keeps designer serialization from writing the Payment property out as
        /// code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePayment() {
            return false;
        }
        
        /// <summary>
        /// Only removals lead to a rebind: after a table or relation is removed, InitVars resets
        /// tablePayment to null, or to any table still named Payment. Other collection changes are
        /// ignored, so every path that adds a table calls InitVars itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Named by the XmlSchemaProviderAttribute on the class, so XML serialization and schema
        /// export call it to describe this type. It builds a throwaway PaymentDataSet only to add
        /// that set's full schema to xs, then returns a wrapper type whose single xs:any particle
        /// accepts elements in the set's namespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            PaymentDataSet ds = new PaymentDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
        
        /// <summary>
        /// Signature shared by the four typed row events that PaymentDataTable raises.
        /// </summary>
        public delegate void PaymentRowChangeEventHandler(object sender, PaymentRowChangeEvent e);
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class PaymentDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column fields, one per column, in the order InitClass adds them. PaymentRow reaches
            /// every value through these fields, so they must match the columns actually in the
            /// table: InitClass sets them when the columns are created, and InitVars rebinds them
            /// by name after Clone, deserialization or a merge.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            
            private global::System.Data.DataColumn columnSALE_ID;
            
            private global::System.Data.DataColumn columnPAYMENT_TYP_ID;
            
            private global::System.Data.DataColumn columnAMT;
            
            private global::System.Data.DataColumn columnINDV_ORG_ID;
            
            private global::System.Data.DataColumn columnREFERENCE;
            
            private global::System.Data.DataColumn columnCARD_NBR;
            
            private global::System.Data.DataColumn columnNAME;
            
            private global::System.Data.DataColumn columnEXPERATION_DATE;
            
            private global::System.Data.DataColumn columnITEM_NUM;
            
            private global::System.Data.DataColumn columnCREDIT_CARD_TYP_ID;
            
            private global::System.Data.DataColumn columnTRACK_1;
            
            private global::System.Data.DataColumn columnTRACK_2;
            
            private global::System.Data.DataColumn columnCARD_NBR_ENC;
            
            private global::System.Data.DataColumn columnEXPERATION_DATE_ENC;
            
            private global::System.Data.DataColumn columnTRACK_1_ENC;
            
            private global::System.Data.DataColumn columnTRACK_2_ENC;
            
            private global::System.Data.DataColumn columnAUTHORIZATION_STATUS_ID;
            
            private global::System.Data.DataColumn columnAPPROVED_IND;
            
            private global::System.Data.DataColumn columnPROCESSED_IND;
            
            private global::System.Data.DataColumn columnACTION_CODE;
            
            private global::System.Data.DataColumn columnDELETED_IND;
            
            private global::System.Data.DataColumn columnSTORE_ID;
            
            private global::System.Data.DataColumn columnCARDHOLDER_PRESENT_IND;
            
            private global::System.Data.DataColumn columnAPPROVAL_CODE;
            
            private global::System.Data.DataColumn columnAVS_RESPONSE;
            
            private global::System.Data.DataColumn columnCCAPI_TRANSACTION_ID;
            
            private global::System.Data.DataColumn columnMSG_DATETIME;
            
            private global::System.Data.DataColumn columnEMP_ID;
            
            private global::System.Data.DataColumn columnMULTIPLE_ORDER;
            
            private global::System.Data.DataColumn columnCLIENT_TRANSACTION_ID;
            
            /// <summary>
            /// TableName is set before InitClass, so the columns are created in a table already
            /// named Payment, the name that PaymentDataSet.InitVars uses to find it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentDataTable() {
                this.TableName = "Payment";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Called by the set's rebuild paths before Merge. It copies the name, prefix and
            /// minimum capacity but no columns or rows. Case sensitivity, locale and namespace are
            /// copied only when the source table overrides its DataSet's value, so otherwise this
            /// table keeps following the set it joins. The source must belong to a DataSet, because
            /// its DataSet properties are read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PaymentDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by culture name: a table and set both on en-US compare
                // equal and nothing is copied, while a table on fr-FR in an en-US set keeps fr-FR.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// The base restores columns, constraints and rows from the payload; InitVars then
            /// binds the column fields by name, since InitClass does not run on this path.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected PaymentDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// Column accessors return the cached fields as they are; each is null when InitVars
            /// found no column of that name in the current schema.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SALE_IDColumn {
                get {
                    return this.columnSALE_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PAYMENT_TYP_IDColumn {
                get {
                    return this.columnPAYMENT_TYP_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AMTColumn {
                get {
                    return this.columnAMT;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn INDV_ORG_IDColumn {
                get {
                    return this.columnINDV_ORG_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn REFERENCEColumn {
                get {
                    return this.columnREFERENCE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CARD_NBRColumn {
                get {
                    return this.columnCARD_NBR;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn NAMEColumn {
                get {
                    return this.columnNAME;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EXPERATION_DATEColumn {
                get {
                    return this.columnEXPERATION_DATE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ITEM_NUMColumn {
                get {
                    return this.columnITEM_NUM;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CREDIT_CARD_TYP_IDColumn {
                get {
                    return this.columnCREDIT_CARD_TYP_ID;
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
            public global::System.Data.DataColumn CARD_NBR_ENCColumn {
                get {
                    return this.columnCARD_NBR_ENC;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EXPERATION_DATE_ENCColumn {
                get {
                    return this.columnEXPERATION_DATE_ENC;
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
            public global::System.Data.DataColumn AUTHORIZATION_STATUS_IDColumn {
                get {
                    return this.columnAUTHORIZATION_STATUS_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn APPROVED_INDColumn {
                get {
                    return this.columnAPPROVED_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PROCESSED_INDColumn {
                get {
                    return this.columnPROCESSED_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ACTION_CODEColumn {
                get {
                    return this.columnACTION_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DELETED_INDColumn {
                get {
                    return this.columnDELETED_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn STORE_IDColumn {
                get {
                    return this.columnSTORE_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CARDHOLDER_PRESENT_INDColumn {
                get {
                    return this.columnCARDHOLDER_PRESENT_IND;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn APPROVAL_CODEColumn {
                get {
                    return this.columnAPPROVAL_CODE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVS_RESPONSEColumn {
                get {
                    return this.columnAVS_RESPONSE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CCAPI_TRANSACTION_IDColumn {
                get {
                    return this.columnCCAPI_TRANSACTION_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MSG_DATETIMEColumn {
                get {
                    return this.columnMSG_DATETIME;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EMP_IDColumn {
                get {
                    return this.columnEMP_ID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MULTIPLE_ORDERColumn {
                get {
                    return this.columnMULTIPLE_ORDER;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CLIENT_TRANSACTION_IDColumn {
                get {
                    return this.columnCLIENT_TRANSACTION_ID;
                }
            }
            
            /// <summary>
            /// Equals Rows.Count, which includes rows marked Deleted until AcceptChanges removes
            /// them, so it can be larger than the number of rows whose values are readable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Position-based access cast to PaymentRow; an index outside 0 to Count - 1 throws
            /// from the underlying row collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRow this[int index] {
                get {
                    return ((PaymentRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The four typed events are raised by the OnRow overrides below, after the matching
            /// base DataTable event, with the row already cast to PaymentRow.
            /// </summary>
            public event PaymentRowChangeEventHandler PaymentRowChanging;
            
            public event PaymentRowChangeEventHandler PaymentRowChanged;
            
            public event PaymentRowChangeEventHandler PaymentRowDeleting;
            
            public event PaymentRowChangeEventHandler PaymentRowDeleted;
            
            /// <summary>
            /// Attaches a row obtained from NewPaymentRow. The unique-ID and non-null checks run at
            /// this point, so ID, SALE_ID, PAYMENT_TYP_ID, AMT and ITEM_NUM must be set first; a
            /// row that already belongs to a table is rejected by the row collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddPaymentRow(PaymentRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Creates, fills and attaches a row in one call. Values are placed by position, so the
            /// array below must follow the column order of InitClass exactly; two columns of the
            /// same type in swapped order would take each other's values without any error. Because
            /// the DateTime and numeric parameters cannot be null, nullable columns such as
            /// EXPERATION_DATE or EMP_ID always receive a value here, and clearing them takes a
            /// Set...Null call afterwards.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRow AddPaymentRow(int ID, int SALE_ID, int PAYMENT_TYP_ID, decimal AMT, int INDV_ORG_ID, string REFERENCE, string CARD_NBR, string NAME, System.DateTime EXPERATION_DATE, int ITEM_NUM, int CREDIT_CARD_TYP_ID, string TRACK_1, string TRACK_2, byte[] CARD_NBR_ENC, byte[] EXPERATION_DATE_ENC, byte[] TRACK_1_ENC, byte[] TRACK_2_ENC, int AUTHORIZATION_STATUS_ID, int APPROVED_IND, int PROCESSED_IND, string ACTION_CODE, short DELETED_IND, int STORE_ID, short CARDHOLDER_PRESENT_IND, string APPROVAL_CODE, string AVS_RESPONSE, int CCAPI_TRANSACTION_ID, System.DateTime MSG_DATETIME, int EMP_ID, string MULTIPLE_ORDER, string CLIENT_TRANSACTION_ID) {
                PaymentRow rowPaymentRow = ((PaymentRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ID,
                        SALE_ID,
                        PAYMENT_TYP_ID,
                        AMT,
                        INDV_ORG_ID,
                        REFERENCE,
                        CARD_NBR,
                        NAME,
                        EXPERATION_DATE,
                        ITEM_NUM,
                        CREDIT_CARD_TYP_ID,
                        TRACK_1,
                        TRACK_2,
                        CARD_NBR_ENC,
                        EXPERATION_DATE_ENC,
                        TRACK_1_ENC,
                        TRACK_2_ENC,
                        AUTHORIZATION_STATUS_ID,
                        APPROVED_IND,
                        PROCESSED_IND,
                        ACTION_CODE,
                        DELETED_IND,
                        STORE_ID,
                        CARDHOLDER_PRESENT_IND,
                        APPROVAL_CODE,
                        AVS_RESPONSE,
                        CCAPI_TRANSACTION_ID,
                        MSG_DATETIME,
                        EMP_ID,
                        MULTIPLE_ORDER,
                        CLIENT_TRANSACTION_ID};
                // ItemArray assignment converts each value to its column's type and throws if any
                // value cannot be converted, before the row is attached.
                rowPaymentRow.ItemArray = columnValuesArray;
                // Adding the row runs the constraints: a second row with ID 7 throws
                // ConstraintException and is not added, and the row events fire only for a row
                // that is accepted.
                this.Rows.Add(rowPaymentRow);
                return rowPaymentRow;
            }
            
            /// <summary>
            /// Relies on the primary key declared by the UniqueConstraint in InitClass; returns
            /// null when no row has the given ID.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRow FindByID(int ID) {
                return ((PaymentRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            /// <summary>
            /// Non-generic enumeration over Rows: items come back typed as object, and a foreach
            /// loop declaring PaymentRow as its variable type casts each one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// The copy comes through CreateInstance, so it is a PaymentDataTable with the same
            /// columns and no rows; InitVars rebinds its column fields to the columns actually
            /// present in the copy.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                PaymentDataTable cln = ((PaymentDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Makes base cloning and copying produce this typed table instead of a plain
            /// DataTable, which the cast in Clone depends on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new PaymentDataTable();
            }
            
            /// <summary>
            /// Looks every column up by name in the current schema. A column that is absent leaves
            /// its field null, and the PaymentRow accessors for that column then fail when they
            /// index the row with it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnSALE_ID = base.Columns["SALE_ID"];
                this.columnPAYMENT_TYP_ID = base.Columns["PAYMENT_TYP_ID"];
                this.columnAMT = base.Columns["AMT"];
                this.columnINDV_ORG_ID = base.Columns["INDV_ORG_ID"];
                this.columnREFERENCE = base.Columns["REFERENCE"];
                this.columnCARD_NBR = base.Columns["CARD_NBR"];
                this.columnNAME = base.Columns["NAME"];
                this.columnEXPERATION_DATE = base.Columns["EXPERATION_DATE"];
                this.columnITEM_NUM = base.Columns["ITEM_NUM"];
                this.columnCREDIT_CARD_TYP_ID = base.Columns["CREDIT_CARD_TYP_ID"];
                this.columnTRACK_1 = base.Columns["TRACK_1"];
                this.columnTRACK_2 = base.Columns["TRACK_2"];
                this.columnCARD_NBR_ENC = base.Columns["CARD_NBR_ENC"];
                this.columnEXPERATION_DATE_ENC = base.Columns["EXPERATION_DATE_ENC"];
                this.columnTRACK_1_ENC = base.Columns["TRACK_1_ENC"];
                this.columnTRACK_2_ENC = base.Columns["TRACK_2_ENC"];
                this.columnAUTHORIZATION_STATUS_ID = base.Columns["AUTHORIZATION_STATUS_ID"];
                this.columnAPPROVED_IND = base.Columns["APPROVED_IND"];
                this.columnPROCESSED_IND = base.Columns["PROCESSED_IND"];
                this.columnACTION_CODE = base.Columns["ACTION_CODE"];
                this.columnDELETED_IND = base.Columns["DELETED_IND"];
                this.columnSTORE_ID = base.Columns["STORE_ID"];
                this.columnCARDHOLDER_PRESENT_IND = base.Columns["CARDHOLDER_PRESENT_IND"];
                this.columnAPPROVAL_CODE = base.Columns["APPROVAL_CODE"];
                this.columnAVS_RESPONSE = base.Columns["AVS_RESPONSE"];
                this.columnCCAPI_TRANSACTION_ID = base.Columns["CCAPI_TRANSACTION_ID"];
                this.columnMSG_DATETIME = base.Columns["MSG_DATETIME"];
                this.columnEMP_ID = base.Columns["EMP_ID"];
                this.columnMULTIPLE_ORDER = base.Columns["MULTIPLE_ORDER"];
                this.columnCLIENT_TRANSACTION_ID = base.Columns["CLIENT_TRANSACTION_ID"];
            }
            
            /// <summary>
            /// Adds the columns in a fixed order that the positional ItemArray in AddPaymentRow
            /// depends on. MappingType.Element makes each column a child element of the row in XML
            /// output.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnSALE_ID = new global::System.Data.DataColumn("SALE_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSALE_ID);
                this.columnPAYMENT_TYP_ID = new global::System.Data.DataColumn("PAYMENT_TYP_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPAYMENT_TYP_ID);
                this.columnAMT = new global::System.Data.DataColumn("AMT", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAMT);
                this.columnINDV_ORG_ID = new global::System.Data.DataColumn("INDV_ORG_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnINDV_ORG_ID);
                this.columnREFERENCE = new global::System.Data.DataColumn("REFERENCE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnREFERENCE);
                this.columnCARD_NBR = new global::System.Data.DataColumn("CARD_NBR", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCARD_NBR);
                this.columnNAME = new global::System.Data.DataColumn("NAME", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNAME);
                this.columnEXPERATION_DATE = new global::System.Data.DataColumn("EXPERATION_DATE", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEXPERATION_DATE);
                this.columnITEM_NUM = new global::System.Data.DataColumn("ITEM_NUM", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnITEM_NUM);
                this.columnCREDIT_CARD_TYP_ID = new global::System.Data.DataColumn("CREDIT_CARD_TYP_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCREDIT_CARD_TYP_ID);
                this.columnTRACK_1 = new global::System.Data.DataColumn("TRACK_1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_1);
                this.columnTRACK_2 = new global::System.Data.DataColumn("TRACK_2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_2);
                this.columnCARD_NBR_ENC = new global::System.Data.DataColumn("CARD_NBR_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCARD_NBR_ENC);
                this.columnEXPERATION_DATE_ENC = new global::System.Data.DataColumn("EXPERATION_DATE_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEXPERATION_DATE_ENC);
                this.columnTRACK_1_ENC = new global::System.Data.DataColumn("TRACK_1_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_1_ENC);
                this.columnTRACK_2_ENC = new global::System.Data.DataColumn("TRACK_2_ENC", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTRACK_2_ENC);
                this.columnAUTHORIZATION_STATUS_ID = new global::System.Data.DataColumn("AUTHORIZATION_STATUS_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAUTHORIZATION_STATUS_ID);
                this.columnAPPROVED_IND = new global::System.Data.DataColumn("APPROVED_IND", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAPPROVED_IND);
                this.columnPROCESSED_IND = new global::System.Data.DataColumn("PROCESSED_IND", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPROCESSED_IND);
                this.columnACTION_CODE = new global::System.Data.DataColumn("ACTION_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnACTION_CODE);
                this.columnDELETED_IND = new global::System.Data.DataColumn("DELETED_IND", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDELETED_IND);
                this.columnSTORE_ID = new global::System.Data.DataColumn("STORE_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSTORE_ID);
                this.columnCARDHOLDER_PRESENT_IND = new global::System.Data.DataColumn("CARDHOLDER_PRESENT_IND", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCARDHOLDER_PRESENT_IND);
                this.columnAPPROVAL_CODE = new global::System.Data.DataColumn("APPROVAL_CODE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAPPROVAL_CODE);
                this.columnAVS_RESPONSE = new global::System.Data.DataColumn("AVS_RESPONSE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVS_RESPONSE);
                this.columnCCAPI_TRANSACTION_ID = new global::System.Data.DataColumn("CCAPI_TRANSACTION_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCCAPI_TRANSACTION_ID);
                this.columnMSG_DATETIME = new global::System.Data.DataColumn("MSG_DATETIME", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMSG_DATETIME);
                this.columnEMP_ID = new global::System.Data.DataColumn("EMP_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEMP_ID);
                this.columnMULTIPLE_ORDER = new global::System.Data.DataColumn("MULTIPLE_ORDER", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMULTIPLE_ORDER);
                this.columnCLIENT_TRANSACTION_ID = new global::System.Data.DataColumn("CLIENT_TRANSACTION_ID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCLIENT_TRANSACTION_ID);
                // The final true marks this constraint as the primary key on ID, which is what
                // Rows.Find, and so FindByID, searches.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                // ID, SALE_ID, PAYMENT_TYP_ID, AMT and ITEM_NUM reject DBNull; this is why
                // PaymentRow offers no Is...Null or Set...Null methods for them and their getters
                // carry no DBNull handling.
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnSALE_ID.AllowDBNull = false;
                this.columnPAYMENT_TYP_ID.AllowDBNull = false;
                this.columnAMT.AllowDBNull = false;
                // String length limits: a value longer than MaxLength is rejected with an
                // exception rather than truncated, so for example a 4-character ACTION_CODE
                // exceeds its limit of 3 and a 25-character CARD_NBR exceeds its limit of 24.
                this.columnREFERENCE.MaxLength = 70;
                this.columnCARD_NBR.MaxLength = 24;
                this.columnNAME.MaxLength = 70;
                this.columnITEM_NUM.AllowDBNull = false;
                this.columnTRACK_1.MaxLength = 76;
                this.columnTRACK_2.MaxLength = 76;
                // ReadOnly columns take values while a row is still detached, such as through the
                // ItemArray in AddPaymentRow, but refuse changes once the row is in the table, so
                // the setters and Set...Null methods for these two columns throw ReadOnlyException
                // on attached rows.
                this.columnAPPROVED_IND.ReadOnly = true;
                this.columnPROCESSED_IND.ReadOnly = true;
                this.columnACTION_CODE.MaxLength = 3;
                this.columnAPPROVAL_CODE.MaxLength = 10;
                this.columnAVS_RESPONSE.MaxLength = 1;
                this.columnMULTIPLE_ORDER.MaxLength = 1;
                this.columnCLIENT_TRANSACTION_ID.MaxLength = 64;
            }
            
            /// <summary>
            /// Returns a detached row with this table's schema; it is not in Rows, is not counted,
            /// and raises no events until it is passed to AddPaymentRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRow NewPaymentRow() {
                return ((PaymentRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Makes NewRow, and every row the base creates for this table, a PaymentRow; the casts
            /// in NewPaymentRow, the indexer and the event overrides depend on this.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PaymentRow(builder);
            }
            
            /// <summary>
            /// Tells the base which row type to use when it allocates row arrays for this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(PaymentRow);
            }
            
            /// <summary>
            /// The base event runs first, so base RowChanged subscribers see the change before the
            /// typed event; the typed event is raised only when it has subscribers.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.PaymentRowChanged != null)) {
                    this.PaymentRowChanged(this, new PaymentRowChangeEvent(((PaymentRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires before the change is committed; an exception thrown by a handler propagates
            /// back to the code that made the change.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.PaymentRowChanging != null)) {
                    this.PaymentRowChanging(this, new PaymentRowChangeEvent(((PaymentRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires after Delete has marked the row; its current values can no longer be read, so
            /// typed getters throw here and handlers must read the Original version through the row
            /// indexer.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.PaymentRowDeleted != null)) {
                    this.PaymentRowDeleted(this, new PaymentRowChangeEvent(((PaymentRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires before the row is marked deleted, while its current values can still be read
            /// through the typed properties.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.PaymentRowDeleting != null)) {
                    this.PaymentRowDeleting(this, new PaymentRowChangeEvent(((PaymentRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove drops the row outright, unlike DataRow.Delete, which only marks it
            /// Deleted and keeps it in Rows until AcceptChanges.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovePaymentRow(PaymentRow row) {
                this.Rows.Remove(row);
            }
            /// <summary>
            /// Named by the XmlSchemaProviderAttribute on the table class. It adds the whole set's
            /// schema to xs and describes the table as a sequence of any number of elements from
            /// the XML Schema namespace followed by at least one diffgram element, with fixed
            /// attributes carrying the set's namespace and the type name PaymentDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                PaymentDataSet ds = new PaymentDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue is how XmlSchemaParticle expresses an unbounded maxOccurs.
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
                attribute2.FixedValue = "PaymentDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PaymentRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Owning table, cached when the row is created so each accessor reaches its column
            /// through the typed table's fields instead of looking the column up by name.
            /// </summary>
            private PaymentDataTable tablePayment;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PaymentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // A row's table never changes, so the cast is done once; it matches because
                // NewRowFromBuilder only creates PaymentRow inside PaymentDataTable.
                this.tablePayment = ((PaymentDataTable)(this.Table));
            }
            
            /// <summary>
            /// Columns that reject DBNull are read with a direct cast. On a fresh row from
            /// NewPaymentRow, before ID is set, the value is still DBNull and this getter throws a
            /// plain InvalidCastException rather than StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tablePayment.IDColumn]));
                }
                set {
                    this[this.tablePayment.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SALE_ID {
                get {
                    return ((int)(this[this.tablePayment.SALE_IDColumn]));
                }
                set {
                    this[this.tablePayment.SALE_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PAYMENT_TYP_ID {
                get {
                    return ((int)(this[this.tablePayment.PAYMENT_TYP_IDColumn]));
                }
                set {
                    this[this.tablePayment.PAYMENT_TYP_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Decimal, like its column; required, so an unset AMT on a detached row fails in the
            /// same way as ID.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal AMT {
                get {
                    return ((decimal)(this[this.tablePayment.AMTColumn]));
                }
                set {
                    this[this.tablePayment.AMTColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable value columns follow one pattern: unboxing DBNull raises
            /// InvalidCastException, which the getter turns into StrongTypingException naming the
            /// column, so callers check IsINDV_ORG_IDNull first. The setter takes only a real int;
            /// clearing goes through SetINDV_ORG_IDNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int INDV_ORG_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.INDV_ORG_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'INDV_ORG_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.INDV_ORG_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable string columns return null for DBNull instead of throwing, so a null from
            /// this getter means the row holds DBNull for REFERENCE.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string REFERENCE {
                get {
                    if ((this.IsREFERENCENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.REFERENCEColumn]));
                    }
                }
                set {
                    this[this.tablePayment.REFERENCEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CARD_NBR {
                get {
                    if ((this.IsCARD_NBRNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.CARD_NBRColumn]));
                    }
                }
                set {
                    this[this.tablePayment.CARD_NBRColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NAME {
                get {
                    if ((this.IsNAMENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.NAMEColumn]));
                    }
                }
                set {
                    this[this.tablePayment.NAMEColumn] = value;
                }
            }
            
            /// <summary>
            /// No default value is set for this column, so a row added without one reads back as
            /// DBNull and this getter throws StrongTypingException; AddPaymentRow with values
            /// always fills it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime EXPERATION_DATE {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablePayment.EXPERATION_DATEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EXPERATION_DATE\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.EXPERATION_DATEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ITEM_NUM {
                get {
                    return ((int)(this[this.tablePayment.ITEM_NUMColumn]));
                }
                set {
                    this[this.tablePayment.ITEM_NUMColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CREDIT_CARD_TYP_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.CREDIT_CARD_TYP_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CREDIT_CARD_TYP_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.CREDIT_CARD_TYP_IDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TRACK_1 {
                get {
                    if ((this.IsTRACK_1Null() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.TRACK_1Column]));
                    }
                }
                set {
                    this[this.tablePayment.TRACK_1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TRACK_2 {
                get {
                    if ((this.IsTRACK_2Null() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.TRACK_2Column]));
                    }
                }
                set {
                    this[this.tablePayment.TRACK_2Column] = value;
                }
            }
            
            /// <summary>
            /// Although byte[] is a reference type, this getter throws for DBNull instead of
            /// returning null as the string getters do, because the cast from DBNull to byte[]
            /// fails; IsCARD_NBR_ENCNull guards it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] CARD_NBR_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tablePayment.CARD_NBR_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CARD_NBR_ENC\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.CARD_NBR_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] EXPERATION_DATE_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tablePayment.EXPERATION_DATE_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EXPERATION_DATE_ENC\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.EXPERATION_DATE_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] TRACK_1_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tablePayment.TRACK_1_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TRACK_1_ENC\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.TRACK_1_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] TRACK_2_ENC {
                get {
                    try {
                        return ((byte[])(this[this.tablePayment.TRACK_2_ENCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TRACK_2_ENC\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.TRACK_2_ENCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int AUTHORIZATION_STATUS_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.AUTHORIZATION_STATUS_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AUTHORIZATION_STATUS_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.AUTHORIZATION_STATUS_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Reading works on any row; the setter writes a ReadOnly column, so it succeeds only
            /// before the row is added to the table and throws ReadOnlyException afterwards.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int APPROVED_IND {
                get {
                    try {
                        return ((int)(this[this.tablePayment.APPROVED_INDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'APPROVED_IND\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.APPROVED_INDColumn] = value;
                }
            }
            
            /// <summary>
            /// Same as APPROVED_IND: ReadOnly column, so assignment succeeds only on a detached
            /// row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PROCESSED_IND {
                get {
                    try {
                        return ((int)(this[this.tablePayment.PROCESSED_INDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PROCESSED_IND\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.PROCESSED_INDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ACTION_CODE {
                get {
                    if ((this.IsACTION_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.ACTION_CODEColumn]));
                    }
                }
                set {
                    this[this.tablePayment.ACTION_CODEColumn] = value;
                }
            }
            
            /// <summary>
            /// A short, like its column. Storing any value here leaves RowState untouched; a row
            /// leaves the table only through Delete or RemovePaymentRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short DELETED_IND {
                get {
                    try {
                        return ((short)(this[this.tablePayment.DELETED_INDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DELETED_IND\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.DELETED_INDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int STORE_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.STORE_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'STORE_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.STORE_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// A short column; passing an int requires a cast at the call site because the setter
            /// takes a short.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short CARDHOLDER_PRESENT_IND {
                get {
                    try {
                        return ((short)(this[this.tablePayment.CARDHOLDER_PRESENT_INDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CARDHOLDER_PRESENT_IND\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.CARDHOLDER_PRESENT_INDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string APPROVAL_CODE {
                get {
                    if ((this.IsAPPROVAL_CODENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.APPROVAL_CODEColumn]));
                    }
                }
                set {
                    this[this.tablePayment.APPROVAL_CODEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVS_RESPONSE {
                get {
                    if ((this.IsAVS_RESPONSENull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.AVS_RESPONSEColumn]));
                    }
                }
                set {
                    this[this.tablePayment.AVS_RESPONSEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CCAPI_TRANSACTION_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.CCAPI_TRANSACTION_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CCAPI_TRANSACTION_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.CCAPI_TRANSACTION_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// DateTime column with no default; DBNull turns into StrongTypingException, as for
            /// EXPERATION_DATE.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.DateTime MSG_DATETIME {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablePayment.MSG_DATETIMEColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MSG_DATETIME\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.MSG_DATETIMEColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EMP_ID {
                get {
                    try {
                        return ((int)(this[this.tablePayment.EMP_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EMP_ID\' in table \'Payment\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePayment.EMP_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MULTIPLE_ORDER {
                get {
                    if ((this.IsMULTIPLE_ORDERNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.MULTIPLE_ORDERColumn]));
                    }
                }
                set {
                    this[this.tablePayment.MULTIPLE_ORDERColumn] = value;
                }
            }
            
            /// <summary>
            /// Last of the string columns, limited to 64 characters by InitClass; DBNull comes back
            /// as null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string CLIENT_TRANSACTION_ID {
                get {
                    if ((this.IsCLIENT_TRANSACTION_IDNull() == true)) {
                        return null;
                    }
                    else {
                        return ((string)(this[this.tablePayment.CLIENT_TRANSACTION_IDColumn]));
                    }
                }
                set {
                    this[this.tablePayment.CLIENT_TRANSACTION_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Is...Null methods test the row's current version; call them before the getters that
            /// throw on DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsINDV_ORG_IDNull() {
                return this.IsNull(this.tablePayment.INDV_ORG_IDColumn);
            }
            
            /// <summary>
            /// Writes DBNull through the row indexer, so on an attached row it raises the changing
            /// and changed events like any other assignment.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetINDV_ORG_IDNull() {
                this[this.tablePayment.INDV_ORG_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsREFERENCENull() {
                return this.IsNull(this.tablePayment.REFERENCEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetREFERENCENull() {
                this[this.tablePayment.REFERENCEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCARD_NBRNull() {
                return this.IsNull(this.tablePayment.CARD_NBRColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCARD_NBRNull() {
                this[this.tablePayment.CARD_NBRColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNAMENull() {
                return this.IsNull(this.tablePayment.NAMEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNAMENull() {
                this[this.tablePayment.NAMEColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for the EXPERATION_DATE getter, which throws on DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEXPERATION_DATENull() {
                return this.IsNull(this.tablePayment.EXPERATION_DATEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEXPERATION_DATENull() {
                this[this.tablePayment.EXPERATION_DATEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCREDIT_CARD_TYP_IDNull() {
                return this.IsNull(this.tablePayment.CREDIT_CARD_TYP_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCREDIT_CARD_TYP_IDNull() {
                this[this.tablePayment.CREDIT_CARD_TYP_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_1Null() {
                return this.IsNull(this.tablePayment.TRACK_1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_1Null() {
                this[this.tablePayment.TRACK_1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_2Null() {
                return this.IsNull(this.tablePayment.TRACK_2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_2Null() {
                this[this.tablePayment.TRACK_2Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for the CARD_NBR_ENC getter, which throws on DBNull even though its type could
            /// hold null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCARD_NBR_ENCNull() {
                return this.IsNull(this.tablePayment.CARD_NBR_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCARD_NBR_ENCNull() {
                this[this.tablePayment.CARD_NBR_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEXPERATION_DATE_ENCNull() {
                return this.IsNull(this.tablePayment.EXPERATION_DATE_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEXPERATION_DATE_ENCNull() {
                this[this.tablePayment.EXPERATION_DATE_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_1_ENCNull() {
                return this.IsNull(this.tablePayment.TRACK_1_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_1_ENCNull() {
                this[this.tablePayment.TRACK_1_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTRACK_2_ENCNull() {
                return this.IsNull(this.tablePayment.TRACK_2_ENCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTRACK_2_ENCNull() {
                this[this.tablePayment.TRACK_2_ENCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAUTHORIZATION_STATUS_IDNull() {
                return this.IsNull(this.tablePayment.AUTHORIZATION_STATUS_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAUTHORIZATION_STATUS_IDNull() {
                this[this.tablePayment.AUTHORIZATION_STATUS_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAPPROVED_INDNull() {
                return this.IsNull(this.tablePayment.APPROVED_INDColumn);
            }
            
            /// <summary>
            /// The column is ReadOnly, so on a row already in the table this throws
            /// ReadOnlyException instead of clearing the value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAPPROVED_INDNull() {
                this[this.tablePayment.APPROVED_INDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPROCESSED_INDNull() {
                return this.IsNull(this.tablePayment.PROCESSED_INDColumn);
            }
            
            /// <summary>
            /// Also a ReadOnly column: clearing works only before the row is added.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPROCESSED_INDNull() {
                this[this.tablePayment.PROCESSED_INDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsACTION_CODENull() {
                return this.IsNull(this.tablePayment.ACTION_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetACTION_CODENull() {
                this[this.tablePayment.ACTION_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDELETED_INDNull() {
                return this.IsNull(this.tablePayment.DELETED_INDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDELETED_INDNull() {
                this[this.tablePayment.DELETED_INDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSTORE_IDNull() {
                return this.IsNull(this.tablePayment.STORE_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSTORE_IDNull() {
                this[this.tablePayment.STORE_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCARDHOLDER_PRESENT_INDNull() {
                return this.IsNull(this.tablePayment.CARDHOLDER_PRESENT_INDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCARDHOLDER_PRESENT_INDNull() {
                this[this.tablePayment.CARDHOLDER_PRESENT_INDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAPPROVAL_CODENull() {
                return this.IsNull(this.tablePayment.APPROVAL_CODEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAPPROVAL_CODENull() {
                this[this.tablePayment.APPROVAL_CODEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVS_RESPONSENull() {
                return this.IsNull(this.tablePayment.AVS_RESPONSEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVS_RESPONSENull() {
                this[this.tablePayment.AVS_RESPONSEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCCAPI_TRANSACTION_IDNull() {
                return this.IsNull(this.tablePayment.CCAPI_TRANSACTION_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCCAPI_TRANSACTION_IDNull() {
                this[this.tablePayment.CCAPI_TRANSACTION_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMSG_DATETIMENull() {
                return this.IsNull(this.tablePayment.MSG_DATETIMEColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMSG_DATETIMENull() {
                this[this.tablePayment.MSG_DATETIMEColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEMP_IDNull() {
                return this.IsNull(this.tablePayment.EMP_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEMP_IDNull() {
                this[this.tablePayment.EMP_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMULTIPLE_ORDERNull() {
                return this.IsNull(this.tablePayment.MULTIPLE_ORDERColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMULTIPLE_ORDERNull() {
                this[this.tablePayment.MULTIPLE_ORDERColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCLIENT_TRANSACTION_IDNull() {
                return this.IsNull(this.tablePayment.CLIENT_TRANSACTION_IDColumn);
            }
            
            /// <summary>
            /// Clearing stores DBNull, which the CLIENT_TRANSACTION_ID getter then reports as null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCLIENT_TRANSACTION_IDNull() {
                this[this.tablePayment.CLIENT_TRANSACTION_IDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PaymentRowChangeEvent : global::System.EventArgs {
    
            /// <summary>
            /// Typed row and the DataRowAction from the base event, e.g. Add when AddPaymentRow
            /// attaches a row, Change after a field assignment, Delete for DataRow.Delete.
            /// </summary>
            private PaymentRow eventRow;
            private global::System.Data.DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRowChangeEvent(PaymentRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            /// <summary>
            /// The same row object that sits in the table, not a copy; in deleted events its
            /// current values can no longer be read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PaymentRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// Action as reported by the base event that triggered the typed one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
