namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// Reads the sale change status code that the SaleChangeStatus procedure returns. The code is a set of flags:
    /// 1 the sale may be cancelled, 2 the sale's payment types may change, and 2^(t+1) its payments of
    /// payment type t may change.
    /// </summary>
    public static class Validation
    {
        public const int SALE_CANCEL = 1;
        public const int PAYMENT_TYPE_CHANGE = 2;

        public static bool GetSaleCancelStatus(int saleChangeStatusCode)
        {
            return (saleChangeStatusCode & SALE_CANCEL) != 0;
        }

        public static bool GetPaymentTypeChangeStatus(int saleChangeStatusCode)
        {
            return (saleChangeStatusCode & PAYMENT_TYPE_CHANGE) != 0;
        }

        public static bool GetPaymentChangeStatus(int saleChangeStatusCode, int paymentTypeID)
        {
            return (saleChangeStatusCode & (1 << (paymentTypeID + 1))) != 0;
        }

        public static bool GetAnyPaymentsChangeStatus(int saleChangeStatusCode)
        {
            return (saleChangeStatusCode & ~(SALE_CANCEL | PAYMENT_TYPE_CHANGE)) != 0;
        }
    }
}
