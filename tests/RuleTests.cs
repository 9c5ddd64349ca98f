/*
 * Tests of the argument checks, refusals and roll-backs that the data jobs enforce. Invalid
 * arguments must throw before any database work, and a broken Order must leave nothing saved once
 * Save throws. SaleChangeStatus results must decode through Validation into the right permissions.
 * One test runs its body in a second AppDomain whose configuration file is a patched temporary
 * copy, so the changed setting affects only that domain.
 */
using System;
using System.IO;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

namespace CALBETEC.Mercury.Tests
{
    /// <summary>
    /// The checks, refusals and roll-backs the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private readonly SaveSaleDataAccess _save = new SaveSaleDataAccess();
        private readonly GetSaleDataAccess _get = new GetSaleDataAccess();

        [Fact]
        public void InvalidArguments_AreRefusedBeforeTheDatabase()
        {
            // All zero IDs: CancelSale throws here, while with a real sale ID it returns a bool.
            Assert.Throws<MercuryException>(() => _save.CancelSale(0, 0, 0, 0, 0));
            // An empty terminal name is refused even though a MAC-like address is given.
            Assert.Throws<MercuryException>(() => new POSDataAccess().GetPOSTerminal(string.Empty, "aa:bb:cc:00:00:01"));
            Assert.Throws<MercuryException>(() => new POSDataAccess().GetPOSSessionDetail(0));
            Assert.Throws<MercuryException>(() => _save.SavePOSTransaction(1, null, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m,
                0, null, Store.ClerkID, null, Store.StoreID, "clerk", null, null, null, null));
            // A designer search with every filter null is refused.
            Assert.Throws<MercuryException>(() => new TicketSearchByDesignerDataAccess().TicketSearchByDesigner(null, null, null, null, null, null, null, null));
            // Unlike the calls above, sale ID 0 gives null here rather than an exception.
            Assert.Null(_save.GetGiftCardInfo(0));
        }

        [Fact]
        public void AllocatePayment_RefusesAMissingCustomerATicketIDOrANegativeAmount()
        {
            // This one valid allocation row lets each call below break exactly one input: customer
            // 0, store 0, ticket ID 0, or a negative amount.
            AllocatedPayments[] valid = { new AllocatedPayments { TicketID = 1, Amt = 1m } };
            Assert.Throws<MercuryException>(() => _save.AllocatePayment(valid, 0, Store.StoreID, 0, 0m));
            Assert.Throws<MercuryException>(() => _save.AllocatePayment(valid, Store.CustomerID, 0, 0, 0m));
            Assert.Throws<MercuryException>(() => _save.AllocatePayment(new[] { new AllocatedPayments { TicketID = 0, Amt = 1m } }, Store.CustomerID, Store.StoreID, 0, 0m));
            Assert.Throws<MercuryException>(() => _save.AllocatePayment(new[] { new AllocatedPayments { TicketID = 1, Amt = -1m } }, Store.CustomerID, Store.StoreID, 0, 0m));
        }

        [Fact]
        public void SaveSale_WithAnUnknownCustomerIsRefused()
        {
            Order order = new Order();
            // Customer 999999 is not in the sample data, so saving must fail.
            order.SaleRow.CUST_ID = 999999;
            order.AddTicket(1, 10m, 0m);

            Assert.Throws<MercuryException>(() => order.Save());
            // Reading the sale back returns no row, so nothing from the failed Save remains.
            Assert.Equal(0, _get.GetSale(order.SaleID).Sale.Count);
        }

        [Fact]
        public void SaveSale_RollsBackTheSaleWhenATicketFailsToSave()
        {
            Order order = new Order();
            order.AddTicket(1, 10m, 0m);
            order.AddTicket(1, 10m, 0m);
            // Setting the second ticket's ID to 0 makes Save throw. The checks below show that the
            // sale and the valid first ticket are both absent afterwards.
            order.Tickets.Ticket[1].ID = 0;

            Assert.Throws<MercuryException>(() => order.Save());
            Assert.Equal(0, _get.GetSale(order.SaleID).Sale.Count);
            Assert.Equal(0, _get.GetTicket(order.Tickets.Ticket[0].ID).Ticket.Count);
        }

