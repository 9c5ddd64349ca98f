/*
 * Saves standing-order templates and schedules, updates AOP and sale statuses, reads client
 * printer routing, checks a sale for declined cards and spreads customer payments over unallocated
 * credit sales, all through DataAccess calls on the class's Database. Most methods follow one
 * pattern. They log DEBUG start and end markers, build an IDbDataParameter array, and run a stored
 * procedure. On failure they log at ERROR and rethrow as a MercuryException that keeps the ErrorID
 * of an inner MercuryException, or uses UnknownError for any other exception. UpdateAOPStatus has
 * no such wrapper. AllocatePayment validates its inputs, can be stopped by PostProcessingCheck,
 * fetches the customer's unallocated credit sales, fills them in SALE_ID order through
 * SaveAllocatedPayment, and then writes any leftover against the current sale with an inline
 * INSERT. The methods share no mutable state and need no particular call order.
 */
using System;
using System.Xml.Xsl;
using System.Data;
using System.Collections;
using System.Net.Sockets;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.OrderEntry;


namespace CALBETEC.Mercury.Components.OrderEntry
{
    /// <summary>
    /// Methods used for Save Sale and Nursery pages
    /// </summary>
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {

        /// <summary>
        /// Saves standing order data
        /// </summary>
        /// <param name="standingOrder">standing order dataset</param>
        /// <returns>boolean indicating if error occured</returns>
        public bool SaveStandingOrderTemplate(StandingOrderDataSet standingOrder)
        {
            bool returnValue = false;         
            // Starts empty so the catch blocks can still log something if reading the row fails
            // before the message is built.
            string oLogMessage = String.Empty;
            // Only the first template row is saved. The lookup sits outside the try, so an empty
            // table raises the indexer's own exception instead of a MercuryException.
            StandingOrderDataSet.StandingOrderTemplateRow templateRow = standingOrder.StandingOrderTemplate[0];

            try
            {
                // Typed-dataset properties throw when a column holds DBNull, so each nullable
                // column is checked with its IsXNull method first and mapped to null, decimalNull
                // or intNull.
                string recipientName = templateRow.IsRECIPIENT_NAMENull() ? null : templateRow.RECIPIENT_NAME;
                string orderTemplate = templateRow.IsORDER_TEMPLATENull() ? null : templateRow.ORDER_TEMPLATE; 
                System.Nullable<Decimal> saleAmt = templateRow.IsSALE_AMTNull() ? decimalNull : (decimal?)templateRow.SALE_AMT;
                System.Nullable<Int32> paymentTypeID = templateRow.IsPAYMENT_TYP_IDNull() ? intNull : (int?)templateRow.PAYMENT_TYP_ID;
                System.Nullable<Int32> deliveryZoneID = templateRow.IsDELIVERY_ZONE_IDNull() ? intNull : (int?)templateRow.DELIVERY_ZONE_ID;
                // ID is read without a null check, so the row must carry a standing order ID.
                int oStandingOrderID = templateRow.ID;

                oLogMessage = String.Format(" standingOrderID: {0} ," +
                          "recipientName: {1}, saleAmt: {2}, paymentTypeID: {3}, " +
                          "deliveryZoneID: {4}, orderTemplate: {5} ",
                          oStandingOrderID, recipientName, saleAmt, paymentTypeID, deliveryZoneID, orderTemplate);

                Log.Write(LogLevel.DEBUG, "Saving Standing Order Template for: " + 
                                          oLogMessage);

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateStandingOrder");
                IDbDataParameter[] param = {
					DataAccess.CreateParameter(Database, "@recipientName", recipientName),
					DataAccess.CreateParameter(Database, "@orderTemplate", orderTemplate),
					DataAccess.CreateParameter(Database, "@saleAmt", saleAmt),
					DataAccess.CreateParameter(Database, "@paymentTypID", paymentTypeID),
					DataAccess.CreateParameter(Database, "@deliveryZoneID", deliveryZoneID),
					DataAccess.CreateParameter(Database, "@standingOrderID", oStandingOrderID)
				};
                // The procedure's scalar decides the result; Convert.ToBoolean turns a null scalar
                // into false, while a DBNull scalar throws and is rethrown as UnknownError.
                returnValue = Convert.ToBoolean(DataAccess.ExecuteScalar(
                                                Database,
                                                CommandType.StoredProcedure,
                                                "UpdateStandingOrder",
                                                param));
                Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateStandingOrder");

            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Standing Order Template for: " +
                                           oLogMessage,
                                           ex);
                // Rewrapping keeps the inner ErrorID, so callers see the same error code whichever
                // layer raised it.
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Standing Order Template for: " +
                                           oLogMessage,
                                           ex);
                // Any non-Mercury failure, such as a cast or database error, reaches callers as
                // UnknownError with the original exception inside.
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Saves standing order schedule data
        /// </summary>
        /// <param name="StandingOrderScheduleRows">standing order schedule dataset</param>
        /// <returns>result of the last saved schedule, -1 if none was saved</returns>
        public int SaveStandingOrderSchedule(StandingOrderScheduleDataSet StandingOrderScheduleRows)
        {
            // Stays -1 when the schedule table has no rows, because the loop then never calls the
            // procedure.
            int returnValue = -1;
            try
            {
                Log.Write(LogLevel.DEBUG, "Attempting to save Standing Order Schedules");
                // Each row is sent in its own procedure call, and returnValue is overwritten on
                // every pass, so only the last row's result is returned.
                foreach (StandingOrderScheduleDataSet.StandingOrderGetSchedulerDataRow row in StandingOrderScheduleRows.StandingOrderGetSchedulerData.Rows)
                {                      
                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: StandingOrderSaveSchedulerData");
                    IDbDataParameter[] param = {
					    DataAccess.CreateParameter(Database, "@StandingOrderID", row.ID),
					    DataAccess.CreateParameter(Database, "@CustID", row.CUST_ID),
					    DataAccess.CreateParameter(Database, "@StoreID", row.STORE_ID),
					    DataAccess.CreateParameter(Database, "@StartDate ", row.START_DATE),
					    DataAccess.CreateParameter(Database, "@EndDate ", row.END_DATE),
					    DataAccess.CreateParameter(Database, "@RecurrenceInd ", row.RECURRENCE_IND),
					    DataAccess.CreateParameter(Database, "@DayOfWeekID ", row.DAY_OF_WEEK_ID),
                        DataAccess.CreateParameter(Database, "@dataString ", row.DELIVERY_DATES)
				    };
                    // The direct (int) cast unboxes the scalar; a null or non-int result throws
                    // and is rethrown as UnknownError.
                    returnValue = (int)DataAccess.ExecuteScalar(
                                                    Database,
                                                    CommandType.StoredProcedure,
                                                    "StandingOrderSaveSchedulerData",
                                                    param);
                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: StandingOrderSaveSchedulerData");
                }
            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error Standing Order Schedules",
                                           ex);
                // Rows saved before the failing row have already been sent by their own calls when
                // this exception is raised.
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error Standing Order Schedules",
                                           ex);
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }
            return returnValue;
        }


        /// <summary>
        /// Updates the status of an AOP reject
        /// </summary>
        /// <param name="saleID"></param>
        /// <param name="status"></param>
        /// <param name="description"></param>
        public void UpdateAOPStatus(int saleID, byte status, String description)
        {
            // Unlike the other methods, this one has no try/catch, so any exception from
            // DataAccess reaches the caller unwrapped and unlogged.
            ArrayList arrParams = new ArrayList();
            
            Log.Write(LogLevel.DEBUG, "Start Stored Procedure: AOPStatusUpdate");
            arrParams.Add(DataAccess.CreateParameter(Database, "@SaleID", saleID));
            arrParams.Add(DataAccess.CreateParameter(Database, "@Status", status));
            arrParams.Add(DataAccess.CreateParameter(Database, "@Description", description));

            // ToArray(typeof(IDbDataParameter)) builds a typed array, which is what makes the cast
            // to IDbDataParameter[] valid.
            DataAccess.ExecuteNonQuery(Database, CommandType.StoredProcedure, "AOPStatusUpdate",
                                              (IDbDataParameter[])arrParams.ToArray(typeof(IDbDataParameter)));
            Log.Write(LogLevel.DEBUG, "End Stored Procedure: AOPStatusUpdate");
        }

        /// <summary>
        /// Returns client printer routing for a specific store and ticket based on the given nic address
        /// </summary>
        /// <param name="nicAddress"></param>
        /// <param name="storeID"></param>
        /// <param name="ticketID"></param>
        /// <returns></returns>
        public ClientPrinterRoutingDataSet GetClientPrinterRountingForTicket(string nicAddress, int storeID, int ticketID)
        {
            IDbDataParameter[] parms;
            ClientPrinterRoutingDataSet result;

            try
            {
                // All three arguments go into the log before the call, so a failure can be traced
                // to the exact station, store and ticket.
                Log.Write(LogLevel.DEBUG, String.Format("Attempting get client printer routing for nicAddress: {0}, storeID:{1}, ticketID:{2}", nicAddress, storeID, ticketID));
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetClientPrinterRoutingForTicket");

                parms = new IDbDataParameter[]
                {
					DataAccess.CreateParameter(Database, "@nicAddress", nicAddress),
					DataAccess.CreateParameter(Database, "@storeID", storeID),
					DataAccess.CreateParameter(Database, "@ticketID", ticketID)
				};

                // A new typed dataset is passed in to be filled, and the result is cast back to
                // that type for the caller.
                result = (ClientPrinterRoutingDataSet)DataAccess.ExecuteDataset(
                                Database,
                                CommandType.StoredProcedure,
                                "GetClientPrinterRoutingForTicket",
                                new ClientPrinterRoutingDataSet(),
                                parms);

            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting get client printer routing for nicAddress: {0}, storeID:{1}, ticketID:{2}", nicAddress, storeID, ticketID),
                                           ex);
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting get client printer routing for nicAddress: {0}, storeID:{1}, ticketID:{2}", nicAddress, storeID, ticketID),
                                           ex);
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }

            return result;
        }

        /// <summary>
        /// Allocates payments to the customer's unallocated credit sales
        /// </summary>
        /// <param name="payments"></param>
        /// <param name="custID"></param>
        /// <param name="storeID"></param>
        /// <param name="saleID"></param>
        /// <param name="amt"></param>
        /// <returns></returns>
        public bool AllocatePayment(AllocatedPayments[] payments, int custID, int storeID, int saleID, decimal amt)
        {
            // Stays true unless the post-processing check rejects the sale. Validation failures do
            // not return false; they throw.
            bool returnValue = true;
            bool postProcResult = true;
            decimal unusedAmt;
            string sql;
            decimal remAmt;
            decimal currAmt;
            string logmsg;
            UnallocatedPaymentDataSet unallocatedPayments = new UnallocatedPaymentDataSet();

            // Built before the try so both catch blocks can name the customer and store.
            logmsg = string.Format("CustID: {0}, StoreID: {1}", custID, storeID);
            Log.Write(LogLevel.DEBUG, "Allocating Payment for " + logmsg);
            try
            {
                // These checks throw a plain Exception, which the catch below turns into a
                // MercuryException with UnknownError.
                if (custID <= 0)
                {
                    throw new Exception("Invalid CustID: Less than or equal to 0");
                }

                if (storeID <= 0)
                {
                    throw new Exception("Invalid StoreID: Less than or equal to 0");
                }

                // The gate runs only when both a sale and a positive amount are given. A status of
                // 0 or 1 passes; any other value returns false and nothing is allocated or
                // written.
                if (saleID > 0 && amt > 0.0m)
                {
                    int status = PostProcessingCheck(saleID);
                    if (status < 0 || status > 1)
                    {
                        postProcResult = false;
                        returnValue = false;
                    }
                }

                if (postProcResult)
                {
                    // Every payment is checked before any database write, so one bad ticket or
                    // negative amount stops the whole call before anything is saved. A null array
                    // also fails here and surfaces as UnknownError.
                    foreach (AllocatedPayments ap in payments)
                    {
                        if (ap.TicketID <= 0)
                        {
                            throw new Exception("Invalid TicketID: Less than or equal to 0");
                        }

                        if (ap.Amt < 0)
                        {
                            throw new Exception("Invalid Amt: Less than 0");
                        }
                    }
                    // From here on, @storeID is sent as 0. The caller's storeID is used only for
                    // the check above and for the log message.
                    storeID = 0;




                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetUnallocatedCreditSales");
                    {
                        IDbDataParameter[] param = {
					            DataAccess.CreateParameter(Database, "@custID", custID),
					            DataAccess.CreateParameter(Database, "@storeID", storeID)
				        };
                        unallocatedPayments = (UnallocatedPaymentDataSet)DataAccess.ExecuteDataset(
                                                        Database,
                                                        CommandType.StoredProcedure,
                                                        "GetUnallocatedCreditSales",
                                                        unallocatedPayments,
                                                        param);
                        Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetUnallocatedCreditSales");


                        // Sorting by SALE_ID ascending means lower sale IDs are paid off first.
                        UnallocatedPaymentDataSet.UnallocatedPaymentRow[] rows = (UnallocatedPaymentDataSet.UnallocatedPaymentRow[])unallocatedPayments.UnallocatedPayment.Select("", "SALE_ID asc");

                        // The rows array is shared by all payments. UNALLOCATED_AMT is reduced in
                        // memory as money is applied, so a later payment never reuses a balance an
                        // earlier one already covered.
                        foreach (AllocatedPayments ap in payments)
                        {
                            // A payment of 0 skips both the credit-sale loop and the leftover
                            // step, because remAmt stays 0.
                            remAmt = ap.Amt;

                            if (remAmt > 0)
                            {
                                foreach (UnallocatedPaymentDataSet.UnallocatedPaymentRow row in rows)
                                {
                                    if (row.UNALLOCATED_AMT > 0.0m && remAmt > 0)
                                    {
                                        // Example: a payment of 100 meets sale 5 owing 30 and sale
                                        // 8 owing 120. Sale 5 gets 30, leaving 70. Sale 8 gets 70
                                        // and keeps 50 owing, and remAmt becomes 0.
                                        if (row.UNALLOCATED_AMT <= remAmt)
                                        {
                                            // SaveAllocatedPayment is called once for each sale
                                            // the payment touches, with the amount applied to that
                                            // sale.
                                            SaveAllocatedPayment(row.SALE_ID, ap.TicketID, row.UNALLOCATED_AMT);
                                            remAmt -= row.UNALLOCATED_AMT;
                                            row.UNALLOCATED_AMT = 0.0m;
                                        }
                                        else
                                        {
                                            SaveAllocatedPayment(row.SALE_ID, ap.TicketID, remAmt);
                                            row.UNALLOCATED_AMT -= remAmt;
                                            remAmt = 0.0m;
                                        }
                                    }
                                }
                            }

                            // Money left after all credit sales goes to the current sale, capped
                            // by amt. Because amt is shared by all payments and only shrinks,
                            // later payments can only use what earlier ones left.
                            if (remAmt > 0.0m && amt > 0.0m)
                            {
                                unusedAmt = 0.0m;
                                // Example: remAmt 40 with amt 25 inserts 25, leaves remAmt 15 and
                                // sets amt to 0. remAmt 10 with amt 25 inserts 10 and leaves amt
                                // 15.
                                if (amt <= remAmt)
                                {
                                    unusedAmt = amt;
                                    remAmt -= amt;
                                    amt = 0.0m;
                                }
                                else
                                {
                                    unusedAmt = remAmt;
                                    amt -= remAmt;
                                    remAmt = 0.0m;
                                }

                                // This step uses a parameterised inline INSERT rather than a
                                // stored procedure, so it depends directly on the
                                // TICKET_PAYMENT_XREF table layout.
                                sql = "INSERT INTO " +
                                    "[STORE].[CALBETEC].[TICKET_PAYMENT_XREF] " +
                                    "([SALE_ID] " +
                                    ",[TICKET_ID] " +
                                    ",[AMT]) " +
                                    " VALUES (@saleID, @ticketID, @amt)";

                                IDbDataParameter[] insertParams = {
                                        DataAccess.CreateParameter(Database, "@saleID", saleID),
                                        DataAccess.CreateParameter(Database, "@ticketID", ap.TicketID),
                                        DataAccess.CreateParameter(Database, "@amt", unusedAmt)
                                };

                                // After this insert, any remAmt still above 0 is not written
                                // anywhere and is dropped when the loop moves to the next payment.
                                DataAccess.ExecuteNonQuery(Database, CommandType.Text, sql, insertParams);

                            }

                        }
                    }
                }
            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, "Error Allocating Payment for " + logmsg, ex);
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "Error Allocating Payment for " + logmsg, ex);
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }

            // When the gate passes, true is returned even if no credit sales were found and
            // nothing was allocated.
            return returnValue;
        } //method: AllocatePayment

        /// <summary>
        /// Check if a DECLINED credit card has been tried for this sale.
        /// </summary>
        /// <param name="saleID"></param>
        /// <returns></returns>
        public bool HasDeclinedCreditCards(int saleID)
        {
            IDbDataParameter[] parms;
            bool result;

            try
            {
                Log.Write(LogLevel.DEBUG, String.Format("Check if sale has declined Credit Cars for Sale: {0}", saleID));
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: HasDeclinedCreditCards");

                parms = new IDbDataParameter[]
                {
					DataAccess.CreateParameter(Database, "@saleID", saleID)
				};

                // The scalar is converted to a bool; a null result becomes false, meaning no
                // declined card is reported.
                result = Convert.ToBoolean(DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "HasDeclinedCreditCards", parms));

            }
            catch (MercuryException ex)
            {
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting check for declined credit cards for Sale: {0}", saleID),
                                           ex);
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting check for declined credit cards for Sale: {0}", saleID),
                                           ex);
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }

            return result;
        }

        /// <summary>
        /// Updates the stats of a sale
        /// </summary>
        /// <param name="saleID"></param>
        /// <param name="saleStatus"></param>
        public void ChangeSaleStatus(int saleID, int saleStatus)
        {
            IDbDataParameter[] parms;

            try
            {
                Log.Write(LogLevel.DEBUG, String.Format("Changing the status of sale {0} to {1}", saleID, saleStatus));
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: UpdateSaleStatus");

                parms = new IDbDataParameter[]
                {
					DataAccess.CreateParameter(Database, "@saleID", saleID),
					DataAccess.CreateParameter(Database, "@saleStatusID", saleStatus)
				};

                // The scalar result is ignored; this call is made only for its effect on the sale.
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "UpdateSaleStatus", parms);

                Log.Write(LogLevel.DEBUG, "End Stored Procedure: UpdateSaleStatus");

                // This call runs only after the status update returns. The two calls are separate,
                // so if this second call fails, the status change has already been executed.
                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SetRequiresAttentionForSale");

                parms = new IDbDataParameter[]
                {
					DataAccess.CreateParameter(Database, "@saleID", saleID)
                };

                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SetRequiresAttentionForSale", parms);

                Log.Write(LogLevel.DEBUG, "End Stored Procedure: SetRequiresAttentionForSale");
            }
            catch (MercuryException ex)
            {
                // The log names both the sale and the status it was meant to get, whichever of the
                // two procedures failed.
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting change the status of sale {0} to {1}", saleID, saleStatus),
                                           ex);
                throw new MercuryException(ex.ErrorID, ex);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, String.Format("Error Attempting change the status of sale {0} to {1}", saleID, saleStatus),
                                           ex);
                throw new MercuryException(MercuryErrorCode.UnknownError, ex);
            }
        }

    }
}
