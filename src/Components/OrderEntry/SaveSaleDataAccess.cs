/*
 * Saves order-entry sales and changes their state through stored procedures. SaveSale writes the
 * sale row, then its tickets, then its payments inside one MercuryDataTransaction, and stops at
 * the first step that reports failure. After the commit it runs follow-up procedures outside that
 * transaction: POS house-amount adjustment, credit-card authorization cleanup, closing and
 * completing the sale, and the requires-attention flag. The instance fields hold per-sale state
 * (sale type, change status code, card-processing flags, POS house amount) that SaveSale reads
 * after the saving steps and partly resets at its end. The other public methods each wrap one or a
 * few stored procedure calls with logging, and on failure either rethrow as MercuryException or
 * return false or null.
 */
using System;
using System.Data;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Components;

namespace CALBETEC.Mercury.Components.OrderEntry
{
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        /// <summary>
        /// Sale type IDs, compared against _saleTypID in SaveSale to decide whether a sale is
        /// closed and completed after saving.
        /// </summary>
        private const int SALE_TYPE_CREDIT_MEMO = 1;
        private const int SALE_TYPE_DEBIT_MEMO = 2;
        private const int SALE_TYP_MANUAL_TICKET = 3;
        private const int SALE_TYP_OE = 4;
        private const int SALE_TYP_POS = 5;
        private const int SALE_TYPE_POS_MANUAL_ENTRY = 6;
		private const int SALE_TYPE_PAYMENT = 8;
		private const int SALE_TYPE_POS_PAYMENT = 9;


        /// <summary>
        /// Payment type IDs passed to Validation.GetPaymentChangeStatus to test which kinds of
        /// payment changed on the sale.
        /// </summary>
        private const int PAYMENT_TYP_CREDIT = 2;
        private const int PAYMENT_TYP_HOUSE = 3;
        private const int PAYMENT_TYP_DEBIT = 5;

        /// <summary>
        /// Sale status IDs; ReverseCreditCardsForSale sends SALE_STATUS_INCOMPLETE to
        /// UpdateSaleStatus.
        /// </summary>
        private const int SALE_STATUS_INCOMPLETE = 0;
        private const int SALE_STATUS_PENDING = 1;
        private const int SALE_STATUS_COMPLETE = 2;
        private const int SALE_STATUS_FILED = 3;
        private const int SALE_STATUS_CANCELED = 4;

        private const int DELIV_STATUS_NOT_DELIVERED = 1;
        private const int DELIV_STATUS_DELIVERED = 2;

        private const char REF_TYPE_MSG_TABLE = 'M';
        private const char REF_TYPE_RECIPIANT_TABLE = 'B';

        private const long DELIVERY_ZONE_NA = 1;
        private const long DELIVERY_ZONE_WIRE_OUT = 2;
        private const long DELIVERY_TYPE_CARRY_OUT = 1;
        private const long DELIVERY_TYPE_LOCAL = 2;
        private const long DELIVERY_TYPE_PICKUP  = 3;
        private const long DELIVERY_TYPE_WIRE_OUT  = 4;
        private const long DELIVERY_TYPE_POOL = 5;

        /// <summary>
        /// Numeric message IDs for order-entry validation failures, one per condition named in each
        /// constant.
        /// </summary>
        private const  int IDLS_OE_SALE_AMT_NOT_EQUAL_PAY	         = 22101;   
        private const  int IDLS_OE_CUST_ID_IS_NULL		             = 22102;
        private const  int IDLS_OE_RECIP_ID_IS_NULL		             = 22103;
        private const  int IDLS_OE_RECIP_NAME_IS_NULL	             = 22104;
        private const  int IDLS_OE_RECIP_ADDR_IS_NULL	             = 22105;
        private const  int IDLS_OE_NO_ITEMS_ON_TICKET	             = 22106;
        private const  int IDLS_OE_DELIV_DATE_IS_NULL		         = 22107; 
        private const  int IDLS_OE_WIRE_IN_NO_WIRE_OUT		= 22108; 
        private const  int IDLS_OE_PRIORITY_IS_NULL			        = 22202;  
        private const  int IDLS_OE_FIRST_PRODUCT_IS_NULL    		= 22203;
        private const  int IDLS_OE_SECOND_PRODUCT_IS_NULL   		= 22204;
        private const  int IDLS_OE_WIRE_PRICE_IS_NULL		        = 22205;
        private const  int IDLS_OE_FILLING_FLORIST_IS_NULL  		= 22206;
        private const  int IDLS_OE_WIRE_SERVICE_IS_NULL		= 22207;  
        private const  int IDLS_OE_AUTO_FORWARDING_IS_NULL = 22208;  
        private const  int IDLS_OE_NO_WIRE_OUT                = 22209;
        private const  int IDLS_OE_DELIV_SHOULD_BE_NULL = 22109;
        private const  int IDLS_OE_RECIP_ID_SHOULD_BE_NULL = 22110;  
        private const  int IDLS_OE_RECIP_PHONE_IS_NULL	    = 22200;
        private const  int IDLS_OE_CARD_IS_NULL			            = 22201;

