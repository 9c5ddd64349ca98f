/*
 * Saves the payment-related parts of a sale through stored procedures on the class's Database.
 * These parts are a credit card payment plus a billing address copied from the customer, the
 * marketing answers, the card recipient comments, and the spreading of an amount over a customer's
 * unallocated credit sales. SaveCreditCard and both SaveAllocatedPayment overloads wrap any
 * failure in a MercuryException and rethrow it. SaveMarketingAnswers and SaveCardRecipients only
 * log the error and return. The four-argument SaveAllocatedPayment reads the open sales and then
 * calls the three-argument overload once per sale that receives part of the amount.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        /// <summary>
        /// This method will save a creditcard payment.
        /// </summary>
        /// <param name="payment">The DataRow with the credit card payment data.</param>
        /// <param name="transaction">MercuryDataTransaction</param>
        /// <param name="custID">The customer whose billing address is copied to the payment.</param>
        /// <returns>The identification of inserted credit card payment on the database.</returns>
        private int SaveCreditCard(PaymentDataSet.PaymentRow payment, MercuryDataTransaction transaction, int custID)
        {
            int response;
            int ID, creditCardTypID;
            DateTime expirationDate;
            string authNBR, cardNBR;
            DateTime chargeDate;
            string name;
            int localDeliveryIND;
            decimal chargeAMT;
            int saleID;
            int cardHolderPresentIND;
            int empID;
            string actionCD, AVSCD;
            int batchNBR, batchItemNBR;
            int storeID;
            int? settlementItem;
            int state;
            string clientTransactionID = string.Empty;
            DateTime date;
            long? ccapiTransactionID;

            try
            {
                #region Parameters Check
                // Every required column is checked before a new ID is requested, so a bad row
                // fails without using a key. Each failure throws a plain Exception, which the
                // final catch turns into a MercuryException with GENERAL_ERROR.
                if (payment.IsCREDIT_CARD_TYP_IDNull())
                {
                    throw new Exception("Credit Card Typ ID is null");
                }

                if (payment.IsEXPERATION_DATENull())
                {
                    throw new Exception("Experation Date is null");
                }

                if (payment.IsCARD_NBRNull())
                {
                    throw new Exception("Card NBR is null");
                }

                if (payment.IsNAMENull())
                {
                    throw new Exception("Name is null");
                }

                if (payment.IsCARDHOLDER_PRESENT_INDNull())
                {
                    throw new Exception("Card Holder Present IND is null");
                }

                if (payment.IsEMP_IDNull())
                {
                    throw new Exception("Emp ID is null");
                }

                if (payment.IsSTORE_IDNull())
                {
                    throw new Exception("Store ID is null");
                }

                if (payment.IsCARD_NBR_ENCNull())
                {
                    throw new Exception("Card NBR ENC is null");
                }

                if (payment.IsEXPERATION_DATE_ENCNull())
                {
                    throw new Exception("Experation Date ENC is null");
                }
                #endregion

                // The key requested here has three uses: it is sent as @id, it becomes the
                // IndvOrgID of the billing address, and it is the method's return value.
                ID = GetNewID("CREDIT_CARD_INFO");

                creditCardTypID = payment.CREDIT_CARD_TYP_ID;
                expirationDate = payment.EXPERATION_DATE;
                // APPROVAL_CODE, MSG_DATETIME, AMT, SALE_ID, ACTION_CODE and AVS_RESPONSE are read
                // without the null checks above, so a row must already carry them.
                authNBR = payment.APPROVAL_CODE;
                cardNBR = payment.CARD_NBR;
                chargeDate = payment.MSG_DATETIME;
                name = payment.NAME;
                // The local delivery flag and both batch numbers are always sent as 0 from this
                // method.
                localDeliveryIND = 0;
                chargeAMT = payment.AMT;
                saleID = payment.SALE_ID;
                cardHolderPresentIND = payment.CARDHOLDER_PRESENT_IND;
                empID = payment.EMP_ID;
                actionCD = payment.ACTION_CODE;
                AVSCD = payment.AVS_RESPONSE;
                batchNBR = 0;
                batchItemNBR = 0;
                storeID = payment.STORE_ID;
                // Only the exact, case-sensitive string "Y" gives -1. Any other MULTIPLE_ORDER
                // value, such as "y" or "N", sends a null settlement item.
                settlementItem = payment.MULTIPLE_ORDER == "Y" ? -1 : (int?)null;

                // The action code maps to a state: "AP" gives 1, "DECLINED" gives 2, and anything
                // else, including null or "ap", gives 0.
                if (actionCD == "AP")
                {
                    state = 1;
                }
                else if (actionCD == "DECLINED")
                {
                    state = 2;
                }
                else
                {
                    state = 0;
                }

                // For the two payment sale types the stored amount is negated. An AMT of 50.00 is
                // sent as -50.00.
                if (_saleTypID == SALE_TYPE_PAYMENT || _saleTypID == SALE_TYPE_POS_PAYMENT)
                {
                    chargeAMT = chargeAMT * -1;
                }

                // The log line is built after the sign change, so the ChargeAMT it shows is the
                // value sent to the procedure.
                string logString = String.Format("ID: {0}, CreditCardTypID: {1}, ChargeAMT: {2}, SaleID: {3}, EmpID: {4}, ActionCD: {5}, StoreID: {6}, State: {7}",
                    ID, creditCardTypID, chargeAMT, saleID, empID, actionCD, storeID, state);

                base.Log.Write(LogLevel.DEBUG, "Starting SaveCreditCard for " + logString);

                clientTransactionID = string.Empty;
                // Without a supplied client transaction ID, one is built from the new ID, the
                // store and the current local time. The parts are not zero-padded, so minute 5 and
                // millisecond 45 appear as "5" and "45", not "05" and "045". Two payments
                // therefore differ as long as their IDs differ.
                if (payment.IsCLIENT_TRANSACTION_IDNull())
                {
                    date = DateTime.Now;
                    clientTransactionID = String.Format("{0}-{1}-{2}-{3}-{4}T{5}:{6}:{7}:{8}", new object[]{
                                              ID.ToString(),storeID.ToString(),date.Year.ToString(),date.Month.ToString(), date.Day.ToString(),date.Hour.ToString(), date.Minute.ToString(), date.Second.ToString(), date.Millisecond.ToString()});
                }
                else
                {
                    clientTransactionID = payment.CLIENT_TRANSACTION_ID;
                }
                ccapiTransactionID = null;
                // ccapiTransactionID stays null unless the row carries one. The long? is then
                // passed as is to CreateParameter.
                if (!(payment.IsCCAPI_TRANSACTION_IDNull()))
                {
                    ccapiTransactionID = new long?(payment.CCAPI_TRANSACTION_ID);

                }

                // The encrypted expiration date and card number are built by hand so their SQL
                // type can be VarBinary with fixed sizes of 32 and 64 bytes. The generic
                // CreateParameter overload used below does not take these settings.
                SqlParameter p_expirationDateENC = DataAccess.CreateParameter(Database.SQL);
                p_expirationDateENC.Direction = ParameterDirection.Input;
                p_expirationDateENC.ParameterName = "@expirationDateENC";
                p_expirationDateENC.SqlDbType = SqlDbType.VarBinary;
                p_expirationDateENC.Size = 32;
                p_expirationDateENC.Value = payment.IsEXPERATION_DATE_ENCNull() ? null : payment.EXPERATION_DATE_ENC;

                SqlParameter p_creditCardNBRENC = DataAccess.CreateParameter(Database.SQL);
                p_creditCardNBRENC.Direction = ParameterDirection.Input;
                p_creditCardNBRENC.ParameterName = "@creditCardNBRENC";
                p_creditCardNBRENC.SqlDbType = SqlDbType.VarBinary;
                p_creditCardNBRENC.Size = 64;
                p_creditCardNBRENC.Value = payment.IsCARD_NBR_ENCNull() ? null : payment.CARD_NBR_ENC;

                SqlParameter p_track1ENC = DataAccess.CreateParameter(Database.SQL);
                p_track1ENC.Direction = ParameterDirection.Input;
                p_track1ENC.ParameterName = "@track1ENC";
                p_track1ENC.SqlDbType = SqlDbType.VarBinary;
                // Track sizes follow the actual encrypted array length, so an 80-byte TRACK_1_ENC
                // gives Size 80. A null track gives Size 0 and a null value.
                p_track1ENC.Size = payment.IsTRACK_1_ENCNull() ? 0 : payment.TRACK_1_ENC.Length;
                p_track1ENC.Value = payment.IsTRACK_1_ENCNull() ? null : payment.TRACK_1_ENC;

                SqlParameter p_track2ENC = DataAccess.CreateParameter(Database.SQL);
                p_track2ENC.Direction = ParameterDirection.Input;
                p_track2ENC.ParameterName = "@track2ENC";
                p_track2ENC.SqlDbType = SqlDbType.VarBinary;
                p_track2ENC.Size = payment.IsTRACK_2_ENCNull() ? 0 : payment.TRACK_2_ENC.Length;
                p_track2ENC.Value = payment.IsTRACK_2_ENCNull() ? null : payment.TRACK_2_ENC;

                //Creating a parameter list
                IDbDataParameter[] paramList = null;

                // Invoke method.
                base.Log.Write(LogLevel.DEBUG, "Start Stored Procedure: CreditCardPaymentInsertUpdate");

                // The names must match the parameters of CreditCardPaymentInsertUpdate. The
                // plaintext track, PIN and settlement fields are sent as null, and only the
                // encrypted track data is passed. @update is always false here.
                paramList = new IDbDataParameter[]{
                    DataAccess.CreateParameter(Database, "@id",					ID),		
                    DataAccess.CreateParameter(Database, "@creditCardTypID",		creditCardTypID),
                    DataAccess.CreateParameter(Database, "@expirationDate",		expirationDate ),
                    DataAccess.CreateParameter(Database, "@settlementID",		 null),
                    DataAccess.CreateParameter(Database, "@authNBR",				authNBR),
                    DataAccess.CreateParameter(Database, "@creditCardNBR",		cardNBR), 
                    DataAccess.CreateParameter(Database, "@chargeDate",			chargeDate), 
                    DataAccess.CreateParameter(Database, "@cardholderName",		name),
                    DataAccess.CreateParameter(Database, "@localDeliveryIND",		localDeliveryIND),
                    DataAccess.CreateParameter(Database, "@chargeAMT",			chargeAMT ), 
                    DataAccess.CreateParameter(Database, "@saleID",				saleID), 
                    DataAccess.CreateParameter(Database, "@cardholderPresentIND", cardHolderPresentIND),
                    DataAccess.CreateParameter(Database, "@track1",				null),
                    DataAccess.CreateParameter(Database, "@track2",				null),
                    DataAccess.CreateParameter(Database, "@pinNumber",			null),
                    DataAccess.CreateParameter(Database, "@empID",				empID),
                    DataAccess.CreateParameter(Database, "@actionCD",				actionCD),
                    DataAccess.CreateParameter(Database, "@avsCD",					AVSCD),
                    DataAccess.CreateParameter(Database, "@actionCode",			null),
                    DataAccess.CreateParameter(Database, "@batchNBR",				batchNBR),
                    DataAccess.CreateParameter(Database, "@batchItemNBR",			batchItemNBR),
                    DataAccess.CreateParameter(Database, "@storeID",				storeID),
                    DataAccess.CreateParameter(Database, "@creditCardCenter",		null),
                    DataAccess.CreateParameter(Database, "@settlementActionCode", null),
                    DataAccess.CreateParameter(Database, "@settlementActionVerb", null),
                    DataAccess.CreateParameter(Database, "@settlementItem",		settlementItem),
                    DataAccess.CreateParameter(Database, "@state",				state),
                    DataAccess.CreateParameter(Database, "@transIdentifier", null),
                    DataAccess.CreateParameter(Database, "@validationCode", null),
                    DataAccess.CreateParameter(Database, "@authSourceCode", null),
                    DataAccess.CreateParameter(Database, "@aci", null),
                    p_creditCardNBRENC,
                    p_expirationDateENC,
                    p_track1ENC,
                    p_track2ENC,
                    DataAccess.CreateParameter(Database, "@clientTransactionID", clientTransactionID),
                    DataAccess.CreateParameter(Database, "@ccapiTransactionID", ccapiTransactionID),
                DataAccess.CreateParameter(Database, "@update",false) //Hardcoded value
                };

                // The scalar result is ignored because the ID was assigned before the call.
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "CreditCardPaymentInsertUpdate", paramList);
                base.Log.Write(LogLevel.DEBUG, "End Stored Procedure: CreditCardPaymentInsertUpdate");

                // Saving the billing information.
                Address billingInfo = new CALBETEC.Mercury.Common.Address();
                // The customer's address is loaded with the "U" code and then re-keyed to the new
                // payment ID under type code "$" before saving. This runs only after the procedure
                // call returns without an exception.
                billingInfo.Fill("U", custID);
                billingInfo.IndvOrgID = ID;
                billingInfo.IndvOrgTypeCode = "$";
                billingInfo.Save();

                // On success the returned ID is the same value passed as @id.
                response = ID;

            }
            catch (MercuryException me)
            {
                // A MercuryException is wrapped again with its own error code, so callers keep the
                // original code. Any other exception becomes GENERAL_ERROR.
                throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
            }
            catch (Exception e)
            {
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, e);
            }

            return response;
        }

        /// <summary>
        /// This method will save the marketing Answers to the classifying questions
        /// </summary>
        /// <param name="answers">A set of answers</param>
        private void SaveMarketingAnswers(AnswerDataSet answers)
        {

            // One SaveAnswer call is made per row of the GetAnswers table, in table order. An
            // empty table makes no calls.
            try
            {
                base.Log.Write(LogLevel.DEBUG, "Saving Marketing Answers");
                foreach (AnswerDataSet.GetAnswersRow answerRow in answers.GetAnswers)
                {
                    base.Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SaveAnswer");

                    // The answer is linked by the row's own INDV_ORG_ID and INDV_ORG_TYP_CD, so
                    // the caller must fill these before saving.
                    IDbDataParameter[] paramList = new IDbDataParameter[]{
                                                                          DataAccess.CreateParameter(Database, "@refID",			answerRow.INDV_ORG_ID),
                                                                          DataAccess.CreateParameter(Database, "@refType",		answerRow.INDV_ORG_TYP_CD),
                                                                          DataAccess.CreateParameter(Database, "@questionID",		answerRow.QUESTION_ID),
                                                                          DataAccess.CreateParameter(Database, "@text",			answerRow.TEXT)};

                    DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaveAnswer", paramList);

                    base.Log.Write(LogLevel.DEBUG, "End Stored Procedure: SaveAnswer");
                }
            }
            catch (MercuryException me)
            {
                // Errors are logged and not rethrown. A failing row stops the remaining rows, but
                // the caller carries on as if the save had succeeded.
                base.Log.Write(LogLevel.ERROR, "Error Saving Marketing Answers", me);
            }
            catch (Exception e)
            {
                base.Log.Write(LogLevel.ERROR, "Error Saving Marketing Answers", e);
            }
        }

        /// <summary>
        /// Writes each row of the GetComments table through SaveComment, one call per row. Like
        /// SaveMarketingAnswers, it only logs errors, so a failure skips the remaining rows without
        /// telling the caller.
        /// </summary>
        private void SaveCardRecipients(CommentsDataSet recipients)
        {
            try
            {
                foreach (CommentsDataSet.GetCommentsRow commentsRow in recipients.GetComments)
                {
                    base.Log.Write(LogLevel.DEBUG, "Start Stored Procedure: SaveComment");

                    // Each comment keeps its own type code and timestamp from the row, and nothing
                    // is defaulted here.
                    IDbDataParameter[] paramList = new IDbDataParameter[]{
                                                                             DataAccess.CreateParameter(Database, "@refID",			commentsRow.INDV_ORG_ID),
                                                                             DataAccess.CreateParameter(Database, "@refType",		commentsRow.INDV_ORG_TYP_CD),
                                                                             DataAccess.CreateParameter(Database, "@commentType",	commentsRow.COMMENT_TYP_CD),
                                                                             DataAccess.CreateParameter(Database, "@dateTime",		commentsRow.DATETIME),
                                                                             DataAccess.CreateParameter(Database, "@text",			commentsRow.TEXT)};

                    DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaveComment", paramList);

                    base.Log.Write(LogLevel.DEBUG, "End Stored Procedure: SaveComment");
                }
            }
            catch (MercuryException me)
            {
                base.Log.Write(LogLevel.ERROR, "Error Saving Card Recipients", me);
            }
            catch (Exception e)
            {
                base.Log.Write(LogLevel.ERROR, "Error Saving Card Recipients", e);
            }
        }


        /// <summary>
        /// Spreads amt over the customer's unallocated credit sales at the store, filling each sale
        /// completely before moving to the next. It returns true whenever it does not throw, even
        /// if nothing was allocated.
        /// </summary>
        private bool SaveAllocatedPayment(int custID, int storeID, int ticketID, decimal amt)
        {
            UnallocatedPaymentDataSet ds = null;
            string logFormat =  "CustID: {0}, StoreID: {1}, TicketID: {2}, Amt: {3}.";
            string logMSG;
            logMSG = string.Format(logFormat
                                    , new object[]{custID, storeID, ticketID, amt});
            base.Log.Write(LogLevel.DEBUG, "Saving allocated payment for " + logMSG);

            try
            {
                // Verify if exist unallocated payments for this customer
                base.Log.Write(LogLevel.DEBUG, "Start Stored Procedure: GetUnallocatedCreditSales");
                IDbDataParameter[] paramList;

                paramList = new IDbDataParameter[]{
                                                      DataAccess.CreateParameter(Database, "@custID",		custID),
                                                      DataAccess.CreateParameter(Database, "@storeID",	storeID)};

                // The procedure's result is loaded into a new typed UnallocatedPaymentDataSet,
                // which is then cast back from the returned DataSet.
                ds = (UnallocatedPaymentDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetUnallocatedCreditSales", new UnallocatedPaymentDataSet(), paramList);
                base.Log.Write(LogLevel.DEBUG, "End Stored Procedure: GetUnallocatedCreditSales");

                // Rows are processed in descending SALE_ID order, so the highest sale IDs are
                // allocated first.
                UnallocatedPaymentDataSet.UnallocatedPaymentRow[] dr = (UnallocatedPaymentDataSet.UnallocatedPaymentRow[])ds.UnallocatedPayment.Select("", "SALE_ID desc");

                //Distribute the new recurrent payment amount over old payments as far as it is possible
                foreach (UnallocatedPaymentDataSet.UnallocatedPaymentRow row in dr)
                {
                    // Example: with amt 100 and unallocated amounts 60, 30 and 50 in that order,
                    // 60 and 30 are allocated in full and 10 goes to the third sale. Once amt is
                    // 0, later rows are still iterated but skipped. An amt of zero or less
                    // allocates nothing.
                    if (amt > 0)
                    {
                        // When an unallocated amount equals amt exactly, the full amount is
                        // allocated and amt becomes exactly 0.
                        if(row.UNALLOCATED_AMT <= amt)
                        {
                            // Each allocation is its own AllocateOldPaymentFunds call. If one
                            // fails, the calls already made are not undone by this method.
                            SaveAllocatedPayment(row.SALE_ID, ticketID, row.UNALLOCATED_AMT);
                            amt = amt - row.UNALLOCATED_AMT;
                        }
                        else
                        {
                            SaveAllocatedPayment(row.SALE_ID, ticketID, amt);
                            amt = 0;
                        }
                    }
                }
            }
            catch (MercuryException me)
            {
                // A failure from the inner overload is logged there and logged again here before
                // being wrapped once more with the same error code.
                base.Log.Write(LogLevel.ERROR, "Error saving allocated payment for " + logMSG, me);
                throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
            }
            catch (Exception e)
            {
                base.Log.Write(LogLevel.ERROR, "Error saving allocated payment for " + logMSG, e);
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, e);
            }

            return true;
        }


        /// <summary>
        /// Makes one AllocateOldPaymentFunds call that moves amt from the payment sale to the
        /// ticket. It returns true or throws a MercuryException.
        /// </summary>
        private bool SaveAllocatedPayment(int saleID, int ticketID, decimal amt)
        {
            string logMSG = String.Format("SaleID: {0}, TicketID: {1}, Amt: {2}", saleID, ticketID, amt);
            base.Log.Write(LogLevel.DEBUG, "Attempting to insert allocated payment for " + logMSG);

            try
            {
                base.Log.Write(LogLevel.DEBUG, "Start Stored Procedure: AllocateOldPaymentFunds");

                IDbDataParameter[] paramList;

                //Creating a parameter list
                paramList = new IDbDataParameter[]{
                                                      DataAccess.CreateParameter(Database, "@paymentSaleID",		saleID),
                                                      DataAccess.CreateParameter(Database, "@itemTicketID",		    ticketID),
                                                      DataAccess.CreateParameter(Database, "@amount",                   amt)};

                // Invoke method.
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "AllocateOldPaymentFunds", paramList);
                base.Log.Write(LogLevel.DEBUG, "End Stored Procedure: AllocateOldPaymentFunds");
            }
            catch (MercuryException me)
            {
                // The same error-code rule as SaveCreditCard applies: a MercuryException keeps its
                // code, and anything else becomes GENERAL_ERROR.
                base.Log.Write(LogLevel.ERROR, "Error inserting allocated payment for " + logMSG, me);
                throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
            }
            catch (Exception e)
            {
                base.Log.Write(LogLevel.ERROR, "Error inserting allocated payment for " + logMSG, e);
                throw new MercuryException(MercuryErrorCode.GENERAL_ERROR, e);
            }
            return true;
        }
    }
}
