// Example caller of the order-entry data access layer: saves an order-entry sale with two tickets (one
// delivered locally, one wired out), items, a cash and a credit card payment, completes it after the card is
// processed, and reads it back. It uses the sample store, clerk, customer and florist of db/99_sample_data.sql.
using System;
using System.Runtime.Remoting;
using CALBETEC.Mercury.Components.OrderEntry;

namespace CALBETEC.Mercury.Example
{
    public static class Program
    {
        private const int StoreID = 1;
        private const int ClerkID = 1;
        private const int CustomerID = 1;

        public static void Main()
        {
            // Reads the remoting settings of this program's own .config file, without
            // ensureSecurity; a type registered there as a well-known client type is then created
            // as a remote proxy by new, so this call has to come before the two constructors
            // below.
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
            SaveSaleDataAccess saveSale = new SaveSaleDataAccess();
            GetSaleDataAccess getSale = new GetSaleDataAccess();

            // IDs are taken before any row is built because the rows point at each other: the sale
            // ID goes into both tickets and both payments, and each ticket ID into its item, its
            // recipient and, for the second ticket, the wire row.
            int saleID = saveSale.GetNewID("SALE");
            int localTicketID = saveSale.GetNewID("TICKET");
            int wireTicketID = saveSale.GetNewID("TICKET");
            // DateTime.Today has no time of day, so both tickets and the wire row share a midnight
            // delivery date one day ahead.
            DateTime deliveryDate = DateTime.Today.AddDays(1);

            SaleDataSet sale = new SaleDataSet();
            // The sale totals are the sums of its tickets: amount 38.00 + 42.00 = 80.00 and tax
            // 2.00 + 3.00 = 5.00.
            sale.Sale.AddSaleRow(NewSale(sale, saleID, 80.00m, 5.00m));

            TicketDataSet tickets = new TicketDataSet();
            tickets.Ticket.AddTicketRow(NewTicket(tickets, localTicketID, saleID, 1, 2, deliveryDate, 38.00m, 2.00m));
            // The second ticket is the one that gets the wire row below; positions 1 and 2 order
            // the tickets within the sale.
            tickets.Ticket.AddTicketRow(NewTicket(tickets, wireTicketID, saleID, 2, 4, deliveryDate, 42.00m, 3.00m));

            ItemDataSet items = new ItemDataSet();
            // Each ticket has one item whose amount and tax equal the ticket's, so the item lines
            // add up to the ticket totals; both items use item number 1 and differ only in
            // TICKET_ID.
            items.Item.AddItemRow(NewItem(items, localTicketID, 1, "Dozen red roses", 38.00m, 2.00m));
            items.Item.AddItemRow(NewItem(items, wireTicketID, 1, "Spring bouquet (wire out)", 42.00m, 3.00m));

            RecipientDataSet recipients = new RecipientDataSet();
            recipients.Recipient.AddRecipientRow(NewRecipient(recipients, localTicketID, "Ann Local", "12 Main St", "Springfield", "IL", "62701", "217-555-0101"));
            recipients.Recipient.AddRecipientRow(NewRecipient(recipients, wireTicketID, "Bob Faraway", "9 Ocean Ave", "Boston", "MA", "02108", "617-555-0199"));

            WireTicketDataSet wires = new WireTicketDataSet();
            WireTicketDataSet.WireOrderInfoRow wire = wires.WireOrderInfo.NewWireOrderInfoRow();
            wire.TICKET_ID = wireTicketID;
            wire.DELIV_DATE = deliveryDate;
            wire.WIRE_SERVICE_ID = 1;
            wire.SENDING_FLORIST = "12345600";
            wire.FILLING_FLORIST = "98765400";
            wire.AUTO_FORWARDING = 0;
            wire.FIRST_PRODUCT_CODE = "SB-1";
            wire.FIRST_PRODUCT_DESC = "Spring bouquet";
            // The wire price 42.00 matches the second ticket's amount.
            wire.PRICE = 42.00m;
            wire.PHONED_IN = 0;
            wire.EMP_ID = ClerkID;
            wire.PRIORITY_CODE = "N";
            wire.FLORIST_INFO = string.Empty;
            wire.FLORIST_CONTACT = string.Empty;
            wires.WireOrderInfo.AddWireOrderInfoRow(wire);

            // The two payments cover amount plus tax: 25.00 cash + 60.00 card = 85.00 = 80.00 +
            // 5.00; ITEM_NUM 1 and 2 order them and are what the last loop prints.
            PaymentDataSet payments = new PaymentDataSet();
            PaymentDataSet.PaymentRow cash = payments.Payment.NewPaymentRow();
            // Payment IDs do not come from GetNewID; the two rows get the distinct values -1 and
            // -2.
            cash.ID = -1;
            cash.SALE_ID = saleID;
            cash.ITEM_NUM = 1;
            cash.PAYMENT_TYP_ID = 1;
            cash.AMT = 25.00m;
            payments.Payment.AddPaymentRow(cash);
            PaymentDataSet.PaymentRow card = payments.Payment.NewPaymentRow();
            card.ID = -2;
            card.SALE_ID = saleID;
            card.ITEM_NUM = 2;
            card.PAYMENT_TYP_ID = 2;
            card.AMT = 60.00m;
            card.CREDIT_CARD_TYP_ID = 1;
            card.CARD_NBR = "************1111";
            card.NAME = "Carl Customer";
            // December 31 two years ahead keeps the expiry in the future whatever day this runs.
            card.EXPERATION_DATE = new DateTime(DateTime.Today.Year + 2, 12, 31);
            card.CARDHOLDER_PRESENT_IND = 1;
            card.EMP_ID = ClerkID;
            card.STORE_ID = StoreID;
            card.CARD_NBR_ENC = new byte[] { 0x41, 0x11, 0x11, 0x11 };
            card.EXPERATION_DATE_ENC = new byte[] { 0x12, 0x31 };
            card.APPROVAL_CODE = string.Empty;
            card.ACTION_CODE = string.Empty;
            card.AVS_RESPONSE = string.Empty;
            card.MSG_DATETIME = DateTime.Now;
            card.MULTIPLE_ORDER = "N";
            payments.Payment.AddPaymentRow(card);

            // Answers, comments and phoned-in orders are passed as empty data sets since this sale
            // has none; every later call uses the ID in the response rather than saleID.
            SaveSaleResp saved = saveSale.SaveSale(sale, tickets, items, payments, recipients, wires,
                new AnswerDataSet(), new CommentsDataSet(), new PhonedInOrderDataSet());
            Console.WriteLine("Saved sale {0} of store {1}: response {2}, credit card processing required: {3}",
                saved.ID, saved.StoreID, saved.Response, saved.isCreditCardProcessingRequired);

            // The card is processed by the card service, then the sale is completed.
            SaveSaleResp completed = saveSale.CompleteSale(saved.ID);
            // Response is printed both as a number and cast to SaleStatus; a value that is no
            // member of that enum prints as its number in both places.
            Console.WriteLine("Completed sale {0}: status {1} ({2})", completed.ID, completed.Response, (SaveSaleResp.SaleStatus)completed.Response);
            Console.WriteLine("Tickets for printing: {0}", completed.ticketIDsForPrintingXML);
            Console.WriteLine("Credit card responses: {0}", completed.creditCardResponsesXML);

            // Takes the first sale row; an empty result throws IndexOutOfRangeException here.
            SaleDataSet.SaleRow readSale = getSale.GetSale(saved.ID).Sale[0];
            Console.WriteLine("Sale {0}: status {1}, amount {2:0.00}, tax {3:0.00}", readSale.ID, readSale.SALE_STATUS_ID, readSale.SALE_AMT, readSale.TAX_AMT);
            foreach (TicketDataSet.TicketRow ticket in getSale.GetTickets(saved.ID).Ticket)
            {
                // The recipient is looked up by the ticket's RECIPIENT_ID, with one GetRecipient
                // call per ticket, and its first row's name is printed.
                Console.WriteLine("  Ticket {0} #{1}: delivery type {2}, amount {3:0.00}, recipient {4}", ticket.ID, ticket.POSITION, ticket.DELIVERY_TYP_ID,
                    ticket.TICKET_AMT, getSale.GetRecipient(ticket.RECIPIENT_ID).Recipient[0].NAME);
            }
            foreach (PaymentDataSet.PaymentRow payment in getSale.GetPayments(saved.ID).Payment)
            {
                Console.WriteLine("  Payment {0}: type {1}, amount {2:0.00}", payment.ITEM_NUM, payment.PAYMENT_TYP_ID, payment.AMT);
            }
        }

