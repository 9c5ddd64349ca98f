/*
 * Writes a sale's item lines, wire-out details and payments to the database inside a transaction
 * supplied by the caller. SaveItem looks up an item's ID by ticket and item number and fills
 * defaults into the row. It then either deletes the item by ID or passes it to one insert/update
 * stored procedure, with a flag saying which to do. SaveWireOutInfo resolves a store routing ID
 * and product IDs from the wire row, writes them back to the row, and sends the row to one
 * insert/update procedure. SavePayments hands each payment row to SavePayment in turn, and every
 * method rethrows failures as MercuryException.
 */
using System;
using System.Data;

using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
	/// <summary>
	/// Responsible for the Data Access Object for Creating and Updating information 
    /// in the Sale Database tables.
	/// </summary>
	public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        #region Methods
        #region Private Methods

        /// <summary>
        /// Saves, updates or deletes an Item of a Ticket.
        /// </summary>
        /// <param name="ticketRow">The Ticket the Item belongs to.</param>
        /// <param name="item">The Item to save.</param>
        /// <param name="transaction">The Transaction the save is made in.</param>
        private void SaveItem(TicketDataSet.TicketRow ticketRow, ItemDataSet.ItemRow item, MercuryDataTransaction transaction)
        {
            // Becomes true only when the looked-up ID is positive and GetItem reads the item back;
            // it is sent at the end as @updateInd, 1 or 0.
            bool isUpdate = false;
            // Set for items whose ITEM_TYP is "T"; it decides the DISPLAYABLE value and clears the
            // designer before the save.
            bool isShippingTax = false;

            try
            {
                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: GetItemID");

                // The lookup keys on the ticket row's ID plus the item number, while the
                // insert/update below sends item.TICKET_ID instead.
                IDbDataParameter[] rspParams = 
				    {
					    DataAccess.CreateParameter(Database, "@ticketID", ticketRow.ID),
                        DataAccess.CreateParameter(Database, "@itemNum", item.ITEM_NUMBER)
                    };

                // The scalar result is cast straight to int, so a null or DBNull result throws
                // here and ends up as a MercuryFatalError in the general catch.
                item.ID = (int)DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "GetItemID", rspParams);

                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: GetItemID");

                // If ID is 0, get a new ID for the insert
                if (item.ID <= 0)
                {
                    // No matching item exists, so a fresh ID is taken from GetNewID and isUpdate
                    // stays false, which makes the procedure insert.
                    item.ID = GetNewID("ITEM");
                }
                else // Otherwise this has to be an update, since ID is not 0.
                {
                    // The read runs in the same transaction as the save; a positive ID whose row
                    // does not read back leaves isUpdate false, so the existing ID is sent as an
                    // insert.
                    ItemDataSet itemDS = _getSaleDataAccess.GetItem(item.ID, transaction);
                        
                    // see if the record already exists
                    if (itemDS.Item.Rows.Count > 0)
                    {
                        isUpdate = true;
                    }
                }

                // Put in default values for fields that are not nullable and are not returning a value (possibly when viewing a shopping cart)
                if (item.IsBASE_PRICENull())
                {
                    // The defaults are written into the caller's row itself, so they remain on the
                    // ItemRow after this method returns.
                    item.BASE_PRICE = Convert.ToDecimal(0.0);
                }
                if (item.IsENTERED_DISCOUNTNull())
                {
                    item.ENTERED_DISCOUNT = "0.00%";
                }
                if (item.IsTAX_1_AMTNull())
                {
                    item.TAX_1_AMT = Convert.ToDecimal(0.0);
                }
                if (item.IsTAX_2_AMTNull())
                {
                    item.TAX_2_AMT = Convert.ToDecimal(0.0);
                }

                // A null DELETED_IND counts as not deleted, so only an explicit 1 takes the delete
                // branch.
                if (item.IsDELETED_INDNull())
                {
                    item.DELETED_IND = 0;
                }

                // if deleted, delete it
                if (item.DELETED_IND == 1)
                {
                    // Items flagged as deleted are removed outright. A new item flagged this way
                    // already holds a fresh ID from GetNewID, so the delete finds no row to
                    // remove.
                    Log.Write(LogLevel.VERBOSE, string.Format("Deleting Item ID: {0} for Ticket ID: {1}",
                        item.ID.ToString(), item.TICKET_ID.ToString()));

                    // delete the item
                    string sqlDeleteItem = string.Format("DELETE FROM ITEM WHERE ID = {0}",
                        item.ID.ToString());

                    // The statement is plain text built from the numeric ID, and the value
                    // returned by ExecuteScalar is ignored.
                    DataAccess.ExecuteScalar(transaction, CommandType.Text, sqlDeleteItem);
                }
                else
                {
                    // if not deleted (or a new item that was flagged as deleted),
                    // try to insert or update as needed
                    Log.Write(LogLevel.VERBOSE, string.Format("Saving or Updating Item ID: {0} for Ticket ID: {1}",
                        item.ID.ToString(), item.TICKET_ID.ToString()));

                    // declare shipping tax limbo flag
                    if (item.ITEM_TYP == "T")
                    {
                        isShippingTax = true;
                    }
                    // if order is a florist redirect, set item displayable to 1 (true)
                    if (_saleTypID == 3)
                    {
                        // For sale type 3 every item is displayable, including a "T" item.
                        item.DISPLAYABLE = 1;
                    }
                    else
                    {
                        // Outside sale type 3, a "T" item is stored with DISPLAYABLE 0 and any
                        // other item with 1.
                        item.DISPLAYABLE = isShippingTax ? (short)0 : (short)1;                        
                    }

                    // shipping tax would never have designer
                    if (isShippingTax)
                    {
                        // Clearing the designer makes the @designerID parameter below take
                        // intNull.
                        item.SetDESIGNER_IDNull();
                    }

                    // ALL items are saved as unallocated
                    item.ALLOCATED = 0; 

                    // The procedure receives every column, and @updateInd chooses between insert
                    // and update.
                    Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: ItemInsertUpdate");

                    // Nullable columns are sent as intNull or dateTimeNull when empty, and
                    // DESIGN_DURATION as 0. Columns read directly, such as QUANTITY or
                    // DESCRIPTION, throw on a typed-row null and end as a fatal error.
                    rspParams = new IDbDataParameter[]
                    {
                        DataAccess.CreateParameter(Database, "@itemID", item.ID),
                        DataAccess.CreateParameter(Database, "@itemNumber", item.ITEM_NUMBER),
                        DataAccess.CreateParameter(Database, "@ticketID", item.TICKET_ID),
                        DataAccess.CreateParameter(Database, "@itemExtRef", item.IsITEM_EXT_REFNull()
                            ? intNull : item.ITEM_EXT_REF),
                        DataAccess.CreateParameter(Database, "@quantity", item.QUANTITY),
                        DataAccess.CreateParameter(Database, "@description", item.DESCRIPTION),
                        DataAccess.CreateParameter(Database, "@lineItemAmt", item.LINE_ITEM_AMT),
                        DataAccess.CreateParameter(Database, "@taxCodeID", item.IsTAX_CODE_IDNull()
                            ? intNull : item.TAX_CODE_ID),
                        DataAccess.CreateParameter(Database, "@designerID", item.IsDESIGNER_IDNull()
                            ? intNull : item.DESIGNER_ID),
                        DataAccess.CreateParameter(Database, "@discountAmt", item.DISCOUNT_AMT),
                        DataAccess.CreateParameter(Database, "@designDate", item.IsDESIGN_DATENull()
                            ? dateTimeNull : item.DESIGN_DATE),
                        DataAccess.CreateParameter(Database, "@designDuration", item.IsDESIGN_DURATIONNull()
                            ? 0 : item.DESIGN_DURATION),
                        DataAccess.CreateParameter(Database, "@creditSaleID", item.IsCREDIT_SALE_IDNull()
                            ? intNull : item.CREDIT_SALE_ID),
                        DataAccess.CreateParameter(Database, "@allocated", item.ALLOCATED),
                        DataAccess.CreateParameter(Database, "@displayable", item.DISPLAYABLE),
                        DataAccess.CreateParameter(Database, "@itemTyp", item.ITEM_TYP),
                        DataAccess.CreateParameter(Database, "@enteredDiscount", item.ENTERED_DISCOUNT),
                        DataAccess.CreateParameter(Database, "@basePrice", item.BASE_PRICE),
                        DataAccess.CreateParameter(Database, "@zoneID", item.IsZONE_IDNull() ? intNull
                            : item.ZONE_ID),
                        DataAccess.CreateParameter(Database, "@tax1Amt", item.TAX_1_AMT),
                        DataAccess.CreateParameter(Database, "@tax2Amt", item.TAX_2_AMT),
                        DataAccess.CreateParameter(Database, "@updateInd", isUpdate == true ? 1 : 0)
                    };

                    // The item ID assigned above is not read back from the procedure; the row's
                    // own ID is the one kept.
                    DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "ItemInsertUpdate", rspParams);

                    Log.Write(LogLevel.VERBOSE, "End Stored Procedure: ItemInsertUpdate");
                }
            }
            catch (MercuryException me)
            {
                // The log uses the item's own TICKET_ID, not ticketRow.ID used in the lookup.
                Log.Write(LogLevel.ERROR, string.Format("Error Occurred attempting to Save or Update Item ID: {0} for Ticket ID: {1}",
                    item.ID.ToString(), item.TICKET_ID.ToString()), me);
                // Rewrapping keeps the original error code, so callers can still tell which
                // MercuryErrorCode caused the failure.
                throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error Occurred attempting to Save or Update Item ID: {0} for Ticket ID: {1}",
                    item.ID.ToString(), item.TICKET_ID.ToString()), ex);
                // Any other exception, including cast and typed-row null errors from above, is
                // reported as MercuryFatalError.
                throw new MercuryException(MercuryErrorCode.MercuryFatalError, ex);
            }
        }

        /// <summary>
        /// Saves or updates the wire out information of a Ticket.
        /// </summary>
        /// <param name="wireTicket">The wire order information to save.</param>
        /// <param name="transaction">The Transaction the save is made in.</param>
        /// <returns>Whether or not the record was saved.</returns>
        private bool SaveWireOutInfo(WireTicketDataSet.WireOrderInfoRow wireTicket, MercuryDataTransaction transaction)
        {
            // Both catch blocks throw, so the final return is reached only after the try
            // completes, and then it is always true.
            bool returnBool = false;

            try
            {
                // These stay empty or zero only until one of the two branches below fills them
                // from the wire row.
                string sendingFlorist = string.Empty;
                string sendingPrefix = string.Empty;
                int wireServiceID = 0;

                // For wire service 1 the last two characters of the sending florist are its prefix
                if (wireTicket.WIRE_SERVICE_ID == 1)
                {
                    // For wire service 1 the raw value is split without trimming: "ABCDEFG" gives
                    // florist "ABCDE" and prefix "FG". A value shorter than two characters makes
                    // Substring throw, which the general catch turns into a fatal error.
                    string florist = wireTicket.SENDING_FLORIST;
                    int floristLength = florist.Length;
                    sendingFlorist = florist.Substring(0, (floristLength - 2));
                    sendingPrefix = florist.Substring(floristLength - 2);
                    wireServiceID = wireTicket.WIRE_SERVICE_ID;
                }
                else
                {
                    // Other services use the trimmed value as a whole and leave the prefix empty.
                    sendingFlorist = wireTicket.SENDING_FLORIST.Trim();
                    wireServiceID = wireTicket.WIRE_SERVICE_ID;
                }

                // The split florist, the prefix and the service ID are used only for this lookup;
                // the value sent to the procedure later is the untouched SENDING_FLORIST.
                int storeOrderRoutingID = GetStoreOrderRoutingID(sendingFlorist, sendingPrefix, wireServiceID);

                // A lookup result of zero or less leaves whatever STORE_ORDER_ROUTING_ID the row
                // already held.
                if (storeOrderRoutingID > 0)
                {
                    wireTicket.STORE_ORDER_ROUTING_ID = storeOrderRoutingID;
                }

                int prodId = 0; 
                int firstProductID = 0;
                int secondProductID = 0;

                // A product code is resolved only when present; each result stays 0 when its code
                // is null.
                if (!wireTicket.IsFIRST_PRODUCT_CODENull())
                {
                    firstProductID = (GetProductID(prodId, wireTicket.FIRST_PRODUCT_CODE));
                }
                if (!wireTicket.IsSECOND_PRODUCT_CODENull())
                {
                    secondProductID = (GetProductID(prodId, wireTicket.SECOND_PRODUCT_CODE));
                }

                // Only positive lookups overwrite the row, so an ID already on the row survives a
                // failed or skipped lookup.
                if (firstProductID > 0)
                {
                    wireTicket.FIRST_PRODUCT_ID = firstProductID;
                }
                if (secondProductID > 0)
                {
                    wireTicket.SECOND_PRODUCT_ID = secondProductID;
                }
                

                // Null columns become C# nulls so that the parameters carry no value instead of
                // throwing on the typed accessor.
                int? firstProdID = wireTicket.IsFIRST_PRODUCT_IDNull() ? (int?)null
                       : wireTicket.FIRST_PRODUCT_ID;

                int? secondProdId = wireTicket.IsSECOND_PRODUCT_IDNull() ? (int?)null
                       : wireTicket.SECOND_PRODUCT_ID;

                decimal? exchRate = wireTicket.IsWIRE_EXCHANGE_RATENull() ? (decimal?)null
                       : wireTicket.WIRE_EXCHANGE_RATE;

                // A missing description is sent as the literal "NONE".
                string firstProductDesc = wireTicket.IsFIRST_PRODUCT_DESCNull() ? "NONE" : wireTicket.FIRST_PRODUCT_DESC;

                string secondProductDesc = wireTicket.IsSECOND_PRODUCT_DESCNull() ? "NONE" : wireTicket.SECOND_PRODUCT_DESC;

				IDbDataParameter[] rspParams = null;

                Log.Write(LogLevel.VERBOSE, "Start Stored Procedure: WireTicketInsertUpdate");
                		
				// The routing and product IDs resolved above reach the procedure through the row
				// or the nullable locals. Every other column is read straight from the row.
				rspParams = new IDbDataParameter[]
				{
                    DataAccess.CreateParameter(Database, "@ticketID", wireTicket.TICKET_ID),
                    DataAccess.CreateParameter(Database, "@wireServiceID", wireTicket.WIRE_SERVICE_ID),
                    DataAccess.CreateParameter(Database, "@fillingFlorist", wireTicket.FILLING_FLORIST),
                    DataAccess.CreateParameter(Database, "@storeOrderRouteID", wireTicket.STORE_ORDER_ROUTING_ID),
                    DataAccess.CreateParameter(Database, "@autoForwarding", wireTicket.AUTO_FORWARDING),
                    DataAccess.CreateParameter(Database, "@firstProductID", firstProdID), 
                    DataAccess.CreateParameter(Database, "@firstProductDesc", firstProductDesc),                    
                    DataAccess.CreateParameter(Database, "@secondProductID", secondProdId),                    
                    DataAccess.CreateParameter(Database, "@secondProductDesc", secondProductDesc),
                    DataAccess.CreateParameter(Database, "@price", wireTicket.PRICE),
                    DataAccess.CreateParameter(Database, "@phonedIN", wireTicket.PHONED_IN),
                    DataAccess.CreateParameter(Database, "@sendingFlorist", wireTicket.SENDING_FLORIST),
                    DataAccess.CreateParameter(Database, "@empID", wireTicket.EMP_ID),
                    DataAccess.CreateParameter(Database, "@priorityCode", wireTicket.PRIORITY_CODE),
                    DataAccess.CreateParameter(Database, "@wireExchangeRate", exchRate),
                    DataAccess.CreateParameter(Database, "@floristInfo", wireTicket.FLORIST_INFO),
                    DataAccess.CreateParameter(Database, "@floristContact", wireTicket.FLORIST_CONTACT)
				};

				// One procedure call handles both insert and update, and its scalar result is
				// ignored.
				DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "WireTicketInsertUpdate", rspParams);

                Log.Write(LogLevel.VERBOSE, "End Stored Procedure: WireTicketInsertUpdate");
                // Reached only when the procedure call did not throw.
                returnBool = true;
            }
            catch (MercuryException me)
            {
                // Both catch paths log the ticket ID before rethrowing as MercuryException.
                Log.Write(LogLevel.ERROR, string.Format("Error Occurred attempting to Save or Update Wire Ticket: {0}",
                    wireTicket.TICKET_ID), me);
                throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error Occurred attempting to Save or Update Wire Ticket: {0}",
                    wireTicket.TICKET_ID), ex);
                throw new MercuryException(MercuryErrorCode.MercuryFatalError, ex);
            }

            return returnBool;
        }

		/// <summary>
		/// Saves a Payment for a specified Sale.
		/// </summary>
		/// <param name="saleRow">The Sale to save a Payment for.</param>
        /// <param name="payments">The PaymentDataSet included in the save.</param>
        /// <param name="transaction">The Transaction the payment is made in.</param>
        /// <returns>Whether or not the record was saved.</returns>
		private bool SavePayments(SaleDataSet.SaleRow saleRow, PaymentDataSet payments, MercuryDataTransaction transaction)
		{
			// Set to true only after every payment row has been handed to SavePayment without an
			// exception.
			bool didSave = false;

			// Rows are saved one by one in table order. The first one to throw stops the loop, so
			// later rows are not sent in this call.
			try
			{
                // Loop through the payments of the PaymentDataSet
                foreach(PaymentDataSet.PaymentRow paymentRow in payments.Payment)
                {
                    // Save the Payment
                    SavePayment(saleRow, paymentRow, transaction);
                }

                // An empty Payment table skips the loop and still yields true.
                didSave = true;
			}
			catch (MercuryException me)
			{
				Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Payments", me);
				// A MercuryException from SavePayment keeps its error code when rewrapped.
				throw new MercuryException((MercuryErrorCode)me.ErrorID, me);
			}
			catch (Exception ex)
			{
				Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Payments", ex);
				// Other exceptions are reported as MercuryFatalError, wrapping the original as the
				// inner exception.
				throw new MercuryException(MercuryErrorCode.MercuryFatalError, ex);
			}

			// As in SaveWireOutInfo, failures throw instead of returning, so the value returned
			// here is always true.
			return didSave;
        }
        #endregion
        #endregion
    }
}
