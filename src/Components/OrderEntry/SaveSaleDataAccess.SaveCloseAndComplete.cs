/*
 * Saves, closes and completes sales in the database for order entry and point of sale. SaveSale
 * checks an incoming sale row against any stored row, applies status, customer and sale type
 * rules, writes it through SaleInsertUpdate inside the caller's transaction, and then keeps the
 * ordered-by, invoice-address and note records in step. CloseSale runs the totalling and
 * verification stored procedures in a transaction of its own, turns the verification code into a
 * closed flag, commits, and then may nudge a local delivery service. PostProcessingCheck reads a
 * sale's credit card status, and the public CompleteSale gathers a stored sale's tickets,
 * payments, wire-out and recipient data, passes them to another CompleteSale overload, and then
 * flags the sale as requiring attention. SaveSale also stores its change status, sale type and
 * house-account results in instance fields rather than returning them, so calls on one instance
 * are not independent.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.Nudge;

namespace CALBETEC.Mercury.Components.OrderEntry
{
    /// <summary>
    /// Component that handles save sales transactions in the Component.
    /// </summary>
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        #region Public Methods

        /// <summary>
        /// This procedure will save or update a sale/ticket/payment from the PAS (order entry). 
        /// If the sale is not found in the database, it will be saved.
        /// If the sale is alredy in the system, it will be updated.
        /// This is part of an effort to handle POS Manual Entry which will not permit the creation of
        /// a sales header until someone attempts to pay for the sale with credit card or cash.
        /// This concept is very similar to an open window in the PAS.
        /// </summary>
        /// <param name="sale">The Sale object being saved</param>
        /// <param name="tickets">The Ticket objects in the sale</param>
        /// <param name="transaction">The transaction the sale is saved in</param>
        /// <returns>The sale ID of the Sale just saved.</returns>
        private int SaveSale(SaleDataSet.SaleRow sale, ref TicketDataSet tickets, MercuryDataTransaction transaction)
        {
            // Stays -1 only until SaleInsertUpdate returns; every failure path below rethrows, so
            // a caller gets either the procedure's result or an exception.
            int saleID = -1;
            bool saleFound = false;
            SaleDataSet results = null;
            SaleDataSet.SaleRow dbSaleRow = null;
            IDbDataParameter[] parameters = null;
            // Null POS columns fall back to 0, so GetSaleChangeStatus always receives numbers. A
            // posInd of 0 also decides later whether the house-account check runs.
            int posInd = 0;
            int posTerminalID = 0;
            int posSessionID = 0;

            try
            {
                Log.Write(LogLevel.DEBUG, "Saving or Updating Sale ID: {0}",sale.ID);

                //get the sale's change status
                if (sale.ID <= 0)
                    throw new Exception("Attempting to save a sale without a valid Sale ID.");
                
                // The caller must already have given the sale a positive ID, because this method
                // only allocates one on the POS path. An empty result means the sale will be
                // inserted; a row means an update, and that stored row is kept in dbSaleRow for
                // the comparisons below.
                results = _getSaleDataAccess.GetSale(sale.ID);

                if (results.Sale.Rows.Count > 0)
                {
                    dbSaleRow = (SaleDataSet.SaleRow)results.Sale.Rows[0];
                    saleFound = true;
                }

                if (!sale.IsPOS_INDNull())
                    posInd = sale.POS_IND;
                if (!sale.IsPOS_TERMINAL_IDNull())
                    posTerminalID = sale.POS_TERMINAL_ID;
                if (!sale.IsPOS_SESSION_IDNull())
                    posSessionID = sale.POS_SESSION_ID;

                // The status code is kept in a field and is later decoded by the Validation
                // helpers to decide which payment changes are allowed.
                _saleChangeStatusCode = _getSaleDataAccess.GetSaleChangeStatus(sale.ID, posInd, posTerminalID, posSessionID);

                _saleTypID = sale.SALE_TYP_ID;

                // Customer rules: a positive CUST_ID must load, a zero or negative one is accepted
                // only for POS sales, where it is set to null so the insert passes intNull, and
                // any other sale type without a customer is rejected. For example, CUST_ID 0 on a
                // POS sale is stored as null, but the same value on a phone sale throws.
                if (sale.CUST_ID > 0)
                {	// hold on to the sale customer ID-old version couldn't verify customer existence before creating sale
                    bool validCustomer = false;
                    try
                    {
                        CustomerInfo customerInfo = new CustomerInfo();
                        validCustomer = customerInfo.LoadCustomerByID(sale.CUST_ID);
                    }
                    catch (MercuryException ex)
                    {
                        Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to verify existence of customer ID: {0}", sale.CUST_ID), ex);
                        // The original MercuryException is kept only in the log. The plain
                        // Exception thrown here is caught by the outer handler and rewrapped as
                        // GENERAL_ERROR.
                        throw new Exception("Unable to validate existence of customer while saving a sale.");
                    }
                    if (!validCustomer)
                    {
                        throw new Exception(string.Format("Attempting to save a sale with an invalid customer ID: {0}", sale.CUST_ID));
                    }
                }
                else if (_saleTypID == Convert.ToInt16(SaleTypeId.POS))
                {
                    sale.SetCUST_IDNull();
                }
                else
                {
                    throw new Exception("Attempting to save a sale without a customer.");
                }

                // A clerk is required because CLERK_ID is passed to SaleInsertUpdate
                // unconditionally, and reading a null typed-dataset column would throw instead.
                if (sale.IsCLERK_IDNull())
                    throw new Exception("Attempting to save a sale without an employee.");

                if (saleFound)
                {	// update existing
                    // Can't store payments if sale is not incomplete or is in a state that can't accept any payments
                    if (_saleTypID == (Convert.ToInt16(SaleTypeId.CCPayment)) || (_saleTypID == (Convert.ToInt16(SaleTypeId.HouseAccountPayment))))
                    {
                        // For an existing payment sale, the save is refused only when both
                        // conditions hold: the stored status is not INCOMPLETE, and the Validation
                        // helper returns true for the change status code.
                        if (dbSaleRow.SALE_STATUS_ID != (Convert.ToInt16(SaleStatusId.INCOMPLETE)) && Validation.GetAnyPaymentsChangeStatus(_saleChangeStatusCode)) 
                        {
                            throw new Exception("Attempting to save a payment that is not incomplete or cannot accept any payment changes.");
                        }

                        // Check if the sale already as an active payment, i.e. if the sale
                        // was already paid and the payment isn't reversed
                        string paySQL = "SELECT COUNT(TICKET_ID) FROM [CALBETEC].[TICKET_PAYMENT_XREF] WHERE SALE_ID=@saleID";
                        parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", sale.ID) };
                        // Any cross-reference row for this sale counts as an existing payment and
                        // blocks the update. This count runs on SQLServerDatabase, outside the
                        // passed transaction.
                        int paidSaleCount = (int)DataAccess.ExecuteScalar(DataAccess.SQLServerDatabase, System.Data.CommandType.Text, paySQL, parameters);
                        
                        // Can't proceed if the sale has an active payment.
                        if(paidSaleCount > 0)
                        {
                            throw new Exception("Cannot update payment because the status is not complete or the payment items cannot be modified.");
                        }
                    }
                    else
                    {
                        // Existing non-payment sales are forced to COMPLETE when they are POS, and
                        // their previous totals are backed out inside the transaction before the
                        // row is rewritten.
                        if (_saleTypID == Convert.ToInt16(SaleTypeId.POS))
                        {
                            sale.SALE_STATUS_ID = Convert.ToInt16(SaleStatusId.COMPLETE);
                        }
                        Log.Write(LogLevel.DEBUG, "Start Stored Procedure: BackoutSaleTotals");
                        parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", sale.ID) };
                        DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "BackoutSaleTotals", parameters);
                        Log.Write(LogLevel.DEBUG, "End Stored Procedure: BackoutSaleTotals");
                    }

                    // Runs only for non-POS sales (posInd 0) when both Validation checks return
                    // true. It reads the house-account amount and the total payment amount from
                    // the first row of the first table. If they are equal, for example 50.00 and
                    // 50.00, _adjustPOSHouseAmt is set; if they differ, for example 30.00 against
                    // 50.00, the flag is left as it was, because it is never reset here.
                    if (Validation.GetPaymentTypeChangeStatus(_saleChangeStatusCode) && Validation.GetPaymentChangeStatus(_saleChangeStatusCode,(int)PaymentMethodType.HouseAccount) && posInd == 0)
                    {
                        decimal payAmt = new decimal(0.0);
                        Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetPaymentAmtByType");
                        parameters = new[] { 
                            DataAccess.CreateParameter(Database, "@saleID", sale.ID),
                            DataAccess.CreateParameter(Database, "@paymentTypeID", (int)PaymentMethodType.HouseAccount)};
                        DataSet paymentAmts = DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetPaymentAmtByType", parameters);
                        Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetPaymentAmtByType");
                        // The procedure is expected to return at least one row. An empty table
                        // would throw here, and the failure would surface as GENERAL_ERROR.
                        _origHouseAmt = Convert.ToDecimal(paymentAmts.Tables[0].Rows[0]["PAYMENT_AMT"]);
                        payAmt = Convert.ToDecimal(paymentAmts.Tables[0].Rows[0]["TOTAL_PAYMENT_AMT"]);
                        if (_origHouseAmt == payAmt)
                        {
                            _adjustPOSHouseAmt = true;
                        }
                    }

                    //Ensure the original sale type remains if it was POSManualOverRidden (even if it was changed by the request)
                    if (dbSaleRow.SALE_TYP_ID == Convert.ToInt16(SaleTypeId.POSManualOverRidden)
                        && dbSaleRow.SALE_STATUS_ID != Convert.ToInt16(SaleStatusId.CREDITCARD_CAPTURED))
                        sale.SALE_TYP_ID = dbSaleRow.SALE_TYP_ID;

                    // A stored POSManualOverRidden sale always keeps its stored store. The step
                    // just above keeps its stored sale type only while the stored status is not
                    // CREDITCARD_CAPTURED, so a request cannot change either of them away from the
                    // database values.
                    if (dbSaleRow.SALE_TYP_ID == Convert.ToInt16(SaleTypeId.POSManualOverRidden))
                        sale.STORE_ID = dbSaleRow.STORE_ID;

                    //have this, in case we have multiple export batches in play
                    if (!dbSaleRow.IsGL_EXPORT_IDNull() && dbSaleRow.GL_EXPORT_ID != 0)
                        sale.GL_EXPORT_ID = dbSaleRow.GL_EXPORT_ID;

                    // this needs to happen because if the client changes the customer, we no longer know the ORIGINAL customer
                    if (!dbSaleRow.IsCUST_IDNull() && !sale.IsCUST_IDNull() && dbSaleRow.CUST_ID != sale.CUST_ID)
                    {
                        //have to update the tickets as well as the sale
                        foreach (TicketDataSet.TicketRow ticket in tickets.Ticket)
                        {
                            // Applies only when both the stored customer and the incoming customer
                            // are non-null and differ. Every ticket in the set is moved to the new
                            // customer so the tickets and the sale row agree.
                            ticket.CUST_ID = sale.CUST_ID;
                        }
                    }
                }
                else
                {	// insert new
                    // POS manual entry is only created when
                    // the order is paid in full - so make sure 
                    // we mark the status as complete if needed.
                    if (_saleTypID == Convert.ToInt16(SaleTypeId.POS))
                    {
                        // A new POS sale is written as COMPLETE, and any other new sale type
                        // starts as CREDITCARD_CAPTURED; the incoming SALE_STATUS_ID is
                        // overwritten in both cases.
                        sale.SALE_STATUS_ID = Convert.ToInt16(SaleStatusId.COMPLETE);
                    }
                    else
                    {
						sale.SALE_STATUS_ID = Convert.ToInt16(SaleStatusId.CREDITCARD_CAPTURED);
                    }

                    sale.TIMES_PRINTED = 0;
                }

                // The tax columns are passed straight to SaleInsertUpdate, so nulls are replaced
                // with zero first, and reading them later will not throw.
                if (sale.IsTAX_1_AMTNull())
                    sale.TAX_1_AMT = new decimal(0.0);
                if (sale.IsTAX_2_AMTNull())
                    sale.TAX_2_AMT = new decimal(0.0);

                //POS Manual Entry needs to always delete the sale and start over.
                if (saleFound && _saleTypID == Convert.ToInt16(SaleTypeId.POS))
                {
                    // An existing POS sale is deleted and re-created instead of updated. It gets a
                    // fresh ID from GetNewID, and saleFound is cleared, so SaleInsertUpdate
                    // receives @updateInd 0 and the comment and note removal steps below are
                    // skipped. For example, stored sale 100 is deleted, the sale row takes the
                    // next allocated SALE ID, and each ticket's SALE_ID follows it.
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: DeleteSale - Processing POS Manual Entry Sale");
                    parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", sale.ID) };
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "DeleteSale", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: DeleteSale");

                    sale.ID = GetNewID("SALE");
                    saleFound = false;

                    //Update the ticket array so they point to the correct ID
                    foreach (TicketDataSet.TicketRow row in tickets.Ticket)
                    {
                        // The ticket rows are changed in place, so the caller's TicketDataSet also
                        // points at the new sale ID after this method returns.
                        row.SALE_ID = sale.ID;
                    }
                }

                //Save Sale
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SaleInsertUpdate");
                // Nullable columns go through as intNull or shortNull when the row holds null.
                // @updateInd is 1 for an update of a found sale and 0 for an insert, which
                // includes the re-created POS sale.
                parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", sale.ID),
                                     DataAccess.CreateParameter(Database, "@custID", sale.IsCUST_IDNull() ? intNull : sale.CUST_ID),
                                     DataAccess.CreateParameter(Database, "@clerkID", sale.CLERK_ID),
                                     DataAccess.CreateParameter(Database, "@storeID", sale.STORE_ID),
                                     DataAccess.CreateParameter(Database, "@saleDate", sale.SALE_DATE),
                                     DataAccess.CreateParameter(Database, "@saleDuration", sale.SALE_DURATION),
                                     DataAccess.CreateParameter(Database, "@taxAmt", sale.TAX_AMT),
                                     DataAccess.CreateParameter(Database, "@saleAmt", sale.SALE_AMT),
                                     DataAccess.CreateParameter(Database, "@displayable", sale.DISPLAYABLE),
                                     DataAccess.CreateParameter(Database, "@timesPrinted", sale.TIMES_PRINTED),
                                     DataAccess.CreateParameter(Database, "@printerID", sale.IsPRINTER_IDNull() ? intNull : sale.PRINTER_ID),
                                     DataAccess.CreateParameter(Database, "@trayID", sale.IsTRAY_IDNull() ? intNull : sale.TRAY_ID),
                                     DataAccess.CreateParameter(Database, "@tax1Amt", sale.TAX_1_AMT),
                                     DataAccess.CreateParameter(Database, "@tax2Amt", sale.TAX_2_AMT),
                                     DataAccess.CreateParameter(Database, "@cardholderPresentInd", sale.IsCARDHOLDER_PRESENT_INDNull() ? shortNull : sale.CARDHOLDER_PRESENT_IND),
                                     DataAccess.CreateParameter(Database, "@saleTypID", sale.SALE_TYP_ID),
                                     DataAccess.CreateParameter(Database, "@saleStatusID", sale.SALE_STATUS_ID),
                                     DataAccess.CreateParameter(Database, "@houseCreditInd", sale.HOUSE_CREDIT_IND),
                                     DataAccess.CreateParameter(Database, "@referralTypID", sale.IsREFERRAL_TYP_IDNull() ? intNull : sale.REFERRAL_TYP_ID),
                                     DataAccess.CreateParameter(Database, "@codInd", sale.IsCOD_INDNull() ? shortNull : sale.COD_IND),
                                     DataAccess.CreateParameter(Database, "@updateInd", saleFound ? 1 : 0)
                };
                // The procedure's scalar result is cast to int and becomes the method's return
                // value; a null or non-integer result throws and is rewrapped below.
                saleID = (int)DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "SaleInsertUpdate", parameters);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: SaleInsertUpdate");

                //Save sale COMMENTS to COMMENT table
                if (!sale.IsORDERED_BYNull() && sale.ORDERED_BY != string.Empty)
                {
                    // A non-empty ordered-by value is saved as a comment, and a non-positive
                    // comment ID fails the whole save. When the value is null or empty, an
                    // existing sale has its prior comment removed, while a new sale has nothing to
                    // remove.
                    int commentID = SaveComment(sale.ID, "X", "ORDBY", sale.ORDERED_BY);
                    if (commentID <= 0)
                        throw new Exception(string.Format("Unable To Save Comment for sale ID: {0}", sale.ID));
                }
                else
                {
                    if (saleFound)
                    {
                        if (!RemoveComment(sale.ID, "X", "ORDBY"))
                            throw new Exception(string.Format("Unable To Remove Comment for sale ID: {0}", sale.ID));
                    }
                }

                if (!sale.IsINVOICE_ADDRNull() && sale.INVOICE_ADDR != string.Empty)
                {
                    // Unlike the ordered-by comment, the returned ID is not inspected here; only
                    // the removal path for an existing sale can fail the save.
                    SaveComment(sale.ID, "X", "INVO", sale.INVOICE_ADDR);
                }
                else
                {
                    if (saleFound)
                    {
                        if (!RemoveComment(sale.ID, "X", "INVO"))
                            throw new Exception(string.Format("Unable to Remove Comment for sale ID: {0}", sale.ID));
                    }
                }

                if (!sale.IsNOTENull())
                {
                    // Any non-null note is saved, including an empty string. Only a negative ID
                    // counts as failure, so 0 is accepted here, whereas the ordered-by check above
                    // rejects it.
                    int noteID = SaveNote(sale.ID,"X",sale.NOTE);
                    if (noteID < 0)
                        throw new Exception(string.Format("Unable to Save Note for sale ID: {0}", sale.ID));
                }
                else
                {
					if (saleFound)
					{
						if (!RemoveNote(sale.ID, "X"))
							throw new Exception(string.Format("Unable to Delete prior Note for sale ID: {0}", sale.ID));
					}
				}
            }
            catch (MercuryException ex)
            {
                // A MercuryException is rewrapped with its own error code, and any other exception
                // becomes GENERAL_ERROR. No rollback happens in this method because the caller
                // owns the transaction.
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Save or Update Sale ID: {0}", sale.ID), ex);
                throw new MercuryException((MercuryErrorCode)ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Save or Update Sale ID: {0}", sale.ID), ex);
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, ex);
            }
            return saleID;
        }
        
        /// <summary>
        /// This procedure will close a sale/ticket/payment that resides in the database.
        /// This is done by validating prerequesite information and setting the appropriate tables.
        /// </summary>
        /// <param name="saleID">A unique identifier to the sale object.</param>
        /// <returns>A bool value that is True if the sale is closed or False if the sale was not closed.</returns>
        private bool CloseSale(int saleID, int saleTypID, int posTransactionID)
        {
            // Closes a stored sale: totals it, verifies it, and reports whether it may be treated
            // as closed, using its own transaction rather than a caller's.
            Log.Write(LogLevel.DEBUG, "Closing Sale for sale ID: {0}", saleID);
            IDbDataParameter[] parameters = null;
            MercuryDataTransaction transaction = new MercuryDataTransaction(Database);
            bool closedStatus = false;
            // Set only after Commit, so the exception filter below can tell failures after the
            // commit from failures that still need a rollback.
            bool committed = false;
            int innerResult = 0;

            try
            {
                parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", saleID) };
				
				// Phone, wire-in and order entry sales first get CreateFakeHouseAcctPymt in the
				// same transaction, before any totals are computed.
				if (saleTypID == Convert.ToInt16(SaleTypeId.Phone) || saleTypID == Convert.ToInt16(SaleTypeId.WireIn) || saleTypID == Convert.ToInt16(SaleTypeId.OrderEntry))
                {
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: ");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "CreateFakeHouseAcctPymt", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: ");
                }
				
                if (saleTypID == Convert.ToInt16(SaleTypeId.CCPayment) || saleTypID == Convert.ToInt16(SaleTypeId.HouseAccountPayment))
                {
                    // Payment sales total their payment ticket, the sale and the house credit
                    // indicator, but VerifySale is not run, so innerResult keeps its initial 0 for
                    // the switch below.
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: TotalPaymentTicket");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "TotalPaymentTicket", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: TotatlPaymentTicket");

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: TotalSale");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "TotalSale", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: TotalSale");

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateSaleHouseCreditInd");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "UpdateSaleHouseCreditInd", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateSaleHouseCreditInd");
                }
                else
                {
                    // Other sale types total tickets, then the sale, then the house credit
                    // indicator, and only then run VerifySale, so verification sees the freshly
                    // computed totals. Its integer result drives the switch.
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: TotalTickets");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "TotalTickets", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: TotalTickets");

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: TotalSale");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "TotalSale", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: TotalSale");

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateSaleHouseCreditInd");
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "UpdateSaleHouseCreditInd", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateSaleHouseCreditInd");

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: VerifySale");
                    innerResult = (int)DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "VerifySale", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: VerifySale");
                }

                // NONE closes the sale, the 1002 validation codes leave it open, and the 2002 card
                // codes still count as closed. Any value not listed leaves closedStatus at false.
                switch (innerResult)
                {
                    case (int)CloseSaleError.NONE:
                        closedStatus = true;
                        break;
                    case (int)CloseSaleError.SALE_AMT_1002:
                    case (int)CloseSaleError.INVLD_DEL_ZIP_1002:
                    case (int)CloseSaleError.MISSING_DEL_DATE_1002:
                    case (int)CloseSaleError.MISSING_RECIP_ADDR_1002:
                    case (int)CloseSaleError.MISSING_RECIP_CITY_ST_1002:
                    case (int)CloseSaleError.MISSING_RECIP_PHONE_1002:
                    case (int)CloseSaleError.MISSING_RECIP_INFO_1002:
                    case (int)CloseSaleError.MISSING_RECIP_ZIP_1002:
                    case (int)CloseSaleError.INVLD_RECIP_CITY_ST_ZIP_1002:
                    case (int)CloseSaleError.PAY_AMT_1002:
                    case (int)CloseSaleError.PY_AMT_1002:
                    case (int)CloseSaleError.PY_TOTAL_AMT_1002:
                    case (int)CloseSaleError.TAX_AMT_1002:
                    case (int)CloseSaleError.TICKET_1002:
                    case (int)CloseSaleError.MISSING_CUST_1002:
                    case (int)CloseSaleError.MISSING_CLERK_1002:
                        closedStatus = false;
                        break;
                    case (int)CloseSaleError.CC_RECORD_2002:
                    case (int)CloseSaleError.CC_2002:
                    case (int)CloseSaleError.CC_NUMBER_2002:
                    case (int)CloseSaleError.BILLING_INFO_2002:
                        closedStatus = true;
                        break;
                }

                //Remove from POS table
                if (!closedStatus && posTransactionID != -1)
                {
                    // An unclosed sale with a real POS transaction (-1 means none) has that POS
                    // transaction deleted, inside the same transaction, before the commit.
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: POSDeleteTransaction");
                    parameters = new[] { DataAccess.CreateParameter(Database, "@posTransactionID", posTransactionID), DataAccess.CreateParameter(Database, "@saleID", saleID) };
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "POSDeleteTransaction", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: POSDeleteTransaction");
                }
                // The commit happens before the delivery nudge, so a later nudge failure cannot
                // undo the close. After this point the committed flag sends exceptions to the
                // first catch, which only logs them.
                transaction.Commit();
                committed = true;

                int deliveryConfirmationsCount = 0;
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetPendingDeliveryConfirmationsCount");
                parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", saleID) };
                // Runs on Database after the commit, outside the closing transaction, so it counts
                // against the committed data.
                deliveryConfirmationsCount = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "GetPendingDeliveryConfirmationsCount", parameters);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetPendingDeliveryConfirmationsCount");

                // Only create an instance of the remote object and call the nudge method if
                // there are any weborders pending for delivery confirmation.
                if (deliveryConfirmationsCount > 0)
                {
                    Log.Write(LogLevel.INFO, "Nudging the Delivery service to send delivery confirmations.");
                    GeneralSystemConfiguration generalSystemConfiguration = new GeneralSystemConfiguration();
                    // The URL always targets localhost, with the port and object URI taken from
                    // GeneralSystemConfiguration. Activator.GetObject returns a .NET remoting
                    // proxy, and no connection is made until Nudge is called.
                    string myURL = @"tcp://localhost:" + generalSystemConfiguration.DeliveryServiceNudgePort + @"/" + generalSystemConfiguration.DeliveryServiceNudgeObjectURI;
                    
                    Log.Write(LogLevel.TRACE,"Getting remote object IDPNudge at URL: " + myURL);
                    IDPNudge remoteObject =  (IDPNudge)Activator.GetObject(typeof(IDPNudge), myURL);
                    remoteObject.Nudge();
                }
            }
            catch (Exception ex) when (committed)
            {
                // Because the filter is evaluated first, any exception after the commit, including
                // a MercuryException, lands here. It is logged, and the method still returns the
                // closed status it computed.
                Log.Write(LogLevel.ERROR, "Sale closed, but the Delivery service was not nudged.", ex);
            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Close a sale. Rolling Back Transaction.", ex);
                // Failures before the commit roll back every stored procedure run in this call,
                // then rethrow with the original error code kept.
                transaction.Rollback();
                throw new MercuryException((MercuryErrorCode)ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Close a sale. Rolling Back Transaction", ex);
                transaction.Rollback();
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, ex);
            }

            // True means closed or closed despite a card-related verification code; false means a
            // validation code, an unlisted code, or a removed POS transaction.
            return closedStatus;
        }
                
        /// <summary>
        /// This procedure will check for any Credit Card transactions and update the
        /// sale accordingly. A CC that is captured with no errors will be COMPLETED.
        /// A CC that is NOT captured with no errors will be marked CAPTURE_UNCAPTURED.
        /// A CC that is NOT captured with errors will be marked CAPTURE_ERROR.
        /// A CC that has not been processed yet will be CREDITCARD_INCOMPLETE.
        /// This will give snapshot information regarding credit card
        /// processing for PointOfSale applications only. Order Entry
        /// will use other mechanisms for credit card processing.
        /// </summary>
        /// <param name="saleID">Sale ID previously stored on the database.</param>
        /// <returns>Integer representing the status of the sale's credit card processing in regards to the original sale status.</returns>
        private int PostProcessingCheck(int saleID)
        {
            Log.Write(LogLevel.INFO, "Post Processing Check for sale ID: {0}", saleID);
            // Stays -1 whenever the lookup fails, because both catch blocks only log. Callers get
            // -1 rather than an exception.
            int returnStatus = -1;
			
            try
            {
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetSaleCCStatus");
				IDbDataParameter[] parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", saleID) };
                // Runs on SQLServerDatabase with no transaction. A null scalar fails the int cast
                // and is caught, which yields the -1 result.
                returnStatus = (int)DataAccess.ExecuteScalar(DataAccess.SQLServerDatabase, CommandType.StoredProcedure, "GetSaleCCStatus", parameters);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetSaleCCStatus");
            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred doing a PostProcessing Check.", ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred doing a PostProcessing Check.", ex);
            }

            return returnStatus;

        }

        /// <summary>
        /// Completes the sale after payment processing and flags it as requiring attention.
        /// </summary>
        /// <param name="saleID">An integer containing sale ID for the updated sale.</param>
        /// <returns>
        ///	A SaveSaleResp object filld with the level of success of the save.
        /// </returns>
        public SaveSaleResp CompleteSale(int saleID)
        {
            // Rebuilds everything the CompleteSale overload needs from the stored sale, then flags
            // the sale for attention; any failure rolls back and is rethrown as a
            // MercuryException.
            Log.Write(LogLevel.INFO, "Processing Complete Sale for sale ID: {0}", saleID);
            SaveSaleResp resp = new SaveSaleResp();
            MercuryDataTransaction transaction = new MercuryDataTransaction(Database);

            try
            {
                //see if they passed us a valid ID.
                if (saleID <= 0)
                    throw new Exception("Sale ID is less than or equal to zero.");
                // The response carries the sale ID and, below, the store of the stored row; the
                // overload fills in the rest through the ref argument.
                resp.ID = saleID;

                SaleDataSet sales = _getSaleDataAccess.GetSale(saleID);

                if (sales.Sale.Rows.Count <= 0)
                    throw new Exception(string.Format("Sale not found for id: {0}", saleID));

                TicketDataSet tickets;
                PaymentDataSet payments;
                WireTicketDataSet wireTicketDataSet = new WireTicketDataSet();
                RecipientDataSet recipientDataSet = new RecipientDataSet();

                // Tickets and payments are loaded from the database, not taken from the caller, so
                // the completion works only on what has already been saved.
                tickets = _getSaleDataAccess.GetTickets(saleID);
                payments = _getSaleDataAccess.GetPayments(saleID);
                resp.StoreID = ((SaleDataSet.SaleRow)sales.Sale.Rows[0]).STORE_ID;

                //need the wire order info and the recipient info
                IDbDataParameter[] parameters = null;
                // For each ticket, the first wire-out row (if any) and its recipient are
                // collected, and the ticket's gift cards are marked as designed.
                foreach (TicketDataSet.TicketRow ticketRow in tickets.Ticket)
                {
                    WireTicketDataSet wtds;
                    wtds = _getSaleDataAccess.GetWireOutInfo(ticketRow.ID);

                    if (wtds.WireOrderInfo.Rows.Count > 0)
                    {
                        wireTicketDataSet.WireOrderInfo.ImportRow(wtds.WireOrderInfo.Rows[0]);
                    }

                    if (!ticketRow.IsRECIPIENT_IDNull())
                    {
                        RecipientDataSet rds;
                        rds = _getSaleDataAccess.GetRecipient(ticketRow.RECIPIENT_ID);

                        if (rds.Recipient.Rows.Count > 0)
                        {
                            RecipientDataSet.RecipientRow tempRecipientRow = ((RecipientDataSet.RecipientRow)rds.Recipient.Rows[0]);
                            // The recipient row is tagged with its ticket ID before ImportRow
                            // copies it, so recipients can be matched back to their tickets after
                            // they are combined into one table.
                            tempRecipientRow.TICKET_ID = ticketRow.ID;
                            recipientDataSet.Recipient.ImportRow(tempRecipientRow);
                        }
                    }

                    // The designer is the sale's clerk, or 1 when CLERK_ID is negative; for
                    // example, a clerk of -1 gives designer 1, and a clerk of 0 is passed as 0.
                    parameters = new[] { DataAccess.CreateParameter(Database, "@ticketID", ticketRow.ID), DataAccess.CreateParameter(Database, "@designerID", ((SaleDataSet.SaleRow)sales.Sale.Rows[0]).CLERK_ID >= 0 ? ((SaleDataSet.SaleRow)sales.Sale.Rows[0]).CLERK_ID : 1) };
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: MarkGiftCardsAsDesigned");
                    DataAccess.ExecuteScalar(DataAccess.SQLServerDatabase, CommandType.StoredProcedure, "MarkGiftCardsAsDesigned", parameters);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: MarkGiftCardsAsDesigned");
                }

                // The overload receives the collected wire and recipient sets and the loaded
                // payments, and updates resp through ref.
                CompleteSale(((SaleDataSet.SaleRow)sales.Sale.Rows[0]), tickets, wireTicketDataSet, recipientDataSet, payments, ref resp);

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SetRequiresAttentionForSale");
                parameters = new[] { DataAccess.CreateParameter(Database, "@saleID", ((SaleDataSet.SaleRow)sales.Sale.Rows[0]).ID) };
                // The sale is flagged only after the overload returns without throwing, so a
                // failed completion never reaches this step.
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SetRequiresAttentionForSale", parameters);
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: SetRequiresAttentionForSale");
                transaction.Commit();
            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Complete a sale after credit card or debit card processing.", ex);
                // Rolls back, then rethrows with the original Mercury error code; other exceptions
                // below become GENERAL_ERROR.
                transaction.Rollback();
                throw new MercuryException((MercuryErrorCode)ex.ErrorID,ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Complete a sale after credit card or debit card processing.", ex);
                transaction.Rollback();
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, ex);
            }

            return resp;
        }

        #endregion
    }
}
