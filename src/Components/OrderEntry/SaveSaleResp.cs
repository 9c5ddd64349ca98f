/*
 * Declares the answer to a sale save, a payment amount allotted to a ticket, and the numeric codes
 * that the order entry components use for sale types, statuses, payment kinds and close-sale
 * errors.
 */
namespace CALBETEC.Mercury.Components.OrderEntry
{
    /// <summary>
    /// What a save or completion of a sale answers.
    /// </summary>
    public class SaveSaleResp
    {
        /// <summary>
        /// Status of a completed sale, as ProcessCompleteSale returns it.
        /// </summary>
        public enum SaleStatus
        {
            /// <summary>
            /// Values start at 1, so the default 0 of an unset field has no name.
            /// </summary>
            Normal = 1,
            Comp = 2,
            Occasion_Comp = 3,
            GIFT_CARD_COMP_AUTH = 4,
            Occasion_Wire = 5,
            GIFT_CARD_COMP_WO_AUTH = 6
        }

        public enum AddressType
        {
            Shipping = 5
        }

        public enum IndvType
        {
            /// <summary>
            /// The char literals become the enum's int values, so Sale is 88, the code of 'X';
            /// casting a value to char gives the letter back.
            /// </summary>
            Sale = 'X',
            Customer = 'U',
            Merc = 'M',
            Recipient = 'B',
            CreditCard = '$'
        }

        public enum PhoneType
        {
            Phone = 1
        }

        public enum CommentType
        {
            /// <summary>
            /// By the same rule as IndvType, Attachment is 84, the code of 'T'.
            /// </summary>
            Attachment = 'T'
        }

        public int ID { get; set; }
        public int StoreID { get; set; }
        public int Response { get; set; }
        public int POSTransactionID { get; set; }
        public bool isCreditCardProcessingRequired { get; set; }
        public bool isDebitCardProcessingRequired { get; set; }
        public string ticketIDsForPrintingXML { get; set; }
        public string creditCardResponsesXML { get; set; }
    }

    /// <summary>
    /// An amount of a payment to allocate to a ticket.
    /// </summary>
    public class AllocatedPayments
    {
        public int TicketID { get; set; }
        public decimal Amt { get; set; }
    }

    /// <summary>
    /// Values are not contiguous: 6 and anything below 4 have no member, yet such numbers can still
    /// be cast to this type.
    /// </summary>
    public enum SaleTypeId
    {
        OrderEntry = 4,
        POS = 5,
        Phone = 7,
        HouseAccountPayment = 8,
        CCPayment = 9,
        WireIn = 10,
        POSManualOverRidden = 11
    }

    public enum SaleStatusId
    {
        INCOMPLETE = 0,
        COMPLETE = 2,
        CREDITCARD_CAPTURED = 5
    }

    public enum PaymentMethodType
    {
        HouseAccount = 3
    }

    public enum Payments
    {
        CreditCard = 2
    }

    /// <summary>
    /// What VerifySale finds wrong with a sale; NONE when it may be closed.
    /// </summary>
    public enum CloseSaleError
    {
        /// <summary>
        /// NONE is 0, the default, so an unset field reads as no error. The numbers jump from 16 to
        /// 21, so 17 to 20 have no name.
        /// </summary>
        NONE = 0,
        SALE_AMT_1002 = 1,
        INVLD_DEL_ZIP_1002 = 2,
        MISSING_DEL_DATE_1002 = 3,
        MISSING_RECIP_ADDR_1002 = 4,
        MISSING_RECIP_CITY_ST_1002 = 5,
        MISSING_RECIP_PHONE_1002 = 6,
        MISSING_RECIP_INFO_1002 = 7,
        MISSING_RECIP_ZIP_1002 = 8,
        INVLD_RECIP_CITY_ST_ZIP_1002 = 9,
        PAY_AMT_1002 = 10,
        PY_AMT_1002 = 11,
        PY_TOTAL_AMT_1002 = 12,
        TAX_AMT_1002 = 13,
        TICKET_1002 = 14,
        MISSING_CUST_1002 = 15,
        MISSING_CLERK_1002 = 16,
        CC_RECORD_2002 = 21,
        CC_2002 = 22,
        CC_NUMBER_2002 = 23,
        BILLING_INFO_2002 = 24
    }
}