        /// <summary>
        /// Typed null values, for places that need a null of one exact nullable type.
        /// </summary>
        private System.Nullable<int> intNull = null;
        private System.Nullable<short> shortNull = null;
        private System.Nullable<DateTime> dateTimeNull = null;
        private System.Nullable<decimal> decimalNull = null;

        // Sale Save Notes
        private const String ORDER_NOTE_ORIGINAL = "Refund created associated with Sale #{0}/{1} \n {2}";
        /// <summary>
        /// Refund note templates used by RefundSale: {0} is the other sale's ID, {1} the ticket
        /// position, and {2} the current local time.
        /// </summary>
        private const String ORDER_NOTE_REFUND   = "A Refund #{0}/{1} has been created associated with this sale \n {2}";

        /// <summary>
        /// Sale change status code, tested by the Validation helpers after payments are saved;
        /// SaveSale sets it back to 0 only when it returns normally.
        /// </summary>
        private int _saleChangeStatusCode = 0;
        /// <summary>
        /// Sale type of the sale being saved; SaveSale compares it to the SALE_TYPE constants and
        /// resets it to 0 when it returns normally.
        /// </summary>
        private int _saleTypID = 0;
        /// <summary>
        /// Copied into the SaveSaleResp; SaveSale clears it when the sale is not being closed, and
        /// while it is true CompleteSale is skipped.
        /// </summary>
        private bool _isCreditCardProcessingRequired = false;
        private bool _isDebitCardProcessingRequired = false;
        private bool _isGiftCardProcessingRequired = false;
        /// <summary>
        /// When true, SaveSale runs POSAdjustHouseAmt after the commit, passing _origHouseAmt for
        /// comparison against the sale's house account total.
        /// </summary>
        private bool _adjustPOSHouseAmt = false;
        private decimal _origHouseAmt = 0.0M;

        private GetSaleDataAccess _getSaleDataAccess = new GetSaleDataAccess();
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveSaleDataAccess() 
        {
        }

