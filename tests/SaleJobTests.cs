/*
 * Integration tests for the write jobs of SaveSaleDataAccess: saving and completing sales,
 * cancelling, reversing, refunding, deleting, allocating payments, gift and debit cards, standing
 * orders, wire and phoned-in orders, printer routing, and ID generation. Each test builds its rows
 * with Order or direct SQL, calls one job, and then checks the result through GetSaleDataAccess or
 * Store.Scalar. Some tests take a Store.OpenConnections snapshot before and after a job to show
 * the job leaves no connection open. The database is shared between tests, so sums and counts are
 * filtered by this test's sale or ticket IDs.
 */
using System;
using System.Linq;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

namespace CALBETEC.Mercury.Tests
{
    /// <summary>
    /// Jobs of SaveSaleDataAccess: saving, completing and changing sales.
    /// </summary>
    public class SaleJobTests
    {
        private readonly SaveSaleDataAccess _save = new SaveSaleDataAccess();
        private readonly GetSaleDataAccess _get = new GetSaleDataAccess();

        [Fact]
        public void SaveSale_SavesAllPartsClosesAndCompletesTheSale()
        {
            // The default Order requests completion, so this Save is expected to close the sale.
            Order order = new Order();
            int local = order.AddTicket(2, 40m, 2m);
            int wired = order.AddTicket(4, 45m, 3m);
            // There are three tickets with delivery types 2, 4 and 1. Only type 1 gets no
            // recipient, which the null RECIPIENT_ID check below confirms.
            int carried = order.AddTicket(1, 10m, 0m);
            // The type 4 ticket gets wire-out info. After Save exactly one MSG row is expected for
            // it.
            order.WireOut(wired);
            order.Pay(1, 30m);
            order.Pay(3, 10m);
            // The sale comes to 40 + 45 + 10 = 95 plus tax 2 + 3 + 0 = 5, so 100. The payments are
            // 30 + 10 + 60 = 100, which covers it exactly. The card is already approved, so no
            // card processing should be required.
            order.PayByCard(60m, "AP");
            // ORDERED_BY comes back as a sale comment of kind 'X' with code "ORDBY".
            order.SaleRow.ORDERED_BY = "Carl Customer";
            // Answer rows are keyed by sale ID and kind "X". Card texts on the next line are keyed
            // by ticket ID, kind "T" and code "CARD".
            order.Answers.GetAnswers.AddGetAnswersRow(order.SaleID, "X", 1, "Newspaper");
            order.CardRecipients.GetComments.AddGetCommentsRow(local, "T", "CARD", DateTime.Now, "To Ann");
            order.PhoneIn(local);

            SaveSaleResp resp = order.Save();

            Assert.Equal(order.SaleID, resp.ID);
            Assert.False(resp.isCreditCardProcessingRequired);
            Assert.Equal((int)SaveSaleResp.SaleStatus.Occasion_Wire, resp.Response);
            // The printing XML lists tickets as ID="…" attributes, so the local ticket's ID must
            // appear.
            Assert.Contains("ID=\"" + local + "\"", resp.ticketIDsForPrintingXML);
            Assert.Equal((short)SaleStatusId.COMPLETE, _get.GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
            // The order of the rows read back is not guaranteed, so the IDs are sorted before the
            // compare.
            Assert.Equal(new[] { local, wired, carried }, _get.GetTickets(order.SaleID).Ticket.Cast<TicketDataSet.TicketRow>().Select(t => t.ID).OrderBy(i => i));
            Assert.True(_get.GetTicket(carried).Ticket[0].IsRECIPIENT_IDNull());
            Assert.Equal(3, _get.GetItemsPerSale(order.SaleID).Item.Count);
            Assert.Equal(new[] { 1, 2, 3 }, _get.GetPayments(order.SaleID).Payment.Cast<PaymentDataSet.PaymentRow>().Select(p => p.PAYMENT_TYP_ID).OrderBy(i => i));
            Assert.Equal(1, _get.GetCreditCardPayments(order.SaleID).GetCreditCardPayments.Count);
            Assert.Equal("Newspaper", _get.GetAnswers(order.SaleID, "X").GetAnswers[0].TEXT);
            Assert.Equal("To Ann", _get.GetComments(local, 'T', "CARD").GetComments[0].TEXT);
            Assert.Equal("Carl Customer", _get.GetComments(order.SaleID, 'X', "ORDBY").GetComments[0].TEXT);
            // The sending florist code set by PhoneIn is read back for the ticket.
            Assert.Equal("55555500", _get.GetPhonedOrderInfo(local).GetOEPhonedOrderInfo[0].SENDING_INDV_ORG_ID);
            Assert.Equal(1, Store.Scalar<int>("SELECT COUNT(*) FROM MSG WHERE TICKET_ID = " + wired));
        }

        [Fact]
        public void CompleteSale_AfterCardProcessingMakesTheWireOutAMercuryMessage()
        {
            Order order = new Order();
            int local = order.AddTicket(2, 40m, 2m);
            int wired = order.AddTicket(4, 45m, 3m);
            order.WireOut(wired);
            // An empty action code leaves the card unapproved. Save then reports that card
            // processing is required and returns Response 0, and CompleteSale does the closing
            // afterwards.
            order.PayByCard(90m, "");

            SaveSaleResp saved = order.Save();
            Assert.True(saved.isCreditCardProcessingRequired);
            Assert.Equal(0, saved.Response);

            // The connection count is taken before CompleteSale and again after. Equal counts mean
            // the job closed every connection it opened.
            int open = Store.OpenConnections();
            SaveSaleResp completed = _save.CompleteSale(order.SaleID);
            Assert.Equal(open, Store.OpenConnections());

            Assert.Equal((int)SaveSaleResp.SaleStatus.Occasion_Wire, completed.Response);
            Assert.Equal(Store.StoreID, completed.StoreID);
            Assert.Contains("ID=\"" + wired + "\"", completed.ticketIDsForPrintingXML);
            Assert.Contains("<CreditCardResponses><Response ID=", completed.creditCardResponsesXML);
            // The MSG row is found by ticket. Its ID keys the attached wire info, and the "M"
            // address and phone lookups, which carry the ticket recipient's data.
            int msgID = Store.Scalar<int>("SELECT MSG_ID FROM MSG WHERE TICKET_ID = " + wired);
            GetAttachedWireInInfoDataSet message = _get.GetAttachedWireInfo(msgID);
            // The receiving florist is the filling florist code that WireOut set.
            Assert.Equal("98765400", message.GetAttachedWireInfo[0].RECEIVING_INDV_ORG_ID);
            Assert.Equal("Rita Recipient", message.GetAttachedWireInfo[0].RECIPIENT_NAME);
            Assert.Equal("9 Ocean Ave", _get.GetAddress(msgID, "M").FindAddresses[0].ADDRESS);
            Assert.Equal("617-555-0199", _get.GetPhone(msgID, "M").FindPhones[0].PHONE_NUMBER);
        }

        [Fact]
        public void CancelSale_CancelsAnOpenSaleOnce()
        {
            // The sale is saved without completion so it is still open when it is cancelled.
            Order order = new Order(completing: false);
            order.AddTicket(1, 10m, 0m);
            order.Pay(1, 10m);
            order.Save();

            Assert.True(_save.CancelSale(order.SaleID, 0, 0, 0, 0));
            Assert.Equal((short)4, _get.GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
            // A second cancel of the same sale returns false instead of throwing.
            Assert.False(_save.CancelSale(order.SaleID, 0, 0, 0, 0));
        }

        [Fact]
        public void ReverseCreditCardsForSale_ReopensTheSale()
        {
            Order order = new Order();
            order.AddTicket(1, 10m, 0m);
            order.PayByCard(10m, "AP");
            order.Save();

            // The sale was completed with an approved card. Reversing its cards returns true and
            // sets it back to INCOMPLETE.
            Assert.True(_save.ReverseCreditCardsForSale(order.SaleID));
            Assert.Equal((short)SaleStatusId.INCOMPLETE, _get.GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
            // Sale 0 gives false here, while CancelSale throws on zero IDs.
            Assert.False(_save.ReverseCreditCardsForSale(0));
        }

        [Fact]
        public void RefundSale_MarksTheTicketRefundedAndNotesBothSales()
        {
            Order original = new Order();
            int ticket = original.AddTicket(1, 10m, 0m);
            original.Pay(1, 10m);
            original.Save();
            // The refund sale is an empty order-entry sale that is not completing, saved only so
            // it has an ID to refer to.
            Order refund = new Order(SaleTypeId.OrderEntry, false);
            refund.Save();

            int open = Store.OpenConnections();
            // The refund must also leave no connection open. The 1 in the second array is the
            // number that appears after the slash in both notes.
            Assert.True(_save.RefundSale(original.SaleID, refund.SaleID, new[] { ticket }, new[] { 1 }));
            Assert.Equal(open, Store.OpenConnections());
            // Unknown ticket IDs make the refund return false.
            Assert.False(_save.RefundSale(original.SaleID, refund.SaleID, new[] { 999998, 999999 }, new[] { 2, 3 }));
            // The original sale's note names the refund sale, and the refund sale's note names the
            // original.
            Assert.Contains("Refund #" + refund.SaleID + "/1", Store.Scalar<string>("SELECT TEXT FROM NOTE WHERE INDV_ORG_ID = " + original.SaleID));
            Assert.Contains("Sale #" + original.SaleID + "/1", Store.Scalar<string>("SELECT TEXT FROM NOTE WHERE INDV_ORG_ID = " + refund.SaleID));
        }

        [Fact]
        public void DeleteTickets_RemovesTheTicketsAndFailsForAnUnknownOne()
        {
            Order order = new Order(completing: false);
            int kept = order.AddTicket(1, 10m, 0m);
            int deleted = order.AddTicket(1, 5m, 0m);
            order.Save();

            Assert.True(_save.DeleteTickets(new[] { deleted }));
            Assert.Equal(new[] { kept }, _get.GetTickets(order.SaleID).Ticket.Cast<TicketDataSet.TicketRow>().Select(t => t.ID));
            // An unknown ticket ID makes DeleteTickets return false.
            Assert.False(_save.DeleteTickets(new[] { 999999 }));
        }

        [Fact]
        public void ChangeSaleStatus_And_UpdateAOPStatus_RecordOnTheSale()
        {
            Order order = new Order(completing: false);
            order.AddTicket(1, 10m, 0m);
            order.Save();

            // Status 3 is stored as given. The AOP status and its text go onto the same sale row.
            _save.ChangeSaleStatus(order.SaleID, 3);
            _save.UpdateAOPStatus(order.SaleID, 2, "Rejected by AOP");

            Assert.Equal((short)3, _get.GetSale(order.SaleID).Sale[0].SALE_STATUS_ID);
            Assert.Equal("Rejected by AOP", Store.Scalar<string>("SELECT AOP_DESCRIPTION FROM SALE WHERE ID = " + order.SaleID));
        }

        [Fact]
        public void AllocatePayment_SpreadsTheCustomersUnallocatedPaymentsOverTheTicket()
        {
            // A house-account payment sale of 25 with no tickets gives customer 1 money that is
            // not yet allocated.
            Order payment = new Order(SaleTypeId.HouseAccountPayment, false);
            payment.Pay(1, 25m);
            payment.Save();
            Order charged = new Order(completing: false);
            int ticket = charged.AddTicket(1, 40m, 0m);
            charged.Save();

            decimal before = Store.Scalar<decimal>("SELECT COALESCE(SUM(AMT), 0) FROM TICKET_PAYMENT_XREF WHERE TICKET_ID = " + ticket);
            // The requested 40 is larger than the 25 this payment sale holds. The check below,
            // filtered to this payment sale, expects the whole 25 to be placed on the ticket.
            Assert.True(_save.AllocatePayment(new[] { new AllocatedPayments { TicketID = ticket, Amt = 40m } }, Store.CustomerID, Store.StoreID, 0, 0m));

            Assert.Equal(0m, before);
            Assert.Equal(25m, Store.Scalar<decimal>("SELECT SUM(AMT) FROM TICKET_PAYMENT_XREF WHERE SALE_ID = " + payment.SaleID + " AND TICKET_ID = " + ticket));

            Order pending = new Order(completing: false);
            // An unapproved card of 10 on another sale. Passing that sale and amount to
            // AllocatePayment makes it return false.
            pending.PayByCard(10m, "");
            pending.Save();
            Assert.False(_save.AllocatePayment(new[] { new AllocatedPayments { TicketID = ticket, Amt = 10m } }, Store.CustomerID, Store.StoreID, pending.SaleID, 10m));
        }

        [Fact]
        public void GiftCards_AreReadAnsweredAndLoseTheirDesigners()
        {
            Order order = new Order(completing: false);
            int ticket = order.AddTicket(1, 50m, 0m);
            PaymentDataSet.PaymentRow giftCard = order.Pay(6, 50m);
            order.Save();
            int itemID = Store.NewID("ITEM");
            // AddTicket only makes "P" items with no designer, so a gift card item "G" with
            // designer 2 is inserted by SQL.
            Store.Sql(string.Format("INSERT INTO ITEM (ID, TICKET_ID, ITEM_NUMBER, QUANTITY, DESCRIPTION, LINE_ITEM_AMT, ITEM_TYP, GIFT_CARD_NUMBER, DESIGNER_ID) VALUES ({0}, {1}, 2, 1, 'Gift card', 25, 'G', '6000111', 2)", itemID, ticket));
            // The type 6 payment gets the card number that the response row below carries.
            Store.Sql(string.Format("UPDATE PAYMENT SET CARD_NBR = '6000222' WHERE SALE_ID = {0} AND ITEM_NUM = {1}", order.SaleID, giftCard.ITEM_NUM));

            GiftCardsDataset cards = _save.GetGiftCardInfo(order.SaleID);
            Assert.Equal("6000111", cards.GetGiftCardInfo[0].GIFT_CARD_NUMBER);

            GiftCardResponseDataset responses = new GiftCardResponseDataset();
            responses.GiftCardResponses.AddGiftCardResponsesRow(order.SaleID, giftCard.ITEM_NUM, "6000222", "APPROVED");
            // The response row names the sale, the payment's item number and the card number. Its
            // status ends up as the payment's APPROVAL_CODE.
            Assert.True(_save.SaveGiftCardResponse(responses));
            Assert.Equal("APPROVED", Store.Scalar<string>("SELECT APPROVAL_CODE FROM PAYMENT WHERE SALE_ID = " + order.SaleID + " AND ITEM_NUM = " + giftCard.ITEM_NUM));

            // After this call the gift card item's DESIGNER_ID reads back as null.
            Assert.True(_save.RemoveGiftCardDesignerIDs(order.SaleID));
            Assert.True(_get.GetItem(itemID).Item[0].IsDESIGNER_IDNull());
        }

        [Fact]
        public void SaveDebitCard_ApprovesTheDebitPayment_And_HasDeclinedCreditCards_FindsDeclines()
        {
            Order order = new Order(completing: false);
            order.AddTicket(1, 30m, 0m);
            order.Pay(5, 10m);
            order.PayByCard(20m, "");
            order.Save();
            // The card row is forced into a declined state by SQL, since Order only creates
            // approved or pending cards.
            Store.Sql("UPDATE CREDIT_CARD_INFO SET STATE = 2, ACTION_CD = 'DECLINED' WHERE SALE_ID = " + order.SaleID);

            // The debit approval code is written onto the type 5 payment.
            Assert.True(_save.SaveDebitCard(order.SaleID, "DB1234"));
            Assert.Equal("DB1234", _get.GetPayments(order.SaleID).Payment.Cast<PaymentDataSet.PaymentRow>().Single(p => p.PAYMENT_TYP_ID == 5).APPROVAL_CODE);
            Assert.True(_save.HasDeclinedCreditCards(order.SaleID));

            Order approved = new Order(completing: false);
            approved.PayByCard(20m, "AP");
            approved.Save();
            // A sale whose only card is approved has no declines.
            Assert.False(_save.HasDeclinedCreditCards(approved.SaleID));
        }

        [Fact]
        public void StandingOrders_SaveTemplateAndScheduleAndReadTheTemplate()
        {
            int standingOrderID = Store.NewID("STANDING_ORDER");
            // The standing order row is created by SQL, with customer 1 and store 1, so the
            // template and schedule have an owner.
            Store.Sql(string.Format("INSERT INTO STANDING_ORDER (ID, CUST_ID, STORE_ID) VALUES ({0}, 1, 1)", standingOrderID));
            StandingOrderDataSet template = new StandingOrderDataSet();
            template.StandingOrderTemplate.AddStandingOrderTemplateRow(standingOrderID, "Rita Recipient", "<order/>", 35m, 1, 2);
            StandingOrderScheduleDataSet schedule = new StandingOrderScheduleDataSet();
            // The schedule runs from today to two months ahead, and the last argument is a
            // semicolon-separated list of dates.
            schedule.StandingOrderGetSchedulerData.AddStandingOrderGetSchedulerDataRow(standingOrderID, Store.CustomerID, Store.StoreID,
                DateTime.Today, DateTime.Today.AddMonths(2), (short)1, 2, "2026-12-14;2026-12-21");

            Assert.True(_save.SaveStandingOrderTemplate(template));
            // SaveStandingOrderSchedule returns a number, and a successful save gives more than
            // zero.
            Assert.True(_save.SaveStandingOrderSchedule(schedule) > 0);
            schedule.StandingOrderGetSchedulerData[0].SetEND_DATENull();
            // The same schedule with a null END_DATE is refused with an exception.
            Assert.Throws<MercuryException>(() => _save.SaveStandingOrderSchedule(schedule));

            StandingOrderDataSet.StandingOrderTemplateRow read = _get.GetStandingOrderTemplate(standingOrderID).StandingOrderTemplate[0];
            Assert.Equal("Rita Recipient", read.RECIPIENT_NAME);
            Assert.Equal(35m, read.SALE_AMT);
        }

        [Fact]
        public void PhonedInAndWireOrders_AreSavedLinkedAndRead()
        {
            Order order = new Order(completing: false);
            int wired = order.AddTicket(4, 45m, 0m);
            order.WireOut(wired);
            order.Save();

            // PhoneIn runs after Save here, so this row was not part of the saved sale. It is
            // saved on its own inside a caller-owned transaction that the test commits.
            PhonedInOrderDataSet.PhonedInOrderRow row = order.PhoneIn(wired);
            MercuryDataTransaction transaction = new MercuryDataTransaction(Database.Mercury);
            Assert.True(_save.SavePhonedInOrder(row, order.Recipients, transaction));
            transaction.Commit();

            Assert.Equal("55555500", _get.GetPhonedOrderInfo(wired).GetOEPhonedOrderInfo[0].SENDING_INDV_ORG_ID);
            Assert.Equal("98765400", _get.GetWireOutInfo(wired).WireOrderInfo[0].FILLING_FLORIST);
            Assert.Equal(wired, _get.GetWireOrderInfo(order.SaleID).WireOrderInfo[0].TICKET_ID);
            // The wire info carries routing 1 for the ticket.
            Assert.Equal(1, _get.GetWireOutInfo(wired).WireOrderInfo[0].STORE_ORDER_ROUTING_ID);

            int msgID = Store.NewID("MSG");
            Store.Sql(string.Format("INSERT INTO MSG (MSG_ID, RECEIVING_INDV_ORG_ID) VALUES ({0}, '98765400')", msgID));
            // The MSG row is inserted with only a receiving florist. UpdateMsgTableTicketID
            // attaches the ticket through that florist code, and the message read then shows the
            // ticket.
            Assert.True(_save.UpdateMsgTableTicketID(wired, "98765400"));
            Assert.Equal(wired, _get.GetAttachedWireInfo(msgID).GetAttachedWireInfo[0].TICKET_ID);
        }

        [Fact]
        public void GetClientPrinterRountingForTicket_FindsTheClientsPrinterForTheDeliveryType()
        {
            Order order = new Order(completing: false);
            int ticket = order.AddTicket(2, 10m, 0m);
            order.Save();

            // Routing is looked up by the client's MAC address, the store and the ticket. For the
            // known MAC the sample data gives printer 7, and an unknown MAC gives no rows.
            ClientPrinterRoutingDataSet routing = _save.GetClientPrinterRountingForTicket("00:11:22:33:44:55", Store.StoreID, ticket);

            Assert.Equal(7, routing.GetClientPrinterRoutingForTicket[0].PRINTER_ID);
            Assert.Equal(0, _save.GetClientPrinterRountingForTicket("66:66:66:66:66:66", Store.StoreID, ticket).GetClientPrinterRoutingForTicket.Count);
        }

        [Fact]
        public void GetNewID_HandsOutIncreasingIDsPerTable()
        {
            int first = _save.GetNewID("SALE");
            Assert.True(first > 0);
            // Back-to-back calls for one table differ by 1, which holds because tests run one at a
            // time. An empty table name gives -1.
            Assert.Equal(first + 1, _save.GetNewID("SALE"));
            Assert.Equal(-1, _save.GetNewID(string.Empty));
        }
    }
}
