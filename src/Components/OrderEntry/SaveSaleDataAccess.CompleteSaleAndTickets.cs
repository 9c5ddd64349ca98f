/*
 * Finalises a sale and saves its tickets. CompleteSale runs ProcessCompleteSale, and for a status
 * from 1 to 6 it commits, then records sender stats in a second transaction. It then picks work by
 * status: wire sales build and save a Mercury message with an address and phone for each wire
 * ticket, then fall through to the normal path. The normal path collects ticket IDs for invoice
 * printing as XML, then falls through to the gift card path, which collects credit card responses
 * as XML. SaveTickets writes each ticket with its recipient, items, wire and phoned-in rows inside
 * a caller-owned transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.MercuryMessage;
using System.Xml;

namespace CALBETEC.Mercury.Components.OrderEntry
{
    public partial class SaveSaleDataAccess : OrderEntryComponentBase
    {
        #region Private Methods

        /// <summary>
        /// Returns true on success and throws a MercuryException on any failure, so callers never
        /// see false. The status from ProcessCompleteSale is written to response.Response, and the
        /// switch that follows reads it to choose what else to fill in on the response.
        /// </summary>
        private bool CompleteSale(SaleDataSet.SaleRow sale, TicketDataSet tickets, WireTicketDataSet wires, RecipientDataSet recipient , PaymentDataSet payments , ref SaveSaleResp response)
        {
            Log.Write(LogLevel.INFO, string.Format("Processing Complete Sale for sale ID: {0}", sale.ID.ToString()));

            // Set to false only in the catch blocks, which always rethrow, so the final return
            // only ever yields true.
            var success = true;
            // Tells the catch blocks whether the current transaction is still open and should be
            // rolled back; it becomes false only after the stats transaction commits.
            var rollbackOnException = true;
            string operatorName = String.Empty;

            IDbDataParameter[] parms = null;
            // The first transaction holds the locks taken by ProcessCompleteSale until it is
            // committed or rolled back.
            MercuryDataTransaction transaction = new MercuryDataTransaction(Database);

            try
            {

                Log.Write(LogLevel.DEBUG, "Calling ProcessCompleteSale");

                Log.Write(LogLevel.DEBUG, "Start Stored Procedure: ProcessCompleteSale");

                parms = new IDbDataParameter[]{  
					DataAccess.CreateParameter(Database, "@saleID", sale.ID)};

                // The scalar result is cast straight to int and used as the sale status for the
                // switch below.
                response.Response = (int) DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "ProcessCompleteSale", parms);

                Log.Write(LogLevel.DEBUG, "End Stored Procedure: ProcessCompleteSale");
        
                // Statuses outside 1 to 6 skip both commits and go straight to the switch, where
                // an unlisted value reaches the default case and throws; the catch then rolls back
                // this first transaction because rollbackOnException is still true.
                if(response.Response >= 1 && response.Response <= 6)
                {
                    // Commit the transaction Before making the call to Update Sender Stats, as that call can take a few seconds.  This will release
                    // the Sale and Account Locks that we obtained in the call to ProcessComplete Sale so that the warehouse / reporting system can
                    // update the Account Table.
                    transaction.Commit();
                    rollbackOnException = true;

                    // A fresh transaction is needed because the first one has already been
                    // committed.
                    transaction = new MercuryDataTransaction(Database);

                    Log.Write(LogLevel.DEBUG, "Calling ProcessCompleteSaleUpdateStats");

                    int updateStatsResult = 0;

                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: ProcessCompleteSaleUpdateStats");

                    parms = new IDbDataParameter[]{  
					DataAccess.CreateParameter(Database, "@saleID", sale.ID), 
					DataAccess.CreateParameter(Database, "@salestat", response.Response) };

                    // The status from the first procedure is passed on so the stats procedure
                    // knows which kind of completion it is recording.
                    updateStatsResult = (int) DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "ProcessCompleteSaleUpdateStats", parms);

                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: ProcessCompleteSaleUpdateStats");

                            // if return value = 0, overwrite sale status savesaleresp.  More
                            // than likely, this implies that we were unable to obtain a lock on the MFM Database.
                            // The MFM Sales Table won't be updated, and the Sale in Mercury is going to be locked.  They will have to recomplete the sale.
                    if (updateStatsResult == 0)
                    {
                        response.Response = -1;
                    }
                    // The sale is committed even when the stats result is 0; the -1 status set
                    // above then makes the switch throw after this commit.
                    transaction.Commit();

                    // From here on both transactions are committed, so a later failure in the
                    // switch is logged and rethrown without a rollback.
                    rollbackOnException = false;


                }

                // Wire sales jump to the normal case, and the normal case jumps to the gift card
                // case. So a wire sale fills in both the printing XML and the credit card XML,
                // while gift card statuses fill in only the credit card XML.
                switch (response.Response)
                {
                #region Occasion 5
                case (int)SaveSaleResp.SaleStatus.Occasion_Wire:
                {
                    Log.Write(LogLevel.DEBUG, "Sending Wire Order");

                    // With no wire rows the loop is skipped, but control still falls through to
                    // the normal case below.
                    if(wires.WireOrderInfo.Rows.Count > 0)
                    {
                        foreach(WireTicketDataSet.WireOrderInfoRow wire in wires.WireOrderInfo)
                        {
                            int retVal=0;

                            Log.Write(LogLevel.DEBUG, "Start Stored Procedure: CheckForExistingMercAndVerify");

                            parms = new IDbDataParameter[]{  
					        DataAccess.CreateParameter( Database, "@ticketID", wire.TICKET_ID )};

                            // This runs on Database rather than the transaction, which by now has
                            // been committed. A message is built for the ticket only when the
                            // procedure returns a value above 0.
                            retVal = (int) DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "CheckForExistingMercAndVerify", parms);

                            Log.Write(LogLevel.DEBUG, "End Stored Procedure: CheckForExistingMercAndVerify");

                            if (retVal > 0)
                            {
                                // A new DAO and dataset are created for each wire row, so each
                                // message is saved in its own dataset holding one row.
                                MercuryMessageDataAccess mercMsgDAO =
                                    new MercuryMessageDataAccess();

                                MercuryMessageDataset mercMsgSet =
                                    mercMsgDAO.CreateMercuryMessagedataset();

                                MercuryMessageDataset.MercuryMessageSaveMsgRow row =
                                    mercMsgSet.MercuryMessageSaveMsg.NewMercuryMessageSaveMsgRow();

                                //create new MercMsg row
                                row.MSG_ID = -1;
                                // The message copies the ticket, delivery date and store from the
                                // wire row and sale, with a fixed quantity of 1 and no
                                // retransmission.
                                row.TICKET_ID = wire.TICKET_ID;
                                row.REQ_DELIVERY_DATE = wire.DELIV_DATE;
                                row.ORDER_QTY = 1;
                                row.STORE_ID = sale.STORE_ID;
                                row.RETRANS_IND = (short)0;

                                if(!wire.IsOCCASION_IDNull())
                                {
                                    row.OCCASION_ID = wire.OCCASION_ID;
                                }

                                if(!wire.IsAUTO_FORWARDINGNull())
                                {
                                    row.AUTO_FORWARDING_IND = wire.AUTO_FORWARDING;
                                }

                                if(!wire.IsFILLING_FLORISTNull())
                                {
                                    row.RECEIVING_INDV_ORG_ID = wire.FILLING_FLORIST;
                                }

                                if(!wire.IsFIRST_PRODUCT_IDNull())
                                {
                                    row.FIRST_CHOICE_PRODUCT_ID = wire.FIRST_PRODUCT_ID;
                                }
                                if (!wire.IsFIRST_PRODUCT_DESCNull())
                                {
                                    // A null description and an empty one both become "None", so
                                    // the comment is always filled in.
                                    row.FIRST_CHOICE_PRODUCT_COMMENT = wire.FIRST_PRODUCT_DESC.Length == 0 ? "None" : wire.FIRST_PRODUCT_DESC;
                                }
                                else
                                {
                                    row.FIRST_CHOICE_PRODUCT_COMMENT = "None";
                                }

                                if(!wire.IsSECOND_PRODUCT_IDNull())
                                {
                                    row.SECOND_CHOICE_PRODUCT_ID = wire.SECOND_PRODUCT_ID;
                                }

                                if(!wire.IsSECOND_PRODUCT_DESCNull())
                                {
                                    row.SECOND_CHOICE_PRODUCT_COMMENT = wire.SECOND_PRODUCT_DESC.Length == 0 ? "None" : wire.SECOND_PRODUCT_DESC;
                                }
                                else
                                {
                                    row.SECOND_CHOICE_PRODUCT_COMMENT = "None";
                                }

                                if(!wire.IsWIRE_SERVICE_IDNull())
                                {
                                    row.WIRE_SERVICE_ID = wire.WIRE_SERVICE_ID;
                                }

                                if(!wire.IsPRICENull())
                                {
                                    row.ORDER_PRICE_AMT = wire.PRICE;
                                }

                                if(!wire.IsWIRE_EXCHANGE_RATENull())
                                {
                                    row.WIRE_EXCHANGE_RATE = wire.WIRE_EXCHANGE_RATE;
                                }

                                if(!wire.IsRECIPIENT_NAMENull())
                                {
                                    row.RECIPIENT_NAME = wire.RECIPIENT_NAME;
                                }

                                // When the wire row has no EMP_ID, the clerk ID is used instead,
                                // and whichever is chosen drives the operator name lookup below.
                                if(!wire.IsEMP_IDNull())
                                {
                                    row.EMP_ID = wire.EMP_ID;
                                }
                                else
                                {
                                    row.EMP_ID = wire.CLERK_ID;
                                }

                                string operatorNameSQL = "SELECT NAME FROM CALBETEC.EMP WHERE ID = @empID";

                                parms = new IDbDataParameter[]{
                                DataAccess.CreateParameter(Database, "@empID", row.EMP_ID)};

                                // The employee's name is read by ID outside any transaction and
                                // stored as the message operator.
                                operatorName = (string) DataAccess.ExecuteScalar(Database, CommandType.Text, operatorNameSQL, parms);

                                row.OPERATOR = operatorName;

                                if(!wire.IsSENDING_FLORISTNull())
                                {
                                    row.SENDING_INDV_ORG_ID = wire.SENDING_FLORIST;
                                }
                                else
                                {
                                    // With no sending florist on the wire row, the sender is built
                                    // from the member number and member suffix.
                                    row.SENDING_INDV_ORG_ID = wire.MEMBER_NUMBER + wire.MEMBER_SUFFIX;

                                }

                                // For a wire row with TICKET_ID 42 the filter is "ID = 42", which
                                // matches the ticket in the tickets dataset passed in.
                                string whereClause = string.Format("ID = {0}", wire.TICKET_ID);
                                TicketDataSet.TicketRow[] ticketRows = (TicketDataSet.TicketRow[])tickets.Ticket.Select(whereClause);

                                // Only the first matching ticket row supplies the special,
                                // delivery date and card text instructions.
                                if(!ticketRows[0].IsSPECIAL_INSTRNull())
                                {
                                    row.SPEC_INST = ticketRows[0].SPECIAL_INSTR;
                                }

                                if(!ticketRows[0].IsDELIVERY_DATE_INSTRNull())
                                {
                                    row.DEL_DATE_INST = ticketRows[0].DELIVERY_DATE_INSTR;
                                }

                                if(!ticketRows[0].IsCARD_TEXTNull())
                                {
                                    row.CARD_MESSAGE = ticketRows[0].CARD_TEXT;
                                }

                                // Every wire message is saved with this fixed system message type
                                // ID.
                                row.SYSTEM_MSG_TYP_ID = 770;
                                // A wire row marked as phoned in (PHONED_IN equal to 1) gets
                                // status "Z"; every other value gets "P".
                                row.MSG_STATUS_CD = wire.PHONED_IN == 1 ? "Z" : "P";

                                mercMsgSet.MercuryMessageSaveMsg.AddMercuryMessageSaveMsgRow(row);

                                mercMsgDAO.Save(mercMsgSet);

                                // The saved row is read back from the dataset so the steps below
                                // use whatever MSG_ID the save left in it, rather than the -1
                                // placeholder set above.
                                row = (MercuryMessageDataset.MercuryMessageSaveMsgRow)mercMsgSet.MercuryMessageSaveMsg.Rows[0];

                                if(recipient.Recipient.Rows.Count > 0)
                                {
                                    // The address and phone are keyed on MSG_ID, so they are
                                    // skipped when the message has no positive ID.
                                    if(row.MSG_ID > 0)
                                    {
                                        foreach(RecipientDataSet.RecipientRow recipientrow in recipient.Recipient)
                                        {
                                            // A recipient is linked when the ticket IDs match, or
                                            // when either side has no ticket ID, so a recipient
                                            // without a ticket ID gets an address and phone under
                                            // every wire message.
                                            if(row.IsTICKET_IDNull() || recipientrow.IsTICKET_IDNull() ||
                                                row.TICKET_ID == recipientrow.TICKET_ID)
                                            {
                                                Address address = new Address();
                                                // City, state and country IDs are set to -1 and only
                                                // their names are filled in from the recipient row.
                                                address.AddressType = (int)SaveSaleResp.AddressType.Shipping;
                                                address.CityID = -1;
                                                address.StateProvinceID = -1;
                                                address.CountryID = -1;

                                                if(!recipientrow.IsCITYNull())
                                                {
                                                    address.CityName = recipientrow.CITY;
                                                }
                                                if(!recipientrow.IsCOUNTRYNull())
                                                {
                                                    address.CountryName = recipientrow.COUNTRY;
                                                }

                                                address.IndvOrgTypeCode = ((char)SaveSaleResp.IndvType.Merc).ToString();
                                                // The address belongs to the Mercury message, not to
                                                // the recipient or ticket, using the Merc owner type
                                                // and the new MSG_ID.
                                                address.IndvOrgID = row.MSG_ID;

                                                if(!recipientrow.IsLATITUDENull())
                                                {
                                                    address.Latitude = recipientrow.LATITUDE;
                                                }
                                                if(!recipientrow.IsLONGITUDENull())
                                                {
                                                    address.Longitude = recipientrow.LONGITUDE;
                                                }
                                                if(!recipientrow.IsPOSTAL_CODENull())
                                                {
                                                    address.PostalCode = recipientrow.POSTAL_CODE;
                                                }
                                                else
                                                {
                                                    // A missing postal code is stored as an empty string
                                                    // instead of being left unset.
                                                    address.PostalCode = "";
                                                }

                                                address.PrimaryInd = 1;

                                                if(!recipientrow.IsSTATE_PROVNull())
                                                {
                                                    address.StateProvinceName = recipientrow.STATE_PROV;
                                                }
                                                if(!recipientrow.IsADDRESSNull())
                                                {
                                                    address.StreetAddress = recipientrow.ADDRESS;
                                                }
                                                if(!recipientrow.IsVERIFIED_INDNull())
                                                {
                                                    address.VerifiedInd = recipientrow.VERIFIED_IND;
                                                }
                                                if(!recipientrow.IsFIRM_NAMENull())
                                                {
                                                    address.FirmName = recipientrow.FIRM_NAME;
                                                }

                                                // The address and phone are each saved on their own,
                                                // outside the committed sale transactions.
                                                address.Save();

                                                // The phone uses the same Merc owner type and MSG_ID
                                                // as the address; a missing recipient phone leaves
                                                // PhoneNumber unset.
                                                Phone phone = new Phone();
                                                phone.IndvOrgType = ((char)SaveSaleResp.IndvType.Merc).ToString();
                                                phone.IndvOrgID = row.MSG_ID;
                                                phone.PhoneType = (int) SaveSaleResp.PhoneType.Phone;
                                                phone.PrimaryIndicator = 1;

                                                if(!recipientrow.IsPHONENull())
                                                {
                                                    phone.PhoneNumber = recipientrow.PHONE;
                                                }

                                                phone.Save();
                                            }
                                        }
                                    }
                                }

                                // attach ticket to merc msg using stored procedure
                                // because update from here hoses up the sale id
                                if(wire.TICKET_ID > 0 && row.MSG_ID > 0)
                                {
                                    // Runs only when both the wire ticket ID and the saved message
                                    // ID are positive.
                                    Log.Write(LogLevel.DEBUG, "Start Stored Procedure: AttachTicketToMercMsg");

                                    parms = new IDbDataParameter[]{
						            DataAccess.CreateParameter(Database, "@msgID", row.MSG_ID),
						            DataAccess.CreateParameter(Database, "@ticketID", wire.TICKET_ID)};

                                    DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "AttachTicketToMercMsg", parms);

                                    Log.Write(LogLevel.DEBUG, "End Stored Procedure: AttachTicketToMercMsg");
                                }
                            }

                            //only nudge comm pool 2 in here
                            NudgeUtil.NudgeCommPool2(CP2NudgeType.MercMessageOnLoad);
                        }
                    }
                    // Reached after every wire row has been handled, including when there were
                    // none.
                    goto case (int)SaveSaleResp.SaleStatus.Normal;
                }

                #endregion
                #region Normal order
                // Normal, comp and occasion comp sales, and wire sales through the goto, all
                // produce the list of ticket IDs for invoice printing.
                case (int)SaveSaleResp.SaleStatus.Normal:
                case (int)SaveSaleResp.SaleStatus.Comp:
                case (int)SaveSaleResp.SaleStatus.Occasion_Comp:
                    {
                        Log.Write(LogLevel.DEBUG, "Adding Ticket ID's for invoice printing");
                        // The view is queried through the read-only connection after the sale is
                        // committed, so it sees the completed sale.
                        string ticketsForPrintingSQL = "SELECT ID FROM InvoicePrintIndForTicketsView WHERE SALE_ID = @saleID";
                        parms = new IDbDataParameter[]{
                            DataAccess.CreateParameter(Database.ReadOnly_MFM, "@saleID", sale.ID)};
                        DataSet ticketResultsForPrinting = DataAccess.ExecuteDataset(Database.ReadOnly_MFM,
                                                                                    CommandType.Text,
                                                                                    ticketsForPrintingSQL,
                                                                                    parms);
                        XmlDocument ticketsDoc = new XmlDocument();
                        XmlElement root = ticketsDoc.CreateElement("tickets");
                        // Each result row becomes one ticket element, for example IDs 10 and 11
                        // give <tickets><ticket ID="10" /><ticket ID="11" /></tickets>; with no
                        // rows the root is still appended and the result is <tickets />.
                        for (int i = 0; i < ticketResultsForPrinting.Tables[0].Rows.Count; i++)
                        {
                            XmlElement ticketElement = ticketsDoc.CreateElement("ticket");
                            XmlAttribute attr =
                                ticketsDoc.CreateAttribute("ID");
                            attr.Value = ticketResultsForPrinting.Tables[0].Rows[i]["ID"].ToString();
                            ticketElement.Attributes.Append(attr);
                            root.AppendChild(ticketElement);
                        }
                        ticketsDoc.AppendChild(root);
                        response.ticketIDsForPrintingXML = ticketsDoc.OuterXml;
                        ticketsDoc = null;
                        // Continues into the gift card case so the credit card responses are
                        // filled in for these statuses too.
                        goto case (int)SaveSaleResp.SaleStatus.GIFT_CARD_COMP_AUTH;
                    }
                case -1:
                // Covers the -1 set after a failed stats update and any status with no case of its
                // own. The generic catch below turns this into a FATAL MercuryException, with a
                // rollback only if a transaction is still open.
                default:
                    {
                        //Don't Wrap  Database Exceptions, they are already specifically handled.
                        throw new Exception( string.Format("Database Error attempting to complete sale, resp: {0}.", response.Response.ToString()));
                    }
                #endregion Normal order
                
                #region Gift Card
                // Builds a CreditCardResponses document from every credit card payment in the
                // sale's payments.
                case (int)SaveSaleResp.SaleStatus.GIFT_CARD_COMP_AUTH:
                case (int)SaveSaleResp.SaleStatus.GIFT_CARD_COMP_WO_AUTH:
                    {
                        XmlDocument responsesDoc = new XmlDocument();
                        XmlElement root = responsesDoc.CreateElement("CreditCardResponses");

                        foreach (PaymentDataSet.PaymentRow payment in payments.Payment)
                        {
                            // Only credit card payments with an INDV_ORG_ID are looked up; other
                            // payment types add nothing.
                            if (payment.PAYMENT_TYP_ID == (int) Payments.CreditCard && payment.IsINDV_ORG_IDNull() == false)
                            {
                                CreditCardPaymentDataSet creditCardPayment;
                                // The ID is used to fetch the stored card responses; each returned
                                // row becomes one Response element.
                                creditCardPayment = _getSaleDataAccess.GetCreditCardPaymentFromID(payment.INDV_ORG_ID);
                                foreach (CreditCardPaymentDataSet.GetCreditCardPaymentsRow cc in creditCardPayment.GetCreditCardPayments)
                                {
                                    XmlElement responseElement = responsesDoc.CreateElement("Response");
                                    XmlAttribute attr = responsesDoc.CreateAttribute("ID");
                                    attr.Value = cc.ID.ToString();
                                    responseElement.Attributes.Append(attr);

                                    attr = responsesDoc.CreateAttribute("ACTION_CD");
                                    attr.Value = cc.ACTION_CD;
                                    responseElement.Attributes.Append(attr);

                                    if (!cc.IsAVS_CDNull())
                                    {
                                        attr = responsesDoc.CreateAttribute("AVS_CD");
                                        attr.Value = cc.AVS_CD;
                                        responseElement.Attributes.Append(attr);
                                    }

                                    // ITEM_NUM comes from the payment, not the card response, so
                                    // every response under one payment shares the same item
                                    // number.
                                    attr = responsesDoc.CreateAttribute("ITEM_NUM");
                                    attr.Value = payment.ITEM_NUM.ToString();
                                    responseElement.Attributes.Append(attr);

                                    root.AppendChild(responseElement);
                                }
                                // Appending the same root again on a later payment moves it rather
                                // than adding a second one. When no payment qualifies the root is
                                // never attached and the document holds no elements.
                                responsesDoc.AppendChild(root);
                            }
                        }
                        response.creditCardResponsesXML = responsesDoc.OuterXml;
                        responsesDoc = null;
                        break;
                    }
                #endregion Gift Card
			}
		}
		catch(MercuryException saleFailure)
		{
			// Also catches MercuryExceptions raised by the DAO saves and address or phone saves
			// inside the switch.
			success = false;

			Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Complete a sale. Roll Back Transaction: {0}", rollbackOnException.ToString()), saleFailure);

			if(rollbackOnException)
			{
				// Rolls back whichever transaction is current: the first one if the failure came
				// before its commit, or the stats transaction if the stats call failed.
				transaction.Rollback();
			}

			// The error code is kept by copying ErrorID into the new exception. This rethrow is
			// not caught by the generic catch below.
			throw new MercuryException((MercuryErrorCode) saleFailure.ErrorID, saleFailure);
		}
		catch(Exception exception)
		{
			success = false;

			Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Complete a sale. Roll Back Transaction: {0}", rollbackOnException.ToString()), exception);

			if(rollbackOnException)
			{
				transaction.Rollback();
			}

			// Any non-Mercury failure, including the status errors thrown by the switch, is
			// reported as FATAL.
			throw new MercuryException(MercuryErrorCode.FATAL, exception);
		}

			return success;
		}

		/// <summary>
		/// Writes every ticket in the dataset and its related rows inside the caller's transaction,
		/// which this method never commits or rolls back. Returns true when all tickets are saved
		/// and throws a MercuryException otherwise.
		/// </summary>
		private bool SaveTickets(TicketDataSet tickets, ItemDataSet items, RecipientDataSet recipient , WireTicketDataSet wire , PhonedInOrderDataSet phonedInOrder , MercuryDataTransaction transaction)
		{	
			bool success = false;
			// Reset to -1 for each ticket so a ticket with no recipient row does not inherit the
			// previous ticket's recipient.
			int recipientID = -1;

			try
			{
	
				foreach(TicketDataSet.TicketRow ticketRow in tickets.Ticket)
				{
					// If the ID Is -1, we are trying to save a sale w/o a Ticket ID.
					// which means we should have never gotten this far, and cannot
					// continue.
					if(ticketRow.ID <= 0)
					{
						// A ticket ID of 0 or less stops the whole save before any of that
						// ticket's rows are written.
						throw new Exception("Attempting to save a sale without a valid Ticket ID.");
					}

					// For ticket ID 42 this gives "TICKET_ID = 42", which is used to filter the
					// recipient, item, wire and phoned-in tables.
					string filterString = string.Format("TICKET_ID = {0}", ticketRow.ID);
		
					//comment out the existing rows
					RemoveComment(ticketRow.ID, ((char)SaveSaleResp.CommentType.Attachment).ToString(), string.Empty);

					// Save the Recipient.
					recipientID = -1;
					// A null recipient dataset, or no matching row, leaves the ticket with
					// RECIPIENT_ID -1. When several rows match, only the first is saved.
					if(recipient != null)
					{
						RecipientDataSet.RecipientRow[] recipientRow = (RecipientDataSet.RecipientRow[])recipient.Recipient.Select(filterString);
						if(recipientRow.Length > 0)
						{
							// The recipient is saved before the ticket so the ticket can store the
							// ID that comes back.
							recipientID = SaveRecipient(recipientRow[0], transaction);
						}
					}
	
					//Set the Recipient ID.
					ticketRow.RECIPIENT_ID = recipientID;

                    // The phoned-in flag is true when the phoned-in dataset has any rows at all,
                    // not only rows for this ticket.
                    SaveTicket(ticketRow, transaction, (phonedInOrder != null && phonedInOrder.PhonedInOrder.Count > 0));

					// Set all Item IDs
					if(items != null)
					{
						ItemDataSet itemData = new ItemDataSet();
						// Only this ticket's item rows are merged into a new dataset, so SaveItems
						// sees just those items.
						itemData.Merge((ItemDataSet.ItemRow[])items.Item.Select(filterString));
				
						// A false result from SaveItems is turned into an exception so the caller
						// can roll back its transaction.
						if(!SaveItems(ticketRow, itemData, transaction))
						{
							throw new Exception(string.Format("Unable to save items for ticket ID: {0}", ticketRow.ID));
						}
					}

					// Save the Wire Ticket.
					if(wire != null)
					{
						// Only the first wire row for the ticket is saved.
						WireTicketDataSet.WireOrderInfoRow[] wireRow = (WireTicketDataSet.WireOrderInfoRow[])wire.WireOrderInfo.Select(filterString);
						if(wireRow.Length > 0)
						{
							WireTicketDataSet.WireOrderInfoRow wti = wireRow[0];

							if(!SaveWireOutInfo(wti, transaction))
							{
								throw new Exception(string.Format("Unable to save WireTicket for ticket ID: {0}", wti.TICKET_ID));
							}
						}
					}
	
            		
					if(phonedInOrder != null)
					{
						// Only the first phoned-in row for the ticket is saved, and the full
						// recipient dataset is passed along with it.
						PhonedInOrderDataSet.PhonedInOrderRow[] phonedInOrderRow = (PhonedInOrderDataSet.PhonedInOrderRow[])phonedInOrder.PhonedInOrder.Select(filterString);
						if(phonedInOrderRow.Length > 0)
						{
							PhonedInOrderDataSet.PhonedInOrderRow poi = phonedInOrderRow[0];

							if(!SavePhonedInOrder(poi, recipient , transaction))
							{
								throw new Exception(string.Format("Unable to save Phoned In Order for ticket ID: {0}", poi.TICKET_ID));
							}
						}
					}
				}
				
				// Reached only when every ticket and its related rows were saved without a
				// failure.
				success = true;
			}
			catch(MercuryException saveTicketsFailure)
			{
				Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Tickets", saveTicketsFailure);

				// The original error code is kept; the generic catch below does not see this
				// rethrow.
				throw new MercuryException((MercuryErrorCode) saveTicketsFailure.ErrorID, saveTicketsFailure);
			}
			catch(Exception exception)
			{
				Log.Write(LogLevel.ERROR, "Error occurred attempting to Save Tickets", exception);

				// Other failures, including the ticket ID and save-result checks above, are
				// reported as FATAL.
				throw new MercuryException(MercuryErrorCode.FATAL, exception); 
			}

			// Always true here, since every failure path throws.
			return success;
		}
		#endregion
	}
}
