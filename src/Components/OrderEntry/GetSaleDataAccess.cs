using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;
using System;
using System.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
	/// <summary>
	/// Data access for retrieving a Sale and its related data.
	/// </summary>
	public class GetSaleDataAccess : OrderEntryComponentBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public GetSaleDataAccess() : base()
		{
		}
                
		/// <summary>
		/// Returns all the tickets for a Sale based on Sale ID
		/// </summary>
		/// <param name="saleID">The Sale's ID</param>
		/// <returns>A TicketDataSet containing the Tickets</returns>
		public TicketDataSet GetTickets(int saleID)
		{
			// Loads every ticket of a sale. The GetTickets result sets fill the TicketDataSet
			// tables in the order they come, and the cast holds because ExecuteDataset returns the
			// instance passed to it.
			TicketDataSet tickets = null;

			try
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting Ticket for Sale ID: {0}",saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					// Thrown inside the try, so the generic catch turns it into a MercuryException
					// with MercuryErrorCode.Unknown. Only negative ids are refused, and zero
					// reaches the procedure.
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

				// Execute the dataAccess
				tickets = (TicketDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetTickets" ,new TicketDataSet(), parms );
			}
            catch (MercuryException mercuryException)
            {
                // This catch has to come before the catch of Exception, because C# rejects a
                // base-type catch ahead of a derived one. The rethrow keeps the error id and wraps
                // the caught exception as its inner one.
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Ticket Sale ID: {0}",saleID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Ticket Sale ID: {0}",saleID.ToString()), genericException);
                // Any other failure, SQL errors and the id check above included, reaches the
                // caller as MercuryErrorCode.Unknown with the original as inner exception.
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            // Return
			return tickets;
		}

		/// <summary>
		/// Returns a Ticket based on Ticket ID
		/// </summary>
		/// <param name="ticketID">The Ticket ID</param>
		/// <returns>A TicketDataSet with the details of the Ticket</returns>
		public TicketDataSet GetTicket(int ticketID)
		{
			// Loads one ticket by its own id. The GetTicket result sets must come in the order of
			// the TicketDataSet tables.
			TicketDataSet ticket = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Ticket with ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
										   };

                // Execute the dataAccess
                ticket = (TicketDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetTicket",
                    new TicketDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Ticket with ID: {0}", ticketID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Ticket with ID: {0}", ticketID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return ticket;
		}

		/// <summary>
		/// Returns a Ticket Status based on Ticket ID
		/// </summary>
		/// <param name="ticketID">The Ticket ID</param>
		/// <returns>A TicketStatusDataSet with the details of the Ticket</returns>
		public TicketStatusDataSet GetTicketStatus(int ticketID)
		{
			// Loads the status of one ticket into a TicketStatusDataSet, filled table by table in
			// result-set order.
			TicketStatusDataSet ticketStatus = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Ticket with ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
										   };

                // Execute the dataAccess
                ticketStatus = (TicketStatusDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetTicketStatus",
                    new TicketStatusDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load TicketStatus with ID: {0}", ticketID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load TicketStatus with ID: {0}", ticketID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return ticketStatus;
		}

		/// <summary>
		/// Writes the delivery status and date of one ticket, and any value the procedure returns
		/// is discarded. deliveryDate is sent as SQL datetime, so a date before 1753, such as
		/// DateTime.MinValue, fails and reaches the caller as MercuryErrorCode.Unknown.
		/// </summary>
		public void SaveTicketStatus(int ticketID, int deliveryStatus, DateTime deliveryDate)
		{
            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Ticket with ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
											DataAccess.CreateParameter(Database, "@deliveryStatus", deliveryStatus),
											DataAccess.CreateParameter(Database, "@deliveryDate", deliveryDate),
										  };

                // Execute the dataAccess
                DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaveTicketStatus", parms);
            }
            catch (MercuryException mercuryException)
            {
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to save TicketStatus with ID: {0}", ticketID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to save TicketStatus with ID: {0}", ticketID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 
		}

		/// <summary>
		/// Returns a Recipient based on Recipient ID
		/// </summary>
		/// <param name="recipientID">The Recipient ID</param>
		/// <returns>A RecipientDataSet with the details of the Recipient</returns>
		public RecipientDataSet GetRecipient(int recipientID)
		{
			// Loads one recipient. Zero is passed on to the procedure, and only negative ids are
			// refused.
			RecipientDataSet recipient = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Recipient: {0}", recipientID.ToString()));

				// Verify ID
				if (recipientID < 0)
				{
					throw new System.Exception("Invalid Recipient ID. (Recipient ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@recipientID", recipientID),
											
										  };

                // Execute the dataAccess
                recipient = (RecipientDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetRecipient",
                    new RecipientDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Recipient ID: {0}", recipientID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Recipient ID: {0}", recipientID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return recipient;
		}

		/// <summary>
		/// Returns Answers for an INDV_ORG based on Individual Org ID
		/// </summary>
		/// <param name="indvOrgID">The INDV_ORG ID</param>
		/// <returns>A AnswerDataSet with the details of the Answers</returns>
        public AnswerDataSet GetAnswers(int indvOrgID, string indvOrgTypCD)
        {
            // indvOrgTypCD is not checked. A null code reaches GetAnswers as SQL NULL, because
            // CreateParameter maps null to DBNull.
            AnswerDataSet answers = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Answers for indvOrgID: {0}, indvOrgTypCD: {1}", indvOrgID.ToString(), indvOrgTypCD));
				
				// Verify ID
				if (indvOrgID < 0)
				{
					throw new System.Exception("Invalid indvOrgID. (Individual Org ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@indvOrgID", indvOrgID),
											DataAccess.CreateParameter(Database, "@indvOrgTypCD", indvOrgTypCD),
											
										  };

                // Execute the dataAccess
                answers = (AnswerDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetAnswers",
                    new AnswerDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to load Answers for indvOrgID: {0}, indvOrgTypCD: {1}", indvOrgID.ToString(), indvOrgTypCD),
                    mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR,
                    string.Format("Error occurred attempting to load Answers for indvOrgID: {0}, indvOrgTypCD: {1}", indvOrgID.ToString(), indvOrgTypCD),
                    genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return answers;
        }

		/// <summary>
		/// Returns all the items for a Ticket based on Ticket ID
		/// </summary>
		/// <param name="ticketID">The Ticket's ID</param>
		/// <returns>An ItemDataSet containing the Items</returns>
		public ItemDataSet GetItems(int ticketID)
		{
			// Loads every item of a ticket, keyed by the ticket id rather than an item id.
			ItemDataSet items = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Item with Ticket ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
											
										  };

                // Execute the dataAccess
                items = (ItemDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                         "GetItems", new ItemDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Items from Ticket ID: {0}", ticketID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Items from Ticket ID: {0}", ticketID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 
            
            return items;           
		} 

        /// <summary>
        /// Returns a Item based on Item ID
        /// </summary>
        /// <param name="itemID">The Item ID to look up</param>
        /// <returns>A ItemDataSet containing the information of the Item</returns>
        public ItemDataSet GetItem(int itemID)
        {
            // Loads one item on a connection of its own. The overload below reads within a
            // caller's transaction instead.
            ItemDataSet item = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Item with ID: {0}", itemID.ToString()));

				// Verify ID
				if (itemID < 0)
				{
					throw new System.Exception("Invalid Item ID. (Item ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@itemID", itemID),
										   };

                // Execute the dataAccess
                item = (ItemDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                         "GetItem", new ItemDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Item with ID: {0}", itemID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Item with ID: {0}", itemID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return item;
        }

        /// <summary>
        /// Returns a Item based on Item ID
        /// </summary>
        /// <param name="itemID">The Item ID to look up</param>
        /// <returns>A ItemDataSet containing the information of the Item</returns>
        public ItemDataSet GetItem(int itemID, MercuryDataTransaction transaction)
        {
            // Reads through the caller's transaction, so it sees items that transaction has
            // written but not committed. Nothing here commits or rolls back, and after a failure
            // the transaction is left for the caller to end.
            ItemDataSet item = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Item with ID: {0}", itemID.ToString()));

				// Verify ID
				if (itemID < 0)
				{
					throw new System.Exception("Invalid Item ID. (Item ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@itemID", itemID),
										   };

                // Execute the dataAccess
                item = (ItemDataSet)DataAccess.ExecuteDataset(transaction, CommandType.StoredProcedure, 
                                                         "GetItem", new ItemDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Item with ID: {0}", itemID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Item with ID: {0}", itemID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return item;
        }

        /// <summary>
        /// Retrieves all the items based on a Sale ID
        /// </summary>
        /// <param name="saleID">The SaleID to use</param>
        /// <returns>A Dataset containing all the Items for a Sale</returns>
        public ItemDataSet GetItemsPerSale(int saleID)
        {
            // Loads every item of a sale across all its tickets, into the same ItemDataSet shape
            // as GetItems.
            ItemDataSet items = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Item with Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

                // Execute the dataAccess
                items = (ItemDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                         "GetItemsPerSale", new ItemDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Items from Sale ID: {0}", saleID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Items from Sale ID: {0}", saleID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return items;
        }
		
        /// <summary>
        /// Retrieves all the Credit Card Payments based on a Sale ID
        /// </summary>
        /// <param name="saleID">The SaleID to use</param>
        /// <returns>A Dataset containing all the Credit Card Payments for a Sale</returns>
        public CreditCardPaymentDataSet GetCreditCardPayments(int saleID)
        {
            // Loads the credit card payments of a sale. The DEBUG line reuses the item wording, so
            // search the log for the sale id instead.
            CreditCardPaymentDataSet creditCardPayments = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Item with Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

                // Execute the dataAccess
                creditCardPayments = (CreditCardPaymentDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                    "GetCreditCardPayments", new CreditCardPaymentDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load CreditCard Payments for Sale ID: {0}", saleID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load CreditCard Payments for Sale ID: {0}", saleID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return creditCardPayments;
        }
        
        /// <summary>
        /// Retrieves all the payments based on a Sale ID
        /// </summary>
        /// <param name="saleID">The SaleID to use</param>
        /// <returns>A Dataset containing all the Payments for a Sale</returns>
        public PaymentDataSet GetPayments(int saleID)
        {
            // Loads every payment of a sale. GetPayment loads a single one by payment id.
            PaymentDataSet payments = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Payments with Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

                // Execute the dataAccess
                payments = (PaymentDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                                  "GetPayments", new PaymentDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Payments from Sale ID: {0}", saleID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Payments from Sale ID: {0}", saleID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return payments;
        }

        /// <summary>
        /// Returns the item id from ticket_id and item num
        /// </summary>
        /// <param name="ticketRow">The ticket to search for</param>
        /// <param name="item">The item to search for</param>
        /// <returns>Item id</returns>
        public int GetItemID(TicketDataSet.TicketRow ticketRow, ItemDataSet.ItemRow item)
        {
            // Unlike the loaders, this never throws. Any failure, including a null row, is logged
            // and -1 is returned, so callers must test for -1.
            Log.Write(LogLevel.DEBUG, "Calling GetItemID");
            
            // -1 stays the result unless the scalar read below succeeds.
            int itemID		= -1,
                ticketID	= -1,
                itemNum		= -1;

            try 
            {
                ticketID = ticketRow.ID;
                itemNum = item.ITEM_NUMBER;
                IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
										           DataAccess.CreateParameter(Database, "@itemNum", itemNum)
                                           };

                // A procedure that returns no row gives null, and a result that is not an int
                // fails the unboxing cast. Both end in the catches below and leave -1.
                itemID = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "GetItemID", parms);
            }
            catch (MercuryException m)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Item id for Ticket: {0}, itemID: {1}", ticketID.ToString(), itemID), m);
            }
            catch (Exception g) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Item id for Ticket: {0}, itemID: {1}", ticketID.ToString(), itemID), g);
            } 
            Log.Write(LogLevel.DEBUG, string.Format("Call to GetItemID finished, returning ID: {0} ", itemID.ToString()));
            return itemID;
        }
        
        /// <summary>
        /// Returns the payment id based on sale id and payment item
        /// </summary>
        /// <param name="saleRow">The sale to search on</param>
        /// <param name="payment">The payment to search on</param>
        /// <returns>Payment Id</returns>
        public int GetPaymentID(SaleDataSet.SaleRow saleRow, PaymentDataSet.PaymentRow payment)
        {
            // Never throws. Any failure is logged and -1 is returned, so callers must test for -1.
            Log.Write(LogLevel.DEBUG, "Calling GetPaymentID");
            
            int paymentID	= -1,
                saleID		= -1,
                itemNum		= -1;

            try 
            {
                // A null saleRow or payment also ends in the catch and returns -1.
                saleID		= saleRow.ID;
                itemNum		= payment.ITEM_NUM;
                IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
                                           DataAccess.CreateParameter(Database, "@itemNum", itemNum)
                                           };

                paymentID = (int)DataAccess.ExecuteScalar(Database.Mercury, CommandType.StoredProcedure, "GetPaymentID", parms);
            }
            catch (MercuryException m)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Payment id for Sale: {0}, itemNum: {1}", saleID.ToString(), itemNum), m);
            }
            catch (Exception g) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Payment id for Sale: {0}, itemNum: {1}", saleID.ToString(), itemNum), g);
            } 
            Log.Write(LogLevel.DEBUG, string.Format("Call to GetPaymentID finished, returning ID: {0} ", paymentID.ToString()));
            return paymentID;
        }
        /// <summary>
        /// Returns the payment id based on sale id and payment item
        /// </summary>
        /// <param name="saleRow">The sale to search on</param>
        /// <param name="payment">The payment to search on</param>
        /// <returns>Payment Id</returns>
        public int GetPaymentID(SaleDataSet.SaleRow saleRow, PaymentDataSet.PaymentRow payment, MercuryDataTransaction transaction)
        {
            // Same as the overload above, but it runs inside the caller's transaction and so sees
            // payments written there and not yet committed.
            Log.Write(LogLevel.DEBUG, "Calling GetPaymentID");
            
            int paymentID	= -1,
                saleID		= -1,
                itemNum		= -1;

            try 
            {
                saleID		= saleRow.ID;
                itemNum		= payment.ITEM_NUM;
                IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
                                           DataAccess.CreateParameter(Database, "@itemNum", itemNum)
                                           };

                // No row or a non-int result leaves -1. The transaction itself is not rolled back
                // here.
                paymentID = (int)DataAccess.ExecuteScalar(transaction, CommandType.StoredProcedure, "GetPaymentID", parms);
            }
            catch (MercuryException m)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Payment id for Sale: {0}, itemNum: {1}", saleID.ToString(), itemNum), m);
            }
            catch (Exception g) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to Get the Payment id for Sale: {0}, itemNum: {1}", saleID.ToString(), itemNum), g);
            } 
            Log.Write(LogLevel.DEBUG, string.Format("Call to GetPaymentID finished, returning ID: {0} ", paymentID.ToString()));
            return paymentID;
        }

        /// <summary>
        /// Returns a Payment based on PaymentID
        /// </summary>
        /// <param name="paymentID">The PAYMENT ID to use</param>
        /// <returns>A Dataset containing all the information from a Payment</returns>
        public PaymentDataSet GetPayment(int paymentID)
        {
            // Loads one payment by its id into the same PaymentDataSet shape that GetPayments
            // fills for a whole sale.
            PaymentDataSet payment = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Payment with ID: {0}", paymentID.ToString()));

				// Verify ID
				if (paymentID < 0)
				{
					throw new System.Exception("Invalid Payment ID. (Payment ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@paymentID", paymentID),
											
										   };

                // Execute the dataAccess
                payment = (PaymentDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                                  "GetPayment", new PaymentDataSet(), parms);
            } 
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Payment with ID: {0}", paymentID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Payment with ID: {0}", paymentID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return payment;
        }

        /// <summary>
        /// Returns info on the wire orders going out
        /// </summary>
        /// <param name="ticketID">The ticket id to search for</param>
        /// <returns>WireTicketDataSet with the connected message info</returns>
        public WireTicketDataSet GetWireOutInfo(int ticketID)
        {
            // Loads outgoing wire order data keyed by ticket. GetWireOrderInfo fills the same
            // WireTicketDataSet keyed by sale.
            WireTicketDataSet wireTicket = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Wire Out Order data for Ticket ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
											
										  };

                // Execute the dataAccess
                wireTicket = (WireTicketDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                            "GetWireOutOrderInfo", new WireTicketDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Wire Out order Data for Ticket ID: {0}", ticketID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Wire Out order Data for Ticket ID: {0}", ticketID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return wireTicket;
        }

        /// <summary>
        /// Retrieves the Wire In Information based on a Message ID
        /// </summary>
        /// <param name="msgID">The ID of the Message to look up</param>
        /// <returns>A DataSet object containing the Wire In Information</returns>
        public GetAttachedWireInInfoDataSet GetAttachedWireInfo(int msgID)
        {
            // Loads wire-in data attached to a message. Zero is passed on, and only negative ids
            // are refused.
            GetAttachedWireInInfoDataSet data = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting the Attached Wire In Info data for Message ID: {0}", msgID.ToString()));

				// Verify ID
				if (msgID < 0)
				{
					throw new System.Exception("Invalid Message ID. (Message ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@imsgID", msgID),
											
										  };

                // Execute the dataAccess
                data = (GetAttachedWireInInfoDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                            "GetAttachedWireInfo", new GetAttachedWireInInfoDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Attached Wire In Info Data for Message ID: {0}", msgID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Attached Wire In Info Data for Message ID: {0}", msgID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return data;
        }

        /// <summary>
        /// Returns a Sale based on Sale ID
        /// </summary>
        /// <param name="saleID">The Sale's ID</param>
        /// <returns>A SaleDataSet containing the Sale</returns>
        public SaleDataSet GetSale(int saleID)
        {
            // Loads one sale. A settlement procedure always runs first, and its failure never
            // blocks the load.
            SaleDataSet sale = null;

            try
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Sale with Sale ID: {0}",saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

				// Set the settlement batch info before loading the Sale; failures here are only logged
				try
				{
					// Runs without parameters on its own connection and finishes before GetSale is
					// read, so whatever it commits is visible to that read.
					DataAccess.ExecuteNonQuery(Database, CommandType.StoredProcedure, "CCAPISetSettlementBatchInfo");
				}
				catch (Exception settlementException)
				{
					// Caught here, so its failure, even a MercuryException, is only logged and the
					// sale still loads.
					Log.Write(LogLevel.ERROR, "Error executing stored procedure CCAPISetSettlementBatchInfo", settlementException);
				}

				// Execute the dataAccess for the Sale
				sale = (SaleDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetSale" ,new SaleDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Sale from Sale ID: {0}",saleID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Sale from Sale ID: {0}",saleID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			}

			// Return
			return sale;
		}

		/// <summary>
		/// Retrieves the Comments associated with the passed in indvOrgID
		/// </summary>
		/// <param name="indvOrgID">The ID of the Individual Org the Comments are connected to</param>
		/// <param name="indvOrgTypCD">The INDV_ORG_TYP_CD</param>
		/// <param name="commentTypCD">The comment type code</param>
		/// <returns>A DataSet containing the information of the Comments</returns>
		public CommentsDataSet GetComments(int indvOrgID, char indvOrgTypCD, string commentTypCD)
		{
			// Loads comments for one individual or organisation. commentTypCD is not checked, and
			// null reaches the procedure as SQL NULL.
			CommentsDataSet comments = null;
			
			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting Comments by INDV_ORG_ID: {0}, INDV_ORG_TYP_CD: {1}, and COMMENT_TYP_CD: {2}", indvOrgID.ToString(), indvOrgTypCD.ToString(), commentTypCD));

				// Verify ID
				if (indvOrgID < 0)
				{
					throw new System.Exception("Invalid INDV_ORG_ID. (INDV_ORG_ID is less than zero)" );
				}

				// indvOrgTypCD is a char, and CreateParameter sends it as a one-character string.
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@indvOrgID", indvOrgID),
											DataAccess.CreateParameter(Database, "@indvOrgTypCD", indvOrgTypCD),
											DataAccess.CreateParameter(Database, "@commentTypCD", commentTypCD),
										  };

				// Execute the dataAccess
				comments = (CommentsDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetComments" ,new CommentsDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Comments from INDV_ORG_ID: {0}, INDV_ORG_TYP_CD: {1}, and COMMENT_TYP_CD: {2}", indvOrgID.ToString(), indvOrgTypCD.ToString(), commentTypCD), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Comments from INDV_ORG_ID: {0}, INDV_ORG_TYP_CD: {1}, and COMMENT_TYP_CD: {2}", indvOrgID.ToString(), indvOrgTypCD.ToString(), commentTypCD), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			// Return
			return comments;
		}

        /// <summary>
        /// Returns info on the wire Order associated with the passed in Sale Id
        /// </summary>
        /// <param name="saleID">The Sale id to search for</param>
        /// <returns>WireTicketDataSet with the connected message info</returns>
        public WireTicketDataSet GetWireOrderInfo(int saleID)
        {
            // Loads wire order data for a sale into a WireTicketDataSet, filled in result-set
            // order.
            WireTicketDataSet wireTicket = null;

            try 
            {
                Log.Write(LogLevel.DEBUG, string.Format("Getting Wire Order Info from Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

                // Execute the dataAccess
                wireTicket = (WireTicketDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
                                                                           "GetWireOrderInfo", new WireTicketDataSet(), parms);
            }
            catch (MercuryException mercuryException)
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Wire Order Info from Sale ID: {0}", saleID.ToString()), mercuryException);
                throw new MercuryException(mercuryException.ErrorID, mercuryException);
            }
            catch (Exception genericException) 
            {
                Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Wire Order Info from Sale ID: {0}", saleID.ToString()), genericException);
                throw new MercuryException(MercuryErrorCode.Unknown, genericException);
            } 

            return wireTicket;
        }

		/// <summary>
		/// Returns the Recipient address corresponding to the passed in id.
		/// </summary>
		/// <param name="recipientID">An id corresponding to a Recipient</param>
		/// <returns>The recipients address</returns>
		public AddressDataSet GetAddress(int recipientID, string orgType)
		{ 
			// The recipient id goes to FindAddresses as @orgID, paired with orgType. orgType is
			// not checked, and null reaches the procedure as SQL NULL.
			AddressDataSet address = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting Address with Recipient ID: {0}", recipientID.ToString()));

				// Verify ID
				if (recipientID < 0)
				{
					throw new System.Exception("Invalid Recipient ID. (Recipient ID is less than zero)" );
				}

				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@orgID", recipientID),
											DataAccess.CreateParameter(Database, "@orgType", orgType),
				                        };

				// Execute the dataAccess
				address = (AddressDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "FindAddresses",
					new AddressDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Address from Recipient ID: {0}", recipientID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Address from Recipient ID: {0}", recipientID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return address;
		}

		/// <summary>
		/// Returns the Recipient phone number corresponding to the passed in id.
		/// </summary>
		/// <param name="recipientID">An id corresponding to a Recipient</param>
		/// <param name="orgType">An id noting the type of the recipient</param>
		/// <returns>A DataSet object with the PhoneDataSet</returns>
		public PhoneDataSet GetPhone(int recipientID, string orgType)
		{
			// The recipient id goes to FindPhones as @orgID, paired with orgType. orgType is not
			// checked.
			PhoneDataSet phone = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting Phone number with Recipient ID: {0}", recipientID.ToString()));

				// Verify ID
				if (recipientID < 0)
				{
					throw new System.Exception("Invalid Recipient ID. (Recipient ID is less than zero)" );
				}

				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@orgID", recipientID),
											DataAccess.CreateParameter(Database, "@orgType", orgType),
				                        };

				// Execute the dataAccess
				phone = (PhoneDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "FindPhones",
					new PhoneDataSet(), parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Phone number from Recipient ID: {0}", recipientID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Phone number from Recipient ID: {0}", recipientID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return phone;
		}

		/// <summary>
		/// Returns an order that was phoned in based on Ticket ID
		/// </summary>
		/// <param name="ticketID">The Ticket ID</param>
		/// <returns>A GetOEPhonedOrderInfoDataSet containing the phoned in order information</returns>
		public GetOEPhonedOrderInfoDataSet GetPhonedOrderInfo(int ticketID)
		{
			// Loads the phoned-in order data of one ticket.
			GetOEPhonedOrderInfoDataSet phonedInOrder = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting Phoned in Order with Ticket ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
										   };

				// Execute the dataAccess
				phonedInOrder = (GetOEPhonedOrderInfoDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetOEPhonedOrderInfo",
					new GetOEPhonedOrderInfoDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Phoned in order from Ticket ID: {0}", ticketID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to load Phoned in order from Ticket ID: {0}", ticketID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return phonedInOrder;
		}

		/// <summary>
		/// Returns the Sale Change Status from history based on the sale id
		/// </summary>
		/// <param name="saleID">The Sale ID</param>
		/// <returns>An int containing the Sale Change Status code</returns>
		public int GetSaleChangeStatus(int saleID, int posIND, int posTerminal_ID, int posSession_ID)
		{
			// Needs no initial value, because every catch rethrows and the return is reached only
			// after the scalar was read. No row, or a result that is not an int, makes the
			// unboxing cast fail, which surfaces as MercuryErrorCode.Unknown.
			int saleChangeStatus;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the Sale Change Status Code for Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}
                
				// Build the param 
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											   DataAccess.CreateParameter(Database, "@posInd", posIND),
											   DataAccess.CreateParameter(Database, "@posTerminalID", posTerminal_ID),
											   DataAccess.CreateParameter(Database, "@posSessionID", posSession_ID)
										   };

				// Execute the dataAccess
				saleChangeStatus = (int)DataAccess.ExecuteScalar(Database, CommandType.StoredProcedure, "SaleChangeStatus", parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve Sale Change Status Code for Sale ID: {0}", saleID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve Sale Change Status Code for Sale ID: {0}", saleID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return saleChangeStatus;
		}

		/// <summary>
		/// Retrieves the Delivery Driver based on a Ticket ID
		/// </summary>
		/// <param name="ticketID">The ID of the Ticket to look up</param>
		/// <returns>A DataSet object containing the Delivery Driver</returns>
		public DeliveryDriverDataSet GetDeliveryDriver(int ticketID)
		{
			// Loads the delivery driver of one ticket.
			DeliveryDriverDataSet data = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the Delivery Driver for Ticket ID: {0}", ticketID.ToString()));

				// Verify ID
				if (ticketID < 0)
				{
					throw new System.Exception("Invalid Ticket ID. (Ticket ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@ticketID", ticketID),
											
										  };

				// Execute the dataAccess
				data = (DeliveryDriverDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
					"GetDeliveryDriver", new DeliveryDriverDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve Delivery Driver for Ticket ID: {0}", ticketID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve Delivery Driver for Ticket ID: {0}", ticketID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return data;
		}

		/// <summary>
		/// Retrieves information for the last POS transaction for a given Sale
		/// </summary>
		/// <param name="saleID">The SaleID to use</param>
		/// <returns>A Dataset containing all the information for the last POS transaction for a given Sale</returns>
		public POSTransactionDataSet GetPOSTransactionForSale(int saleID)
		{
			// Loads the last POS transaction of a sale. Which one counts as last is decided by
			// POSTransactionForSale.
			POSTransactionDataSet posTransactionDS = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the information for the last POS transaction for Sale ID: {0}", saleID.ToString()));

				// Verify ID
				if (saleID < 0)
				{
					throw new System.Exception("Invalid Sale ID. (Sale ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@saleID", saleID),
											
										  };

				// Execute the dataAccess
				posTransactionDS = (POSTransactionDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
					"POSTransactionForSale", new POSTransactionDataSet(), parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve information for the last POS transaction for Sale ID: {0}", saleID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve information for the last POS transaction for Sale ID: {0}", saleID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return posTransactionDS;
		}
        
		/// <summary>
		/// Retrieves the standing order information for a given order template
		/// </summary>
		/// <param name="standingOrderID">The StandingOrderID to use</param>
		/// <returns>A dataset containing the standing order information</returns>
		public StandingOrderDataSet GetStandingOrderTemplate(int standingOrderID)
		{
			// Loads a standing order template by its standing order id.
			StandingOrderDataSet standingOrderDS = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the information for Standing Order ID: {0}", standingOrderID.ToString()));

				// Verify ID
				if (standingOrderID < 0)
				{
					throw new System.Exception("Invalid Standing Order ID. (Standing Order ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@standingOrderID", standingOrderID),
											
										  };

				// Execute the dataAccess
				standingOrderDS = (StandingOrderDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
					"StandingOrderGetOrderTemplate", new StandingOrderDataSet(), parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve information for Standing Order ID: {0}", standingOrderID.ToString()), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve information for Standing Order ID: {0}", standingOrderID.ToString()), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return standingOrderDS;
		}
        
		/// <summary>
		/// Returns an out of country product's country description and state/prov info based on a Member Code
		/// </summary>
		/// <param name="memberCode">The Member Code string to use for the lookup</param>
		/// <returns>A DataSet Object containing the out of country product's country description and state/prov info based on a Member Code</returns>
		public OutOfCountryAndStateProvDataSet GetOutOfCountryAndStateProv(string memberCode)
		{
			OutOfCountryAndStateProvDataSet outOfCountryAndStateProvDS = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the Country and State/Prov info for Member Code: {0}", memberCode));

				// Verify ID
				if (memberCode == string.Empty)
				{
					// Only the empty string is refused. A null member code is passed on and
					// reaches the procedure as SQL NULL.
					throw new System.Exception("Invalid Member Code. (Member Code is missing)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@memberCode", memberCode),
											
										  };

				// Execute the dataAccess
				outOfCountryAndStateProvDS = (OutOfCountryAndStateProvDataSet)DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, 
					"GetOutOfCountryAndStateProv", new OutOfCountryAndStateProvDataSet(), parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve the Country and State/Prov info for Member Code: {0}", memberCode), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve the Country and State/Prov info for Member Code: {0}", memberCode), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return outOfCountryAndStateProvDS;
		}
        
		/// <summary>
		/// Returns a product's code based on it's product ID and wire type
		/// </summary>
		/// <param name="prodID">A Product ID number</param>
		/// <param name="wireAbbr">A wire type (i.e. FLORIST or CALBETEC)</param>
		/// <returns>A DataSet Object containing the product's code based on product ID and wire type</returns>
		public ProdCodeByIDAndWireTypeDataSet GetProdCodeByIDAndWireType(int prodID, string wireAbbr)
		{
			ProdCodeByIDAndWireTypeDataSet prodCodeByIDAndWireTypeDS = null;

			try 
			{
				Log.Write(LogLevel.DEBUG, string.Format("Getting the Product Code based on Product ID: {0} and Wire Abbrev: {1}", prodID.ToString(), wireAbbr));
				
				// Verify ID
				if (wireAbbr == string.Empty)
				{
					// The abbreviation is checked before the product id, so when both are bad, the
					// abbreviation message is the one logged.
					throw new System.Exception("Invalid Wire Abbreviation. (Wire Abbreviation is missing)" );
				}
				
				// Verify ID
				if (prodID < 0)
				{
					throw new System.Exception("Invalid Product ID. (Product ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@prodID", prodID),
											DataAccess.CreateParameter(Database, "@wireAbbr", wireAbbr),
										  };

				// Execute the dataAccess
				prodCodeByIDAndWireTypeDS = (ProdCodeByIDAndWireTypeDataSet)DataAccess.ExecuteDataset(Database, 
					CommandType.StoredProcedure, "FindProdCodeByIDAndWireType", new ProdCodeByIDAndWireTypeDataSet(), parms);
			} 
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve the Product Code based on Product ID: {0} and Wire Abbrev: {1}", prodID.ToString(), wireAbbr), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error occurred attempting to retrieve the Product Code based on Product ID: {0} and Wire Abbrev: {1}", prodID.ToString(), wireAbbr), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return prodCodeByIDAndWireTypeDS;
		}
        
		/// <summary>
		/// Retrieves credit card payments for a given ID
		/// </summary>
		/// <param name="id">The Payment ID to use</param>
		/// <returns>A Dataset containing all credit card payment data for a given Payment ID</returns>
		public CreditCardPaymentDataSet GetCreditCardPaymentFromID(int id)
		{
			CreditCardPaymentDataSet ccPaymentDS = null;

			try 
			{
				// Logged at INFO, unlike the DEBUG lines of the other loaders, so it shows at the
				// default log level.
				Log.Write(LogLevel.INFO, string.Format("Getting Credit card payment from ID: {0}", id));

				// Verify ID
				if (id < 0)
				{
					throw new System.Exception("Invalid Credit Card Payment ID. (Credit Card Payment ID is less than zero)" );
				}

				// Build the parameter list
				IDbDataParameter[] parms = { DataAccess.CreateParameter(Database, "@id", id),
											
										  };

				// Execute the dataAccess
				ccPaymentDS = (CreditCardPaymentDataSet)DataAccess.ExecuteDataset(Database, 
					CommandType.StoredProcedure, "GetCreditCardPaymentFromID", new CreditCardPaymentDataSet(), parms);
			}
			catch (MercuryException mercuryException)
			{
				Log.Write(LogLevel.ERROR, string.Format("Error getting Credit card payment from ID: {0}", id), mercuryException);
				throw new MercuryException(mercuryException.ErrorID, mercuryException);
			}
			catch (Exception genericException) 
			{
				Log.Write(LogLevel.ERROR, string.Format("Error getting Credit card payment from ID: {0}", id), genericException);
				throw new MercuryException(MercuryErrorCode.Unknown, genericException);
			} 

			return ccPaymentDS;
		}
	}
}