        /// <summary>
        /// Saves the sale, tickets and payments in one transaction and commits it, then closes and
        /// completes the sale when allowed. A failure before the commit rolls everything back; a
        /// failure after it is still thrown, but the saved rows stay. Every exception reaches the
        /// caller as a MercuryException.
        /// </summary>
        public SaveSaleResp SaveSale(SaleDataSet sale, TicketDataSet tickets, ItemDataSet items, PaymentDataSet payments, 
                             RecipientDataSet recipient, WireTicketDataSet wireOutInfo, AnswerDataSet marketingAnswers, CommentsDataSet cardRecipient, PhonedInOrderDataSet phonedInOrder)
        {       
            int saleID = 0;
            // Stays true until the commit, so the catch blocks roll back only work that has not
            // been committed yet.
            bool updateTransaction = true;
            string stmt = string.Empty;
            bool commitTransStatus = false;
            IDbDataParameter[] parms = null;
            SaveSaleResp saveSaleResponse = new SaveSaleResp();

            //Open the Transaction and Set our counter
            MercuryDataTransaction trans = new MercuryDataTransaction(Database);

            try
            {
                // Only these three datasets are checked; the others are passed on as given.
                if(sale == null ||  tickets == null || items == null)
                {
                    throw new Exception("Missing parameter, one of the datasets is null.");
                }

                // Only the first Sale row is used; an empty Sale table throws here and ends up as
                // UNDEFINED_ERROR after a rollback.
                SaleDataSet.SaleRow saleRow = (SaleDataSet.SaleRow)sale.Sale.Rows[0];
                // Process SaleData

                saleID = SaveSale(saleRow, ref tickets, trans);

                // A sale ID of zero or less leaves commitTransStatus false, so tickets and
                // payments are skipped and the check below throws.
                if (saleID > 0)
                {
                    saveSaleResponse.ID = saleID;
                    saveSaleResponse.StoreID = saleRow.STORE_ID;
                    commitTransStatus = true;
                }

                // Each step runs only if every step before it succeeded, so the first false result
                // skips the rest and leads to the rollback.
                if(commitTransStatus == true)
                {
                    //Process Tickets
                    commitTransStatus = SaveTickets(tickets, items, recipient, wireOutInfo, phonedInOrder, trans);
                }

                if(commitTransStatus == true)
                {
                    //Process Payments
                    commitTransStatus = SavePayments(saleRow, payments, trans);
                }

                if(commitTransStatus == false)
                {
                    throw new Exception(string.Format("Unable to save sale ID: {0}", saleID));
                }

                // Card recipients and marketing answers are saved after the checks but before the
                // commit, and are not given the transaction object.
                SaveCardRecipients(cardRecipient);

                SaveMarketingAnswers(marketingAnswers);
               
                Log.Write(LogLevel.DEBUG, string.Format("Commiting Sale transaction for SaleID: {0}", saleID));

                // From here on, a thrown exception no longer rolls back the sale, tickets or
                // payments.
                trans.Commit();
                updateTransaction = false;
                // The following is a so we can auto save a sale for the POS channel
                int posTransID = 0;
                // Errors in this block are logged as warnings and swallowed; posTransID then stays
                // 0 and is still passed to CloseSale and the response.
                if(_adjustPOSHouseAmt)
                {
                    try
                    {
                        //Execute the POSAdjustHouseAmt stored procedure.  This SP checks the origHouseAmt against the house account total for this sale
                        //and creates negative PayXXX records if necessary.  We are not concerned if we have problems here since the
                        //results don't actually matter.
                        Log.Write(LogLevel.DEBUG, "Start Stored Procedure: POSAdjustHouseAmt");
                        parms = new IDbDataParameter[2];
                        parms[0] = DataAccess.CreateParameter(Database, "@saleID", saleID);
                        parms[1] = DataAccess.CreateParameter(Database, "@origHouseAmt", _origHouseAmt);
                       
                        // The procedure's scalar result is cast to int; a null result throws, and
                        // that lands in the warning handler below.
                        posTransID = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure,"POSAdjustHouseAmt", parms);
        
                        Log.Write(LogLevel.DEBUG, "End Stored Procedure: POSAdjustHouseAmt");
                    }
                    catch(MercuryException me)
                    {
                        Log.Write(LogLevel.WARN, string.Format("Not executing POSAdjustHouseAmt: {0}", me.Message));
                    }
                    catch(Exception e)
                    {
                        Log.Write(LogLevel.WARN, string.Format("Not executing POSAdjustHouseAmt: {0}", e.Message));
                    }                     
                }
				
				saveSaleResponse.POSTransactionID = posTransID;
                // When the change status code shows that credit payments changed, the sale's
                // stored credit-card authorizations are deleted.
                if(Validation.GetAnyPaymentsChangeStatus(_saleChangeStatusCode))
                {
                    if(Validation.GetPaymentChangeStatus(_saleChangeStatusCode, PAYMENT_TYP_CREDIT))
                    {
                        Log.Write(LogLevel.DEBUG, "Start Stored Procedure: DeleteCCAuthForPayments");
                        parms = new IDbDataParameter[1];
                        parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
                        DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "DeleteCCAuthForPayments", parms);
                        Log.Write(LogLevel.DEBUG, "End Stored Procedure: DeleteCCAutForPayments");
                    }
                }
                

				// A null COMPLETING_ORDER_IND counts as completing, so the sale is closed unless
				// the flag is explicitly false.
				bool isCompleteSaleCalled = false;
				bool isCompleting = true;
				if (!saleRow.IsCOMPLETING_ORDER_INDNull())
				{
				  isCompleting = Convert.ToBoolean(saleRow.COMPLETING_ORDER_IND);
				}
				bool isCCPending = false;

