/*
 * xUnit facts that exercise the POS data access against the database the config names. Terminals,
 * transactions and drawer amounts are saved through SaveSaleDataAccess and read back through
 * POSDataAccess and GetSaleDataAccess. Each fact builds its own terminal, session and sale, with
 * sales made by the Order helper and the clerk and store taken from Store.
 */
using System;
using System.Linq;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Components.OrderEntry;
using Xunit;

namespace CALBETEC.Mercury.Tests
{
    /// <summary>
    /// Jobs of the point of sale: terminals, transactions, the drawer, authorization and reports.
    /// </summary>
    public class POSJobTests
    {
        private readonly SaveSaleDataAccess _save = new SaveSaleDataAccess();
        private readonly POSDataAccess _pos = new POSDataAccess();

        /// <summary>
        /// Sends the cash amount and 0 for the other amounts, together with the clerk, store and
        /// sale given, and returns the first saved row. When no session ID is given, that row's
        /// POS_SESSION_ID is the one later calls reuse.
        /// </summary>
        private POSTransactionDataSet.POSTransactionRow SaveTransaction(int terminalID, int? sessionID, int? saleID, decimal cash)
        {
            return _save.SavePOSTransaction(terminalID, sessionID, cash, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m,
                1, null, Store.ClerkID, saleID, Store.StoreID, "clerk", null, 0m, 0m, null).POSTransaction[0];
        }

        [Fact]
        public void POSTerminals_AreSavedFoundByHostAndNicAndListed()
        {
            // A host name new to each run keeps the look-up by host and NIC from matching a
            // terminal saved by an earlier run.
            string host = "pos-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int terminalID = _save.SavePOSTerminal(null, host, "aa:bb:cc:00:00:01").POSTerminal[0].ID;

            Assert.Equal(terminalID, _pos.GetPOSTerminal(host, "aa:bb:cc:00:00:01").POSTerminal[0].ID);
            Assert.Contains(terminalID, _pos.GetPOSTerminalList().POSTerminal.Cast<POSTerminalDataSet.POSTerminalRow>().Select(t => t.ID));
            // Saving with the existing ID updates the terminal, so the returned row carries the
            // new NIC address.
            Assert.Equal("aa:bb:cc:00:00:02", _save.SavePOSTerminal(terminalID, host, "aa:bb:cc:00:00:02").POSTerminal[0].NIC_ADDRESS);
        }

        [Fact]
        public void POSTransactionsAndDrawer_AreSavedAndRead()
        {
            int terminalID = _save.SavePOSTerminal(null, "pos-drawer", "aa:bb:cc:00:00:10").POSTerminal[0].ID;
            Order order = new Order(SaleTypeId.POS, false);
            order.AddTicket(1, 15m, 0m);
            order.Save();

            POSTransactionDataSet.POSTransactionRow opened = SaveTransaction(terminalID, null, null, 100m);
            POSTransactionDataSet.POSTransactionRow sold = SaveTransaction(terminalID, opened.POS_SESSION_ID, order.SaleID, 15m);
            // The drawer amount of 115 is the opening 100 plus the 15 sale.
            Assert.True(_save.SavePOSSessionDrawer(opened.POS_SESSION_ID, 115m, 0m));
            // An amount of 1e16 is expected to reach the caller as a MercuryException.
            Assert.Throws<MercuryException>(() => _save.SavePOSSessionDrawer(opened.POS_SESSION_ID, 1e16m, 0m));

            Assert.Equal(sold.ID, new GetSaleDataAccess().GetPOSTransactionForSale(order.SaleID).POSTransaction[0].ID);
            // The prior opening balance is the 100 of the session's first transaction.
            Assert.Equal(100m, _pos.GetPOSPriorOpeningBalanceAmt(terminalID));
            OpenDrawerDataDataSet.GetOpenDrawerDataRow drawer = _pos.GetOpenDrawerData(opened.POS_SESSION_ID).GetOpenDrawerData[0];
            Assert.Equal(115m, drawer.DRAWER_CASH_AMT);
        }

        [Fact]
        public void GetAuthorization_AuthorizesOnlyKnownEmployeesForTheirTransactionTypes()
        {
            // The password is passed as the Base64 form of its ASCII bytes.
            string password = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("secret"));

            Assert.Equal(Store.ClerkID, _pos.GetAuthorization(Store.ClerkID, "clerk", password, 1));
            // The same clerk and password for transaction type 9 yield 0, a wrong password also
            // yields 0, and type 11 is expected to throw.
            Assert.Equal(0, _pos.GetAuthorization(Store.ClerkID, "clerk", password, 9));
            Assert.Equal(0, _pos.GetAuthorization(Store.ClerkID, "clerk", Convert.ToBase64String(new byte[] { 1 }), 1));
            Assert.Throws<MercuryException>(() => _pos.GetAuthorization(Store.ClerkID, "clerk", password, 11));
        }

        [Fact]
        public void POSReports_ReadTheSessionsTransactionsAndSales()
        {
            int terminalID = _save.SavePOSTerminal(null, "pos-reports", "aa:bb:cc:00:00:20").POSTerminal[0].ID;
            Order order = new Order(SaleTypeId.POS, false);
            // Sale type 6, which has no SaleTypeId member, replaces the type before saving; the
            // manual-entry report below is expected to list this sale.
            order.SaleRow.SALE_TYP_ID = 6;
            order.AddTicket(1, 20m, 1m);
            order.Save();
            POSTransactionDataSet.POSTransactionRow opened = SaveTransaction(terminalID, null, null, 50m);
            // The sold transaction's cash of 21 matches the ticket's 20 and 1.
            POSTransactionDataSet.POSTransactionRow sold = SaveTransaction(terminalID, opened.POS_SESSION_ID, order.SaleID, 21m);
            int session = opened.POS_SESSION_ID;

            Assert.Contains(order.SaleID, _pos.GetPOSManualEntry(Store.StoreID, DateTime.Today).GetPOSSaleDetail.Cast<POSManualEntryDataSet.GetPOSSaleDetailRow>().Select(s => s.SALE_ID));
            Assert.Equal(session, _pos.GetPOSSessionHistory(session, null, null).GetPOSSessionHistory[0].ID);
            Assert.Contains(session, _pos.GetPOSSessionHistory(0, DateTime.Today, DateTime.Today.AddDays(1)).GetPOSSessionHistory.Cast<POSSessionHistoryDataSet.GetPOSSessionHistoryRow>().Select(s => s.ID));
            // Session 0 with no date range is expected to throw.
            Assert.Throws<MercuryException>(() => _pos.GetPOSSessionHistory(0, null, null));
            // The session holds two transactions: the opening one and the sale.
            Assert.Equal(2, _pos.GetPOSSessionDetail(session).GetPOSTransactions.Count);
            Assert.Equal(order.SaleID, _pos.GetPOSReceipt(sold.ID, 0, 0).POSReceiptData[0].SALE_ID);
            Assert.Equal(Store.ClerkID, _pos.GetEndOfDayEmployeeInfo(0, session).GetEndOfDayEmployeeInfo[0].EMP_ID);
            // The hourly counts, summed over all hours, give the session's one sale.
            Assert.Equal(1, _pos.GetEndOfDayHourlyInfo(0, session).GetEndOfDayHourlyInfo.Cast<EndOfDayHourlyInfoDataSet.GetEndOfDayHourlyInfoRow>().Sum(h => h.SALE_COUNT));
            Assert.Equal(1, _pos.GetEndOfDayCountInfo(0, session).GetEndOfDayCountInfo[0].SALE_COUNT);
        }
    }
}