        [Fact]
        public void SaveSale_RollsBackTheDeleteOfAnItemWhenALaterTicketFailsToSave()
        {
            // The first Save stores one item. That item is then flagged deleted and a broken
            // ticket is added, so the second Save fails after being asked to delete.
            Order order = new Order(completing: false);
            int ticket = order.AddTicket(1, 10m, 0m);
            order.Save();
            order.Items.Item[0].DELETED_IND = 1;
            order.AddTicket(1, 10m, 0m);
            order.Tickets.Ticket[1].ID = 0;

            Assert.Throws<MercuryException>(() => order.Save());
            // The item is still there, so the delete was undone along with the failed save.
            Assert.Equal(1, _get.GetItems(ticket).Item.Count);
        }

        [Fact]
        public void SaveSale_ClosesAWebOrderWhenTheDeliveryServiceCannotBeNudged()
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            string config = Path.GetTempFileName();
            // The configuration is copied with the quoted name "DPNudge" replaced. Only the new
            // domain reads this copy.
            File.WriteAllText(config, File.ReadAllText(setup.ConfigurationFile).Replace("\"DPNudge\"", "\"NoDeliveryService\""));
            setup.ConfigurationFile = config;
            // DoCallBack runs the static method inside the new domain. Because the delegate is
            // static it has no test-class instance to carry across. The Store static constructor
            // runs again there with the patched file.
            AppDomain.CreateDomain("Delivery service down", null, setup).DoCallBack(CloseDeliveredWebOrder);
            File.Delete(config);
        }

        private static void CloseDeliveredWebOrder()
        {
            Order order = new Order(completing: false);
            order.AddTicket(2, 10m, 0m);
            order.Pay(1, 10m);
            order.Save();
            // Order has no web-order field, so the flag is set by SQL between the two saves.
            Store.Sql("UPDATE SALE SET WEB_ORDER_IND = 1 WHERE ID = " + order.SaleID);
            order.Tickets.Ticket[0].DELIV_STATUS_ID = 2;
            // The second Save marks the ticket with delivery status 2 and asks for completion.
            // Under the patched configuration it must still end with the sale COMPLETE.
            order.SaleRow.COMPLETING_ORDER_IND = 1;

            order.Save();
            Assert.Equal((short)SaleStatusId.COMPLETE, new GetSaleDataAccess().GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
        }

        [Fact]
        public void SaveSale_DoesNotCloseASaleThatVerifySaleRefuses()
        {
            Order order = new Order();
            order.AddTicket(2, 40m, 0m);
            order.Pay(1, 40m);
            // Clearing the recipients leaves the delivery ticket with none. Save then reports 0,
            // returns no printing XML and leaves the sale not complete.
            order.Recipients.Clear();

            SaveSaleResp resp = order.Save();

            Assert.Equal(0, resp.Response);
            Assert.Null(resp.ticketIDsForPrintingXML);
            Assert.NotEqual((short)SaleStatusId.COMPLETE, _get.GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
        }

        [Fact]
        public void SaleChangeStatus_TellsValidationWhatMayChange()
        {
            Order order = new Order(completing: false);
            order.AddTicket(1, 10m, 0m);
            order.PayByCard(10m, "AP");
            order.Save();

            // One integer status feeds the Validation checks. It is read at three points: open,
            // after settlement, and after cancelling.
            int open = _get.GetSaleChangeStatus(order.SaleID, 0, 0, 0);
            Assert.True(Validation.GetSaleCancelStatus(open));
            Assert.True(Validation.GetAnyPaymentsChangeStatus(open));
            Assert.True(Validation.GetPaymentChangeStatus(open, 2));

            // Giving the card row a settlement ID keeps the sale cancellable, but payment type 2
            // may no longer change.
            Store.Sql("UPDATE CREDIT_CARD_INFO SET SETTLEMENT_ID = 1 WHERE SALE_ID = " + order.SaleID);
            int settled = _get.GetSaleChangeStatus(order.SaleID, 0, 0, 0);
            Assert.True(Validation.GetSaleCancelStatus(settled));
            Assert.False(Validation.GetPaymentChangeStatus(settled, 2));

            // Status 4 is the status CancelSale leaves, as SaleJobTests shows. After it the sale
            // cannot be cancelled and no payment may change.
            _save.ChangeSaleStatus(order.SaleID, 4);
            int canceled = _get.GetSaleChangeStatus(order.SaleID, 0, 0, 0);
            Assert.False(Validation.GetSaleCancelStatus(canceled));
            Assert.False(Validation.GetAnyPaymentsChangeStatus(canceled));
        }
    }
}