                // POS manual-entry sales are never closed here. On the else path both card flags
                // are cleared, so the response reports no card processing for a sale that stays
                // open.
                if (isCompleting && (_saleTypID !=SALE_TYPE_POS_MANUAL_ENTRY)) // tells us we're closing the sale!
                {

					// CloseSale's result decides whether completion can be attempted below.
					isCompleteSaleCalled = CloseSale(saleID, _saleTypID,posTransID);
					if (isCompleteSaleCalled) // successful:
					{
				        Log.Write(LogLevel.DEBUG, "Start Stored Procedure: CheckForPendingGiftCards");
						parms = new IDbDataParameter[1];
						parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
						// A count above zero means gift cards still await processing, which blocks
						// CompleteSale.
						int pendingGc = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "CheckForPendingGiftCards", parms);
						Log.Write(LogLevel.DEBUG, "End Stored Procedure: CheckForPendingGiftCards");

						if (pendingGc > 0) 
						{
							isCCPending=true;
						}
					}
                }
                else
                {
                    _isCreditCardProcessingRequired = false;
                    _isDebitCardProcessingRequired = false;
                }
                
                // Payment sale types are not completed here
                if (isCompleteSaleCalled && !_isCreditCardProcessingRequired && !_isDebitCardProcessingRequired && !isCCPending && _saleTypID != SALE_TYPE_PAYMENT && _saleTypID!=SALE_TYPE_POS_PAYMENT)
                {
                    isCompleteSaleCalled = CompleteSale(saleRow,
													    tickets, wireOutInfo, recipient, payments, ref saveSaleResponse);
                }
                else
                {
                    saveSaleResponse.Response = 0;
                }

				
				// Runs on every path that reaches this point, completed or not. It uses saleRow.ID
				// rather than the saleID returned by the save.
				Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SetRequiresAttentionForSale");
				IDbDataParameter[] parms2 = new IDbDataParameter[1];
				parms2[0] = DataAccess.CreateParameter(Database,"@saleID", saleRow.ID) ;
				DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SetRequiresAttentionForSale", parms2);
				Log.Write(LogLevel.DEBUG, "End Stored Procedure: SetRequiresAttentionForSale");
            }

            catch(MercuryException e)
            {
                // Mercury errors keep their error ID when rethrown; other exceptions below are
                // wrapped as UNDEFINED_ERROR.
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Save a sale. Rolling Back Transaction." ,e);
                if(updateTransaction)
                {
                    trans.Rollback();
                }
                throw new MercuryException((MercuryErrorCode)e.ErrorID, e);
            }
            catch(Exception e)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Save a sale. Rolling Back Transaction", e);
                if(updateTransaction)
                {
                    trans.Rollback();
                }
                throw new MercuryException(GeneralErrorCode.UNDEFINED_ERROR, e);       
            }
            // Reached only without an exception; it copies the card flags and resets the per-sale
            // state for the next call on this instance.
            saveSaleResponse.isCreditCardProcessingRequired = _isCreditCardProcessingRequired;
            saveSaleResponse.isDebitCardProcessingRequired = _isDebitCardProcessingRequired;
            _saleChangeStatusCode = 0;
            _saleTypID = 0;
            return saveSaleResponse;
        }

        /// <summary>
        /// Returns the next counter value for the table, or -1 when the name is empty or the lookup
        /// throws; errors are logged, not rethrown.
        /// </summary>
        public int GetNewID(string tableName)
        {
            Log.Write(LogLevel.DEBUG, "Calling GetNewID");

            int retID = -1;
            try
            {
                // A null name passes this check and goes on to GetNextCounter.
                if(tableName != string.Empty)
                {
                    retID =  DataAccess.GetNextCounter(tableName);
                }
            }
            catch(MercuryException e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get a new id for table: {0}", tableName), e);
            }
            catch(Exception e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get a new id for table: {0}", tableName), e);
            }
            Log.Write(LogLevel.DEBUG, string.Format("Call to GetNewID finished, returning ID: {0} for table: {1}", retID.ToString(), tableName ));

            return retID;
        }

        // if this method fails, a MercuryException is thrown, return false always.
        public bool CancelSale(int saleID, int posInd, int sessionID, int terminalID, int deleteRecMsg)
        {
            bool IsCanceled = false;
            try
            {
                Log.Write(LogLevel.DEBUG,
                    string.Format("Canceling Sale for sale: {0}, posInd: {1}, session: {2}, terminal: {3}",
                    saleID.ToString(), posInd.ToString(), sessionID.ToString(), terminalID.ToString()));

                // A zero or negative ID throws a plain Exception, which reaches the caller as
                // UNDEFINED_ERROR.
                if(saleID <= 0)
                {
                    throw new Exception("Invalid Sale ID. (less than zero)");
                }

                int scalar = 0;
                IDbDataParameter[] parms1 = null;

                //Execute the SaleChangeStatus stored procedure.  This SP checks the saleId to determine if the sale is cancelable, culminating into a status code
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SaleChangeStatus");
                parms1 = new IDbDataParameter[4];
                parms1[0] = DataAccess.CreateParameter(Database, "@saleID", saleID);
                parms1[1] = DataAccess.CreateParameter(Database, "@posInd", posInd);
                parms1[2] = DataAccess.CreateParameter(Database, "@posTerminalID", terminalID);
                parms1[3] = DataAccess.CreateParameter(Database, "@posSessionID", sessionID);
                // The POS indicator, terminal and session are passed so the procedure can judge
                // cancelability for that POS context.
                scalar = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaleChangeStatus", parms1);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: SaleChangeStatus");

                if(Validation.GetSaleCancelStatus(scalar))
                {
                    IDbDataParameter[] parms2 = null;
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: CancelSale");
                    parms2 = new IDbDataParameter[2];
                    parms2[0] = DataAccess.CreateParameter(Database, "@saleID", saleID);
                    parms2[1] = DataAccess.CreateParameter(Database, "@deleteRecMsg", deleteRecMsg);
                    DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "CancelSale", parms2);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: CancelSale");

                    
                    // nudge the CommPool2
                    Registration reg  = new Registration();
                    // CommPool2 is nudged only when the "Credit Card" feature is licensed.
                    if (reg.IsLicensed("Credit Card"))
                    {
                       NudgeUtil.NudgeCommPool2(CP2NudgeType.SECONDTRY);
                    }
                    
                    IsCanceled = true;
                }
                else
                {
                    Log.Write(LogLevel.INFO, string.Format("Unable to cancel Sale {0}, Sale Change Status Code {1} does not allow cancel.",
                        saleID.ToString(), scalar.ToString()));
                    IsCanceled = false;
                }
            }
            catch(MercuryException e)
            {
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to Cancel Sale for sale: {0}, posInd: {1}, session: {2}, terminal: {3}",
                    saleID.ToString(), posInd.ToString(), sessionID.ToString(), terminalID.ToString()), e);

                throw new MercuryException((MercuryErrorCode)e.ErrorID, e);
            }
            catch(Exception e)
            {
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to Cancel Sale for sale: {0}, posInd: {1}, session: {2}, terminal: {3}",
                    saleID.ToString(), posInd.ToString(), sessionID.ToString(), terminalID.ToString()), e);               

                throw new MercuryException(GeneralErrorCode.UNDEFINED_ERROR, e);       
            }

            return IsCanceled;
        }

        /// <summary>
        /// Reverses the sale's credit-card authorizations, sets the sale back to incomplete, and
        /// flags it for attention, in that order. The calls run without a shared transaction
        /// object, and any error stops the remaining steps and returns false instead of throwing.
        /// </summary>
        public bool ReverseCreditCardsForSale(int saleID)
        {
            bool updateSucceeded = true;
            try
            {
                Log.Write(LogLevel.DEBUG, string.Format("Reversing Credit Cards for Sale : {0}", saleID.ToString()));

                if(saleID <= 0)
                {
                    throw new Exception("Invalid Sale ID. (less than zero)");
                }
                IDbDataParameter[] parms = null;

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: ReverseSaleCCAuth");
                parms = new IDbDataParameter[1];
                parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "ReverseSaleCCAuth", parms);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: ReverseSaleCCAuth");

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateSaleStatus");
                parms = new IDbDataParameter[2];
                parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
                // SALE_STATUS_INCOMPLETE (0) reopens the sale after its authorizations are
                // reversed.
                parms[1] = DataAccess.CreateParameter(Database,"@saleStatusID", SALE_STATUS_INCOMPLETE);
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "UpdateSaleStatus", parms);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateSaleStatus");

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SetRequiresAttentionForSale");
                parms = new IDbDataParameter[1];
                parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SetRequiresAttentionForSale", parms);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: SetRequiresAttentionForSale");
              
                
                // nudge the CommPool2
                Registration reg  = new Registration();
                // As in CancelSale, CommPool2 is nudged only when credit card processing is
                // licensed.
                if (reg.IsLicensed("Credit Card"))
                {
                   NudgeUtil.NudgeCommPool2(CP2NudgeType.SECONDTRY);
                }

            }
            catch(MercuryException e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Reverse Credit Cards for sale: {0}", saleID.ToString()), e); 
                updateSucceeded = false;
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Reverse Credit Cards for sale: {0}", saleID.ToString()), e); 
                updateSucceeded = false;
            }   
        
            return updateSucceeded;
        }

        /// <summary>
        /// Loads the sale's gift card rows into a new GiftCardsDataset. Returns null for a zero or
        /// negative ID or when the procedure fails; errors are logged, not thrown.
        /// </summary>
        public GiftCardsDataset GetGiftCardInfo(int saleID)
        {
            GiftCardsDataset dataSet = null;
            try
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Unprocessedd Gift Cards for Sale : {0}", saleID.ToString()));

                if(saleID <= 0)
                {
                    throw new Exception("Invalid Sale ID. (less than zero)");
                }
                IDbDataParameter[] parms = null;

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetGiftCardInfo");
                parms = new IDbDataParameter[1];
                parms[0] = DataAccess.CreateParameter(Database,"@saleID", saleID) ;
                dataSet = (GiftCardsDataset)DataAccess.ExecuteDataset( 
                                                     Database, 
                                                     CommandType.StoredProcedure, 
                                                     "GetGiftCardInfo", 
                                                     new GiftCardsDataset(),
                                                     parms);
				
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetGiftCardInfo");
            }
            catch(MercuryException e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to get unprocessed Gift Cards for sale: {0}", 
                                                      saleID.ToString()), e); 
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to get unprocessed Gift Cards for sale: {0}",
                                                      saleID.ToString()), e); 
            }   
        
            return dataSet;
        }

        /// <summary>
        /// Deletes each ticket with its own DeleteTicket call and adds up the returned values;
        /// success means that sum is 0. An empty array gives true; a null array or any exception
        /// gives false. Tickets deleted before an exception stay deleted.
        /// </summary>
        public bool DeleteTickets(int[] ticketIDs)
        {
            bool deleteTicketSucceeded = false;
            int ticketID = 0;
            try
            {
                int scalar = 0;
                foreach(int id in ticketIDs)
                {
                    // Kept outside the loop so the catch block can log the ticket that failed.
                    ticketID = id;
                    Log.Write(LogLevel.INFO, string.Format("Deleting ticketID {0}", ticketID));

                    IDbDataParameter[] parms1 = null;
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: DeleteTicket");
                    parms1 = new IDbDataParameter[1];
                    parms1[0] = DataAccess.CreateParameter(Database,"@ticketID", ticketID) ;
                    scalar += (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "DeleteTicket", parms1);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: DeleteTicket");
                }

                if(scalar == 0)
                {
                    deleteTicketSucceeded = true;
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to delete ticket: {0}", ticketID), e); 
                deleteTicketSucceeded = false;
            }   
        
            return deleteTicketSucceeded;
        }

        /// <summary>
        /// Refunds each ticket in its own transaction, pairing ticketIDs[i] with
        /// ticketPositions[i]. A positions array shorter than ticketIDs throws once the index
        /// passes its end. Tickets committed before an exception stay refunded, and the method
        /// returns false.
        /// </summary>
        public bool RefundSale(int originalSaleID, int refundSaleID, int[] ticketIDs, int[] ticketPositions)
        {
            bool refundSucceeded = true;
            string ticketInfo = string.Empty;
			MercuryDataTransaction trans = null;

            try
            {
                int scalar = 0;
                // find the ticket in the array that matches positions and refund that ticket         
		        for(int i=0; i < ticketIDs.Length; i++)
                {
                    int ticketID = ticketIDs[i];
                    int position = ticketPositions[i];
                    // Two notes are built per ticket: one pointing from the original sale to the
                    // refund and one pointing back from the refund, each tagged with the ticket
                    // position and the current time.
                    string originalSaleNote = string.Format(ORDER_NOTE_ORIGINAL, originalSaleID, position, DateTime.Now);
                    string refundSaleNote = string.Format(ORDER_NOTE_REFUND, refundSaleID, position, DateTime.Now);

                    ticketInfo = string.Format("OriginalSaleID: {0}, RefundSaleID: {1}, TicketID: {2}, Position: {3}", 
                        originalSaleID, refundSaleID, ticketID, position);

                    Log.Write(LogLevel.INFO, "Refund for " + ticketInfo);

                    IDbDataParameter[] parms1 = null;

				    trans = DataAccess.CreateTransaction(Database);
				
				
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateSaleTicketRefundStatus");
                    parms1 = new IDbDataParameter[6];
                    parms1[0] = DataAccess.CreateParameter(Database, "@text1", originalSaleNote) ;
                    parms1[1] = DataAccess.CreateParameter(Database,"@text2", refundSaleNote);
                    parms1[2] = DataAccess.CreateParameter(Database, "@NewSaleID", refundSaleID) ;
                    parms1[3] = DataAccess.CreateParameter(Database, "@ticketid", ticketID) ;
                    parms1[4] = DataAccess.CreateParameter(Database, "@OrigSaleID", originalSaleID) ;
                    parms1[5] = DataAccess.CreateParameter(Database, "@CurTickPos", position);
					// scalar starts at 0 and keeps the smallest result, so positive results never
					// raise it. For example, results 0, -1, 0 leave -1, which returns false.
					scalar = Math.Min(scalar, (int)DataAccess.ExecuteScalar(trans, CommandType.StoredProcedure, "UpdateSaleTicketRefundStatus", parms1));
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateSaleTicketRefundStatus");

				
				    // The commit happens per ticket, so a later failure rolls back only the
				    // current ticket's transaction.
				    trans.Commit();
                }

                // Only a minimum of exactly -1 marks the refund as failed.
                if(scalar == -1)
                {
                    refundSucceeded = false;
                }
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Refund ticket for: " + ticketInfo, e); 
                if (trans != null)
                {
                    trans.Rollback();
                }
                refundSucceeded = false;
            }   
			

            return refundSucceeded;
        }

        /// <summary>
        /// Sets the filling florist for the ticket's message table entry. It returns true on
        /// success; on failure it throws a MercuryException rather than returning false.
        /// </summary>
        public bool UpdateMsgTableTicketID(int ticketID, string fillingFlorist)
        {
            bool IsUpdated = false;
            try
            {
                Log.Write(LogLevel.INFO, 
                    string.Format("Update the Messsage Table with FillingFlorist: {0} for TicketID: {1}",
                                      fillingFlorist, ticketID));

                IDbDataParameter[] parms1 = null;
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateMsgTableTicketID");
                parms1 = new IDbDataParameter[2];
                parms1[0] = DataAccess.CreateParameter(Database,"@ticketID", ticketID) ;
                parms1[1] = DataAccess.CreateParameter(Database,"@fillingFlorist", fillingFlorist);
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "UpdateMsgTableTicketID", parms1);
              	Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateMsgTableTicketID");

                IsUpdated = true;
            }
            catch(MercuryException e)
            {
                Log.Write(LogLevel.ERROR, 
                    string.Format("Error updating the Messsage Table with FillingFlorist: {0} for TicketID: {1}",
                                      fillingFlorist, ticketID), e); 
                throw new MercuryException((MercuryErrorCode)e.ErrorID, e);
            }
            catch(Exception e)
            {
                Log.Write(LogLevel.ERROR, 
                    string.Format("Error updating the Messsage Table with FillingFlorist: {0} for TicketID: {1}",
                                      fillingFlorist, ticketID), e); 
                throw new MercuryException(GeneralErrorCode.UNDEFINED_ERROR, e);       
            }
            return IsUpdated;
        }
    }
}
