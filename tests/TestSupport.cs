/*
 * Shared helpers for the integration tests. Store runs raw SQL, reads single values, hands out new
 * IDs through the code under test, and counts connections still open. Order gathers the typed
 * datasets that SaveSale takes, fills them with fixed sample rows, and keeps the sale total and
 * tax in step as tickets are added. A test builds an Order, adds tickets, wires, phoned-in rows
 * and payments as needed, and then calls Save, possibly more than once. SaleID is fixed when the
 * Order is created, so every row can refer to it before the sale exists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALBETEC.Mercury.Tests
{
    /// <summary>
    /// The store database of db/ behind the SQL Server stand-in, with the sample data of db/99_sample_data.sql:
    /// store 1, clerk 1, designer 2, driver 3, house-account customer 1.
    /// </summary>
    internal static class Store
    {
        /// <summary>
        /// These IDs must match the sample rows loaded into the database.
        /// </summary>
        public const int StoreID = 1;
        public const int ClerkID = 1;
        public const int CustomerID = 1;

        static Store()
        {
            // The static constructor runs before any Store member is used. It loads remoting
            // settings from the current domain's configuration file, and a second AppDomain runs
            // it again with its own file.
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
        }

        public static void Sql(string sql)
        {
            DataAccess.ExecuteNonQuery(Database.Mercury, CommandType.Text, sql);
        }

        public static T Scalar<T>(string sql)
        {
            // Convert.ChangeType turns the boxed result into T, for example a COUNT into int or a
            // SUM into decimal. A NULL result cannot be converted, which is why callers wrap sums
            // in COALESCE.
            return (T)Convert.ChangeType(DataAccess.ExecuteScalar(Database.Mercury, CommandType.Text, sql), typeof(T));
        }

        public static int NewID(string table)
        {
            // Tests and the jobs draw IDs from the same GetNewID counter, so IDs inserted by SQL
            // do not clash with the jobs' IDs.
            return new SaveSaleDataAccess().GetNewID(table);
        }

        /// <summary>
        /// Connections of this process to the SQL Server stand-in (port 14330) that are still open once the
        /// connection pools have closed their idle ones: those that a job took and never closed.
        /// </summary>
        public static int OpenConnections()
        {
            // Clearing the pools closes idle pooled connections, so only connections still held by
            // code remain.
            SqlConnection.ClearAllPools();
            // Each line of the Linux TCP table has local and remote addresses with hex ports,
            // followed by a hex state. The match counts entries whose remote port is the server's
            // port with state 01, meaning established.
            return File.ReadAllLines("/proc/net/tcp").Count(line => line.Contains(":37FA 01 "));
        }
    }

    /// <summary>
    /// A sale as the order entry screen hands it to SaveSale.
    /// </summary>
    internal class Order
    {
        /// <summary>
        /// These datasets are handed to SaveSale in this order. Tests may edit their rows directly
        /// between the Add calls and Save.
        /// </summary>
        public readonly SaleDataSet Sale = new SaleDataSet();
        public readonly TicketDataSet Tickets = new TicketDataSet();
        public readonly ItemDataSet Items = new ItemDataSet();
        public readonly PaymentDataSet Payments = new PaymentDataSet();
        public readonly RecipientDataSet Recipients = new RecipientDataSet();
        public readonly WireTicketDataSet Wires = new WireTicketDataSet();
        public readonly AnswerDataSet Answers = new AnswerDataSet();
        public readonly CommentsDataSet CardRecipients = new CommentsDataSet();
        public readonly PhonedInOrderDataSet PhonedIn = new PhonedInOrderDataSet();
        /// <summary>
        /// SaleID is set when the field is initialised, before the constructor body runs, so the
        /// sale row and every later row can use it.
        /// </summary>
        public readonly int SaleID = Store.NewID("SALE");

        public Order(SaleTypeId saleType = SaleTypeId.OrderEntry, bool completing = true)
        {
            // The sale row is the only row in this table, and SaleRow returns it as row 0.
            SaleDataSet.SaleRow sale = Sale.Sale.NewSaleRow();
            sale.ID = SaleID;
            sale.CUST_ID = Store.CustomerID;
            sale.CLERK_ID = Store.ClerkID;
            sale.STORE_ID = Store.StoreID;
            sale.SALE_DATE = DateTime.Now;
            sale.SALE_DURATION = 0;
            sale.SALE_AMT = 0m;
            sale.TAX_AMT = 0m;
            sale.DISPLAYABLE = 1;
            sale.SALE_TYP_ID = (short)saleType;
            sale.HOUSE_CREDIT_IND = 0;
            // Only completing orders ask Save to close the sale.
            sale.COMPLETING_ORDER_IND = (short)(completing ? 1 : 0);
            Sale.Sale.AddSaleRow(sale);
        }

        public SaleDataSet.SaleRow SaleRow
        {
            get { return Sale.Sale[0]; }
        }

        /// <summary>
        /// Adds a ticket with one item of the amount and tax and, unless it is carried out, a recipient.
        /// </summary>
        public int AddTicket(int deliveryTypID, decimal amount, decimal tax)
        {
            int ticketID = Store.NewID("TICKET");
            TicketDataSet.TicketRow ticket = Tickets.Ticket.NewTicketRow();
            ticket.ID = ticketID;
            ticket.SALE_ID = SaleID;
            ticket.CUST_ID = Store.CustomerID;
            ticket.STORE_ID = Store.StoreID;
            // POSITION is counted before the row is added, so the first ticket gets 1 and the
            // second gets 2.
            ticket.POSITION = Tickets.Ticket.Count + 1;
            ticket.DELIVERY_TYP_ID = deliveryTypID;
            ticket.DELIV_DATE = DateTime.Today.AddDays(1);
            ticket.CARD_TEXT = "With love";
            Tickets.Ticket.AddTicketRow(ticket);

            ItemDataSet.ItemRow item = Items.Item.NewItemRow();
            // New items carry ID 0. Tests find the stored item IDs through GetItems.
            item.ID = 0;
            item.TICKET_ID = ticketID;
            item.ITEM_NUMBER = 1;
            item.QUANTITY = 1;
            item.DESCRIPTION = "Roses";
            item.LINE_ITEM_AMT = amount;
            item.DISCOUNT_AMT = 0m;
            item.TAX_1_AMT = tax;
            item.ITEM_TYP = "P";
            Items.Item.AddItemRow(item);

            // Delivery type 1 gets no recipient. Every other delivery type gets the same fixed
            // recipient.
            if (deliveryTypID != 1)
            {
                RecipientDataSet.RecipientRow recipient = Recipients.Recipient.NewRecipientRow();
                recipient.ID = 0;
                recipient.TICKET_ID = ticketID;
                recipient.NAME = "Rita Recipient";
                recipient.ADDRESS = "9 Ocean Ave";
                recipient.CITY = "Boston";
                recipient.STATE_PROV = "MA";
                recipient.POSTAL_CODE = "02108";
                recipient.COUNTRY = "US";
                recipient.PHONE = "617-555-0199";
                Recipients.Recipient.AddRecipientRow(recipient);
            }
            // Totals accumulate across tickets. For example, tickets of 40 with tax 2 and 45 with
            // tax 3 give SALE_AMT 85 and TAX_AMT 5.
            SaleRow.SALE_AMT += amount;
            SaleRow.TAX_AMT += tax;
            return ticketID;
        }

        /// <summary>
        /// Makes the ticket a wire order to a florist, sent by the store's own florist code.
        /// </summary>
        public WireTicketDataSet.WireOrderInfoRow WireOut(int ticketID)
        {
            WireTicketDataSet.WireOrderInfoRow wire = Wires.WireOrderInfo.NewWireOrderInfoRow();
            wire.TICKET_ID = ticketID;
            wire.DELIV_DATE = DateTime.Today.AddDays(1);
            wire.WIRE_SERVICE_ID = 1;
            wire.SENDING_FLORIST = "12345600";
            // This filling florist code is what later reads report as the receiving florist.
            wire.FILLING_FLORIST = "98765400";
            wire.AUTO_FORWARDING = 0;
            wire.FIRST_PRODUCT_CODE = "SB-1";
            wire.PRICE = 40m;
            wire.PHONED_IN = 0;
            wire.EMP_ID = Store.ClerkID;
            wire.PRIORITY_CODE = "N";
            wire.FLORIST_INFO = string.Empty;
            wire.FLORIST_CONTACT = string.Empty;
            Wires.WireOrderInfo.AddWireOrderInfoRow(wire);
            return wire;
        }

        /// <summary>
        /// Records that the ticket's order was phoned in by another florist.
        /// </summary>
        public PhonedInOrderDataSet.PhonedInOrderRow PhoneIn(int ticketID)
        {
            PhonedInOrderDataSet.PhonedInOrderRow phoned = PhonedIn.PhonedInOrder.NewPhonedInOrderRow();
            // The row starts with ID -1 and is saved as a new row.
            phoned.ID = -1;
            phoned.TICKET_ID = ticketID;
            phoned.REQ_DELIVERY_DATE = DateTime.Today.AddDays(1);
            phoned.RECIPIENT_NAME = "Rita Recipient";
            phoned.OCCASION_ID = 1;
            phoned.ORDER_PRICE_AMT = 40m;
            phoned.SENDING_INDV_ORG_ID = "55555500";
            phoned.EMP_ID = Store.ClerkID;
            phoned.STORE_ID = Store.StoreID;
            PhonedIn.PhonedInOrder.AddPhonedInOrderRow(phoned);
            return phoned;
        }

        public PaymentDataSet.PaymentRow Pay(int paymentTypID, decimal amount)
        {
            PaymentDataSet.PaymentRow payment = Payments.Payment.NewPaymentRow();
            // ITEM_NUM counts from 1 and ID is its negative. The first payment gets ITEM_NUM 1 and
            // ID -1, the second gets 2 and -2, so unsaved rows never share an ID.
            payment.ITEM_NUM = Payments.Payment.Count + 1;
            payment.ID = -payment.ITEM_NUM;
            payment.SALE_ID = SaleID;
            payment.PAYMENT_TYP_ID = paymentTypID;
            payment.AMT = amount;
            payment.EMP_ID = Store.ClerkID;
            payment.STORE_ID = Store.StoreID;
            Payments.Payment.AddPaymentRow(payment);
            return payment;
        }

        /// <summary>
        /// Pays with a credit card; the action code says whether it was approved ("AP") already.
        /// </summary>
        public PaymentDataSet.PaymentRow PayByCard(decimal amount, string actionCode)
        {
            // Payment type 2 is the card type that the tests filter on.
            PaymentDataSet.PaymentRow card = Pay(2, amount);
            card.CREDIT_CARD_TYP_ID = 1;
            card.CARD_NBR = "************1111";
            card.NAME = "Carl Customer";
            card.EXPERATION_DATE = new DateTime(DateTime.Today.Year + 2, 12, 31);
            card.CARDHOLDER_PRESENT_IND = 1;
            card.CARD_NBR_ENC = new byte[] { 0x41, 0x11, 0x11, 0x11 };
            card.EXPERATION_DATE_ENC = new byte[] { 0x12, 0x31 };
            // The approval code is set only for "AP", so any other action code leaves the card
            // pending.
            card.APPROVAL_CODE = actionCode == "AP" ? "123456" : string.Empty;
            card.ACTION_CODE = actionCode;
            card.AVS_RESPONSE = "Y";
            card.MSG_DATETIME = DateTime.Now;
            card.MULTIPLE_ORDER = "N";
            return card;
        }

        public SaveSaleResp Save()
        {
            // Each call uses a new SaveSaleDataAccess and passes the current state of every
            // dataset, so an Order can be saved again after changes.
            return new SaveSaleDataAccess().SaveSale(Sale, Tickets, Items, Payments, Recipients, Wires, Answers, CardRecipients, PhonedIn);
        }
    }
}
