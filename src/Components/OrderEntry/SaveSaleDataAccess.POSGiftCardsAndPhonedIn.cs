/*
 * Persists point-of-sale data through stored procedures: terminals, transactions, session drawer
 * counts, gift card and debit approval results, removal of gift card designer ids, and phoned-in
 * orders with their recipients' addresses and phones. Most methods build an IDbDataParameter array
 * with DataAccess.CreateParameter and run a single procedure through DataAccess. The gift card and
 * debit methods first load a sale's payments with GetPayments, filter them in memory with
 * DataTable.Select, and then update each matching payment. Errors are handled in two ways: most
 * methods log and rethrow as MercuryException, keeping an inner MercuryException's error code or
 * otherwise using MERCURY_RUNTIME_ERROR, while SaveGiftCardResponse and RemoveGiftCardDesignerIDs
 * log and return false. SavePhonedInOrder is the only method that runs its procedure on a
 * caller-supplied MercuryDataTransaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;


using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
	/// <summary>
	/// DataAccesss object for SaveSale class. This class handles all the INSERT / 
	/// save type operations to the DB. 
	/// </summary>
	public partial class SaveSaleDataAccess : OrderEntryComponentBase
	{

        /// <summary>
        /// Saves the pos terminal and returns the stored terminal data.
        /// </summary>
        public POSTerminalDataSet SavePOSTerminal(
            int? terminalID, string hostName, string nicAddress)
        {
            try
            {
                // Logged at INFO before any database work, so the inputs are recorded even when
                // the call fails; a null terminalID formats as empty text.
                Log.Write(LogLevel.INFO,
                    String.Format("Save Pos Terminal terminalID: {0}, hostName: {1}, nicAddress: {2}", terminalID, hostName, nicAddress));

                IDbDataParameter[] STORED_PROC_PARAMETERS = null;
                //Verbose Logger
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: SavePOSTerminal");
                // The nullable terminalID is passed through exactly as given, so any distinction
                // between a null id and an existing id is made inside SavePOSTerminal rather than
                // here.
                STORED_PROC_PARAMETERS = new IDbDataParameter[3]{
					 DataAccess.CreateParameter(base.Database, "@sHostName", hostName),
					 DataAccess.CreateParameter(base.Database, "@sNicAddress", nicAddress),
					 DataAccess.CreateParameter(base.Database, "@terminalID", terminalID)
					 };
                

                //Run the SP and return it's result
				POSTerminalDataSet ds = (POSTerminalDataSet) DataAccess.ExecuteDataset(base.Database, CommandType.StoredProcedure, "SavePOSTerminal", new POSTerminalDataSet(), STORED_PROC_PARAMETERS);

				// Returns the POSTerminalDataSet that ExecuteDataset filled from the procedure's
				// result.
				return ds;
			}
			catch (MercuryException mex)
			{
                Log.Write(LogLevel.ERROR,
                    String.Format("Error saving Pos Terminal terminalID: {0}, hostName: {1}, nicAddress: {2}", terminalID, hostName, nicAddress), mex);

				// Rewrapping keeps the inner ErrorID as the MercuryErrorCode, so callers see the
				// same code the data layer raised.
				throw new MercuryException(
				(MercuryErrorCode)mex.ErrorID, mex);
			}
			catch (Exception e)
			{
                Log.Write(LogLevel.ERROR,
                    String.Format("Error saving Pos Terminal terminalID: {0}, hostName: {1}, nicAddress: {2}", terminalID, hostName, nicAddress), e);
				
				// Any non-Mercury failure, including connection or cast errors, reaches the caller
				// as MERCURY_RUNTIME_ERROR with the original exception kept as the inner
				// exception.
				throw new MercuryException(
					MercuryErrorCode.MERCURY_RUNTIME_ERROR, e);
			}
        }

        /// <summary>
        /// Saves POS Transaction to the database
        /// </summary>
        public POSTransactionDataSet SavePOSTransaction(
            int terminalID, int? posSessionID, decimal cashAmt, decimal checkAmt,
            decimal creditPendingAmt, decimal creditUnapprovedAmt, decimal creditApprovedAmt,
            decimal debitAmt, decimal houseAmt,
            decimal giftCertificateAmt, decimal giftCardAmt,
            int posTransactionTypID, int? posPaidOutTypID, int empID, int? saleID,
            int storeID, string empLogName, byte[] empPassword,
            decimal? tax_1_amt, decimal? tax_2_amt, DateTime? zOutDate
            )
        {
            // The argument checks sit inside this try, so the plain Exceptions they throw are
            // caught by the general catch below and reach the caller as MercuryException with
            // MERCURY_RUNTIME_ERROR.
            try
            {
                // if (Invalid arguments) throw exception
                Log.Write(LogLevel.VERBOSE, "Saving POS Transaction");
                // Only negative ids are rejected here: terminalID = 0 passes, while terminalID =
                // -1 throws.
                if (terminalID < 0)
                {
                    throw new Exception("Invalid Terminal ID. Less than or equal to 0.");
                }
                // The transaction type is the one id that must be at least 1; posTransactionTypID
                // = 0 throws.
                if (posTransactionTypID <= 0)
                {
                    throw new Exception("Invalid POS Transaction Type ID. Less than or equal to 0.");
                }
                // As with terminalID, empID = 0 passes this check and only negative values are
                // rejected.
                if (empID < 0)
                {
                    throw new Exception("Invalid Emp ID. Less than or equal to 0.");
                }
                // storeID = 0 is accepted; only a negative store id throws.
                if (storeID < 0)
                {
                    throw new Exception("Invalid Store ID. Less than or equal to 0.");
                }

				IDbDataParameter[] STORED_PROC_PARAMETERS = null;
				//Verbose Logger
				Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: SavePOSTransaction");
				// The 21 parameters are passed in the order the procedure is called with; the
				// nullable session, paid-out type, sale, tax and z-out date values are forwarded
				// as given, and none of the amounts are checked for sign or totalled.
				STORED_PROC_PARAMETERS = new IDbDataParameter[21]{
					 DataAccess.CreateParameter(base.Database, "@terminalID", terminalID),
					 DataAccess.CreateParameter(base.Database, "@posSessionID", posSessionID),
					 DataAccess.CreateParameter(base.Database, "@cashAmt", cashAmt),
					 DataAccess.CreateParameter(base.Database, "@checkAmt", checkAmt),
					 DataAccess.CreateParameter(base.Database, "@creditPendingAmt", creditPendingAmt),
					 DataAccess.CreateParameter(base.Database, "@creditUnapprovedAmt", creditUnapprovedAmt),
					 DataAccess.CreateParameter(base.Database, "@creditApprovedAmt", creditApprovedAmt),
					 DataAccess.CreateParameter(base.Database, "@debitAmt", debitAmt),
					 DataAccess.CreateParameter(base.Database, "@houseAmt", houseAmt),
					 DataAccess.CreateParameter(base.Database, "@giftCertificateAmt", giftCertificateAmt),
					 DataAccess.CreateParameter(base.Database, "@giftCardAmt", giftCardAmt),
					 DataAccess.CreateParameter(base.Database, "@posTransactionTypID", posTransactionTypID),
					 DataAccess.CreateParameter(base.Database, "@posPaidOutTypID", posPaidOutTypID),
					 DataAccess.CreateParameter(base.Database, "@empID", empID),
					 DataAccess.CreateParameter(base.Database, "@saleID", saleID),
					 DataAccess.CreateParameter(base.Database, "@storeID", storeID),
					 DataAccess.CreateParameter(base.Database, "@empLogName", empLogName),
					 DataAccess.CreateParameter(base.Database, "@empPassword", empPassword),
					 DataAccess.CreateParameter(base.Database, "@tax_1_amt", tax_1_amt),
					 DataAccess.CreateParameter(base.Database, "@tax_2_amt", tax_2_amt),
					 DataAccess.CreateParameter(base.Database, "@zOutDate", zOutDate)					 };
                

                //Run the SP and return it's result
				POSTransactionDataSet ds = (POSTransactionDataSet) DataAccess.ExecuteDataset(base.Database, CommandType.StoredProcedure, "SavePOSTransaction", new POSTransactionDataSet(), STORED_PROC_PARAMETERS);

				// Returns the POSTransactionDataSet filled from the procedure's result.
				return ds;
			}
			catch (MercuryException mex)
			{
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Save POS Transaction", mex);

				throw new MercuryException(
				(MercuryErrorCode)mex.ErrorID, mex);
			}
			catch (Exception e)
			{
                // Also logs the validation failures raised above, because they are ordinary
                // Exceptions.
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Save POS Transaction", e);
				
				throw new MercuryException(
					MercuryErrorCode.MERCURY_RUNTIME_ERROR, e);
			}
        }

        /// <summary>
        /// Stores POS Cash Drawer counts by session
        /// </summary>
        /// <param name="posSessionID"></param>
        /// <param name="drawerCashAmt"></param>
        /// <param name="drawerCheckAmt"></param>
        public bool SavePOSSessionDrawer(int posSessionID,
            decimal drawerCashAmt, decimal drawerCheckAmt)
        {
            // Set to true only after the procedure completes; because both catches rethrow, the
            // method either returns true or throws and never returns false.
            bool result = false;
            try
            {
                IDbDataParameter[] STORED_PROC_PARAMETERS = null;
                //Verbose Logger
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: SavePOSSessionDrawerInfo");
                // Three parameters identify the session and carry the counted cash and check
                // amounts from the drawer.
                STORED_PROC_PARAMETERS = new IDbDataParameter[3]{
             DataAccess.CreateParameter(base.Database, 
                 "@posSessionID", posSessionID),
             DataAccess.CreateParameter(base.Database, 
                 "@drawerCashAmt", drawerCashAmt),
             DataAccess.CreateParameter(base.Database, 
                 "@drawerCheckAmt", drawerCheckAmt)	 };
               
                //Run the SP and return it's result
                DataAccess.ExecuteScalar(base.Database, CommandType.StoredProcedure, 
                    "SavePOSSessionDrawerInfo",
                    STORED_PROC_PARAMETERS);

                // The scalar the procedure returns is discarded; finishing without an exception is
                // the only success signal.
                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: SavePOSSessionDrawerInfo");

                result = true;
            }
            catch (MercuryException mex)
            {
                // The exception message and the three inputs go into one log line, so a failed
                // drawer count can be matched to its session.
                Log.Write(LogLevel.ERROR,
                    String.Format("Error saving Pos Session Drawer: {0}, posSessionID: {1}, drawerCashAmt: {2}, drawerCheckAmt: {3}",
                    mex.Message, posSessionID.ToString(), drawerCashAmt.ToString(), drawerCheckAmt.ToString()), mex);

                throw new MercuryException(
                (MercuryErrorCode)mex.ErrorID, mex);
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.ERROR,
                    String.Format("Error saving Pos Session Drawer: {0}, posSessionID: {1}, drawerCashAmt: {2}, drawerCheckAmt: {3}",
                    e.Message, posSessionID.ToString(), drawerCashAmt.ToString(), drawerCheckAmt.ToString()), e);

                // Non-Mercury errors are wrapped as MERCURY_RUNTIME_ERROR, as in the other
                // rethrowing methods.
                throw new MercuryException(MercuryErrorCode.MERCURY_RUNTIME_ERROR, e);
            }

            // Reached only when no exception was raised, so this value is always true here.
            return result;
        }

        /// <summary>
        /// Saves the Gift Card Responses to the database. Affected SPs :
        /// GetPayments
        /// SaveGiftCardResponse
        /// </summary>
        /// <param name="gcResponses"></param>
        public bool SaveGiftCardResponse(GiftCardResponseDataset gcResponses)
        {
            Log.Write(LogLevel.VERBOSE, "Start SaveGiftCardResponse");
            // success accumulates across all response rows and turns false once any update fails;
            // updateResult holds only the latest procedure result.
            bool success = true;
            bool updateResult = true;
            
            // Errors are swallowed below, so a caller sees only a false return, never an
            // exception.
            try
            {
                PaymentDataSet payments = new PaymentDataSet();
                
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: GetPayments");

                // Payments are loaded once, using the SALE_ID of the first response row, and every
                // response row is matched against that one sale's payments; an empty response
                // table makes the [0] index throw, which the catch turns into false.
                payments = (PaymentDataSet)DataAccess.ExecuteDataset(Database.Mercury, CommandType.StoredProcedure, "GetPayments",
                    payments, new IDbDataParameter[] {
			            DataAccess.CreateParameter(base.Database, 
                            "@saleID", gcResponses.GiftCardResponses[0].SALE_ID)});

                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: GetPayments");


                // searching table for gc payments on order with specific card number and item number
                foreach (GiftCardResponseDataset.GiftCardResponsesRow gcRow in gcResponses.GiftCardResponses)
                {

                    // Single quotes are doubled so the card number stays inside the quoted
                    // DataTable.Select literal: a number such as 12'34 becomes CARD_NBR =
                    // '12''34'. A null number formats as empty text, giving CARD_NBR = ''.
                    string expression = string.Format("CARD_NBR = '{0}' AND ITEM_NUM={1}",
                        gcRow.GIFT_CARD_NUMBER == null ? null : gcRow.GIFT_CARD_NUMBER.Replace("'", "''"), gcRow.ITEM_NUM);

                    PaymentDataSet.PaymentRow[] pRows = 
                        (PaymentDataSet.PaymentRow[])payments.Payment.Select(expression);

                    // When several payments match, only the first one, pRows[0], is updated.
                    if (pRows.Length > 0)
                    {

                        Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: SaveGiftCardResponse");
                        
                        
                        // Sends the payment's own ID and ITEM_NUM with the response STATUS as the
                        // approval code; the scalar is cast to bool, so a non-bool result throws
                        // and the method returns false.
                        updateResult = (bool)DataAccess.ExecuteScalar(Database.Mercury, CommandType.StoredProcedure, "SaveGiftCardResponse",
                            new IDbDataParameter[] {
			                    DataAccess.CreateParameter(base.Database, 
                                    "@ID",pRows[0].ID),
                                DataAccess.CreateParameter(base.Database, 
                                    "@itemNum",pRows[0].ITEM_NUM),
                                DataAccess.CreateParameter(base.Database, 
                                    "@approvalCode",gcRow.STATUS) });

                        
                        Log.Write(LogLevel.VERBOSE, "End Stored Procedure: SaveGiftCardResponse");
                    
                        // if result false
                        if (!updateResult)
                            success = false;
                        
                    }
                    else
                    {
                        // An unmatched response is only logged at DEBUG and leaves success
                        // unchanged: with three responses where two update true and one has no
                        // payment, the method returns true.
                        Log.Write(LogLevel.DEBUG, string.Format("No rows found in Save Gift Card Response for ID={0}, CARD_NBR={1} and ITEM_NUM={2}", 
                            gcRow.SALE_ID, gcRow.GIFT_CARD_NUMBER, gcRow.ITEM_NUM));
                    }

                }
                        
            }
            catch (MercuryException err)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Gift Card Response", err);

                // Any data-layer failure, including failures partway through the loop, yields
                // false; responses updated before the failure are not rolled back here.
                success = false;
            }
            catch (Exception err)
            {
                
                // Non-Mercury errors, such as a failed bool cast, are also reported as false
                // instead of being rethrown.
                success = false;
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Save Gift Card Response!", err);
                
            }
            Log.Write(LogLevel.VERBOSE, "Finished SaveGiftCardResponse");


            // true only if every matched response updated successfully and no exception occurred.
            return success;
        }

        /// <summary>
        /// Removes a set of gift card designer ids from the database for the given sale.
        /// </summary>
        /// <param name="saleID"></param>
        public bool RemoveGiftCardDesignerIDs(int saleID)
        {
            Log.Write(LogLevel.VERBOSE, "Start RemoveGiftCardDesignerIDs");
            
            // Starts as true and changes only if an exception is caught.
            bool success = true;
            
            try
            {                        
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: RemoveGiftCardDesignerIDs");
                        
                        
                // The procedure's scalar result is ignored; completion alone counts as success, so
                // zero removed rows still returns true.
                DataAccess.ExecuteScalar(Database.Mercury, CommandType.StoredProcedure, "RemoveGiftCardDesignerIDs",
                    new IDbDataParameter[] {
			            DataAccess.CreateParameter(base.Database, 
                            "@saleID", saleID)});

                        
                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: RemoveGiftCardDesignerIDs");

                        
                        
            }
            catch (MercuryException err)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Remove Gift Card Designer IDs!", err);

                // Errors are logged and turned into false rather than rethrown, unlike the POS
                // save methods above.
                success = false;
            }
            catch (Exception err)
            {
                
                success = false;
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Remove Gift Card Designer IDs!", err);
                
            }
            Log.Write(LogLevel.VERBOSE, "Finished RemoveGiftCardDesignerIDs");


            // false means an exception was logged; true means the procedure ran.
            return success;
        }


        /// <summary>
        /// Saves the approval code for a debit card payment type to the database. Affected SPs :
        /// GetPayments
        /// GetSaveDebitCardResp
        /// </summary>
        /// <param name="saleID"></param>
        /// <param name="approvalCode"></param>
        public bool SaveDebitCard(int saleID, string approvalCode)
        {
            // success holds only the result of the most recent debit update, and it stays false
            // when the sale has no debit payments.
            bool success = false ;
            // allUpdated becomes false if any debit update returns false, so one failure cannot be
            // masked by a later success.
            bool allUpdated = true;

            try
            {
                PaymentDataSet payments = new PaymentDataSet();
                
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: GetPayments");

                // Loads all payments for the sale, which are then filtered in memory by sale id
                // and payment type.
                payments = (PaymentDataSet)DataAccess.ExecuteDataset(Database.Mercury, CommandType.StoredProcedure, "GetPayments",
                    payments, new IDbDataParameter[] {
			            DataAccess.CreateParameter(base.Database, 
                            "@saleID", saleID)});

                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: GetPayments");

                // The numeric sale id is formatted straight into the expression, so no quoting is
                // needed.
                string expression = string.Format("SALE_ID = {0}",saleID);

                PaymentDataSet.PaymentRow[] pRows = 
                    (PaymentDataSet.PaymentRow[])payments.Payment.Select(expression);

                // searching table for debit card payments on order
                // so that they can be updated
                foreach (PaymentDataSet.PaymentRow pRow in pRows)
                {
                    // Only rows whose payment type equals the PAYMENT_TYP_DEBIT constant are
                    // updated; every other payment is skipped.
                    if (pRow.PAYMENT_TYP_ID == PAYMENT_TYP_DEBIT)
                    {
                        Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: GetSaveDebitCardResp");
                        
                        
                        // Every debit payment on the sale receives the same approval code, and the
                        // scalar is cast to bool, so a non-bool result throws.
                        success = (bool)DataAccess.ExecuteScalar(Database.Mercury, CommandType.StoredProcedure, "GetSaveDebitCardResp",
                            new IDbDataParameter[] {
			                    DataAccess.CreateParameter(base.Database, 
                                    "@ID",pRow.ID),
                                DataAccess.CreateParameter(base.Database, 
                                    "@approvalCode",approvalCode) });

                        if (!success)
                            allUpdated = false;
                        
                        Log.Write(LogLevel.VERBOSE, "End Stored Procedure: GetSaveDebitCardResp");

                    }
                }

            }
            catch (MercuryException mex)
            {
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to Save Debit Card with ID: {0}",
                    saleID ), mex);

                // Keeps the inner error code, as in the other rethrowing methods.
                throw new MercuryException(
				(MercuryErrorCode)mex.ErrorID, mex);
			}
			catch (Exception e)
			{
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to Save Debit Card with ID: {0}",
                    saleID ), e);
                
				// Other failures, including an invalid bool cast, become MERCURY_RUNTIME_ERROR.
				throw new MercuryException(
					MercuryErrorCode.MERCURY_RUNTIME_ERROR, e);
			}
            
            // Traces: no debit payments gives false && true = false; two debits returning true
            // then false give false; two returning true give true.
            return success && allUpdated;
        }

		
		/// <summary>
		/// Saves a phoned in order and the address and phone of each of its recipients.
		/// </summary>
		/// <param name="PhonedInDataRow">the phoned in order to save</param>
		/// <param name="recipient">Address and phone for the recipient</param> 
		/// <param name="transaction">transaction the order is saved in</param>
		/// <returns>true if saving succeeded</returns>
		public bool SavePhonedInOrder(PhonedInOrderDataSet.PhonedInOrderRow PhonedInDataRow, RecipientDataSet recipient, MercuryDataTransaction transaction)
		{
			int id;

			// A negative ID marks a row not yet saved: it gets a new id from GetNewID for
			// "REC_MSG_PENDING", while a zero or positive ID is reused, so the procedure receives
			// the existing id.
			if (PhonedInDataRow.ID < 0)
			{
				id = GetNewID("REC_MSG_PENDING");
			}
			else
			{
				id = PhonedInDataRow.ID;			
			}

			// These required columns are read directly, without null checks, unlike the optional
			// columns below.
			DateTime reqDate = PhonedInDataRow.REQ_DELIVERY_DATE ;
			String  recipName = PhonedInDataRow.RECIPIENT_NAME ;
			int     occasionID = PhonedInDataRow.OCCASION_ID;
			decimal orderPriceAmt = PhonedInDataRow.ORDER_PRICE_AMT;
			String  sendingORG = PhonedInDataRow.SENDING_INDV_ORG_ID ;
			int     empID = PhonedInDataRow.EMP_ID;
			int		storeID = PhonedInDataRow.STORE_ID;
			// When the column is null, the first choice product id is sent as 0 rather than null.
			int		firstChoiceProdID = 0;

			if ( ! PhonedInDataRow.IsFIRST_CHOICE_PRODUCT_IDNull() )
				firstChoiceProdID = PhonedInDataRow.FIRST_CHOICE_PRODUCT_ID;

			// Missing text columns here become "" rather than null, so the procedure receives
			// empty strings for them.
			String  firstChoiceProdComm = "";
			if ( ! PhonedInDataRow.IsFIRST_CHOICE_PRODUCT_COMMENTNull() )
				firstChoiceProdComm = PhonedInDataRow.FIRST_CHOICE_PRODUCT_COMMENT;

			String  cardMesg = "";
			if ( ! PhonedInDataRow.IsCARD_MESSAGENull() )
				cardMesg = PhonedInDataRow.CARD_MESSAGE;

			String  specInst = "";
			if ( ! PhonedInDataRow.IsSPEC_INSTNull() )
				specInst = PhonedInDataRow.SPEC_INST;

			String  delInst = "";
			if ( ! PhonedInDataRow.IsDEL_DATE_INSTNull() )
				delInst = PhonedInDataRow.DEL_DATE_INST;

			//
			// Nullable
			//
			String  receivingORG = null;			
			// Unlike the text fields above, these stay null when their columns are null and are
			// passed to the procedure that way.
			int?    relistedOrder = null;			
			int?    ticketID = null;			
			decimal? exchRate = null;			
			int?    serviceID = null;			
			String  floristContact = null;
			String  floristInfo = null;

			if ( ! PhonedInDataRow.IsRECEIVING_INDV_ORG_IDNull() )
				receivingORG = PhonedInDataRow.RECEIVING_INDV_ORG_ID;
			
			if ( ! PhonedInDataRow.IsRELISTED_ORDER_INDNull() )
				relistedOrder = PhonedInDataRow.RELISTED_ORDER_IND;
			
			if ( ! PhonedInDataRow.IsTICKET_IDNull() )
				ticketID = PhonedInDataRow.TICKET_ID;
			
			if ( ! PhonedInDataRow.IsWIRE_EXCHANGE_RATENull() )
				exchRate = PhonedInDataRow.WIRE_EXCHANGE_RATE;
			
			if ( ! PhonedInDataRow.IsWIRE_SERVICE_IDNull() )
				serviceID = PhonedInDataRow.WIRE_SERVICE_ID;
			
			if ( ! PhonedInDataRow.IsFLORIST_CONTACTNull() )
				floristContact = PhonedInDataRow.FLORIST_CONTACT;
			
			if ( ! PhonedInDataRow.IsFLORIST_INFONull() )
				floristInfo = PhonedInDataRow.FLORIST_INFO;


			// Remains 0 until the procedure returns; a value of 0 later skips saving the
			// recipients.
			int phoneOrderID = 0;
			bool success = true;
			
			// Built once and reused by the VERBOSE log and both error logs, so failures record the
			// full set of values sent.
			string valueList = String.Format("id: {0}, req_delivery_date: {1}, recipient_name: "
				+"{2}, occation_id: {3}, order_price_amt: {4}, sending_indv_org_id: {5},"
				+" receiving_indv_org_id: {6}, emp_id: {7}, store_id: {8}, relisted_order_ind: "
				+"{9}, ticket_id: {10}, wire_exchange_rate: {11}, wire_service_ID: {12}, florist_contact"
				+": {13}, first_choice_product_id: {14}, first_choice_product_comment: {15}, "
				+"card_message: {16}, spec_inst: {17}, del_date_inst: {18}, florist_info: {19}",
				id, reqDate, recipName, occasionID, orderPriceAmt,sendingORG,
				receivingORG, empID,  storeID, relistedOrder, ticketID, exchRate, serviceID, 
				floristContact, firstChoiceProdID, firstChoiceProdComm, cardMesg, specInst, 
				delInst, floristInfo );
			
			Log.Write(LogLevel.VERBOSE, "Saving Phoned in Orders for " + valueList );

			try
			{
				Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: SavePhonedInOrder");
				
				// The 20 parameters mirror the values gathered above, with defaults already
				// applied to the null columns.
				IDbDataParameter[] STORED_PROC_PARAMETERS = new IDbDataParameter[20]{
															  DataAccess.CreateParameter( base.Database,"@ID",id), 
															  DataAccess.CreateParameter( base.Database,"@req_delivery_date",reqDate),
															  DataAccess.CreateParameter( base.Database,"@recipient_name",recipName), 
															  DataAccess.CreateParameter( base.Database,"@occation_id",occasionID),
															  DataAccess.CreateParameter( base.Database,"@order_price_amt",orderPriceAmt), 
															  DataAccess.CreateParameter( base.Database,"@sending_indv_org_id",sendingORG), 
															  DataAccess.CreateParameter( base.Database,"@receiving_indv_org_id",receivingORG), 
															  DataAccess.CreateParameter( base.Database,"@emp_id",empID), 
															  DataAccess.CreateParameter( base.Database,"@store_id",storeID),
															  DataAccess.CreateParameter( base.Database,"@relisted_order_ind",relistedOrder),
															  DataAccess.CreateParameter( base.Database,"@ticket_id",ticketID),
															  DataAccess.CreateParameter( base.Database,"@wire_exchange_rate",exchRate),
															  DataAccess.CreateParameter( base.Database,"@wire_service_ID",serviceID),
															  DataAccess.CreateParameter( base.Database,"@florist_contact",floristContact),
															  DataAccess.CreateParameter( base.Database,"@first_choice_product_id",firstChoiceProdID), 
															  DataAccess.CreateParameter( base.Database,"@first_choice_product_comment",firstChoiceProdComm), 
															  DataAccess.CreateParameter( base.Database,"@card_message",cardMesg), 															  
															  DataAccess.CreateParameter( base.Database,"@spec_inst",specInst), 
															  DataAccess.CreateParameter( base.Database,"@del_date_inst",delInst), 
															  DataAccess.CreateParameter( base.Database,"@florist_info",floristInfo)
															};
				
				
				// Runs on the caller's transaction; Convert.ToInt32 turns a null scalar into 0,
				// which skips the recipient saves that follow.
				phoneOrderID = Convert.ToInt32(DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "SavePhonedInOrder", STORED_PROC_PARAMETERS)); 
				
				Log.Write(LogLevel.VERBOSE, "End Stored Procedure: SavePhonedInOrder");


				// Addresses and phones are written only when there are recipients and the
				// procedure returned a positive order id.
				if(recipient.Recipient.Rows.Count > 0)
				{
					if(phoneOrderID > 0)
					{
						foreach(RecipientDataSet.RecipientRow RecipRow in recipient.Recipient)
						{
							// Each recipient produces one Address, always of shipping type and
							// marked primary.
							Address address = new Address();

							address.AddressType = (int)SaveSaleResp.AddressType.Shipping;
							if(!RecipRow.IsCITYNull())
								address.CityName = RecipRow.CITY;

							if(!RecipRow.IsCOUNTRYNull())
								address.CountryName = RecipRow.COUNTRY;

							// The type code "M" and phoneOrderID together link the address to the
							// saved phoned-in order; the phone below uses the same pair.
							address.IndvOrgTypeCode = "M";						
							address.IndvOrgID =  phoneOrderID;

							if(!RecipRow.IsLATITUDENull())
								address.Latitude = RecipRow.LATITUDE;

							if(!RecipRow.IsLONGITUDENull())
								address.Longitude = RecipRow.LONGITUDE;

							// Only the postal code gets an empty-string default; other address
							// fields that are null in the row are left unset on the Address.
							if(!RecipRow.IsPOSTAL_CODENull())
								address.PostalCode = RecipRow.POSTAL_CODE;
							else 
								address.PostalCode = "";

							address.PrimaryInd = 1;

							if(!RecipRow.IsSTATE_PROVNull())
								address.StateProvinceName = RecipRow.STATE_PROV;

							if(!RecipRow.IsADDRESSNull())
								address.StreetAddress = RecipRow.ADDRESS;

							if(!RecipRow.IsVERIFIED_INDNull())
								address.VerifiedInd = RecipRow.VERIFIED_IND;

							// Address.Save is not given the transaction that SavePhonedInOrder ran
							// on.
							address.Save();


							// A phone record is created only when the recipient row has a PHONE
							// value; otherwise only the address is saved.
							if(!RecipRow.IsPHONENull()){
								CALBETEC.Mercury.Common.Phone phone = new CALBETEC.Mercury.Common.Phone();

								phone.IndvOrgType = "M";
								phone.IndvOrgID = phoneOrderID; 
								phone.PhoneType = (int)SaveSaleResp.PhoneType.Phone;
								phone.PrimaryIndicator = 1;
								phone.PhoneNumber = RecipRow.PHONE;
							
								// Like the address, the phone is saved without the transaction
								// argument.
								phone.Save();
							}
						}
					}
				}

			}
			catch (MercuryException mex)
			{
				// Setting success to false has no effect on the caller, because the exception is
				// rethrown right after logging.
				success = false;
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Save Phoned in order for " + valueList , mex);
				
				throw new MercuryException(
				(MercuryErrorCode)mex.ErrorID, mex);
			}
			catch (Exception e)
			{
				success = false;
                Log.Write(LogLevel.ERROR,
                    "Error occurred attempting to Save Phoned in order for " + valueList , e);

				// Other failures, including a non-numeric scalar in Convert.ToInt32, become
				// MERCURY_RUNTIME_ERROR.
				throw new MercuryException(
					MercuryErrorCode.MERCURY_RUNTIME_ERROR, e);
			}
			// Reached only when nothing threw, so the method returns true or throws.
			return success;
		}
	      
	}
}
