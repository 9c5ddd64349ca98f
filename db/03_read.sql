-- Mercury order entry: read procedures (sale, tickets, items, payments, owners' addresses/phones/comments/answers,
-- wire and phoned-in orders, look-ups), ticket delivery status, POS terminals/sessions/transactions and reports,
-- designer work. MariaDB dialect; each result set carries the column names of the data set table its caller fills.
-- Parameters are named exactly as the C# code sends them (case-insensitive); columns are always qualified.

DELIMITER //

-- ---- sale, tickets, items

-- SaleDataSet.Sale; ORDERED_BY / INVOICE_ADDR from the sale's comments 'ORDBY' / 'INVO', NOTE from its note.
DROP PROCEDURE IF EXISTS GetSale //
CREATE PROCEDURE GetSale(IN saleID INT)
BEGIN
  SELECT s.ID, s.CUST_ID, s.CLERK_ID, s.STORE_ID, s.SALE_DATE, s.SALE_DURATION, s.TAX_AMT, s.SALE_AMT,
         s.DISPLAYABLE, s.TIMES_PRINTED, s.PRINTER_ID, s.TRAY_ID, s.TAX_1_AMT, s.TAX_2_AMT,
         s.CARDHOLDER_PRESENT_IND, s.SALE_TYP_ID, s.SALE_STATUS_ID, s.HOUSE_CREDIT_IND, s.REFERRAL_TYP_ID,
         s.COD_IND, s.GL_EXPORT_ID, s.POS_IND, s.POS_TERMINAL_ID, s.POS_SESSION_ID, s.COMPLETING_ORDER_IND,
         (SELECT c.`TEXT` FROM COMMENT c WHERE c.INDV_ORG_TYP_CD = 'X' AND c.INDV_ORG_ID = s.ID
            AND c.COMMENT_TYP_CD = 'ORDBY' ORDER BY c.ID DESC LIMIT 1) AS ORDERED_BY,
         (SELECT c.`TEXT` FROM COMMENT c WHERE c.INDV_ORG_TYP_CD = 'X' AND c.INDV_ORG_ID = s.ID
            AND c.COMMENT_TYP_CD = 'INVO' ORDER BY c.ID DESC LIMIT 1) AS INVOICE_ADDR,
         (SELECT n.`TEXT` FROM NOTE n WHERE n.INDV_ORG_TYP_CD = 'X' AND n.INDV_ORG_ID = s.ID
            ORDER BY n.ID DESC LIMIT 1) AS NOTE
    FROM SALE s
   WHERE s.ID = saleID;
END //

-- TicketDataSet.Ticket rows: ticketID given = that ticket, else the non-deleted tickets of saleID.
DROP PROCEDURE IF EXISTS ReadTicketRows //
CREATE PROCEDURE ReadTicketRows(IN ticketID INT, IN saleID INT)
BEGIN
  SELECT t.ID, t.SALE_ID, t.CUST_ID, t.RECIPIENT_ID, t.STORE_ID, t.POSITION, t.DELIVERY_TYP_ID, t.DELIVERY_ZONE_ID,
         t.DELIV_DATE, t.DELIV_STATUS_ID, t.OCCASION_ID, t.CARD_TEXT, t.SPECIAL_INSTR, t.DELIVERY_DATE_INSTR,
         t.TICKET_AMT, t.TAX_AMT, t.TAX_1_AMT, t.TAX_2_AMT, t.DESIGNER_ID, t.PHONED_IN_IND
    FROM TICKET t
   WHERE (ticketID IS NOT NULL AND t.ID = ticketID)
      OR (ticketID IS NULL AND t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0)
   ORDER BY t.POSITION, t.ID;
END //

DROP PROCEDURE IF EXISTS GetTickets //
CREATE PROCEDURE GetTickets(IN saleID INT)
BEGIN
  CALL ReadTicketRows(NULL, saleID);
END //

DROP PROCEDURE IF EXISTS GetTicket //
CREATE PROCEDURE GetTicket(IN ticketID INT)
BEGIN
  CALL ReadTicketRows(ticketID, NULL);
END //

-- ItemDataSet.Item rows: one item (itemID), the non-deleted items of a ticket (ticketID), or of a sale's
-- non-deleted tickets (saleID).
DROP PROCEDURE IF EXISTS ReadItemRows //
CREATE PROCEDURE ReadItemRows(IN itemID INT, IN ticketID INT, IN saleID INT)
BEGIN
  SELECT i.ID, i.ITEM_NUMBER, i.TICKET_ID, i.ITEM_EXT_REF, i.QUANTITY, i.DESCRIPTION, i.LINE_ITEM_AMT, i.TAX_CODE_ID,
         i.DESIGNER_ID, i.DISCOUNT_AMT, i.DESIGN_DATE, i.DESIGN_DURATION, i.CREDIT_SALE_ID, i.ALLOCATED,
         i.DISPLAYABLE, i.ITEM_TYP, i.ENTERED_DISCOUNT, i.BASE_PRICE, i.ZONE_ID, i.TAX_1_AMT, i.TAX_2_AMT,
         i.DELETED_IND
    FROM ITEM i
    LEFT JOIN TICKET t ON t.ID = i.TICKET_ID
   WHERE (itemID IS NOT NULL AND i.ID = itemID)
      OR (itemID IS NULL AND COALESCE(i.DELETED_IND, 0) = 0
          AND ((ticketID IS NOT NULL AND i.TICKET_ID = ticketID)
               OR (ticketID IS NULL AND t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0)))
   ORDER BY t.POSITION, i.TICKET_ID, i.ITEM_NUMBER, i.ID;
END //

DROP PROCEDURE IF EXISTS GetItems //
CREATE PROCEDURE GetItems(IN ticketID INT)
BEGIN
  CALL ReadItemRows(NULL, ticketID, NULL);
END //

DROP PROCEDURE IF EXISTS GetItem //
CREATE PROCEDURE GetItem(IN itemID INT)
BEGIN
  CALL ReadItemRows(itemID, NULL, NULL);
END //

DROP PROCEDURE IF EXISTS GetItemsPerSale //
CREATE PROCEDURE GetItemsPerSale(IN saleID INT)
BEGIN
  CALL ReadItemRows(NULL, NULL, saleID);
END //

-- ---- payments, credit cards

