/*
 * Writes the parts of a sale through stored procedures and logs a VERBOSE line before and after
 * each ticket, recipient and payment call. Tickets, recipients and payments run inside the
 * caller's MercuryDataTransaction. Comments, notes and the look-ups of store order routing and
 * product IDs each open their own connection outside it. A recipient or payment without an ID gets
 * one from GetNewID, which is written back into the row before the procedure runs. SavePayment
 * also sets the class's card-processing flags.
 */
using System;
using System.Data;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
    /// <summary>
    /// Saving of tickets, items, recipients, payments, comments and notes, and the look-ups a save needs.
    /// </summary>
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        /// <summary>
        /// ID, SALE_ID and RECIPIENT_ID are read through typed properties, which throw
        /// StrongTypingException on a DBNull column, so the row must have them set. The other
        /// columns go through the indexer, which yields DBNull and so SQL NULL.
        /// </summary>
        private void SaveTicket(TicketDataSet.TicketRow ticket, MercuryDataTransaction transaction, bool phonedIn)
        {
            Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: TicketInsertUpdate");
            // The scalar the procedure returns is ignored. A RECIPIENT_ID of 0 or less is sent as
            // intNull, a null DELIV_STATUS_ID as DELIV_STATUS_NOT_DELIVERED, and phonedIn as 1 or
            // 0.
            DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "TicketInsertUpdate",
                DataAccess.CreateParameter(Database, "@ticketID", ticket.ID),
                DataAccess.CreateParameter(Database, "@saleID", ticket.SALE_ID),
                DataAccess.CreateParameter(Database, "@custID", ticket["CUST_ID"]),
                DataAccess.CreateParameter(Database, "@recipientID", ticket.RECIPIENT_ID > 0 ? ticket.RECIPIENT_ID : intNull),
                DataAccess.CreateParameter(Database, "@storeID", ticket["STORE_ID"]),
                DataAccess.CreateParameter(Database, "@position", ticket["POSITION"]),
                DataAccess.CreateParameter(Database, "@deliveryTypID", ticket["DELIVERY_TYP_ID"]),
                DataAccess.CreateParameter(Database, "@deliveryZoneID", ticket["DELIVERY_ZONE_ID"]),
                DataAccess.CreateParameter(Database, "@delivDate", ticket["DELIV_DATE"]),
                DataAccess.CreateParameter(Database, "@delivStatusID", ticket.IsDELIV_STATUS_IDNull() ? DELIV_STATUS_NOT_DELIVERED : ticket.DELIV_STATUS_ID),
                DataAccess.CreateParameter(Database, "@occasionID", ticket["OCCASION_ID"]),
                DataAccess.CreateParameter(Database, "@cardText", ticket["CARD_TEXT"]),
                DataAccess.CreateParameter(Database, "@specialInstr", ticket["SPECIAL_INSTR"]),
                DataAccess.CreateParameter(Database, "@deliveryDateInstr", ticket["DELIVERY_DATE_INSTR"]),
                DataAccess.CreateParameter(Database, "@ticketAmt", ticket["TICKET_AMT"]),
                DataAccess.CreateParameter(Database, "@taxAmt", ticket["TAX_AMT"]),
                DataAccess.CreateParameter(Database, "@tax1Amt", ticket["TAX_1_AMT"]),
                DataAccess.CreateParameter(Database, "@tax2Amt", ticket["TAX_2_AMT"]),
                DataAccess.CreateParameter(Database, "@designerID", ticket["DESIGNER_ID"]),
                DataAccess.CreateParameter(Database, "@phonedInInd", phonedIn ? 1 : 0));
            Log.Write(LogLevel.VERBOSE, "End Stored Procedure: TicketInsertUpdate");
        }

        /// <summary>
        /// Every row of items.Item is saved with this one ticket, in table order. The result is
        /// always true; a failed item shows as an exception, which stops the loop and leaves the
        /// later items unsaved.
        /// </summary>
        private bool SaveItems(TicketDataSet.TicketRow ticket, ItemDataSet items, MercuryDataTransaction transaction)
        {
            foreach (ItemDataSet.ItemRow item in items.Item)
            {
                SaveItem(ticket, item, transaction);
            }
            return true;
        }

        /// <summary>
        /// Saves a recipient, giving it a new ID when it has none.
        /// </summary>
        /// <returns>The recipient's ID.</returns>
        private int SaveRecipient(RecipientDataSet.RecipientRow recipient, MercuryDataTransaction transaction)
        {
            // An ID of 0 or less marks a new recipient. The new ID is written into the row, so the
            // caller's data set holds it as well as the return value.
            if (recipient.ID <= 0)
            {
                recipient.ID = GetNewID("RECIPIENT");
            }
            Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: RecipientInsertUpdate");
            // Each address field goes through the indexer, so an unset column is stored as NULL.
            DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "RecipientInsertUpdate",
                DataAccess.CreateParameter(Database, "@recipientID", recipient.ID),
                DataAccess.CreateParameter(Database, "@name", recipient["NAME"]),
                DataAccess.CreateParameter(Database, "@firmName", recipient["FIRM_NAME"]),
                DataAccess.CreateParameter(Database, "@address", recipient["ADDRESS"]),
                DataAccess.CreateParameter(Database, "@city", recipient["CITY"]),
                DataAccess.CreateParameter(Database, "@stateProv", recipient["STATE_PROV"]),
                DataAccess.CreateParameter(Database, "@postalCode", recipient["POSTAL_CODE"]),
                DataAccess.CreateParameter(Database, "@country", recipient["COUNTRY"]),
                DataAccess.CreateParameter(Database, "@phone", recipient["PHONE"]),
                DataAccess.CreateParameter(Database, "@latitude", recipient["LATITUDE"]),
                DataAccess.CreateParameter(Database, "@longitude", recipient["LONGITUDE"]),
                DataAccess.CreateParameter(Database, "@verifiedInd", recipient["VERIFIED_IND"]));
            Log.Write(LogLevel.VERBOSE, "End Stored Procedure: RecipientInsertUpdate");
            return recipient.ID;
        }

        /// <summary>
        /// Saves a payment of a sale. A new credit card payment stores its card; a card not yet approved,
        /// or a debit card without approval code, needs processing before the sale completes.
        /// </summary>
        private void SavePayment(SaleDataSet.SaleRow sale, PaymentDataSet.PaymentRow payment, MercuryDataTransaction transaction)
        {
            // SALE_ID is copied from the sale first, so GetPaymentID and the procedure both see
            // the payment's sale.
            payment.SALE_ID = sale.ID;
            int paymentID = _getSaleDataAccess.GetPaymentID(sale, payment, transaction);
            // A positive ID from GetPaymentID means the payment is already stored: its ID is kept
            // and @updateInd is 1. Otherwise GetNewID supplies the ID and @updateInd is 0.
            bool isUpdate = paymentID > 0;
            payment.ID = isUpdate ? paymentID : GetNewID("PAYMENT");

            // Only a new credit card payment stores its card. The ID that SaveCreditCard returns
            // becomes INDV_ORG_ID, which is then sent as @indvOrgID. A sale without CUST_ID passes
            // 0 as the customer.
            if (payment.PAYMENT_TYP_ID == PAYMENT_TYP_CREDIT && !isUpdate)
            {
                payment.INDV_ORG_ID = SaveCreditCard(payment, transaction, sale.IsCUST_IDNull() ? 0 : sale.CUST_ID);
                // Any ACTION_CODE but AP, including none, sets the flag. Nothing here sets it back
                // to false, so one such payment among several keeps it set.
                if (payment.IsACTION_CODENull() || payment.ACTION_CODE != "AP")
                {
                    _isCreditCardProcessingRequired = true;
                }
            }
            // Unlike the credit card check, this also holds for updates: any debit payment without
            // APPROVAL_CODE sets the flag.
            if (payment.PAYMENT_TYP_ID == PAYMENT_TYP_DEBIT && payment.IsAPPROVAL_CODENull())
            {
                _isDebitCardProcessingRequired = true;
            }

            Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: PaymentInsertUpdate");
            // A payment without STORE_ID takes the sale's: for a sale of store 12 and a payment
            // whose STORE_ID is null, the call sends 12.
            DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "PaymentInsertUpdate",
                DataAccess.CreateParameter(Database, "@paymentID", payment.ID),
                DataAccess.CreateParameter(Database, "@saleID", payment.SALE_ID),
                DataAccess.CreateParameter(Database, "@itemNum", payment["ITEM_NUM"]),
                DataAccess.CreateParameter(Database, "@paymentTypID", payment.PAYMENT_TYP_ID),
                DataAccess.CreateParameter(Database, "@amt", payment.AMT),
                DataAccess.CreateParameter(Database, "@indvOrgID", payment["INDV_ORG_ID"]),
                DataAccess.CreateParameter(Database, "@reference", payment["REFERENCE"]),
                DataAccess.CreateParameter(Database, "@storeID", payment.IsSTORE_IDNull() ? sale.STORE_ID : payment.STORE_ID),
                DataAccess.CreateParameter(Database, "@empID", payment["EMP_ID"]),
                DataAccess.CreateParameter(Database, "@approvalCode", payment["APPROVAL_CODE"]),
                DataAccess.CreateParameter(Database, "@updateInd", isUpdate ? 1 : 0));
            Log.Write(LogLevel.VERBOSE, "End Stored Procedure: PaymentInsertUpdate");
        }

        /// <summary>
        /// Saves a comment of a type for a record, in place of the one it had.
        /// </summary>
        /// <returns>The comment's ID.</returns>
        private int SaveComment(int refID, string refType, string commentType, string text)
        {
            // Removing and saving each open their own connection outside any transaction, so if
            // SaveComment then fails, the record is left with no comment of that type.
            RemoveComment(refID, refType, commentType);
            // The timestamp is the local time of the machine running this code. A procedure that
            // returns no row gives null, which Convert.ToInt32 turns into 0.
            return Convert.ToInt32(DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaveComment",
                DataAccess.CreateParameter(Database, "@refID", refID),
                DataAccess.CreateParameter(Database, "@refType", refType),
                DataAccess.CreateParameter(Database, "@commentType", commentType),
                DataAccess.CreateParameter(Database, "@dateTime", DateTime.Now),
                DataAccess.CreateParameter(Database, "@text", text)));
        }

        /// <summary>
        /// Removes the comments of a type of a record; all its comments when the type is empty.
        /// </summary>
        private bool RemoveComment(int refID, string refType, string commentType)
        {
            // The result is always true; a failure surfaces as an exception.
            DataAccess.ExecuteNonQuery(Database, CommandType.StoredProcedure, "DeleteComment",
                DataAccess.CreateParameter(Database, "@refID", refID),
                DataAccess.CreateParameter(Database, "@refType", refType),
                DataAccess.CreateParameter(Database, "@commentType", commentType));
            return true;
        }

        /// <returns>The note's ID.</returns>
        private int SaveNote(int refID, string refType, string text)
        {
            // Unlike SaveComment, this does not remove the record's earlier notes first;
            // RemoveNote is a separate call.
            return Convert.ToInt32(DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaveNote",
                DataAccess.CreateParameter(Database, "@refID", refID),
                DataAccess.CreateParameter(Database, "@refType", refType),
                DataAccess.CreateParameter(Database, "@text", text)));
        }

        private bool RemoveNote(int refID, string refType)
        {
            DataAccess.ExecuteNonQuery(Database, CommandType.StoredProcedure, "DeleteNote",
                DataAccess.CreateParameter(Database, "@refID", refID),
                DataAccess.CreateParameter(Database, "@refType", refType));
            return true;
        }

        /// <returns>The store's order routing for the sending florist, 0 when it has none.</returns>
        private int GetStoreOrderRoutingID(string sendingFlorist, string sendingPrefix, int wireServiceID)
        {
            // Runs on its own connection, outside any MercuryDataTransaction; a null result
            // becomes 0 through Convert.ToInt32.
            return Convert.ToInt32(DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "GetStoreOrderRoutingID",
                DataAccess.CreateParameter(Database, "@sendingFlorist", sendingFlorist),
                DataAccess.CreateParameter(Database, "@sendingPrefix", sendingPrefix),
                DataAccess.CreateParameter(Database, "@wireServiceID", wireServiceID)));
        }

        /// <returns>The ID of the product with the code, prodID when there is none.</returns>
        private int GetProductID(int prodID, string productCode)
        {
            // This look-up also runs outside any transaction, on its own connection.
            return Convert.ToInt32(DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "GetProductID",
                DataAccess.CreateParameter(Database, "@prodID", prodID),
                DataAccess.CreateParameter(Database, "@productCode", productCode)));
        }
    }
}