        /// <summary>
        /// These helpers only create a row of the given table filled with fixed sample values; the
        /// caller adds it with the matching Add…Row call.
        /// </summary>
        private static SaleDataSet.SaleRow NewSale(SaleDataSet sale, int saleID, decimal amount, decimal tax)
        {
            SaleDataSet.SaleRow row = sale.Sale.NewSaleRow();
            row.ID = saleID;
            row.CUST_ID = CustomerID;
            row.CLERK_ID = ClerkID;
            row.STORE_ID = StoreID;
            row.SALE_DATE = DateTime.Now;
            row.SALE_DURATION = 0;
            row.SALE_AMT = amount;
            row.TAX_AMT = tax;
            row.DISPLAYABLE = 1;
            // The column is a short, so the enum value is cast.
            row.SALE_TYP_ID = (short)SaleTypeId.OrderEntry;
            row.HOUSE_CREDIT_IND = 0;
            row.COMPLETING_ORDER_IND = 1;
            row.ORDERED_BY = "Carl Customer";
            return row;
        }

        private static TicketDataSet.TicketRow NewTicket(TicketDataSet tickets, int ticketID, int saleID, int position, int deliveryType, DateTime deliveryDate, decimal amount, decimal tax)
        {
            TicketDataSet.TicketRow row = tickets.Ticket.NewTicketRow();
            row.ID = ticketID;
            row.SALE_ID = saleID;
            row.CUST_ID = CustomerID;
            row.STORE_ID = StoreID;
            row.POSITION = position;
            row.DELIVERY_TYP_ID = deliveryType;
            row.DELIV_DATE = deliveryDate;
            row.TICKET_AMT = amount;
            row.TAX_AMT = tax;
            row.CARD_TEXT = "Happy birthday!";
            return row;
        }

