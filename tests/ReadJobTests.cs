/*
 * Integration tests that save a sale through the Order helper, patch some rows with direct SQL,
 * and then read everything back through GetSaleDataAccess and the designer search. Each read job
 * must return the values that were stored. The sale must be saved before any read. Values the
 * Order helper cannot set, such as the driver, are written by SQL after Save. The expected names,
 * codes and counts rely on the sample rows that Store describes: store 1, clerk 1, designer 2,
 * driver 3 and customer 1.
 */
using System;
using System.Linq;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

namespace CALBETEC.Mercury.Tests
{
    /// <summary>
    /// Jobs that read sales, tickets and look-ups, and the designers' searches.
    /// </summary>
    public class ReadJobTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so this reader is not shared between
        /// tests.
        /// </summary>
        private readonly GetSaleDataAccess _get = new GetSaleDataAccess();

        [Fact]
        public void GetSaleAndItsParts_ReadWhatSaveSaleStored()
        {
            // With completing set to false, COMPLETING_ORDER_IND is 0, so Save is not asked to
            // close the sale and the reads see it as an open sale.
            Order order = new Order(completing: false);
            // Delivery type 2 is not 1, so AddTicket also adds a recipient row, which the
            // recipient lookup reads later.
            int ticketID = order.AddTicket(2, 40m, 2m);
            order.Pay(1, 12m);
            // This card payment is type 2 and approved with "AP". Both the Single filter on
            // PAYMENT_TYP_ID == 2 and the ACTION_CD check below depend on this.
            order.PayByCard(30m, "AP");
            order.Save();
            // Order has no driver field, so the driver is set straight in the table. Driver 3 is
            // the sample driver that GetDeliveryDriver must resolve to a name.
            Store.Sql("UPDATE TICKET SET DRIVER_ID = 3 WHERE ID = " + ticketID);

            Assert.Equal(Store.CustomerID, _get.GetSale(order.SaleID).Sale[0].CUST_ID);
            TicketDataSet.TicketRow ticket = _get.GetTicket(ticketID).Ticket[0];
            Assert.Equal(order.SaleID, ticket.SALE_ID);
            Assert.Equal(ticketID, _get.GetTickets(order.SaleID).Ticket.Cast<TicketDataSet.TicketRow>().Single().ID);

            ItemDataSet.ItemRow item = _get.GetItems(ticketID).Item.Cast<ItemDataSet.ItemRow>().Single();
            Assert.Equal("Roses", _get.GetItem(item.ID).Item[0].DESCRIPTION);
            // The item and payment-ID reads first run inside this open transaction. The payment-ID
            // read is repeated without it after Commit, and both forms must give the same ID.
            MercuryDataTransaction transaction = new MercuryDataTransaction(Database.Mercury);
            Assert.Equal(40m, _get.GetItem(item.ID, transaction).Item[0].LINE_ITEM_AMT);
            // GetItemID must locate the stored item from the ticket row and item row and return
            // the ID that GetItems returned.
            Assert.Equal(item.ID, _get.GetItemID(ticket, item));
            PaymentDataSet payments = _get.GetPayments(order.SaleID);
            PaymentDataSet.PaymentRow card = payments.Payment.Cast<PaymentDataSet.PaymentRow>().Single(p => p.PAYMENT_TYP_ID == 2);
            SaleDataSet.SaleRow sale = order.SaleRow;
            Assert.Equal(card.ID, _get.GetPaymentID(sale, card, transaction));
            // The transaction is committed before the overloads that take no transaction are used
            // again.
            transaction.Commit();
            Assert.Equal(card.ID, _get.GetPaymentID(sale, card));
            // The type 1 cash payment of 12 is found by its type among the payments read back,
            // then fetched again by its ID.
            Assert.Equal(12m, _get.GetPayment(payments.Payment.Cast<PaymentDataSet.PaymentRow>().Single(p => p.PAYMENT_TYP_ID == 1).ID).Payment[0].AMT);
            Assert.Equal(1, _get.GetItemsPerSale(order.SaleID).Item.Count);

            CreditCardPaymentDataSet.GetCreditCardPaymentsRow cardInfo = _get.GetCreditCardPayments(order.SaleID).GetCreditCardPayments.Cast<CreditCardPaymentDataSet.GetCreditCardPaymentsRow>().Single();
            // The credit card info row's ID equals the card payment's INDV_ORG_ID. That same ID
            // keys the card action lookup and the billing address lookup below.
            Assert.Equal(card.INDV_ORG_ID, cardInfo.ID);
            Assert.Equal("AP", _get.GetCreditCardPaymentFromID(cardInfo.ID).GetCreditCardPayments[0].ACTION_CD);
            // The second GetAddress argument chooses the owner kind: "$" with the card info ID
            // here, "U" with the customer ID below, and "M" with a message ID in SaleJobTests.
            Assert.Equal("1 Billing Rd", _get.GetAddress(cardInfo.ID, "$").FindAddresses[0].ADDRESS);

            Assert.Equal("Rita Recipient", _get.GetRecipient(ticket.RECIPIENT_ID).Recipient[0].NAME);
            Assert.Equal("Springfield", _get.GetAddress(Store.CustomerID, "U").FindAddresses[0].CITY);
            Assert.Equal("217-555-0100", _get.GetPhone(Store.CustomerID, "U").FindPhones[0].PHONE_NUMBER);
            Assert.Equal("Dave Driver", _get.GetDeliveryDriver(ticketID).GetDeliveryDriver[0].NAME);
            // Only a nonzero result is checked here. RuleTests decodes the returned value through
            // Validation.
            Assert.NotEqual(0, _get.GetSaleChangeStatus(order.SaleID, 0, 0, 0));
        }