-- PaymentDataSet.Payment rows (paymentID given = that payment, else the sale's non-deleted payments); card payments
-- (credit 2, debit 5: INDV_ORG_ID = CREDIT_CARD_INFO.ID) carry their card's columns. Strings are cut to the data
-- set's MaxLength.
DROP PROCEDURE IF EXISTS ReadPaymentRows //
CREATE PROCEDURE ReadPaymentRows(IN paymentID INT, IN saleID INT)
BEGIN
  SELECT p.ID, p.SALE_ID, p.PAYMENT_TYP_ID, COALESCE(p.AMT, 0) AS AMT, p.INDV_ORG_ID, LEFT(p.REFERENCE, 70) AS REFERENCE,
         LEFT(COALESCE(p.CARD_NBR, c.CREDIT_CARD_NBR), 24) AS CARD_NBR, LEFT(c.CARDHOLDER_NAME, 70) AS NAME,
         c.EXPIRATION_DATE AS EXPERATION_DATE, COALESCE(p.ITEM_NUM, 0) AS ITEM_NUM, c.CREDIT_CARD_TYP_ID,
         LEFT(c.TRACK_1, 76) AS TRACK_1, LEFT(c.TRACK_2, 76) AS TRACK_2,
         c.CREDIT_CARD_NBR_ENC AS CARD_NBR_ENC, c.EXPIRATION_DATE_ENC AS EXPERATION_DATE_ENC, c.TRACK_1_ENC, c.TRACK_2_ENC,
         c.STATE AS AUTHORIZATION_STATUS_ID,
         CASE WHEN c.ID IS NULL THEN NULL WHEN c.STATE = 1 THEN 1 ELSE 0 END AS APPROVED_IND,
         p.PROCESSED_IND, LEFT(c.ACTION_CODE, 3) AS ACTION_CODE, p.DELETED_IND,
         COALESCE(p.STORE_ID, c.STORE_ID) AS STORE_ID, c.CARDHOLDER_PRESENT_IND,
         LEFT(COALESCE(p.APPROVAL_CODE, c.AUTH_NBR), 10) AS APPROVAL_CODE, LEFT(c.AVS_CD, 1) AS AVS_RESPONSE,
         c.CCAPI_TRANSACTION_ID, p.MSG_DATETIME, COALESCE(p.EMP_ID, c.EMP_ID) AS EMP_ID,
         CAST(NULL AS CHAR(1)) AS MULTIPLE_ORDER, LEFT(c.CLIENT_TRANSACTION_ID, 64) AS CLIENT_TRANSACTION_ID
    FROM PAYMENT p
    LEFT JOIN CREDIT_CARD_INFO c ON c.ID = p.INDV_ORG_ID AND p.PAYMENT_TYP_ID IN (2, 5)
   WHERE (paymentID IS NOT NULL AND p.ID = paymentID)
      OR (paymentID IS NULL AND p.SALE_ID = saleID AND COALESCE(p.DELETED_IND, 0) = 0)
   ORDER BY p.ITEM_NUM, p.ID;
END //

DROP PROCEDURE IF EXISTS GetPayments //
CREATE PROCEDURE GetPayments(IN saleID INT)
BEGIN
  CALL ReadPaymentRows(NULL, saleID);
END //

DROP PROCEDURE IF EXISTS GetPayment //
CREATE PROCEDURE GetPayment(IN paymentID INT)
BEGIN
  CALL ReadPaymentRows(paymentID, NULL);
END //

-- CreditCardPaymentDataSet.GetCreditCardPayments rows: one card record (ccID) or all of a sale (saleID). The data set's
-- non-null columns fall back to neutral values; strings are cut to its MaxLength.
DROP PROCEDURE IF EXISTS ReadCreditCardRows //
CREATE PROCEDURE ReadCreditCardRows(IN ccID INT, IN saleID INT)
BEGIN
  SELECT c.ID, COALESCE(c.CREDIT_CARD_TYP_ID, 0) AS CREDIT_CARD_TYP_ID,
         COALESCE(c.EXPIRATION_DATE, c.CHARGE_DATE, s.SALE_DATE, NOW()) AS EXPIRATION_DATE,
         c.SETTLEMENT_ID, LEFT(c.AUTH_NBR, 10) AS AUTH_NBR, LEFT(COALESCE(c.CREDIT_CARD_NBR, ''), 24) AS CREDIT_CARD_NBR,
         COALESCE(c.CHARGE_DATE, s.SALE_DATE, NOW()) AS CHARGE_DATE,
         LEFT(COALESCE(c.CARDHOLDER_NAME, ''), 70) AS CARDHOLDER_NAME, c.LOCAL_DELIVERY_IND,
         COALESCE(c.CHARGE_AMT, 0) AS CHARGE_AMT, c.SALE_ID,
         COALESCE(c.CARDHOLDER_PRESENT_IND, s.CARDHOLDER_PRESENT_IND, 0) AS CARDHOLDER_PRESENT_IND,
         LEFT(c.TRACK_1, 76) AS TRACK_1, LEFT(c.TRACK_2, 76) AS TRACK_2, LEFT(c.PIN_NUMBER, 16) AS PIN_NUMBER,
         c.EMP_ID, c.ACTION_CD, LEFT(c.AVS_CD, 1) AS AVS_CD, LEFT(c.ACTION_CODE, 3) AS ACTION_CODE,
         c.BATCH_NBR, c.BATCH_ITEM_NBR, COALESCE(c.STORE_ID, s.STORE_ID, 0) AS STORE_ID,
         LEFT(c.CREDIT_CARD_CENTER, 4) AS CREDIT_CARD_CENTER, c.SETTLEMENT_ACTION_CODE,
         LEFT(c.SETTLEMENT_ACTION_VERB, 20) AS SETTLEMENT_ACTION_VERB, c.SETTLEMENT_ITEM_NUM,
         COALESCE(c.STATE, 0) AS STATE, LEFT(c.TRANS_IDENTIFIER, 20) AS TRANS_IDENTIFIER,
         LEFT(c.VALIDATION_CODE, 20) AS VALIDATION_CODE, c.AUTH_SOURCE_CODE, c.ACI,
         c.CREDIT_CARD_NBR_ENC, c.EXPIRATION_DATE_ENC, c.TRACK_1_ENC, c.TRACK_2_ENC,
         LEFT(c.CLIENT_TRANSACTION_ID, 64) AS CLIENT_TRANSACTION_ID, c.CCAPI_TRANSACTION_ID
    FROM CREDIT_CARD_INFO c
    LEFT JOIN SALE s ON s.ID = c.SALE_ID
   WHERE (ccID IS NOT NULL AND c.ID = ccID)
      OR (ccID IS NULL AND c.SALE_ID = saleID)
   ORDER BY c.ID;
END //

DROP PROCEDURE IF EXISTS GetCreditCardPayments //
CREATE PROCEDURE GetCreditCardPayments(IN saleID INT)
BEGIN
  CALL ReadCreditCardRows(NULL, saleID);
END //

DROP PROCEDURE IF EXISTS GetCreditCardPaymentFromID //
CREATE PROCEDURE GetCreditCardPaymentFromID(IN id INT)
BEGIN
  CALL ReadCreditCardRows(id, NULL);
END //

-- ---- recipient, owners' data

-- RecipientDataSet.Recipient; TICKET_ID = the (first) ticket that delivers to it.
DROP PROCEDURE IF EXISTS GetRecipient //
CREATE PROCEDURE GetRecipient(IN recipientID INT)
BEGIN
  SELECT r.ID, (SELECT MIN(t.ID) FROM TICKET t WHERE t.RECIPIENT_ID = r.ID) AS TICKET_ID, r.NAME, r.FIRM_NAME,
         r.ADDRESS, r.CITY, r.STATE_PROV, r.POSTAL_CODE, r.COUNTRY, r.PHONE, r.LATITUDE, r.LONGITUDE, r.VERIFIED_IND
    FROM RECIPIENT r
   WHERE r.ID = recipientID;
END //

-- AddressDataSet: the owner's addresses, primary first.
DROP PROCEDURE IF EXISTS FindAddresses //
CREATE PROCEDURE FindAddresses(IN orgID INT, IN orgType VARCHAR(1))
BEGIN
  SELECT a.ID, a.INDV_ORG_ID, a.INDV_ORG_TYP_CD, COALESCE(a.ADDRESS_TYP_ID, 0) AS ADDRESS_TYP_ID, a.ADDRESS, a.CITY,
         a.STATE_PROV, a.POSTAL_CODE, a.COUNTRY, a.FIRM_NAME, a.LATITUDE, a.LONGITUDE,
         COALESCE(a.PRIMARY_IND, 0) AS PRIMARY_IND, a.VERIFIED_IND
    FROM ADDRESS a
   WHERE a.INDV_ORG_ID = orgID AND a.INDV_ORG_TYP_CD = orgType
   ORDER BY COALESCE(a.PRIMARY_IND, 0) DESC, a.ID;
END //

-- PhoneDataSet: the owner's phones, primary first.
DROP PROCEDURE IF EXISTS FindPhones //
CREATE PROCEDURE FindPhones(IN orgID INT, IN orgType VARCHAR(1))
BEGIN
  SELECT p.ID, p.INDV_ORG_ID, p.INDV_ORG_TYP_CD, p.PHONE_TYP_ID, p.PHONE_NUMBER,
         COALESCE(p.PRIMARY_IND, 0) AS PRIMARY_IND
    FROM PHONE p
   WHERE p.INDV_ORG_ID = orgID AND p.INDV_ORG_TYP_CD = orgType
   ORDER BY COALESCE(p.PRIMARY_IND, 0) DESC, p.ID;
END //

-- CommentsDataSet: the owner's comments of one type (commentTypCD NULL or '' = all), oldest first.
DROP PROCEDURE IF EXISTS GetComments //
CREATE PROCEDURE GetComments(IN indvOrgID INT, IN indvOrgTypCD VARCHAR(1), IN commentTypCD VARCHAR(10))
BEGIN
  SELECT c.INDV_ORG_ID, c.INDV_ORG_TYP_CD, c.COMMENT_TYP_CD, c.`DATETIME`, c.`TEXT`
    FROM COMMENT c
   WHERE c.INDV_ORG_ID = indvOrgID AND c.INDV_ORG_TYP_CD = indvOrgTypCD
     AND (commentTypCD IS NULL OR commentTypCD = '' OR c.COMMENT_TYP_CD = commentTypCD)
   ORDER BY c.`DATETIME`, c.ID;
END //

-- AnswerDataSet: the owner's marketing answers.
DROP PROCEDURE IF EXISTS GetAnswers //
CREATE PROCEDURE GetAnswers(IN indvOrgID INT, IN indvOrgTypCD VARCHAR(1))
BEGIN
  SELECT a.INDV_ORG_ID, a.INDV_ORG_TYP_CD, a.QUESTION_ID, a.`TEXT`
    FROM ANSWER a
   WHERE a.INDV_ORG_ID = indvOrgID AND a.INDV_ORG_TYP_CD = indvOrgTypCD
   ORDER BY a.QUESTION_ID;
END //

-- ---- delivery

-- DeliveryDriverDataSet: the ticket's driver (EMP).
DROP PROCEDURE IF EXISTS GetDeliveryDriver //
CREATE PROCEDURE GetDeliveryDriver(IN ticketID INT)
BEGIN
  SELECT e.ID, e.NAME, t.ID AS TICKET_ID, t.DELIV_DATE
    FROM TICKET t
    JOIN EMP e ON e.ID = t.DRIVER_ID
   WHERE t.ID = ticketID;
END //

-- TicketStatusDataSet: the ticket's delivery status.
DROP PROCEDURE IF EXISTS GetTicketStatus //
CREATE PROCEDURE GetTicketStatus(IN ticketID INT)
BEGIN
  SELECT t.ID, t.SALE_ID, t.DELIV_STATUS_ID, d.DESCRIPTION AS DELIV_STATUS_DESC, t.DELIV_DATE
    FROM TICKET t
    LEFT JOIN DELIV_STATUS d ON d.ID = t.DELIV_STATUS_ID
   WHERE t.ID = ticketID;
END //

-- Sets the ticket's delivery status and delivery date (a NULL date keeps the old one).
DROP PROCEDURE IF EXISTS SaveTicketStatus //
CREATE PROCEDURE SaveTicketStatus(IN ticketID INT, IN deliveryStatus INT, IN deliveryDate DATETIME)
BEGIN
  UPDATE TICKET t
     SET t.DELIV_STATUS_ID = deliveryStatus,
         t.DELIV_DATE = COALESCE(deliveryDate, t.DELIV_DATE)
   WHERE t.ID = ticketID;
END //

-- ---- wire and phoned-in orders

-- WireTicketDataSet.WireOrderInfo rows: the wire-out info of one ticket (ticketID) or of a sale's non-deleted
-- tickets (saleID). MEMBER_NUMBER / MEMBER_SUFFIX default to the sending florist of the store's order routing
-- (the wire ticket's, else the store's for that wire service), else the store's member code.
DROP PROCEDURE IF EXISTS ReadWireOrderRows //
CREATE PROCEDURE ReadWireOrderRows(IN ticketID INT, IN saleID INT)
BEGIN
  SELECT w.TICKET_ID, t.SALE_ID, s.CLERK_ID, w.EMP_ID, w.WIRE_SERVICE_ID, w.SENDING_FLORIST,
         COALESCE(w.MEMBER_NUMBER, r.SENDING_FLORIST, st.MEMBER_CODE, '') AS MEMBER_NUMBER,
         COALESCE(w.MEMBER_SUFFIX, CASE WHEN r.SENDING_FLORIST IS NOT NULL THEN r.SENDING_PREFIX END, '') AS MEMBER_SUFFIX,
         w.FILLING_FLORIST, w.STORE_ORDER_ROUTING_ID, w.AUTO_FORWARDING,
         pc1.PRODUCT_CODE AS FIRST_PRODUCT_CODE, w.FIRST_PRODUCT_ID, w.FIRST_PRODUCT_DESC,
         pc2.PRODUCT_CODE AS SECOND_PRODUCT_CODE, w.SECOND_PRODUCT_ID, w.SECOND_PRODUCT_DESC,
         w.PRICE, w.WIRE_EXCHANGE_RATE, COALESCE(w.PHONED_IN, t.PHONED_IN_IND, 0) AS PHONED_IN, w.PRIORITY_CODE,
         w.FLORIST_INFO, w.FLORIST_CONTACT, t.DELIV_DATE, t.OCCASION_ID, rc.NAME AS RECIPIENT_NAME
    FROM WIRE_TICKET w
    JOIN TICKET t ON t.ID = w.TICKET_ID
    LEFT JOIN SALE s ON s.ID = t.SALE_ID
    LEFT JOIN STORE st ON st.ID = COALESCE(t.STORE_ID, s.STORE_ID)
    LEFT JOIN RECIPIENT rc ON rc.ID = t.RECIPIENT_ID
    LEFT JOIN STORE_ORDER_ROUTING r ON r.ID = COALESCE(w.STORE_ORDER_ROUTING_ID,
         (SELECT MIN(r2.ID) FROM STORE_ORDER_ROUTING r2
           WHERE r2.STORE_ID = COALESCE(t.STORE_ID, s.STORE_ID) AND r2.WIRE_SERVICE_ID = w.WIRE_SERVICE_ID))
    LEFT JOIN PRODUCT_CODE pc1 ON pc1.PRODUCT_ID = w.FIRST_PRODUCT_ID AND pc1.WIRE_SERVICE_ID = w.WIRE_SERVICE_ID
    LEFT JOIN PRODUCT_CODE pc2 ON pc2.PRODUCT_ID = w.SECOND_PRODUCT_ID AND pc2.WIRE_SERVICE_ID = w.WIRE_SERVICE_ID
   WHERE (ticketID IS NOT NULL AND w.TICKET_ID = ticketID)
      OR (ticketID IS NULL AND t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0)
   ORDER BY t.POSITION, w.TICKET_ID;
END //

DROP PROCEDURE IF EXISTS GetWireOutOrderInfo //
CREATE PROCEDURE GetWireOutOrderInfo(IN ticketID INT)
BEGIN
  CALL ReadWireOrderRows(ticketID, NULL);
END //

DROP PROCEDURE IF EXISTS GetWireOrderInfo //
CREATE PROCEDURE GetWireOrderInfo(IN saleID INT)
BEGIN
  CALL ReadWireOrderRows(NULL, saleID);
END //

-- GetAttachedWireInInfoDataSet: the Mercury message.
DROP PROCEDURE IF EXISTS GetAttachedWireInfo //
CREATE PROCEDURE GetAttachedWireInfo(IN imsgID INT)
BEGIN
  SELECT m.MSG_ID, m.TICKET_ID, m.SENDING_INDV_ORG_ID, m.RECEIVING_INDV_ORG_ID, m.WIRE_SERVICE_ID,
         m.ORDER_PRICE_AMT, m.REQ_DELIVERY_DATE, m.RECIPIENT_NAME
    FROM MSG m
   WHERE m.MSG_ID = imsgID;
END //

-- GetOEPhonedOrderInfoDataSet: the ticket's phoned-in order(s).
DROP PROCEDURE IF EXISTS GetOEPhonedOrderInfo //
CREATE PROCEDURE GetOEPhonedOrderInfo(IN ticketID INT)
BEGIN
  SELECT p.ID, p.TICKET_ID, p.SENDING_INDV_ORG_ID, p.RECEIVING_INDV_ORG_ID, p.WIRE_SERVICE_ID, p.ORDER_PRICE_AMT,
         p.REQ_DELIVERY_DATE, p.FLORIST_CONTACT, p.FLORIST_INFO
    FROM REC_MSG_PENDING p
   WHERE p.TICKET_ID = ticketID
   ORDER BY p.ID DESC;
END //

-- ---- look-ups

-- OutOfCountryAndStateProvDataSet: the member's country and state/province.
DROP PROCEDURE IF EXISTS GetOutOfCountryAndStateProv //
CREATE PROCEDURE GetOutOfCountryAndStateProv(IN memberCode VARCHAR(50))
BEGIN
  SELECT m.MEMBER_CODE, COALESCE(m.COUNTRY_ID, sp.COUNTRY_ID) AS COUNTRY_ID, co.DESCRIPTION AS COUNTRY_DESC,
         m.STATE_PROV_ID, sp.STATE_PROV_CD, sp.DESCRIPTION AS STATE_PROV_DESC
    FROM MEMBER m
    LEFT JOIN STATE_PROV sp ON sp.ID = m.STATE_PROV_ID
    LEFT JOIN COUNTRY co ON co.ID = COALESCE(m.COUNTRY_ID, sp.COUNTRY_ID)
   WHERE m.MEMBER_CODE = memberCode;
END //

-- ProdCodeByIDAndWireTypeDataSet: the product's code for the wire service with that abbreviation.
DROP PROCEDURE IF EXISTS FindProdCodeByIDAndWireType //
CREATE PROCEDURE FindProdCodeByIDAndWireType(IN prodID INT, IN wireAbbr VARCHAR(20))
BEGIN
  SELECT pc.PRODUCT_ID, ws.ABBR AS WIRE_ABBR, pc.PRODUCT_CODE, p.DESCRIPTION
    FROM PRODUCT_CODE pc
    JOIN WIRE_SERVICE ws ON ws.ID = pc.WIRE_SERVICE_ID
    LEFT JOIN PRODUCT p ON p.ID = pc.PRODUCT_ID
   WHERE pc.PRODUCT_ID = prodID AND ws.ABBR = wireAbbr;
END //

-- ClientPrinterRoutingDataSet: the client's (NIC) routing rows in the store for the ticket's delivery type.
DROP PROCEDURE IF EXISTS GetClientPrinterRoutingForTicket //
CREATE PROCEDURE GetClientPrinterRoutingForTicket(IN nicAddress VARCHAR(50), IN storeID INT, IN ticketID INT)
BEGIN
  SELECT r.ID, r.NIC_ADDRESS, r.STORE_ID, t.ID AS TICKET_ID, r.PRINTER_ID, r.PRINTER_NAME, r.TRAY_ID
    FROM CLIENT_PRINTER_ROUTING r
    JOIN TICKET t ON t.ID = ticketID
   WHERE r.NIC_ADDRESS = nicAddress AND r.STORE_ID = storeID AND r.DELIVERY_TYP_ID = t.DELIVERY_TYP_ID
   ORDER BY r.ID;
END //

-- StandingOrderDataSet.StandingOrderTemplate.
DROP PROCEDURE IF EXISTS StandingOrderGetOrderTemplate //
CREATE PROCEDURE StandingOrderGetOrderTemplate(IN standingOrderID INT)
BEGIN
  SELECT so.ID, so.RECIPIENT_NAME, so.ORDER_TEMPLATE, so.SALE_AMT, so.PAYMENT_TYP_ID, so.DELIVERY_ZONE_ID
    FROM STANDING_ORDER so
   WHERE so.ID = standingOrderID;
END //

-- ---- POS terminals

-- Saves a terminal (a new id when terminalID is NULL or unknown, else updates it); answers its POSTerminalDataSet row.
DROP PROCEDURE IF EXISTS SavePOSTerminal //
CREATE PROCEDURE SavePOSTerminal(IN sHostName VARCHAR(100), IN sNicAddress VARCHAR(50), IN terminalID INT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SET v_id = (SELECT pt.ID FROM POS_TERMINAL pt WHERE pt.ID = terminalID);
  IF v_id IS NULL THEN
    CALL NextID('POS_TERMINAL', v_id);
    INSERT INTO POS_TERMINAL (ID, HOST_NAME, NIC_ADDRESS, STORE_ID, ACTIVE_IND) VALUES (v_id, sHostName, sNicAddress, NULL, 1);
  ELSE
    UPDATE POS_TERMINAL pt SET pt.HOST_NAME = sHostName, pt.NIC_ADDRESS = sNicAddress WHERE pt.ID = v_id;
  END IF;
  SELECT pt.ID, pt.HOST_NAME, pt.NIC_ADDRESS, pt.STORE_ID, pt.ACTIVE_IND FROM POS_TERMINAL pt WHERE pt.ID = v_id;
END //

DROP PROCEDURE IF EXISTS GetPOSTerminalID //
CREATE PROCEDURE GetPOSTerminalID(IN sHostName VARCHAR(100), IN sNicAddress VARCHAR(50))
BEGIN
  SELECT pt.ID, pt.HOST_NAME, pt.NIC_ADDRESS, pt.STORE_ID, pt.ACTIVE_IND
    FROM POS_TERMINAL pt
   WHERE pt.HOST_NAME = sHostName AND pt.NIC_ADDRESS = sNicAddress
   ORDER BY pt.ID;
END //

DROP PROCEDURE IF EXISTS GetPOSTerminalList //
CREATE PROCEDURE GetPOSTerminalList()
BEGIN
  SELECT pt.ID, pt.HOST_NAME, pt.NIC_ADDRESS, pt.STORE_ID, pt.ACTIVE_IND FROM POS_TERMINAL pt ORDER BY pt.ID;
END //

-- ---- POS transactions and drawer

-- Saves a POS transaction; with no session (posSessionID NULL or 0) it opens one on the terminal (opening balance =
-- the transaction's cash). The employee is empID, else the one whose login name (and password, when given) match.
-- A Z-out date closes the session. Answers the saved POSTransactionDataSet row.
DROP PROCEDURE IF EXISTS SavePOSTransaction //
CREATE PROCEDURE SavePOSTransaction(
  IN terminalID INT, IN posSessionID INT, IN cashAmt DECIMAL(19,4), IN checkAmt DECIMAL(19,4),
  IN creditPendingAmt DECIMAL(19,4), IN creditUnapprovedAmt DECIMAL(19,4), IN creditApprovedAmt DECIMAL(19,4),
  IN debitAmt DECIMAL(19,4), IN houseAmt DECIMAL(19,4), IN giftCertificateAmt DECIMAL(19,4), IN giftCardAmt DECIMAL(19,4),
  IN posTransactionTypID INT, IN posPaidOutTypID INT, IN empID INT, IN saleID INT, IN storeID INT,
  IN empLogName VARCHAR(50), IN empPassword VARBINARY(256), IN tax_1_amt DECIMAL(19,4), IN tax_2_amt DECIMAL(19,4),
  IN zOutDate DATETIME)
BEGIN
  DECLARE v_emp INT DEFAULT NULL;
  DECLARE v_session INT DEFAULT NULL;
  DECLARE v_id INT;
  DECLARE v_now DATETIME DEFAULT NOW();

  IF empID IS NOT NULL AND empID > 0 THEN
    SET v_emp = empID;
  ELSEIF empLogName IS NOT NULL AND empLogName <> '' THEN
    SET v_emp = (SELECT MIN(e.ID) FROM EMP e
                  WHERE e.LOG_NAME = empLogName AND (empPassword IS NULL OR e.PASSWORD = empPassword));
  END IF;
  SET v_emp = COALESCE(v_emp, empID);

  IF posSessionID IS NOT NULL AND posSessionID > 0 THEN
    SET v_session = posSessionID;
  ELSE
    CALL NextID('POS_SESSION', v_session);
    INSERT INTO POS_SESSION (ID, POS_TERMINAL_ID, STORE_ID, EMP_ID, OPEN_DATE, CLOSE_DATE, OPENING_BALANCE_AMT,
                             DRAWER_CASH_AMT, DRAWER_CHECK_AMT)
    VALUES (v_session, terminalID, storeID, v_emp, v_now, NULL, COALESCE(cashAmt, 0), NULL, NULL);
  END IF;

  CALL NextID('POS_TRANSACTION', v_id);
  INSERT INTO POS_TRANSACTION (ID, POS_TERMINAL_ID, POS_SESSION_ID, POS_TRANSACTION_TYP_ID, POS_PAID_OUT_TYP_ID, EMP_ID,
         SALE_ID, STORE_ID, TRANSACTION_DATE, CASH_AMT, CHECK_AMT, CREDIT_PENDING_AMT, CREDIT_UNAPPROVED_AMT,
         CREDIT_APPROVED_AMT, DEBIT_AMT, HOUSE_AMT, GIFT_CERTIFICATE_AMT, GIFT_CARD_AMT, TAX_1_AMT, TAX_2_AMT, Z_OUT_DATE)
  VALUES (v_id, terminalID, v_session, posTransactionTypID, posPaidOutTypID, v_emp,
         saleID, storeID, v_now, cashAmt, checkAmt, creditPendingAmt, creditUnapprovedAmt,
         creditApprovedAmt, debitAmt, houseAmt, giftCertificateAmt, giftCardAmt, tax_1_amt, tax_2_amt, zOutDate);

  IF zOutDate IS NOT NULL THEN
    UPDATE POS_SESSION ps SET ps.CLOSE_DATE = zOutDate WHERE ps.ID = v_session AND ps.CLOSE_DATE IS NULL;
  END IF;

  SELECT px.ID, px.POS_TERMINAL_ID, px.POS_SESSION_ID, px.POS_TRANSACTION_TYP_ID, px.POS_PAID_OUT_TYP_ID, px.SALE_ID,
         px.EMP_ID, px.STORE_ID, px.TRANSACTION_DATE
    FROM POS_TRANSACTION px WHERE px.ID = v_id;
END //

-- Stores the session's drawer counts.
DROP PROCEDURE IF EXISTS SavePOSSessionDrawerInfo //
CREATE PROCEDURE SavePOSSessionDrawerInfo(IN posSessionID INT, IN drawerCashAmt DECIMAL(19,4), IN drawerCheckAmt DECIMAL(19,4))
BEGIN
  UPDATE POS_SESSION ps SET ps.DRAWER_CASH_AMT = drawerCashAmt, ps.DRAWER_CHECK_AMT = drawerCheckAmt
   WHERE ps.ID = posSessionID;
END //

-- POSTransactionDataSet: the sale's POS transactions, latest first.
DROP PROCEDURE IF EXISTS POSTransactionForSale //
CREATE PROCEDURE POSTransactionForSale(IN saleID INT)
BEGIN
  SELECT px.ID, px.POS_TERMINAL_ID, px.POS_SESSION_ID, px.POS_TRANSACTION_TYP_ID, px.POS_PAID_OUT_TYP_ID, px.SALE_ID,
         px.EMP_ID, px.STORE_ID, px.TRANSACTION_DATE
    FROM POS_TRANSACTION px
   WHERE px.SALE_ID = saleID
   ORDER BY px.TRANSACTION_DATE DESC, px.ID DESC;
END //

-- Scalar DECIMAL: the opening balance of the terminal's latest session (0 when it has none).
DROP PROCEDURE IF EXISTS POSPriorOpeningBalanceAmt //
CREATE PROCEDURE POSPriorOpeningBalanceAmt(IN terminalID INT)
BEGIN
  DECLARE v_amt DECIMAL(19,4) DEFAULT 0;
  SET v_amt = COALESCE((SELECT ps.OPENING_BALANCE_AMT FROM POS_SESSION ps WHERE ps.POS_TERMINAL_ID = terminalID
                         ORDER BY ps.OPEN_DATE DESC, ps.ID DESC LIMIT 1), 0);
  SELECT v_amt AS OPENING_BALANCE_AMT;
END //

-- OpenDrawerDataDataSet: the session's drawer.
DROP PROCEDURE IF EXISTS GetOpenDrawerData //
CREATE PROCEDURE GetOpenDrawerData(IN nSessionID INT)
BEGIN
  SELECT ps.ID AS POS_SESSION_ID, ps.POS_TERMINAL_ID, ps.EMP_ID, ps.OPEN_DATE, ps.OPENING_BALANCE_AMT,
         ps.DRAWER_CASH_AMT, ps.DRAWER_CHECK_AMT
    FROM POS_SESSION ps
   WHERE ps.ID = nSessionID;
END //

-- Scalar INT: the employee's ID when login name and password match an active employee authorized for the POS
-- transaction type, else 0.
DROP PROCEDURE IF EXISTS AuthorizeUser //
CREATE PROCEDURE AuthorizeUser(IN EmpID INT, IN empLogName VARCHAR(50), IN empPassword VARBINARY(256),
                               IN POSTransactionTypeID INT)
BEGIN
  DECLARE v_emp INT DEFAULT 0;
  SET v_emp = COALESCE((SELECT MIN(e.ID) FROM EMP e
                          JOIN EMP_POS_AUTHORIZATION a ON a.EMP_ID = e.ID AND a.POS_TRANSACTION_TYP_ID = POSTransactionTypeID
                         WHERE e.LOG_NAME = empLogName AND e.PASSWORD = empPassword
                           AND COALESCE(e.ACTIVE_IND, 1) <> 0), 0);
  SELECT v_emp AS EMP_ID;
END //

-- ---- POS reports

-- POSManualEntryDataSet: the store's POS manual entry sales (SALE_TYP_ID 6) of that day.
DROP PROCEDURE IF EXISTS GetPOSSaleDetail //
CREATE PROCEDURE GetPOSSaleDetail(IN `date` DATETIME, IN storeID INT)
BEGIN
  SELECT s.ID AS SALE_ID, s.STORE_ID, s.SALE_DATE, s.CLERK_ID, s.SALE_TYP_ID, s.SALE_STATUS_ID, s.SALE_AMT, s.TAX_AMT
    FROM SALE s
   WHERE s.SALE_TYP_ID = 6 AND s.STORE_ID = storeID
     AND s.SALE_DATE >= DATE(`date`) AND s.SALE_DATE < DATE(`date`) + INTERVAL 1 DAY
   ORDER BY s.SALE_DATE, s.ID;
END //

-- POSSessionHistoryDataSet: that session (nSessionID > 0), else the sessions opened between the dates (a DateTo
-- without a time of day includes that whole day; a NULL date is open-ended).
DROP PROCEDURE IF EXISTS GetPOSSessionHistory //
CREATE PROCEDURE GetPOSSessionHistory(IN nSessionID INT, IN DateFrom DATETIME, IN DateTo DATETIME)
BEGIN
  SELECT ps.ID, ps.POS_TERMINAL_ID, ps.STORE_ID, ps.OPEN_DATE, ps.CLOSE_DATE, ps.OPENING_BALANCE_AMT,
         ps.DRAWER_CASH_AMT, ps.DRAWER_CHECK_AMT
    FROM POS_SESSION ps
   WHERE (nSessionID > 0 AND ps.ID = nSessionID)
      OR (COALESCE(nSessionID, 0) <= 0
          AND (DateFrom IS NULL OR ps.OPEN_DATE >= DateFrom)
          AND (DateTo IS NULL OR ps.OPEN_DATE < CASE WHEN TIME(DateTo) = '00:00:00' THEN DateTo + INTERVAL 1 DAY
                                                     ELSE DateTo + INTERVAL 1 SECOND END))
   ORDER BY ps.OPEN_DATE, ps.ID;
END //

-- POSSessionDetailDataSet: the session's transactions; TOTAL_AMT = all tenders.
DROP PROCEDURE IF EXISTS GetPOSTransactions //
CREATE PROCEDURE GetPOSTransactions(IN nSessionID INT)
BEGIN
  SELECT px.ID, px.POS_SESSION_ID, px.POS_TRANSACTION_TYP_ID, px.SALE_ID, px.EMP_ID, px.TRANSACTION_DATE,
         px.CASH_AMT, px.CHECK_AMT,
         CAST(COALESCE(px.CASH_AMT, 0) + COALESCE(px.CHECK_AMT, 0) + COALESCE(px.CREDIT_PENDING_AMT, 0)
            + COALESCE(px.CREDIT_UNAPPROVED_AMT, 0) + COALESCE(px.CREDIT_APPROVED_AMT, 0) + COALESCE(px.DEBIT_AMT, 0)
            + COALESCE(px.HOUSE_AMT, 0) + COALESCE(px.GIFT_CERTIFICATE_AMT, 0) + COALESCE(px.GIFT_CARD_AMT, 0)
            AS DECIMAL(19,4)) AS TOTAL_AMT
    FROM POS_TRANSACTION px
   WHERE px.POS_SESSION_ID = nSessionID
   ORDER BY px.TRANSACTION_DATE, px.ID;
END //

-- POSReceiptDataSet: the POS transactions matching the given transaction / sale / session (0 = not given), with the
-- sale's amounts; TENDERED_AMT = all tenders, CHANGE_AMT = what the tenders exceed the sale amount by (0 without a sale).
DROP PROCEDURE IF EXISTS POSReceiptData //
CREATE PROCEDURE POSReceiptData(IN nTransActionID INT, IN nSaleID INT, IN nSessionID INT)
BEGIN
  SELECT x.POS_TRANSACTION_ID, x.SALE_ID, x.POS_SESSION_ID, x.EMP_ID, x.TRANSACTION_DATE, x.SALE_AMT, x.TAX_AMT,
         x.TENDERED_AMT,
         CAST(CASE WHEN x.SALE_ID IS NOT NULL AND x.TENDERED_AMT > COALESCE(x.SALE_AMT, 0)
                   THEN x.TENDERED_AMT - COALESCE(x.SALE_AMT, 0) ELSE 0 END AS DECIMAL(19,4)) AS CHANGE_AMT
    FROM (SELECT px.ID AS POS_TRANSACTION_ID, px.SALE_ID, px.POS_SESSION_ID, px.EMP_ID, px.TRANSACTION_DATE,
                 s.SALE_AMT, COALESCE(s.TAX_AMT, COALESCE(px.TAX_1_AMT, 0) + COALESCE(px.TAX_2_AMT, 0)) AS TAX_AMT,
                 CAST(COALESCE(px.CASH_AMT, 0) + COALESCE(px.CHECK_AMT, 0) + COALESCE(px.CREDIT_PENDING_AMT, 0)
                    + COALESCE(px.CREDIT_UNAPPROVED_AMT, 0) + COALESCE(px.CREDIT_APPROVED_AMT, 0)
                    + COALESCE(px.DEBIT_AMT, 0) + COALESCE(px.HOUSE_AMT, 0) + COALESCE(px.GIFT_CERTIFICATE_AMT, 0)
                    + COALESCE(px.GIFT_CARD_AMT, 0) AS DECIMAL(19,4)) AS TENDERED_AMT
            FROM POS_TRANSACTION px
            LEFT JOIN SALE s ON s.ID = px.SALE_ID
           WHERE (COALESCE(nTransActionID, 0) = 0 OR px.ID = nTransActionID)
             AND (COALESCE(nSaleID, 0) = 0 OR px.SALE_ID = nSaleID)
             AND (COALESCE(nSessionID, 0) = 0 OR px.POS_SESSION_ID = nSessionID)
             AND (COALESCE(nTransActionID, 0) <> 0 OR COALESCE(nSaleID, 0) <> 0 OR COALESCE(nSessionID, 0) <> 0)) x
   ORDER BY x.TRANSACTION_DATE, x.POS_TRANSACTION_ID;
END //

-- The session an end-of-day report is about: nSessionID, else the session of transaction nTransActionID.
DROP PROCEDURE IF EXISTS ReadEndOfDaySession //
CREATE PROCEDURE ReadEndOfDaySession(IN nTransActionID INT, IN nSessionID INT, OUT sessionID INT)
BEGIN
  SET sessionID = NULL;
  IF COALESCE(nSessionID, 0) <> 0 THEN
    SET sessionID = nSessionID;
  ELSE
    SET sessionID = (SELECT px.POS_SESSION_ID FROM POS_TRANSACTION px WHERE px.ID = nTransActionID);
  END IF;
END //

-- EndOfDayEmployeeInfoDataSet: per employee of the session's transactions, the sales (each sale once) and amounts.
DROP PROCEDURE IF EXISTS GetEndOfDayEmployeeInfo //
CREATE PROCEDURE GetEndOfDayEmployeeInfo(IN nTransActionID INT, IN nSessionID INT)
BEGIN
  DECLARE v_session INT;
  CALL ReadEndOfDaySession(nTransActionID, nSessionID, v_session);
  SELECT x.EMP_ID, MAX(e.NAME) AS EMP_NAME, v_session AS POS_SESSION_ID, COUNT(s.ID) AS SALE_COUNT,
         CAST(COALESCE(SUM(s.SALE_AMT), 0) AS DECIMAL(19,4)) AS SALE_AMT,
         CAST(COALESCE(SUM(s.TAX_AMT), 0) AS DECIMAL(19,4)) AS TAX_AMT
    FROM (SELECT COALESCE(px.EMP_ID, 0) AS EMP_ID, px.SALE_ID
            FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session
           GROUP BY COALESCE(px.EMP_ID, 0), px.SALE_ID) x
    LEFT JOIN SALE s ON s.ID = x.SALE_ID
    LEFT JOIN EMP e ON e.ID = x.EMP_ID
   GROUP BY x.EMP_ID
   ORDER BY x.EMP_ID;
END //

-- EndOfDayHourlyInfoDataSet: per hour (of each sale's first transaction in the session), the sales and amounts.
DROP PROCEDURE IF EXISTS GetEndOfDayHourlyInfo //
CREATE PROCEDURE GetEndOfDayHourlyInfo(IN nTransActionID INT, IN nSessionID INT)
BEGIN
  DECLARE v_session INT;
  CALL ReadEndOfDaySession(nTransActionID, nSessionID, v_session);
  SELECT HOUR(x.FIRST_DATE) AS SALE_HOUR, v_session AS POS_SESSION_ID, COUNT(*) AS SALE_COUNT,
         CAST(COALESCE(SUM(s.SALE_AMT), 0) AS DECIMAL(19,4)) AS SALE_AMT,
         CAST(COALESCE(SUM(s.TAX_AMT), 0) AS DECIMAL(19,4)) AS TAX_AMT
    FROM (SELECT px.SALE_ID, MIN(px.TRANSACTION_DATE) AS FIRST_DATE
            FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session AND px.SALE_ID IS NOT NULL
           GROUP BY px.SALE_ID) x
    JOIN SALE s ON s.ID = x.SALE_ID
   GROUP BY HOUR(x.FIRST_DATE)
   ORDER BY SALE_HOUR;
END //

-- EndOfDayCountInfoDataSet (one row): the session's sales, their items (quantities), transactions without a sale
-- (no sale), paid-outs, and refunds (credit memo or negative sales).
DROP PROCEDURE IF EXISTS GetEndOfDayCountInfo //
CREATE PROCEDURE GetEndOfDayCountInfo(IN nTransActionID INT, IN nSessionID INT)
BEGIN
  DECLARE v_session INT;
  CALL ReadEndOfDaySession(nTransActionID, nSessionID, v_session);
  SELECT v_session AS POS_SESSION_ID, NULLIF(COALESCE(nTransActionID, 0), 0) AS POS_TRANSACTION_ID,
         (SELECT COUNT(DISTINCT px.SALE_ID) FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session) AS SALE_COUNT,
         (SELECT CAST(COALESCE(SUM(COALESCE(i.QUANTITY, 1)), 0) AS SIGNED)
            FROM ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID
           WHERE t.SALE_ID IN (SELECT px.SALE_ID FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session)
             AND COALESCE(t.DELETED_IND, 0) = 0 AND COALESCE(i.DELETED_IND, 0) = 0) AS ITEM_COUNT,
         (SELECT COUNT(*) FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session
             AND px.SALE_ID IS NULL AND px.POS_PAID_OUT_TYP_ID IS NULL) AS NO_SALE_COUNT,
         (SELECT COUNT(*) FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session
             AND px.POS_PAID_OUT_TYP_ID IS NOT NULL) AS PAID_OUT_COUNT,
         (SELECT COUNT(*) FROM SALE s WHERE s.ID IN (SELECT px.SALE_ID FROM POS_TRANSACTION px WHERE px.POS_SESSION_ID = v_session)
             AND (s.SALE_TYP_ID = 1 OR s.SALE_AMT < 0)) AS REFUND_COUNT
    FROM DUAL
   WHERE v_session IS NOT NULL;
END //

-- ---- designer work

-- TicketSearchByDesignerDataset: the store's non-deleted tickets, filtered by each parameter that is given: delivery
-- day, designer (ticket's or an item's), ticket number; assignedInd / unassignedInd (1 = show tickets whose items
-- have / have no designer) and designedInd / notDesignedInd (1 = show tickets with / without a designed item); each
-- pair shows both kinds when both or neither is 1.
DROP PROCEDURE IF EXISTS TicketSearchByDesigner //
CREATE PROCEDURE TicketSearchByDesigner(IN deliveryDate DATETIME, IN designerID INT, IN storeID INT,
       IN ticketNumber VARCHAR(50), IN assignedInd INT, IN unassignedInd INT, IN designedInd INT, IN notDesignedInd INT)
BEGIN
  SELECT x.ID, x.SALE_ID, x.POSITION, x.STORE_ID, x.DELIV_DATE, x.DESIGNER_ID, e.NAME AS DESIGNER_NAME,
         x.RECIPIENT_NAME, x.DESIGNED_IND
    FROM (SELECT t.ID, t.SALE_ID, t.POSITION, t.STORE_ID, t.DELIV_DATE, r.NAME AS RECIPIENT_NAME,
                 COALESCE(designerID, t.DESIGNER_ID,
                          (SELECT MIN(i.DESIGNER_ID) FROM ITEM i
                            WHERE i.TICKET_ID = t.ID AND COALESCE(i.DELETED_IND, 0) = 0)) AS DESIGNER_ID,
                 EXISTS (SELECT 1 FROM ITEM i WHERE i.TICKET_ID = t.ID AND COALESCE(i.DELETED_IND, 0) = 0
                            AND i.DESIGNER_ID IS NOT NULL) AS ASSIGNED,
                 CASE WHEN EXISTS (SELECT 1 FROM ITEM i WHERE i.TICKET_ID = t.ID AND COALESCE(i.DELETED_IND, 0) = 0
                            AND i.DESIGN_DATE IS NOT NULL) THEN 1 ELSE 0 END AS DESIGNED_IND
            FROM TICKET t
            LEFT JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
           WHERE t.STORE_ID = storeID AND COALESCE(t.DELETED_IND, 0) = 0
             AND (deliveryDate IS NULL OR (t.DELIV_DATE >= DATE(deliveryDate)
                                           AND t.DELIV_DATE < DATE(deliveryDate) + INTERVAL 1 DAY))
             AND (ticketNumber IS NULL OR TRIM(ticketNumber) = '' OR CAST(t.ID AS CHAR) = TRIM(ticketNumber))
             AND (designerID IS NULL OR t.DESIGNER_ID = designerID
                  OR EXISTS (SELECT 1 FROM ITEM i WHERE i.TICKET_ID = t.ID AND COALESCE(i.DELETED_IND, 0) = 0
                                AND i.DESIGNER_ID = designerID))) x
    LEFT JOIN EMP e ON e.ID = x.DESIGNER_ID
   WHERE (COALESCE(assignedInd, 0) = COALESCE(unassignedInd, 0)
          OR (COALESCE(assignedInd, 0) <> 0 AND x.ASSIGNED) OR (COALESCE(unassignedInd, 0) <> 0 AND NOT x.ASSIGNED))
     AND (COALESCE(designedInd, 0) = COALESCE(notDesignedInd, 0)
          OR (COALESCE(designedInd, 0) <> 0 AND x.DESIGNED_IND = 1)
          OR (COALESCE(notDesignedInd, 0) <> 0 AND x.DESIGNED_IND = 0))
   ORDER BY x.DELIV_DATE, x.ID;
END //

-- DesignerAnalysisDataSet: per designer, the store's designed-for items of that delivery day (all days when NULL) in
-- non-deleted tickets: tickets, items, items designed, total line amount.
DROP PROCEDURE IF EXISTS GetDesignAnalysis //
CREATE PROCEDURE GetDesignAnalysis(IN delivery_date DATETIME, IN store_id INT)
BEGIN
  SELECT i.DESIGNER_ID, MAX(e.NAME) AS DESIGNER_NAME, store_id AS STORE_ID,
         CAST(DATE(delivery_date) AS DATETIME) AS DELIV_DATE,
         COUNT(DISTINCT t.ID) AS TICKET_COUNT, COUNT(i.ID) AS ITEM_COUNT, COUNT(i.DESIGN_DATE) AS DESIGNED_COUNT,
         CAST(COALESCE(SUM(i.LINE_ITEM_AMT), 0) AS DECIMAL(19,4)) AS TOTAL_AMT
    FROM ITEM i
    JOIN TICKET t ON t.ID = i.TICKET_ID
    LEFT JOIN EMP e ON e.ID = i.DESIGNER_ID
   WHERE i.DESIGNER_ID IS NOT NULL AND COALESCE(i.DELETED_IND, 0) = 0 AND COALESCE(t.DELETED_IND, 0) = 0
     AND t.STORE_ID = store_id
     AND (delivery_date IS NULL OR (t.DELIV_DATE >= DATE(delivery_date)
                                    AND t.DELIV_DATE < DATE(delivery_date) + INTERVAL 1 DAY))
   GROUP BY i.DESIGNER_ID
   ORDER BY i.DESIGNER_ID;
END //

DELIMITER ;