        private static ItemDataSet.ItemRow NewItem(ItemDataSet items, int ticketID, int number, string description, decimal amount, decimal tax)
        {
            ItemDataSet.ItemRow row = items.Item.NewItemRow();
            // Item and recipient rows are all built with ID 0, unlike sales and tickets, whose IDs
            // come from GetNewID.
            row.ID = 0;
            row.TICKET_ID = ticketID;
            row.ITEM_NUMBER = number;
            row.QUANTITY = 1;
            row.DESCRIPTION = description;
            row.LINE_ITEM_AMT = amount;
            row.DISCOUNT_AMT = 0m;
            row.TAX_1_AMT = tax;
            row.ITEM_TYP = "P";
            return row;
        }

        private static RecipientDataSet.RecipientRow NewRecipient(RecipientDataSet recipients, int ticketID, string name, string address, string city, string state, string postalCode, string phone)
        {
            RecipientDataSet.RecipientRow row = recipients.Recipient.NewRecipientRow();
            row.ID = 0;
            row.TICKET_ID = ticketID;
            row.NAME = name;
            row.ADDRESS = address;
            row.CITY = city;
            row.STATE_PROV = state;
            row.POSTAL_CODE = postalCode;
            row.COUNTRY = "US";
            row.PHONE = phone;
            return row;
        }
    }
}