        [Fact]
        public void TicketStatus_IsSavedAndRead()
        {
            Order order = new Order(completing: false);
            int ticketID = order.AddTicket(2, 10m, 0m);
            order.Save();
            // An exact time of 15:00 today is used so the stored DELIV_DATE can be compared with
            // Equal.
            DateTime delivered = DateTime.Today.AddHours(15);

            // The status and date are written by the reader class itself, not by
            // SaveSaleDataAccess.
            _get.SaveTicketStatus(ticketID, 2, delivered);

            TicketStatusDataSet.GetTicketStatusRow status = _get.GetTicketStatus(ticketID).GetTicketStatus[0];
            Assert.Equal(2, status.DELIV_STATUS_ID);
            Assert.Equal(delivered, status.DELIV_DATE);
        }

        [Fact]
        public void LookUps_FindAMembersCountryAndAProductsWireCode()
        {
            // A florist member code is looked up to its country and state or province. The
            // expected values come from the sample data.
            OutOfCountryAndStateProvDataSet.GetOutOfCountryAndStateProvRow member = _get.GetOutOfCountryAndStateProv("98765400").GetOutOfCountryAndStateProv[0];
            Assert.Equal("Canada", member.COUNTRY_DESC);
            Assert.Equal("ON", member.STATE_PROV_CD);

            Assert.Equal("SB-1", _get.GetProdCodeByIDAndWireType(1, "FLORIST").FindProdCodeByIDAndWireType[0].PRODUCT_CODE);
            // The same product ID under a different wire type returns no rows, which shows the
            // lookup filters on both arguments.
            Assert.Equal(0, _get.GetProdCodeByIDAndWireType(1, "CALBETEC").FindProdCodeByIDAndWireType.Count);
        }

        [Fact]
        public void DesignerWork_SearchesTicketsByDesignerAndAnalysesDesigns()
        {
            Order order = new Order(completing: false);
            int ticketID = order.AddTicket(2, 30m, 0m);
            // Designer 2 and a design date are put on the item before Save, so the designer search
            // and the analysis have a designed item to find.
            order.Items.Item[0].DESIGNER_ID = 2;
            order.Items.Item[0].DESIGN_DATE = DateTime.Now;
            order.Save();
            DateTime deliveryDate = order.Tickets.Ticket[0].DELIV_DATE;
            TicketSearchByDesignerDataAccess designers = new TicketSearchByDesignerDataAccess();

            // The date, designer and store arguments select the ticket. The remaining filter
            // arguments are passed exactly as written, and with this combination the new ticket is
            // in the result.
            TicketSearchByDesignerDataset found = designers.TicketSearchByDesigner(deliveryDate, 2, Store.StoreID, null, 1, null, 1, null);
            Assert.Contains(ticketID, found.TicketSearchByDesigner.Cast<TicketSearchByDesignerDataset.TicketSearchByDesignerRow>().Select(t => t.ID));
            // With no designer and a different set of filter values, the same ticket must be left
            // out.
            Assert.DoesNotContain(ticketID, designers.TicketSearchByDesigner(deliveryDate, null, Store.StoreID, null, null, 1, null, null).TicketSearchByDesigner.Cast<TicketSearchByDesignerDataset.TicketSearchByDesignerRow>().Select(t => t.ID));

            // Other tests in the shared database can also save designs for designer 2 on the same
            // date, so the count is checked as at least 1 rather than exactly 1.
            DesignerAnalysisDataSet.GetDesignAnalysisRow analysis = designers.GetDesignAnalysis(deliveryDate, Store.StoreID).GetDesignAnalysis.Cast<DesignerAnalysisDataSet.GetDesignAnalysisRow>().Single(r => r.DESIGNER_ID == 2);
            Assert.True(analysis.DESIGNED_COUNT >= 1);
            // An invalid store ID of -1 makes the analysis throw instead of returning an empty
            // set.
            Assert.Throws<CALBETEC.Mercury.Common.MercuryException>(() => designers.GetDesignAnalysis(deliveryDate, -1));
        }
    }
}
