-- Mercury order-entry store database (CALBETEC): procedures that save, total, verify, complete and change sales.
-- MariaDB dialect. Parameters carry the names the C# callers send (without '@'); columns are always qualified
-- with a table alias, since MariaDB would take an unqualified name for the parameter of the same name.
-- Local variables start with v_. Internal helpers (NextID, TotalTickets / TotalSale used inside other
-- procedures) hand values back through OUT parameters and never SELECT, so callers' scalars stay first.

DELIMITER //

-- ---------------------------------------------------------------- ids

-- Next id of a table (internal): a table missing from COUNTER starts at 1.
DROP PROCEDURE IF EXISTS NextID //
CREATE PROCEDURE NextID(IN tableName VARCHAR(64), OUT newID INT)
BEGIN
  INSERT INTO COUNTER (TABLE_NAME, NEXT_ID) VALUES (tableName, 1)
    ON DUPLICATE KEY UPDATE NEXT_ID = COALESCE(NEXT_ID, 1);
  UPDATE COUNTER c SET c.NEXT_ID = c.NEXT_ID + 1 WHERE c.TABLE_NAME = tableName;
  SELECT c.NEXT_ID - 1 INTO newID FROM COUNTER c WHERE c.TABLE_NAME = tableName;
END //

-- DataAccess.GetNextCounter(tableName) -> the next id (INT).
DROP PROCEDURE IF EXISTS GetNextCounter //
CREATE PROCEDURE GetNextCounter(IN tableName VARCHAR(64))
BEGIN
  DECLARE v_id INT;
  CALL NextID(tableName, v_id);
  SELECT v_id AS NEXT_ID;
END //

-- ---------------------------------------------------------------- sale

-- Inserts (updateInd 0) or updates (updateInd 1) a sale; returns its ID (INT).
DROP PROCEDURE IF EXISTS SaleInsertUpdate //
CREATE PROCEDURE SaleInsertUpdate(
  IN saleID INT, IN custID INT, IN clerkID INT, IN storeID INT, IN saleDate DATETIME, IN saleDuration INT,
  IN taxAmt DECIMAL(19,4), IN saleAmt DECIMAL(19,4), IN displayable SMALLINT, IN timesPrinted INT,
  IN printerID INT, IN trayID INT, IN tax1Amt DECIMAL(19,4), IN tax2Amt DECIMAL(19,4),
  IN cardholderPresentInd SMALLINT, IN saleTypID SMALLINT, IN saleStatusID SMALLINT, IN houseCreditInd SMALLINT,
  IN referralTypID INT, IN codInd SMALLINT, IN updateInd INT)
BEGIN
  DECLARE v_id INT;
  SET v_id = saleID;
  IF EXISTS (SELECT 1 FROM SALE s WHERE s.ID = v_id) THEN
    UPDATE SALE s SET
      s.CUST_ID = custID, s.CLERK_ID = clerkID, s.STORE_ID = storeID, s.SALE_DATE = saleDate,
      s.SALE_DURATION = saleDuration, s.TAX_AMT = taxAmt, s.SALE_AMT = saleAmt, s.DISPLAYABLE = displayable,
      s.TIMES_PRINTED = timesPrinted, s.PRINTER_ID = printerID, s.TRAY_ID = trayID, s.TAX_1_AMT = tax1Amt,
      s.TAX_2_AMT = tax2Amt, s.CARDHOLDER_PRESENT_IND = cardholderPresentInd, s.SALE_TYP_ID = saleTypID,
      s.SALE_STATUS_ID = saleStatusID, s.HOUSE_CREDIT_IND = houseCreditInd, s.REFERRAL_TYP_ID = referralTypID,
      s.COD_IND = codInd
    WHERE s.ID = v_id;
  ELSE
    INSERT INTO SALE (ID, CUST_ID, CLERK_ID, STORE_ID, SALE_DATE, SALE_DURATION, TAX_AMT, SALE_AMT, DISPLAYABLE,
      TIMES_PRINTED, PRINTER_ID, TRAY_ID, TAX_1_AMT, TAX_2_AMT, CARDHOLDER_PRESENT_IND, SALE_TYP_ID, SALE_STATUS_ID,
      HOUSE_CREDIT_IND, REFERRAL_TYP_ID, COD_IND, POS_IND, REQUIRES_ATTENTION_IND, STATS_UPDATED_IND)
    VALUES (v_id, custID, clerkID, storeID, COALESCE(saleDate, NOW()), saleDuration, taxAmt, saleAmt, displayable,
      COALESCE(timesPrinted, 0), printerID, trayID, tax1Amt, tax2Amt, cardholderPresentInd, saleTypID, saleStatusID,
      COALESCE(houseCreditInd, 0), referralTypID, codInd, IF(saleTypID IN (5, 6, 11), 1, 0), 0, 0);
  END IF;
  SELECT v_id AS ID;
END //

-- A sale about to be saved again: its totals and its tickets' totals go back to zero (TotalTickets/TotalSale redo them).
DROP PROCEDURE IF EXISTS BackoutSaleTotals //
CREATE PROCEDURE BackoutSaleTotals(IN saleID INT)
BEGIN
  UPDATE TICKET t SET t.TICKET_AMT = 0, t.TAX_AMT = 0, t.TAX_1_AMT = 0, t.TAX_2_AMT = 0 WHERE t.SALE_ID = saleID;
  UPDATE SALE s SET s.SALE_AMT = 0, s.TAX_AMT = 0, s.TAX_1_AMT = 0, s.TAX_2_AMT = 0 WHERE s.ID = saleID;
END //

-- Removes a sale with its tickets, items, wire-out rows, payments and payment allocations.
DROP PROCEDURE IF EXISTS DeleteSale //
CREATE PROCEDURE DeleteSale(IN saleID INT)
BEGIN
  DELETE i FROM ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID WHERE t.SALE_ID = saleID;
  DELETE w FROM WIRE_TICKET w JOIN TICKET t ON t.ID = w.TICKET_ID WHERE t.SALE_ID = saleID;
  DELETE x FROM TICKET_PAYMENT_XREF x JOIN TICKET t ON t.ID = x.TICKET_ID WHERE t.SALE_ID = saleID;
  DELETE x FROM TICKET_PAYMENT_XREF x WHERE x.SALE_ID = saleID;
  DELETE t FROM TICKET t WHERE t.SALE_ID = saleID;
  DELETE p FROM PAYMENT p WHERE p.SALE_ID = saleID;
  DELETE s FROM SALE s WHERE s.ID = saleID;
END //

-- One row: PAYMENT_AMT (payments of the type) and TOTAL_PAYMENT_AMT (all payments), DECIMAL, never NULL.
DROP PROCEDURE IF EXISTS GetPaymentAmtByType //
CREATE PROCEDURE GetPaymentAmtByType(IN saleID INT, IN paymentTypeID INT)
BEGIN
  SELECT CAST(COALESCE(SUM(CASE WHEN p.PAYMENT_TYP_ID = paymentTypeID THEN p.AMT ELSE 0 END), 0) AS DECIMAL(19,4)) AS PAYMENT_AMT,
         CAST(COALESCE(SUM(p.AMT), 0) AS DECIMAL(19,4)) AS TOTAL_PAYMENT_AMT
  FROM PAYMENT p
  WHERE p.SALE_ID = saleID AND COALESCE(p.DELETED_IND, 0) = 0;
END //

-- ---------------------------------------------------------------- comments, notes, answers, customer

-- Adds a comment; returns its ID (INT).
DROP PROCEDURE IF EXISTS SaveComment //
CREATE PROCEDURE SaveComment(IN refID INT, IN refType VARCHAR(1), IN commentType VARCHAR(10), IN dateTime DATETIME, IN text TEXT)
BEGIN
  DECLARE v_id INT;
  CALL NextID('COMMENT', v_id);
  INSERT INTO COMMENT (ID, INDV_ORG_ID, INDV_ORG_TYP_CD, COMMENT_TYP_CD, DATETIME, TEXT)
  VALUES (v_id, refID, refType, commentType, COALESCE(dateTime, NOW()), text);
  SELECT v_id AS ID;
END //

-- Removes the comments of a type of a record (every type when commentType is NULL or '').
DROP PROCEDURE IF EXISTS DeleteComment //
CREATE PROCEDURE DeleteComment(IN refID INT, IN refType VARCHAR(1), IN commentType VARCHAR(10))
BEGIN
  DELETE c FROM COMMENT c
  WHERE c.INDV_ORG_ID = refID AND c.INDV_ORG_TYP_CD = refType
    AND (commentType IS NULL OR commentType = '' OR c.COMMENT_TYP_CD = commentType);
END //

-- The note of a record (one per record): replaces its text or adds it; returns the note's ID (INT).
DROP PROCEDURE IF EXISTS SaveNote //
CREATE PROCEDURE SaveNote(IN refID INT, IN refType VARCHAR(1), IN text TEXT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MIN(n.ID) INTO v_id FROM NOTE n WHERE n.INDV_ORG_ID = refID AND n.INDV_ORG_TYP_CD = refType;
  IF v_id IS NULL THEN
    CALL NextID('NOTE', v_id);
    INSERT INTO NOTE (ID, INDV_ORG_ID, INDV_ORG_TYP_CD, TEXT, DATETIME) VALUES (v_id, refID, refType, text, NOW());
  ELSE
    UPDATE NOTE n SET n.TEXT = text, n.DATETIME = NOW() WHERE n.ID = v_id;
    DELETE n FROM NOTE n WHERE n.INDV_ORG_ID = refID AND n.INDV_ORG_TYP_CD = refType AND n.ID <> v_id;
  END IF;
  SELECT v_id AS ID;
END //

DROP PROCEDURE IF EXISTS DeleteNote //
CREATE PROCEDURE DeleteNote(IN refID INT, IN refType VARCHAR(1))
BEGIN
  DELETE n FROM NOTE n WHERE n.INDV_ORG_ID = refID AND n.INDV_ORG_TYP_CD = refType;
END //

-- The answer of a record to a marketing question, in place of the one it had.
DROP PROCEDURE IF EXISTS SaveAnswer //
CREATE PROCEDURE SaveAnswer(IN refID INT, IN refType VARCHAR(1), IN questionID INT, IN text TEXT)
BEGIN
  REPLACE INTO ANSWER (INDV_ORG_ID, INDV_ORG_TYP_CD, QUESTION_ID, TEXT) VALUES (refID, refType, questionID, text);
END //

-- The customer's row; no row when there is no such customer.
DROP PROCEDURE IF EXISTS GetCustomer //
CREATE PROCEDURE GetCustomer(IN custID INT)
BEGIN
  SELECT c.ID, c.NAME, c.STORE_ID, c.HOUSE_ACCOUNT_IND, c.HOUSE_BALANCE_AMT, c.SALE_COUNT, c.SALE_TOTAL_AMT, c.LAST_SALE_DATE
  FROM CUSTOMER c WHERE c.ID = custID;
END //

-- ---------------------------------------------------------------- tickets, recipients, items, wire-out

-- Inserts or updates a ticket by ID.
DROP PROCEDURE IF EXISTS TicketInsertUpdate //
CREATE PROCEDURE TicketInsertUpdate(
  IN ticketID INT, IN saleID INT, IN custID INT, IN recipientID INT, IN storeID INT, IN position INT,
  IN deliveryTypID INT, IN deliveryZoneID INT, IN delivDate DATETIME, IN delivStatusID INT, IN occasionID INT,
  IN cardText VARCHAR(1000), IN specialInstr VARCHAR(1000), IN deliveryDateInstr VARCHAR(500),
  IN ticketAmt DECIMAL(19,4), IN taxAmt DECIMAL(19,4), IN tax1Amt DECIMAL(19,4), IN tax2Amt DECIMAL(19,4),
  IN designerID INT, IN phonedInInd SMALLINT)
BEGIN
  IF EXISTS (SELECT 1 FROM TICKET t WHERE t.ID = ticketID) THEN
    UPDATE TICKET t SET
      t.SALE_ID = saleID, t.CUST_ID = custID, t.RECIPIENT_ID = recipientID, t.STORE_ID = storeID, t.POSITION = position,
      t.DELIVERY_TYP_ID = deliveryTypID, t.DELIVERY_ZONE_ID = deliveryZoneID, t.DELIV_DATE = delivDate,
      t.DELIV_STATUS_ID = delivStatusID, t.OCCASION_ID = occasionID, t.CARD_TEXT = cardText,
      t.SPECIAL_INSTR = specialInstr, t.DELIVERY_DATE_INSTR = deliveryDateInstr, t.TICKET_AMT = ticketAmt,
      t.TAX_AMT = taxAmt, t.TAX_1_AMT = tax1Amt, t.TAX_2_AMT = tax2Amt, t.DESIGNER_ID = designerID,
      t.PHONED_IN_IND = phonedInInd, t.DELETED_IND = 0
    WHERE t.ID = ticketID;
  ELSE
    INSERT INTO TICKET (ID, SALE_ID, CUST_ID, RECIPIENT_ID, STORE_ID, POSITION, DELIVERY_TYP_ID, DELIVERY_ZONE_ID,
      DELIV_DATE, DELIV_STATUS_ID, OCCASION_ID, CARD_TEXT, SPECIAL_INSTR, DELIVERY_DATE_INSTR, TICKET_AMT, TAX_AMT,
      TAX_1_AMT, TAX_2_AMT, DESIGNER_ID, PHONED_IN_IND, DELETED_IND, INVOICE_PRINT_IND, DELIV_CONFIRMED_IND)
    VALUES (ticketID, saleID, custID, recipientID, storeID, position, deliveryTypID, deliveryZoneID,
      delivDate, COALESCE(delivStatusID, 1), occasionID, cardText, specialInstr, deliveryDateInstr, ticketAmt, taxAmt,
      tax1Amt, tax2Amt, designerID, phonedInInd, 0, 1, 0);
  END IF;
  SELECT ticketID AS ID;
END //

-- Inserts or updates a recipient by ID.
DROP PROCEDURE IF EXISTS RecipientInsertUpdate //
CREATE PROCEDURE RecipientInsertUpdate(
  IN recipientID INT, IN name VARCHAR(100), IN firmName VARCHAR(100), IN address VARCHAR(200), IN city VARCHAR(100),
  IN stateProv VARCHAR(50), IN postalCode VARCHAR(20), IN country VARCHAR(50), IN phone VARCHAR(30),
  IN latitude DECIMAL(12,8), IN longitude DECIMAL(12,8), IN verifiedInd SMALLINT)
BEGIN
  IF EXISTS (SELECT 1 FROM RECIPIENT r WHERE r.ID = recipientID) THEN
    UPDATE RECIPIENT r SET r.NAME = name, r.FIRM_NAME = firmName, r.ADDRESS = address, r.CITY = city,
      r.STATE_PROV = stateProv, r.POSTAL_CODE = postalCode, r.COUNTRY = country, r.PHONE = phone,
      r.LATITUDE = latitude, r.LONGITUDE = longitude, r.VERIFIED_IND = verifiedInd
    WHERE r.ID = recipientID;
  ELSE
    INSERT INTO RECIPIENT (ID, NAME, FIRM_NAME, ADDRESS, CITY, STATE_PROV, POSTAL_CODE, COUNTRY, PHONE, LATITUDE, LONGITUDE, VERIFIED_IND)
    VALUES (recipientID, name, firmName, address, city, stateProv, postalCode, country, phone, latitude, longitude, verifiedInd);
  END IF;
  SELECT recipientID AS ID;
END //

-- Inserts or updates an item by ID (a saved item is not deleted).
DROP PROCEDURE IF EXISTS ItemInsertUpdate //
CREATE PROCEDURE ItemInsertUpdate(
  IN itemID INT, IN itemNumber INT, IN ticketID INT, IN itemExtRef INT, IN quantity INT, IN description VARCHAR(500),
  IN lineItemAmt DECIMAL(19,4), IN taxCodeID INT, IN designerID INT, IN discountAmt DECIMAL(19,4), IN designDate DATETIME,
  IN designDuration INT, IN creditSaleID INT, IN allocated SMALLINT, IN displayable SMALLINT, IN itemTyp VARCHAR(10),
  IN enteredDiscount VARCHAR(50), IN basePrice DECIMAL(19,4), IN zoneID INT, IN tax1Amt DECIMAL(19,4),
  IN tax2Amt DECIMAL(19,4), IN updateInd INT)
BEGIN
  IF EXISTS (SELECT 1 FROM ITEM i WHERE i.ID = itemID) THEN
    UPDATE ITEM i SET i.ITEM_NUMBER = itemNumber, i.TICKET_ID = ticketID, i.ITEM_EXT_REF = itemExtRef,
      i.QUANTITY = quantity, i.DESCRIPTION = description, i.LINE_ITEM_AMT = lineItemAmt, i.TAX_CODE_ID = taxCodeID,
      i.DESIGNER_ID = designerID, i.DISCOUNT_AMT = discountAmt, i.DESIGN_DATE = designDate,
      i.DESIGN_DURATION = designDuration, i.CREDIT_SALE_ID = creditSaleID, i.ALLOCATED = allocated,
      i.DISPLAYABLE = displayable, i.ITEM_TYP = itemTyp, i.ENTERED_DISCOUNT = enteredDiscount,
      i.BASE_PRICE = basePrice, i.ZONE_ID = zoneID, i.TAX_1_AMT = tax1Amt, i.TAX_2_AMT = tax2Amt, i.DELETED_IND = 0
    WHERE i.ID = itemID;
  ELSE
    INSERT INTO ITEM (ID, ITEM_NUMBER, TICKET_ID, ITEM_EXT_REF, QUANTITY, DESCRIPTION, LINE_ITEM_AMT, TAX_CODE_ID,
      DESIGNER_ID, DISCOUNT_AMT, DESIGN_DATE, DESIGN_DURATION, CREDIT_SALE_ID, ALLOCATED, DISPLAYABLE, ITEM_TYP,
      ENTERED_DISCOUNT, BASE_PRICE, ZONE_ID, TAX_1_AMT, TAX_2_AMT, DELETED_IND)
    VALUES (itemID, itemNumber, ticketID, itemExtRef, quantity, description, lineItemAmt, taxCodeID,
      designerID, discountAmt, designDate, designDuration, creditSaleID, allocated, displayable, itemTyp,
      enteredDiscount, basePrice, zoneID, tax1Amt, tax2Amt, 0);
  END IF;
  SELECT itemID AS ID;
END //

-- The ID of the item with that number on the ticket, 0 when none (INT).
DROP PROCEDURE IF EXISTS GetItemID //
CREATE PROCEDURE GetItemID(IN ticketID INT, IN itemNum INT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MAX(i.ID) INTO v_id FROM ITEM i WHERE i.TICKET_ID = ticketID AND i.ITEM_NUMBER = itemNum;
  SET v_id = COALESCE(v_id, 0);
  SELECT v_id AS ID;
END //

-- Inserts or updates the wire-out information of a ticket (key TICKET_ID). For wire service 1 the last two
-- characters of the sending florist are its suffix (MEMBER_NUMBER + MEMBER_SUFFIX).
DROP PROCEDURE IF EXISTS WireTicketInsertUpdate //
CREATE PROCEDURE WireTicketInsertUpdate(
  IN ticketID INT, IN wireServiceID SMALLINT, IN fillingFlorist VARCHAR(50), IN storeOrderRouteID INT,
  IN autoForwarding SMALLINT, IN firstProductID INT, IN firstProductDesc VARCHAR(500), IN secondProductID INT,
  IN secondProductDesc VARCHAR(500), IN price DECIMAL(19,4), IN phonedIN SMALLINT, IN sendingFlorist VARCHAR(50),
  IN empID INT, IN priorityCode VARCHAR(20), IN wireExchangeRate DECIMAL(19,6), IN floristInfo VARCHAR(500),
  IN floristContact VARCHAR(200))
BEGIN
  DECLARE v_member VARCHAR(50);
  DECLARE v_suffix VARCHAR(20);
  SET v_member = TRIM(sendingFlorist);
  SET v_suffix = NULL;
  IF wireServiceID = 1 AND CHAR_LENGTH(v_member) > 2 THEN
    SET v_suffix = RIGHT(v_member, 2);
    SET v_member = LEFT(v_member, CHAR_LENGTH(v_member) - 2);
  END IF;
  REPLACE INTO WIRE_TICKET (TICKET_ID, WIRE_SERVICE_ID, SENDING_FLORIST, MEMBER_NUMBER, MEMBER_SUFFIX, FILLING_FLORIST,
    STORE_ORDER_ROUTING_ID, AUTO_FORWARDING, FIRST_PRODUCT_ID, FIRST_PRODUCT_DESC, SECOND_PRODUCT_ID, SECOND_PRODUCT_DESC,
    PRICE, WIRE_EXCHANGE_RATE, PHONED_IN, PRIORITY_CODE, FLORIST_INFO, FLORIST_CONTACT, EMP_ID)
  VALUES (ticketID, wireServiceID, sendingFlorist, v_member, v_suffix, fillingFlorist,
    storeOrderRouteID, autoForwarding, firstProductID, firstProductDesc, secondProductID, secondProductDesc,
    price, wireExchangeRate, phonedIN, priorityCode, floristInfo, floristContact, empID);
  SELECT ticketID AS TICKET_ID;
END //

-- The store order routing of a sending florist (and prefix) for a wire service, 0 when none (INT).
DROP PROCEDURE IF EXISTS GetStoreOrderRoutingID //
CREATE PROCEDURE GetStoreOrderRoutingID(IN sendingFlorist VARCHAR(50), IN sendingPrefix VARCHAR(20), IN wireServiceID INT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MIN(r.ID) INTO v_id FROM STORE_ORDER_ROUTING r
  WHERE r.SENDING_FLORIST = TRIM(sendingFlorist)
    AND COALESCE(r.SENDING_PREFIX, '') = COALESCE(TRIM(sendingPrefix), '')
    AND r.WIRE_SERVICE_ID = wireServiceID;
  SET v_id = COALESCE(v_id, 0);
  SELECT v_id AS ID;
END //

-- The product with that product code (any wire service), prodID when there is none (INT).
DROP PROCEDURE IF EXISTS GetProductID //
CREATE PROCEDURE GetProductID(IN prodID INT, IN productCode VARCHAR(50))
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MIN(pc.PRODUCT_ID) INTO v_id FROM PRODUCT_CODE pc WHERE pc.PRODUCT_CODE = productCode;
  SET v_id = COALESCE(v_id, prodID, 0);
  SELECT v_id AS PRODUCT_ID;
END //

-- Inserts or updates a phoned-in order (REC_MSG_PENDING) by ID; returns the ID (INT).
DROP PROCEDURE IF EXISTS SavePhonedInOrder //
CREATE PROCEDURE SavePhonedInOrder(
  IN ID INT, IN req_delivery_date DATETIME, IN recipient_name VARCHAR(100), IN occation_id INT,
  IN order_price_amt DECIMAL(19,4), IN sending_indv_org_id VARCHAR(50), IN receiving_indv_org_id VARCHAR(50),
  IN emp_id INT, IN store_id INT, IN relisted_order_ind INT, IN ticket_id INT, IN wire_exchange_rate DECIMAL(19,6),
  IN wire_service_ID INT, IN florist_contact VARCHAR(200), IN first_choice_product_id INT,
  IN first_choice_product_comment VARCHAR(500), IN card_message VARCHAR(1000), IN spec_inst VARCHAR(1000),
  IN del_date_inst VARCHAR(500), IN florist_info VARCHAR(500))
BEGIN
  DECLARE v_id INT;
  SET v_id = ID;
  IF v_id IS NULL OR v_id <= 0 THEN
    CALL NextID('REC_MSG_PENDING', v_id);
  END IF;
  IF EXISTS (SELECT 1 FROM REC_MSG_PENDING r WHERE r.ID = v_id) THEN
    UPDATE REC_MSG_PENDING r SET r.REQ_DELIVERY_DATE = req_delivery_date, r.RECIPIENT_NAME = recipient_name,
      r.OCCASION_ID = occation_id, r.ORDER_PRICE_AMT = order_price_amt, r.SENDING_INDV_ORG_ID = sending_indv_org_id,
      r.RECEIVING_INDV_ORG_ID = receiving_indv_org_id, r.EMP_ID = emp_id, r.STORE_ID = store_id,
      r.RELISTED_ORDER_IND = relisted_order_ind, r.TICKET_ID = ticket_id, r.WIRE_EXCHANGE_RATE = wire_exchange_rate,
      r.WIRE_SERVICE_ID = wire_service_ID, r.FLORIST_CONTACT = florist_contact,
      r.FIRST_CHOICE_PRODUCT_ID = first_choice_product_id, r.FIRST_CHOICE_PRODUCT_COMMENT = first_choice_product_comment,
      r.CARD_MESSAGE = card_message, r.SPEC_INST = spec_inst, r.DEL_DATE_INST = del_date_inst, r.FLORIST_INFO = florist_info
    WHERE r.ID = v_id;
  ELSE
    INSERT INTO REC_MSG_PENDING (ID, TICKET_ID, REQ_DELIVERY_DATE, RECIPIENT_NAME, OCCASION_ID, ORDER_PRICE_AMT,
      SENDING_INDV_ORG_ID, RECEIVING_INDV_ORG_ID, EMP_ID, STORE_ID, RELISTED_ORDER_IND, WIRE_EXCHANGE_RATE,
      WIRE_SERVICE_ID, FLORIST_CONTACT, FLORIST_INFO, FIRST_CHOICE_PRODUCT_ID, FIRST_CHOICE_PRODUCT_COMMENT,
      CARD_MESSAGE, SPEC_INST, DEL_DATE_INST)
    VALUES (v_id, ticket_id, req_delivery_date, recipient_name, occation_id, order_price_amt,
      sending_indv_org_id, receiving_indv_org_id, emp_id, store_id, relisted_order_ind, wire_exchange_rate,
      wire_service_ID, florist_contact, florist_info, first_choice_product_id, first_choice_product_comment,
      card_message, spec_inst, del_date_inst);
  END IF;
  SELECT v_id AS ID;
END //

-- ---------------------------------------------------------------- addresses and phones

-- The owner's address of a type: updated when it has one, added otherwise.
DROP PROCEDURE IF EXISTS AddressInsertUpdate //
CREATE PROCEDURE AddressInsertUpdate(
  IN addressTypID INT, IN indvOrgTypCD VARCHAR(1), IN indvOrgID INT, IN firmName VARCHAR(100), IN address VARCHAR(200),
  IN city VARCHAR(100), IN stateProv VARCHAR(50), IN postalCode VARCHAR(20), IN country VARCHAR(50),
  IN latitude DECIMAL(12,8), IN longitude DECIMAL(12,8), IN primaryInd SMALLINT, IN verifiedInd SMALLINT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MIN(a.ID) INTO v_id FROM ADDRESS a
  WHERE a.INDV_ORG_TYP_CD = indvOrgTypCD AND a.INDV_ORG_ID = indvOrgID AND a.ADDRESS_TYP_ID = addressTypID;
  IF v_id IS NULL THEN
    CALL NextID('ADDRESS', v_id);
    INSERT INTO ADDRESS (ID, INDV_ORG_ID, INDV_ORG_TYP_CD, ADDRESS_TYP_ID, ADDRESS, CITY, STATE_PROV, POSTAL_CODE,
      COUNTRY, FIRM_NAME, LATITUDE, LONGITUDE, PRIMARY_IND, VERIFIED_IND)
    VALUES (v_id, indvOrgID, indvOrgTypCD, addressTypID, address, city, stateProv, postalCode,
      country, firmName, latitude, longitude, primaryInd, verifiedInd);
  ELSE
    UPDATE ADDRESS a SET a.ADDRESS = address, a.CITY = city, a.STATE_PROV = stateProv, a.POSTAL_CODE = postalCode,
      a.COUNTRY = country, a.FIRM_NAME = firmName, a.LATITUDE = latitude, a.LONGITUDE = longitude,
      a.PRIMARY_IND = primaryInd, a.VERIFIED_IND = verifiedInd
    WHERE a.ID = v_id;
  END IF;
  SELECT v_id AS ID;
END //

-- The owner's phone of a type: updated when it has one, added otherwise.
DROP PROCEDURE IF EXISTS PhoneInsertUpdate //
CREATE PROCEDURE PhoneInsertUpdate(IN phoneTypID INT, IN indvOrgTypCD VARCHAR(1), IN indvOrgID INT, IN primaryInd SMALLINT, IN phoneNumber VARCHAR(30))
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MIN(p.ID) INTO v_id FROM PHONE p
  WHERE p.INDV_ORG_TYP_CD = indvOrgTypCD AND p.INDV_ORG_ID = indvOrgID AND p.PHONE_TYP_ID = phoneTypID;
  IF v_id IS NULL THEN
    CALL NextID('PHONE', v_id);
    INSERT INTO PHONE (ID, INDV_ORG_ID, INDV_ORG_TYP_CD, PHONE_TYP_ID, PHONE_NUMBER, PRIMARY_IND)
    VALUES (v_id, indvOrgID, indvOrgTypCD, phoneTypID, phoneNumber, primaryInd);
  ELSE
    UPDATE PHONE p SET p.PHONE_NUMBER = phoneNumber, p.PRIMARY_IND = primaryInd WHERE p.ID = v_id;
  END IF;
  SELECT v_id AS ID;
END //

-- ---------------------------------------------------------------- payments and credit cards

-- Inserts or updates a payment by ID. A gift card payment (type 6) keeps its card number (REFERENCE) in CARD_NBR.
DROP PROCEDURE IF EXISTS PaymentInsertUpdate //
CREATE PROCEDURE PaymentInsertUpdate(
  IN paymentID INT, IN saleID INT, IN itemNum INT, IN paymentTypID INT, IN amt DECIMAL(19,4), IN indvOrgID INT,
  IN reference VARCHAR(100), IN storeID INT, IN empID INT, IN approvalCode VARCHAR(50), IN updateInd INT)
BEGIN
  IF EXISTS (SELECT 1 FROM PAYMENT p WHERE p.ID = paymentID) THEN
    UPDATE PAYMENT p SET p.SALE_ID = saleID, p.ITEM_NUM = itemNum, p.PAYMENT_TYP_ID = paymentTypID, p.AMT = amt,
      p.INDV_ORG_ID = COALESCE(indvOrgID, p.INDV_ORG_ID), p.REFERENCE = reference,
      p.CARD_NBR = IF(paymentTypID = 6, reference, p.CARD_NBR), p.STORE_ID = storeID, p.EMP_ID = empID,
      p.APPROVAL_CODE = approvalCode, p.DELETED_IND = 0
    WHERE p.ID = paymentID;
  ELSE
    INSERT INTO PAYMENT (ID, SALE_ID, ITEM_NUM, PAYMENT_TYP_ID, AMT, INDV_ORG_ID, REFERENCE, CARD_NBR, STORE_ID, EMP_ID,
      APPROVAL_CODE, PROCESSED_IND, MSG_DATETIME, DELETED_IND)
    VALUES (paymentID, saleID, itemNum, paymentTypID, amt, indvOrgID, reference, IF(paymentTypID = 6, reference, NULL),
      storeID, empID, approvalCode, 0, NOW(), 0);
  END IF;
  SELECT paymentID AS ID;
END //

-- The ID of the sale's payment with that item number, 0 when none (INT).
DROP PROCEDURE IF EXISTS GetPaymentID //
CREATE PROCEDURE GetPaymentID(IN saleID INT, IN itemNum INT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SELECT MAX(p.ID) INTO v_id FROM PAYMENT p WHERE p.SALE_ID = saleID AND p.ITEM_NUM = itemNum;
  SET v_id = COALESCE(v_id, 0);
  SELECT v_id AS ID;
END //

-- Inserts (update 0, or no such card) or updates a credit card record (CREDIT_CARD_INFO).
DROP PROCEDURE IF EXISTS CreditCardPaymentInsertUpdate //
CREATE PROCEDURE CreditCardPaymentInsertUpdate(
  IN id INT, IN creditCardTypID INT, IN expirationDate DATETIME, IN settlementID INT, IN authNBR VARCHAR(50),
  IN creditCardNBR VARCHAR(50), IN chargeDate DATETIME, IN cardholderName VARCHAR(100), IN localDeliveryIND SMALLINT,
  IN chargeAMT DECIMAL(19,4), IN saleID INT, IN cardholderPresentIND SMALLINT, IN track1 VARCHAR(200),
  IN track2 VARCHAR(200), IN pinNumber VARCHAR(50), IN empID INT, IN actionCD VARCHAR(20), IN avsCD VARCHAR(20),
  IN actionCode VARCHAR(20), IN batchNBR SMALLINT, IN batchItemNBR SMALLINT, IN storeID INT,
  IN creditCardCenter VARCHAR(50), IN settlementActionCode VARCHAR(20), IN settlementActionVerb VARCHAR(50),
  IN settlementItem INT, IN state SMALLINT, IN transIdentifier VARCHAR(50), IN validationCode VARCHAR(50),
  IN authSourceCode VARCHAR(20), IN aci VARCHAR(20), IN creditCardNBRENC VARBINARY(256),
  IN expirationDateENC VARBINARY(256), IN track1ENC VARBINARY(512), IN track2ENC VARBINARY(512),
  IN clientTransactionID VARCHAR(100), IN ccapiTransactionID BIGINT, IN `update` BOOLEAN)
BEGIN
  DECLARE v_id INT;
  SET v_id = id;
  IF COALESCE(`update`, 0) <> 0 AND EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.ID = v_id) THEN
    UPDATE CREDIT_CARD_INFO c SET c.CREDIT_CARD_TYP_ID = creditCardTypID, c.EXPIRATION_DATE = expirationDate,
      c.SETTLEMENT_ID = settlementID, c.AUTH_NBR = authNBR, c.CREDIT_CARD_NBR = creditCardNBR, c.CHARGE_DATE = chargeDate,
      c.CARDHOLDER_NAME = cardholderName, c.LOCAL_DELIVERY_IND = localDeliveryIND, c.CHARGE_AMT = chargeAMT,
      c.SALE_ID = saleID, c.CARDHOLDER_PRESENT_IND = cardholderPresentIND, c.TRACK_1 = track1, c.TRACK_2 = track2,
      c.PIN_NUMBER = pinNumber, c.EMP_ID = empID, c.ACTION_CD = actionCD, c.AVS_CD = avsCD, c.ACTION_CODE = actionCode,
      c.BATCH_NBR = batchNBR, c.BATCH_ITEM_NBR = batchItemNBR, c.STORE_ID = storeID, c.CREDIT_CARD_CENTER = creditCardCenter,
      c.SETTLEMENT_ACTION_CODE = settlementActionCode, c.SETTLEMENT_ACTION_VERB = settlementActionVerb,
      c.SETTLEMENT_ITEM_NUM = settlementItem, c.STATE = state, c.TRANS_IDENTIFIER = transIdentifier,
      c.VALIDATION_CODE = validationCode, c.AUTH_SOURCE_CODE = authSourceCode, c.ACI = aci,
      c.CREDIT_CARD_NBR_ENC = creditCardNBRENC, c.EXPIRATION_DATE_ENC = expirationDateENC, c.TRACK_1_ENC = track1ENC,
      c.TRACK_2_ENC = track2ENC, c.CLIENT_TRANSACTION_ID = clientTransactionID, c.CCAPI_TRANSACTION_ID = ccapiTransactionID
    WHERE c.ID = v_id;
  ELSE
    REPLACE INTO CREDIT_CARD_INFO (ID, CREDIT_CARD_TYP_ID, EXPIRATION_DATE, SETTLEMENT_ID, AUTH_NBR, CREDIT_CARD_NBR,
      CHARGE_DATE, CARDHOLDER_NAME, LOCAL_DELIVERY_IND, CHARGE_AMT, SALE_ID, CARDHOLDER_PRESENT_IND, TRACK_1, TRACK_2,
      PIN_NUMBER, EMP_ID, ACTION_CD, AVS_CD, ACTION_CODE, BATCH_NBR, BATCH_ITEM_NBR, STORE_ID, CREDIT_CARD_CENTER,
      SETTLEMENT_ACTION_CODE, SETTLEMENT_ACTION_VERB, SETTLEMENT_ITEM_NUM, STATE, TRANS_IDENTIFIER, VALIDATION_CODE,
      AUTH_SOURCE_CODE, ACI, CREDIT_CARD_NBR_ENC, EXPIRATION_DATE_ENC, TRACK_1_ENC, TRACK_2_ENC, CLIENT_TRANSACTION_ID,
      CCAPI_TRANSACTION_ID, REVERSED_IND)
    VALUES (v_id, creditCardTypID, expirationDate, settlementID, authNBR, creditCardNBR,
      chargeDate, cardholderName, localDeliveryIND, chargeAMT, saleID, cardholderPresentIND, track1, track2,
      pinNumber, empID, actionCD, avsCD, actionCode, batchNBR, batchItemNBR, storeID, creditCardCenter,
      settlementActionCode, settlementActionVerb, settlementItem, COALESCE(state, 0), transIdentifier, validationCode,
      authSourceCode, aci, creditCardNBRENC, expirationDateENC, track1ENC, track2ENC, clientTransactionID,
      ccapiTransactionID, 0);
  END IF;
  SELECT v_id AS ID;
END //

-- The unsettled, unreversed credit cards of a sale lose their authorization (pending again, authorized anew).
DROP PROCEDURE IF EXISTS DeleteCCAuthForPayments //
CREATE PROCEDURE DeleteCCAuthForPayments(IN saleID INT)
BEGIN
  UPDATE CREDIT_CARD_INFO c SET c.STATE = 0, c.AUTH_NBR = NULL, c.ACTION_CD = NULL, c.ACTION_CODE = NULL, c.AVS_CD = NULL
  WHERE c.SALE_ID = saleID AND c.SETTLEMENT_ID IS NULL AND COALESCE(c.REVERSED_IND, 0) = 0;
END //

-- The sale's card authorizations are reversed.
DROP PROCEDURE IF EXISTS ReverseSaleCCAuth //
CREATE PROCEDURE ReverseSaleCCAuth(IN saleID INT)
BEGIN
  UPDATE CREDIT_CARD_INFO c SET c.REVERSED_IND = 1 WHERE c.SALE_ID = saleID;
END //

-- 0 no credit cards, 1 all approved, 2 some pending, 3 some declined (INT); the cards of the sale's credit card payments.
DROP PROCEDURE IF EXISTS GetSaleCCStatus //
CREATE PROCEDURE GetSaleCCStatus(IN saleID INT)
BEGIN
  DECLARE v_cards INT DEFAULT 0;
  DECLARE v_declined INT DEFAULT 0;
  DECLARE v_pending INT DEFAULT 0;
  DECLARE v_status INT DEFAULT 0;
  SELECT COUNT(*), COALESCE(SUM(c.STATE = 2 OR c.ACTION_CD = 'DECLINED'), 0),
         COALESCE(SUM(COALESCE(c.STATE, 0) = 0 AND COALESCE(c.ACTION_CD, '') <> 'DECLINED'), 0)
    INTO v_cards, v_declined, v_pending
  FROM PAYMENT p JOIN CREDIT_CARD_INFO c ON c.ID = p.INDV_ORG_ID
  WHERE p.SALE_ID = saleID AND p.PAYMENT_TYP_ID = 2 AND COALESCE(p.DELETED_IND, 0) = 0
    AND COALESCE(c.REVERSED_IND, 0) = 0;
  SET v_status = CASE WHEN v_cards = 0 THEN 0 WHEN v_declined > 0 THEN 3 WHEN v_pending > 0 THEN 2 ELSE 1 END;
  SELECT v_status AS CC_STATUS;
END //

-- Whether a declined credit card has been tried for the sale (BOOLEAN).
DROP PROCEDURE IF EXISTS HasDeclinedCreditCards //
CREATE PROCEDURE HasDeclinedCreditCards(IN saleID INT)
BEGIN
  DECLARE v_declined BOOLEAN DEFAULT FALSE;
  SET v_declined = EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.SALE_ID = saleID AND (c.STATE = 2 OR c.ACTION_CD = 'DECLINED'));
  SELECT v_declined AS HAS_DECLINED;
END //

-- Approved cards without a settlement batch get the next batch number and item numbers in it.
DROP PROCEDURE IF EXISTS CCAPISetSettlementBatchInfo //
CREATE PROCEDURE CCAPISetSettlementBatchInfo()
BEGIN
  DECLARE v_batch INT;
  IF EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.STATE = 1 AND COALESCE(c.REVERSED_IND, 0) = 0
             AND COALESCE(c.BATCH_NBR, 0) = 0) THEN
    SELECT COALESCE(MAX(c.BATCH_NBR), 0) + 1 INTO v_batch FROM CREDIT_CARD_INFO c;
    SET @ccapi_item = 0;
    UPDATE CREDIT_CARD_INFO c SET c.BATCH_NBR = v_batch, c.BATCH_ITEM_NBR = (@ccapi_item := @ccapi_item + 1)
    WHERE c.STATE = 1 AND COALESCE(c.REVERSED_IND, 0) = 0 AND COALESCE(c.BATCH_NBR, 0) = 0
    ORDER BY c.ID;
  END IF;
END //

-- A debit card payment records its approval code; TRUE when the payment exists (BOOLEAN).
DROP PROCEDURE IF EXISTS GetSaveDebitCardResp //
CREATE PROCEDURE GetSaveDebitCardResp(IN ID INT, IN approvalCode VARCHAR(50))
BEGIN
  DECLARE v_ok BOOLEAN DEFAULT FALSE;
  DECLARE v_id INT;
  SET v_id = ID;
  SET v_ok = EXISTS (SELECT 1 FROM PAYMENT p WHERE p.ID = v_id AND p.PAYMENT_TYP_ID = 5);
  UPDATE PAYMENT p SET p.APPROVAL_CODE = approvalCode, p.PROCESSED_IND = 1 WHERE p.ID = v_id AND p.PAYMENT_TYP_ID = 5;
  SELECT v_ok AS UPDATED;
END //

-- ---------------------------------------------------------------- gift cards

-- A gift card response: the payment (ID, itemNum) records the code, and the sale's gift card items with that card
-- number (or, without a number, that item number) are activated (GIFT_CARD_STATUS). TRUE when the payment exists.
DROP PROCEDURE IF EXISTS SaveGiftCardResponse //
CREATE PROCEDURE SaveGiftCardResponse(IN ID INT, IN itemNum INT, IN approvalCode VARCHAR(50))
BEGIN
  DECLARE v_ok BOOLEAN DEFAULT FALSE;
  DECLARE v_id INT;
  DECLARE v_sale INT;
  DECLARE v_card VARCHAR(50);
  SET v_id = ID;
  SELECT MIN(p.SALE_ID), MIN(p.CARD_NBR) INTO v_sale, v_card
  FROM PAYMENT p WHERE p.ID = v_id AND (itemNum IS NULL OR p.ITEM_NUM = itemNum);
  IF v_sale IS NOT NULL THEN
    SET v_ok = TRUE;
    UPDATE PAYMENT p SET p.APPROVAL_CODE = approvalCode, p.PROCESSED_IND = 1
    WHERE p.ID = v_id AND (itemNum IS NULL OR p.ITEM_NUM = itemNum);
    UPDATE ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID
      SET i.GIFT_CARD_STATUS = COALESCE(NULLIF(approvalCode, ''), 'A'),
          i.GIFT_CARD_NUMBER = COALESCE(i.GIFT_CARD_NUMBER, v_card)
    WHERE t.SALE_ID = v_sale AND i.ITEM_TYP = 'G' AND i.GIFT_CARD_STATUS IS NULL
      AND (i.GIFT_CARD_NUMBER = v_card OR (i.GIFT_CARD_NUMBER IS NULL AND i.ITEM_NUMBER = itemNum));
  END IF;
  SELECT v_ok AS UPDATED;
END //

-- Gift card items (ITEM_TYP 'G') of the sale not yet activated (GiftCardsDataset.GetGiftCardInfo).
DROP PROCEDURE IF EXISTS GetGiftCardInfo //
CREATE PROCEDURE GetGiftCardInfo(IN saleID INT)
BEGIN
  SELECT i.ID, t.SALE_ID, i.ITEM_NUMBER AS ITEM_NUM,
         COALESCE(i.GIFT_CARD_NUMBER, CAST(i.ITEM_EXT_REF AS CHAR)) AS GIFT_CARD_NUMBER,
         CAST(COALESCE(i.LINE_ITEM_AMT, 0) - COALESCE(i.DISCOUNT_AMT, 0) AS DECIMAL(19,4)) AS AMT,
         t.STORE_ID
  FROM ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID
  WHERE t.SALE_ID = saleID AND i.ITEM_TYP = 'G' AND COALESCE(i.DELETED_IND, 0) = 0
    AND COALESCE(t.DELETED_IND, 0) = 0 AND i.GIFT_CARD_STATUS IS NULL
  ORDER BY t.POSITION, i.ITEM_NUMBER;
END //

-- Number of gift card items of the sale not yet activated (INT).
DROP PROCEDURE IF EXISTS CheckForPendingGiftCards //
CREATE PROCEDURE CheckForPendingGiftCards(IN saleID INT)
BEGIN
  DECLARE v_count INT DEFAULT 0;
  SELECT COUNT(*) INTO v_count
  FROM ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID
  WHERE t.SALE_ID = saleID AND i.ITEM_TYP = 'G' AND COALESCE(i.DELETED_IND, 0) = 0
    AND COALESCE(t.DELETED_IND, 0) = 0 AND i.GIFT_CARD_STATUS IS NULL;
  SELECT v_count AS PENDING_COUNT;
END //

-- The gift card items of a ticket get the designer (they need no design).
DROP PROCEDURE IF EXISTS MarkGiftCardsAsDesigned //
CREATE PROCEDURE MarkGiftCardsAsDesigned(IN ticketID INT, IN designerID INT)
BEGIN
  UPDATE ITEM i SET i.DESIGNER_ID = designerID, i.DESIGN_DATE = COALESCE(i.DESIGN_DATE, NOW())
  WHERE i.TICKET_ID = ticketID AND i.ITEM_TYP = 'G' AND COALESCE(i.DELETED_IND, 0) = 0;
END //

-- The gift card items of a sale lose their designer.
DROP PROCEDURE IF EXISTS RemoveGiftCardDesignerIDs //
CREATE PROCEDURE RemoveGiftCardDesignerIDs(IN saleID INT)
BEGIN
  UPDATE ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID SET i.DESIGNER_ID = NULL, i.DESIGN_DATE = NULL
  WHERE t.SALE_ID = saleID AND i.ITEM_TYP = 'G';
END //

-- ---------------------------------------------------------------- totals and closing

-- Each ticket of the sale: TICKET_AMT = sum of LINE_ITEM_AMT - DISCOUNT_AMT, TAX_1_AMT / TAX_2_AMT = sums of the
-- item taxes, TAX_AMT = TAX_1_AMT + TAX_2_AMT, over its non-deleted items.
DROP PROCEDURE IF EXISTS TotalTickets //
CREATE PROCEDURE TotalTickets(IN saleID INT)
BEGIN
  UPDATE TICKET t
  LEFT JOIN (SELECT i.TICKET_ID,
                    SUM(COALESCE(i.LINE_ITEM_AMT, 0) - COALESCE(i.DISCOUNT_AMT, 0)) AS AMT,
                    SUM(COALESCE(i.TAX_1_AMT, 0)) AS TAX1,
                    SUM(COALESCE(i.TAX_2_AMT, 0)) AS TAX2
             FROM ITEM i JOIN TICKET t2 ON t2.ID = i.TICKET_ID
             WHERE t2.SALE_ID = saleID AND COALESCE(i.DELETED_IND, 0) = 0
             GROUP BY i.TICKET_ID) x ON x.TICKET_ID = t.ID
  SET t.TICKET_AMT = COALESCE(x.AMT, 0), t.TAX_1_AMT = COALESCE(x.TAX1, 0), t.TAX_2_AMT = COALESCE(x.TAX2, 0),
      t.TAX_AMT = COALESCE(x.TAX1, 0) + COALESCE(x.TAX2, 0)
  WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0;
END //

-- The sale's SALE_AMT, TAX_AMT, TAX_1_AMT, TAX_2_AMT = sums over its non-deleted tickets (SALE_AMT excludes tax;
-- the amount due is SALE_AMT + TAX_AMT). Payment sales (types 8, 9) are left alone: TotalPaymentTicket totals them.
DROP PROCEDURE IF EXISTS TotalSale //
CREATE PROCEDURE TotalSale(IN saleID INT)
BEGIN
  UPDATE SALE s
  LEFT JOIN (SELECT t.SALE_ID, SUM(COALESCE(t.TICKET_AMT, 0)) AS AMT, SUM(COALESCE(t.TAX_AMT, 0)) AS TAX,
                    SUM(COALESCE(t.TAX_1_AMT, 0)) AS TAX1, SUM(COALESCE(t.TAX_2_AMT, 0)) AS TAX2
             FROM TICKET t WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0
             GROUP BY t.SALE_ID) x ON x.SALE_ID = s.ID
  SET s.SALE_AMT = COALESCE(x.AMT, 0), s.TAX_AMT = COALESCE(x.TAX, 0),
      s.TAX_1_AMT = COALESCE(x.TAX1, 0), s.TAX_2_AMT = COALESCE(x.TAX2, 0)
  WHERE s.ID = saleID AND COALESCE(s.SALE_TYP_ID, 0) NOT IN (8, 9);
END //

-- A payment sale (house account or credit card payment): its total is the sum of its payments, no tax.
DROP PROCEDURE IF EXISTS TotalPaymentTicket //
CREATE PROCEDURE TotalPaymentTicket(IN saleID INT)
BEGIN
  DECLARE v_amt DECIMAL(19,4);
  SELECT COALESCE(SUM(p.AMT), 0) INTO v_amt FROM PAYMENT p WHERE p.SALE_ID = saleID AND COALESCE(p.DELETED_IND, 0) = 0;
  UPDATE SALE s SET s.SALE_AMT = v_amt, s.TAX_AMT = 0, s.TAX_1_AMT = 0, s.TAX_2_AMT = 0 WHERE s.ID = saleID;
END //

-- HOUSE_CREDIT_IND 1 when the sale has a house account payment, 0 otherwise.
DROP PROCEDURE IF EXISTS UpdateSaleHouseCreditInd //
CREATE PROCEDURE UpdateSaleHouseCreditInd(IN saleID INT)
BEGIN
  UPDATE SALE s SET s.HOUSE_CREDIT_IND =
    IF(EXISTS (SELECT 1 FROM PAYMENT p WHERE p.SALE_ID = saleID AND p.PAYMENT_TYP_ID = 3 AND COALESCE(p.DELETED_IND, 0) = 0), 1, 0)
  WHERE s.ID = saleID;
END //

-- A sale without enough payment whose customer has a house account (HOUSE_ACCOUNT_IND 1) gets a house account
-- payment (type 3) for the balance due (SALE_AMT + TAX_AMT, totaled from the tickets, minus its payments).
DROP PROCEDURE IF EXISTS CreateFakeHouseAcctPymt //
CREATE PROCEDURE CreateFakeHouseAcctPymt(IN saleID INT)
BEGIN
  DECLARE v_due DECIMAL(19,4) DEFAULT 0;
  DECLARE v_paid DECIMAL(19,4) DEFAULT 0;
  DECLARE v_house SMALLINT DEFAULT 0;
  DECLARE v_item INT DEFAULT 0;
  DECLARE v_id INT;
  CALL TotalTickets(saleID);
  CALL TotalSale(saleID);
  SELECT COALESCE(s.SALE_AMT, 0) + COALESCE(s.TAX_AMT, 0), COALESCE(c.HOUSE_ACCOUNT_IND, 0)
    INTO v_due, v_house
  FROM SALE s LEFT JOIN CUSTOMER c ON c.ID = s.CUST_ID WHERE s.ID = saleID;
  SELECT COALESCE(SUM(p.AMT), 0), COALESCE(MAX(p.ITEM_NUM), 0) INTO v_paid, v_item
  FROM PAYMENT p WHERE p.SALE_ID = saleID AND COALESCE(p.DELETED_IND, 0) = 0;
  IF v_house = 1 AND v_due - v_paid > 0 THEN
    CALL NextID('PAYMENT', v_id);
    INSERT INTO PAYMENT (ID, SALE_ID, ITEM_NUM, PAYMENT_TYP_ID, AMT, REFERENCE, STORE_ID, EMP_ID, PROCESSED_IND, MSG_DATETIME, DELETED_IND)
    SELECT v_id, s.ID, v_item + 1, 3, v_due - v_paid, 'HOUSE ACCOUNT', s.STORE_ID, s.CLERK_ID, 0, NOW(), 0
    FROM SALE s WHERE s.ID = saleID;
  END IF;
END //

-- 0 (CloseSaleError.NONE) or the CloseSaleError of the first problem found (INT).
DROP PROCEDURE IF EXISTS VerifySale //
CREATE PROCEDURE VerifySale(IN saleID INT)
BEGIN
  DECLARE v_err INT DEFAULT 0;
  DECLARE v_clerk INT;
  DECLARE v_cust INT;
  DECLARE v_typ INT;
  DECLARE v_amt DECIMAL(19,4);
  DECLARE v_tax DECIMAL(19,4);
  DECLARE v_tickets_amt DECIMAL(19,4);
  DECLARE v_paid DECIMAL(19,4);
  DECLARE v_found INT DEFAULT 0;

  SELECT COUNT(*), MIN(s.CLERK_ID), MIN(s.CUST_ID), MIN(s.SALE_TYP_ID), MIN(COALESCE(s.SALE_AMT, 0)), MIN(COALESCE(s.TAX_AMT, 0))
    INTO v_found, v_clerk, v_cust, v_typ, v_amt, v_tax
  FROM SALE s WHERE s.ID = saleID;

  IF v_found = 0 THEN
    SET v_err = 14;
  ELSEIF v_clerk IS NULL THEN
    SET v_err = 16;
  ELSEIF v_cust IS NULL AND COALESCE(v_typ, 0) NOT IN (5, 6, 11) THEN
    SET v_err = 15;
  ELSEIF NOT EXISTS (SELECT 1 FROM TICKET t WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0) THEN
    SET v_err = 14;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t LEFT JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND r.ID IS NULL) THEN
    SET v_err = 7;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND COALESCE(TRIM(r.ADDRESS), '') = '') THEN
    SET v_err = 4;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND (COALESCE(TRIM(r.CITY), '') = '' OR COALESCE(TRIM(r.STATE_PROV), '') = '')) THEN
    SET v_err = 5;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND COALESCE(TRIM(r.POSTAL_CODE), '') = '') THEN
    SET v_err = 8;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t JOIN RECIPIENT r ON r.ID = t.RECIPIENT_ID
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND COALESCE(TRIM(r.PHONE), '') = '') THEN
    SET v_err = 6;
  ELSEIF EXISTS (SELECT 1 FROM TICKET t
                 WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0 AND t.DELIVERY_TYP_ID IN (2, 4)
                   AND t.DELIV_DATE IS NULL) THEN
    SET v_err = 3;
  END IF;

  IF v_err = 0 THEN
    SELECT COALESCE(SUM(t.TICKET_AMT), 0) INTO v_tickets_amt
    FROM TICKET t WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0;
    SELECT COALESCE(SUM(p.AMT), 0) INTO v_paid
    FROM PAYMENT p WHERE p.SALE_ID = saleID AND COALESCE(p.DELETED_IND, 0) = 0;
    IF ABS(v_amt - v_tickets_amt) >= 0.005 THEN
      SET v_err = 1;
    ELSEIF ABS(v_amt + v_tax - v_paid) >= 0.005 THEN
      SET v_err = 12;
    ELSEIF EXISTS (SELECT 1 FROM PAYMENT p LEFT JOIN CREDIT_CARD_INFO c ON c.ID = p.INDV_ORG_ID
                   WHERE p.SALE_ID = saleID AND p.PAYMENT_TYP_ID = 2 AND COALESCE(p.DELETED_IND, 0) = 0
                     AND c.ID IS NULL) THEN
      SET v_err = 21;
    END IF;
  END IF;
  SELECT v_err AS ERROR_CODE;
END //

-- ---------------------------------------------------------------- completing

-- Completes a sale (SALE_STATUS_ID 2) and returns its SaveSaleResp.SaleStatus (INT): 5 wired out (a DELIVERY_TYP_ID 4
-- ticket or a WIRE_TICKET row), 4 / 6 gift card items with / without an approved credit card, 3 zero amount with an
-- occasion, 2 zero amount, 1 normal; -1 when the sale is missing or canceled.
DROP PROCEDURE IF EXISTS ProcessCompleteSale //
CREATE PROCEDURE ProcessCompleteSale(IN saleID INT)
BEGIN
  DECLARE v_result INT DEFAULT -1;
  DECLARE v_found INT DEFAULT 0;
  DECLARE v_status INT;
  DECLARE v_total DECIMAL(19,4);

  SELECT COUNT(*), MIN(s.SALE_STATUS_ID), MIN(COALESCE(s.SALE_AMT, 0) + COALESCE(s.TAX_AMT, 0))
    INTO v_found, v_status, v_total
  FROM SALE s WHERE s.ID = saleID FOR UPDATE;

  IF v_found > 0 AND COALESCE(v_status, 0) <> 4 THEN
    UPDATE SALE s SET s.SALE_STATUS_ID = 2, s.COMPLETE_DATE = NOW() WHERE s.ID = saleID;
    IF EXISTS (SELECT 1 FROM TICKET t LEFT JOIN WIRE_TICKET w ON w.TICKET_ID = t.ID
               WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0
                 AND (t.DELIVERY_TYP_ID = 4 OR w.TICKET_ID IS NOT NULL)) THEN
      SET v_result = 5;
    ELSEIF EXISTS (SELECT 1 FROM ITEM i JOIN TICKET t ON t.ID = i.TICKET_ID
                   WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0
                     AND i.ITEM_TYP = 'G' AND COALESCE(i.DELETED_IND, 0) = 0) THEN
      IF EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.SALE_ID = saleID AND c.STATE = 1
                 AND COALESCE(c.REVERSED_IND, 0) = 0) THEN
        SET v_result = 4;
      ELSE
        SET v_result = 6;
      END IF;
    ELSEIF v_total = 0 THEN
      IF EXISTS (SELECT 1 FROM TICKET t WHERE t.SALE_ID = saleID AND COALESCE(t.DELETED_IND, 0) = 0
                 AND COALESCE(t.OCCASION_ID, 0) <> 0) THEN
        SET v_result = 3;
      ELSE
        SET v_result = 2;
      END IF;
    ELSE
      SET v_result = 1;
    END IF;
  END IF;
  SELECT v_result AS SALE_STATUS;
END //

-- The completed sale counts once in its customer's and store's sale count and total (SALE_AMT + TAX_AMT).
-- Returns 1 (INT) when the stats are up to date, 0 when the sale is missing or salestat is no completion status.
DROP PROCEDURE IF EXISTS ProcessCompleteSaleUpdateStats //
CREATE PROCEDURE ProcessCompleteSaleUpdateStats(IN saleID INT, IN salestat INT)
BEGIN
  DECLARE v_result INT DEFAULT 0;
  DECLARE v_found INT DEFAULT 0;
  DECLARE v_done SMALLINT;
  DECLARE v_cust INT;
  DECLARE v_store INT;
  DECLARE v_total DECIMAL(19,4);

  SELECT COUNT(*), MIN(COALESCE(s.STATS_UPDATED_IND, 0)), MIN(s.CUST_ID), MIN(s.STORE_ID),
         MIN(COALESCE(s.SALE_AMT, 0) + COALESCE(s.TAX_AMT, 0))
    INTO v_found, v_done, v_cust, v_store, v_total
  FROM SALE s WHERE s.ID = saleID;

  IF v_found > 0 AND salestat BETWEEN 1 AND 6 THEN
    IF v_done = 0 THEN
      UPDATE CUSTOMER c SET c.SALE_COUNT = COALESCE(c.SALE_COUNT, 0) + 1,
        c.SALE_TOTAL_AMT = COALESCE(c.SALE_TOTAL_AMT, 0) + v_total, c.LAST_SALE_DATE = NOW()
      WHERE c.ID = v_cust;
      UPDATE STORE st SET st.SALE_COUNT = COALESCE(st.SALE_COUNT, 0) + 1,
        st.SALE_TOTAL_AMT = COALESCE(st.SALE_TOTAL_AMT, 0) + v_total, st.LAST_SALE_DATE = NOW()
      WHERE st.ID = v_store;
      UPDATE SALE s SET s.STATS_UPDATED_IND = 1 WHERE s.ID = saleID;
    END IF;
    SET v_result = 1;
  END IF;
  SELECT v_result AS UPDATED;
END //

-- Delivered tickets of a web order (SALE.WEB_ORDER_IND 1) whose delivery is not yet confirmed (INT); 0 otherwise.
DROP PROCEDURE IF EXISTS GetPendingDeliveryConfirmationsCount //
CREATE PROCEDURE GetPendingDeliveryConfirmationsCount(IN saleID INT)
BEGIN
  DECLARE v_count INT DEFAULT 0;
  SELECT COUNT(*) INTO v_count
  FROM TICKET t JOIN SALE s ON s.ID = t.SALE_ID
  WHERE t.SALE_ID = saleID AND COALESCE(s.WEB_ORDER_IND, 0) = 1 AND COALESCE(t.DELETED_IND, 0) = 0
    AND t.DELIV_STATUS_ID = 2 AND COALESCE(t.DELIV_CONFIRMED_IND, 0) = 0;
  SELECT v_count AS PENDING_COUNT;
END //

-- REQUIRES_ATTENTION_IND 1 when a card of the sale was declined or its AOP status is a reject (non-empty, not '0'),
-- 0 otherwise.
DROP PROCEDURE IF EXISTS SetRequiresAttentionForSale //
CREATE PROCEDURE SetRequiresAttentionForSale(IN saleID INT)
BEGIN
  UPDATE SALE s SET s.REQUIRES_ATTENTION_IND = IF(
      EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.SALE_ID = saleID AND COALESCE(c.REVERSED_IND, 0) = 0
              AND (c.STATE = 2 OR c.ACTION_CD = 'DECLINED'))
      OR COALESCE(s.AOP_STATUS, '0') NOT IN ('0', ''), 1, 0)
  WHERE s.ID = saleID;
END //

-- A wire-out ticket needs a Mercury message (1) when it has a WIRE_TICKET row and no MSG yet; 0 otherwise (INT).
DROP PROCEDURE IF EXISTS CheckForExistingMercAndVerify //
CREATE PROCEDURE CheckForExistingMercAndVerify(IN ticketID INT)
BEGIN
  DECLARE v_result INT DEFAULT 0;
  IF EXISTS (SELECT 1 FROM WIRE_TICKET w WHERE w.TICKET_ID = ticketID)
     AND NOT EXISTS (SELECT 1 FROM MSG m WHERE m.TICKET_ID = ticketID) THEN
    SET v_result = 1;
  END IF;
  SELECT v_result AS RESULT;
END //

-- Inserts or updates a Mercury message by MSG_ID (parameters named as the MercuryMessageSaveMsg columns).
DROP PROCEDURE IF EXISTS MercuryMessageSaveMsg //
CREATE PROCEDURE MercuryMessageSaveMsg(
  IN MSG_ID INT, IN TICKET_ID INT, IN STORE_ID INT, IN EMP_ID INT, IN OPERATOR VARCHAR(100), IN SYSTEM_MSG_TYP_ID INT,
  IN MSG_STATUS_CD VARCHAR(10), IN RETRANS_IND SMALLINT, IN SENDING_INDV_ORG_ID VARCHAR(50),
  IN RECEIVING_INDV_ORG_ID VARCHAR(50), IN WIRE_SERVICE_ID SMALLINT, IN AUTO_FORWARDING_IND SMALLINT,
  IN REQ_DELIVERY_DATE DATETIME, IN OCCASION_ID INT, IN ORDER_QTY INT, IN ORDER_PRICE_AMT DECIMAL(19,4),
  IN WIRE_EXCHANGE_RATE DECIMAL(19,6), IN RECIPIENT_NAME VARCHAR(100), IN FIRST_CHOICE_PRODUCT_ID INT,
  IN FIRST_CHOICE_PRODUCT_COMMENT VARCHAR(500), IN SECOND_CHOICE_PRODUCT_ID INT,
  IN SECOND_CHOICE_PRODUCT_COMMENT VARCHAR(500), IN CARD_MESSAGE VARCHAR(1000), IN SPEC_INST VARCHAR(1000),
  IN DEL_DATE_INST VARCHAR(500))
BEGIN
  DECLARE v_id INT;
  SET v_id = MSG_ID;
  IF v_id IS NULL OR v_id <= 0 THEN
    CALL NextID('MSG', v_id);
  END IF;
  IF EXISTS (SELECT 1 FROM MSG m WHERE m.MSG_ID = v_id) THEN
    UPDATE MSG m SET m.TICKET_ID = TICKET_ID, m.STORE_ID = STORE_ID, m.EMP_ID = EMP_ID, m.OPERATOR = OPERATOR,
      m.SYSTEM_MSG_TYP_ID = SYSTEM_MSG_TYP_ID, m.MSG_STATUS_CD = MSG_STATUS_CD, m.RETRANS_IND = RETRANS_IND,
      m.SENDING_INDV_ORG_ID = SENDING_INDV_ORG_ID, m.RECEIVING_INDV_ORG_ID = RECEIVING_INDV_ORG_ID,
      m.WIRE_SERVICE_ID = WIRE_SERVICE_ID, m.AUTO_FORWARDING_IND = AUTO_FORWARDING_IND,
      m.REQ_DELIVERY_DATE = REQ_DELIVERY_DATE, m.OCCASION_ID = OCCASION_ID, m.ORDER_QTY = ORDER_QTY,
      m.ORDER_PRICE_AMT = ORDER_PRICE_AMT, m.WIRE_EXCHANGE_RATE = WIRE_EXCHANGE_RATE, m.RECIPIENT_NAME = RECIPIENT_NAME,
      m.FIRST_CHOICE_PRODUCT_ID = FIRST_CHOICE_PRODUCT_ID, m.FIRST_CHOICE_PRODUCT_COMMENT = FIRST_CHOICE_PRODUCT_COMMENT,
      m.SECOND_CHOICE_PRODUCT_ID = SECOND_CHOICE_PRODUCT_ID, m.SECOND_CHOICE_PRODUCT_COMMENT = SECOND_CHOICE_PRODUCT_COMMENT,
      m.CARD_MESSAGE = CARD_MESSAGE, m.SPEC_INST = SPEC_INST, m.DEL_DATE_INST = DEL_DATE_INST
    WHERE m.MSG_ID = v_id;
  ELSE
    INSERT INTO MSG (MSG_ID, TICKET_ID, STORE_ID, EMP_ID, OPERATOR, SYSTEM_MSG_TYP_ID, MSG_STATUS_CD, RETRANS_IND,
      SENDING_INDV_ORG_ID, RECEIVING_INDV_ORG_ID, WIRE_SERVICE_ID, AUTO_FORWARDING_IND, REQ_DELIVERY_DATE, OCCASION_ID,
      ORDER_QTY, ORDER_PRICE_AMT, WIRE_EXCHANGE_RATE, RECIPIENT_NAME, FIRST_CHOICE_PRODUCT_ID, FIRST_CHOICE_PRODUCT_COMMENT,
      SECOND_CHOICE_PRODUCT_ID, SECOND_CHOICE_PRODUCT_COMMENT, CARD_MESSAGE, SPEC_INST, DEL_DATE_INST)
    VALUES (v_id, TICKET_ID, STORE_ID, EMP_ID, OPERATOR, SYSTEM_MSG_TYP_ID, MSG_STATUS_CD, RETRANS_IND,
      SENDING_INDV_ORG_ID, RECEIVING_INDV_ORG_ID, WIRE_SERVICE_ID, AUTO_FORWARDING_IND, REQ_DELIVERY_DATE, OCCASION_ID,
      ORDER_QTY, ORDER_PRICE_AMT, WIRE_EXCHANGE_RATE, RECIPIENT_NAME, FIRST_CHOICE_PRODUCT_ID, FIRST_CHOICE_PRODUCT_COMMENT,
      SECOND_CHOICE_PRODUCT_ID, SECOND_CHOICE_PRODUCT_COMMENT, CARD_MESSAGE, SPEC_INST, DEL_DATE_INST);
  END IF;
END //

-- The message belongs to the ticket.
DROP PROCEDURE IF EXISTS AttachTicketToMercMsg //
CREATE PROCEDURE AttachTicketToMercMsg(IN msgID INT, IN ticketID INT)
BEGIN
  UPDATE MSG m SET m.TICKET_ID = ticketID WHERE m.MSG_ID = msgID;
END //

-- Links the Mercury message of a filling florist to a ticket: the ticket's messages get the filling florist as
-- receiver; when the ticket has none, the newest message of that florist (receiving or sending) without a ticket is
-- attached to it. The ticket's wire-out row (if any) gets the filling florist too.
DROP PROCEDURE IF EXISTS UpdateMsgTableTicketID //
CREATE PROCEDURE UpdateMsgTableTicketID(IN ticketID INT, IN fillingFlorist VARCHAR(50))
BEGIN
  DECLARE v_msg INT DEFAULT NULL;
  IF EXISTS (SELECT 1 FROM MSG m WHERE m.TICKET_ID = ticketID) THEN
    UPDATE MSG m SET m.RECEIVING_INDV_ORG_ID = fillingFlorist WHERE m.TICKET_ID = ticketID;
  ELSE
    SELECT MAX(m.MSG_ID) INTO v_msg FROM MSG m
    WHERE m.TICKET_ID IS NULL AND (m.RECEIVING_INDV_ORG_ID = fillingFlorist OR m.SENDING_INDV_ORG_ID = fillingFlorist);
    IF v_msg IS NOT NULL THEN
      UPDATE MSG m SET m.TICKET_ID = ticketID WHERE m.MSG_ID = v_msg;
    END IF;
  END IF;
  UPDATE WIRE_TICKET w SET w.FILLING_FLORIST = fillingFlorist WHERE w.TICKET_ID = ticketID;
END //

-- ---------------------------------------------------------------- status changes

-- Flags of what may change on the sale (INT, read by Validation): 1 it may be cancelled, 2 its payment types may
-- change, 2^(t+1) its payments of type t (1..6) may change. 0 when the sale is missing, filed (3), canceled (4) or
-- GL-exported. POS (posInd 1): not cancellable from another POS session. Credit card payments (t = 2) may change
-- only while none of the sale's cards is settled.
DROP PROCEDURE IF EXISTS SaleChangeStatus //
CREATE PROCEDURE SaleChangeStatus(IN saleID INT, IN posInd INT, IN posTerminalID INT, IN posSessionID INT)
BEGIN
  DECLARE v_code INT DEFAULT 0;
  DECLARE v_found INT DEFAULT 0;
  DECLARE v_status INT;
  DECLARE v_gl INT;
  DECLARE v_session INT;
  SELECT COUNT(*), MIN(s.SALE_STATUS_ID), MIN(s.GL_EXPORT_ID), MIN(s.POS_SESSION_ID)
    INTO v_found, v_status, v_gl, v_session
  FROM SALE s WHERE s.ID = saleID;
  IF v_found > 0 AND COALESCE(v_status, 0) NOT IN (3, 4) AND COALESCE(v_gl, 0) = 0 THEN
    SET v_code = 2 + 4 + 16 + 32 + 64 + 128;
    IF NOT (COALESCE(posInd, 0) = 1 AND v_session IS NOT NULL AND COALESCE(posSessionID, 0) > 0
            AND v_session <> posSessionID) THEN
      SET v_code = v_code + 1;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM CREDIT_CARD_INFO c WHERE c.SALE_ID = saleID AND c.SETTLEMENT_ID IS NOT NULL
                   AND COALESCE(c.REVERSED_IND, 0) = 0) THEN
      SET v_code = v_code + 8;
    END IF;
  END IF;
  SELECT v_code AS CHANGE_STATUS;
END //

-- Cancels a sale (status 4); deleteRecMsg 1 also removes the phoned-in orders (REC_MSG_PENDING) of its tickets.
DROP PROCEDURE IF EXISTS CancelSale //
CREATE PROCEDURE CancelSale(IN saleID INT, IN deleteRecMsg INT)
BEGIN
  UPDATE SALE s SET s.SALE_STATUS_ID = 4 WHERE s.ID = saleID;
  IF COALESCE(deleteRecMsg, 0) = 1 THEN
    DELETE r FROM REC_MSG_PENDING r JOIN TICKET t ON t.ID = r.TICKET_ID WHERE t.SALE_ID = saleID;
  END IF;
END //

DROP PROCEDURE IF EXISTS UpdateSaleStatus //
CREATE PROCEDURE UpdateSaleStatus(IN saleID INT, IN saleStatusID INT)
BEGIN
  UPDATE SALE s SET s.SALE_STATUS_ID = saleStatusID WHERE s.ID = saleID;
END //

-- Records an AOP status and its description on the sale (and sets its REQUIRES_ATTENTION_IND again).
DROP PROCEDURE IF EXISTS AOPStatusUpdate //
CREATE PROCEDURE AOPStatusUpdate(IN SaleID INT, IN Status INT, IN Description VARCHAR(500))
BEGIN
  UPDATE SALE s SET s.AOP_STATUS = Status, s.AOP_DESCRIPTION = Description WHERE s.ID = SaleID;
  CALL SetRequiresAttentionForSale(SaleID);
END //

-- Deletes a ticket with its items, wire-out row and payment allocations, and totals its sale again.
-- Returns 0 (INT) when deleted, 1 when there is no such ticket.
DROP PROCEDURE IF EXISTS DeleteTicket //
CREATE PROCEDURE DeleteTicket(IN ticketID INT)
BEGIN
  DECLARE v_result INT DEFAULT 1;
  DECLARE v_sale INT DEFAULT NULL;
  SELECT MIN(t.SALE_ID) INTO v_sale FROM TICKET t WHERE t.ID = ticketID;
  IF EXISTS (SELECT 1 FROM TICKET t WHERE t.ID = ticketID) THEN
    DELETE i FROM ITEM i WHERE i.TICKET_ID = ticketID;
    DELETE w FROM WIRE_TICKET w WHERE w.TICKET_ID = ticketID;
    DELETE x FROM TICKET_PAYMENT_XREF x WHERE x.TICKET_ID = ticketID;
    DELETE t FROM TICKET t WHERE t.ID = ticketID;
    IF v_sale IS NOT NULL THEN
      CALL TotalSale(v_sale);
    END IF;
    SET v_result = 0;
  END IF;
  SELECT v_result AS RESULT;
END //

-- Refund of a ticket: the ticket is marked refunded by the refund sale (REFUND_SALE_ID, REFUND_STATUS_ID 1),
-- text1 is added to the note of the original sale and text2 to the note of the refund sale ('X').
-- Returns 0 (INT), -1 when the ticket does not exist.
DROP PROCEDURE IF EXISTS UpdateSaleTicketRefundStatus //
CREATE PROCEDURE UpdateSaleTicketRefundStatus(IN text1 TEXT, IN text2 TEXT, IN NewSaleID INT, IN ticketid INT,
  IN OrigSaleID INT, IN CurTickPos INT)
BEGIN
  DECLARE v_result INT DEFAULT -1;
  IF EXISTS (SELECT 1 FROM TICKET t WHERE t.ID = ticketid) THEN
    UPDATE TICKET t SET t.REFUND_SALE_ID = NewSaleID, t.REFUND_STATUS_ID = 1 WHERE t.ID = ticketid;
    CALL AppendNote(NewSaleID, 'X', text1);
    CALL AppendNote(OrigSaleID, 'X', text2);
    SET v_result = 0;
  END IF;
  SELECT v_result AS RESULT;
END //

-- Adds text to the note of a record (internal; a new note when it has none).
DROP PROCEDURE IF EXISTS AppendNote //
CREATE PROCEDURE AppendNote(IN refID INT, IN refType VARCHAR(1), IN text TEXT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  IF refID IS NOT NULL AND text IS NOT NULL THEN
    SELECT MIN(n.ID) INTO v_id FROM NOTE n WHERE n.INDV_ORG_ID = refID AND n.INDV_ORG_TYP_CD = refType;
    IF v_id IS NULL THEN
      CALL NextID('NOTE', v_id);
      INSERT INTO NOTE (ID, INDV_ORG_ID, INDV_ORG_TYP_CD, TEXT, DATETIME) VALUES (v_id, refID, refType, text, NOW());
    ELSE
      UPDATE NOTE n SET n.TEXT = IF(COALESCE(n.TEXT, '') = '', text, CONCAT(n.TEXT, '\n', text)), n.DATETIME = NOW()
      WHERE n.ID = v_id;
    END IF;
  END IF;
END //

-- ---------------------------------------------------------------- POS

-- When the sale's house account total differs from origHouseAmt, a POS transaction records the difference
-- (HOUSE_AMT); returns its ID, else 0 (INT).
DROP PROCEDURE IF EXISTS POSAdjustHouseAmt //
CREATE PROCEDURE POSAdjustHouseAmt(IN saleID INT, IN origHouseAmt DECIMAL(19,4))
BEGIN
  DECLARE v_id INT DEFAULT 0;
  DECLARE v_house DECIMAL(19,4) DEFAULT 0;
  IF EXISTS (SELECT 1 FROM SALE s WHERE s.ID = saleID) THEN
    SELECT COALESCE(SUM(p.AMT), 0) INTO v_house
    FROM PAYMENT p WHERE p.SALE_ID = saleID AND p.PAYMENT_TYP_ID = 3 AND COALESCE(p.DELETED_IND, 0) = 0;
    IF v_house <> COALESCE(origHouseAmt, 0) THEN
      CALL NextID('POS_TRANSACTION', v_id);
      INSERT INTO POS_TRANSACTION (ID, POS_TERMINAL_ID, POS_SESSION_ID, POS_TRANSACTION_TYP_ID, EMP_ID, SALE_ID, STORE_ID,
        TRANSACTION_DATE, CASH_AMT, CHECK_AMT, CREDIT_PENDING_AMT, CREDIT_UNAPPROVED_AMT, CREDIT_APPROVED_AMT, DEBIT_AMT,
        HOUSE_AMT, GIFT_CERTIFICATE_AMT, GIFT_CARD_AMT, TAX_1_AMT, TAX_2_AMT)
      SELECT v_id, s.POS_TERMINAL_ID, s.POS_SESSION_ID, 1, s.CLERK_ID, s.ID, s.STORE_ID,
        NOW(), 0, 0, 0, 0, 0, 0, v_house - COALESCE(origHouseAmt, 0), 0, 0, 0, 0
      FROM SALE s WHERE s.ID = saleID;
    END IF;
  END IF;
  SELECT v_id AS ID;
END //

-- Removes a POS transaction of a sale.
DROP PROCEDURE IF EXISTS POSDeleteTransaction //
CREATE PROCEDURE POSDeleteTransaction(IN posTransactionID INT, IN saleID INT)
BEGIN
  DELETE pt FROM POS_TRANSACTION pt WHERE pt.ID = posTransactionID AND (saleID IS NULL OR pt.SALE_ID = saleID OR pt.SALE_ID IS NULL);
END //

-- ---------------------------------------------------------------- payment allocation

-- Credit and payment sales of the customer (types 1 credit memo, 8 house account payment, 9 credit card payment,
-- not canceled; storeID 0 = every store) with the part of their amount not yet allocated to tickets
-- (UnallocatedPaymentDataSet.UnallocatedPayment). Amount: payment sales their payments, credit memos SALE_AMT + TAX_AMT
-- (as positive amounts), less their TICKET_PAYMENT_XREF rows.
DROP PROCEDURE IF EXISTS GetUnallocatedCreditSales //
CREATE PROCEDURE GetUnallocatedCreditSales(IN custID INT, IN storeID INT)
BEGIN
  SELECT x.SALE_ID, x.CUST_ID, x.STORE_ID, CAST(x.CREDIT_AMT - x.ALLOCATED_AMT AS DECIMAL(19,4)) AS UNALLOCATED_AMT
  FROM (
    SELECT s.ID AS SALE_ID, s.CUST_ID, s.STORE_ID,
           ABS(CASE WHEN s.SALE_TYP_ID IN (8, 9)
                    THEN (SELECT COALESCE(SUM(p.AMT), 0) FROM PAYMENT p WHERE p.SALE_ID = s.ID AND COALESCE(p.DELETED_IND, 0) = 0)
                    ELSE COALESCE(s.SALE_AMT, 0) + COALESCE(s.TAX_AMT, 0) END) AS CREDIT_AMT,
           (SELECT COALESCE(SUM(tx.AMT), 0) FROM TICKET_PAYMENT_XREF tx WHERE tx.SALE_ID = s.ID) AS ALLOCATED_AMT
    FROM SALE s
    WHERE s.CUST_ID = custID AND s.SALE_TYP_ID IN (1, 8, 9) AND COALESCE(s.SALE_STATUS_ID, 0) <> 4
      AND (COALESCE(storeID, 0) = 0 OR s.STORE_ID = storeID)
  ) x
  WHERE x.CREDIT_AMT - x.ALLOCATED_AMT > 0
  ORDER BY x.SALE_ID;
END //

-- Allocates an amount of a payment sale to a ticket.
DROP PROCEDURE IF EXISTS AllocateOldPaymentFunds //
CREATE PROCEDURE AllocateOldPaymentFunds(IN paymentSaleID INT, IN itemTicketID INT, IN amount DECIMAL(19,4))
BEGIN
  INSERT INTO TICKET_PAYMENT_XREF (SALE_ID, TICKET_ID, AMT) VALUES (paymentSaleID, itemTicketID, amount);
END //

-- ---------------------------------------------------------------- standing orders

-- Saves a standing order template (inserted when there is none with that ID); 1 (INT) when saved, 0 without an ID.
DROP PROCEDURE IF EXISTS UpdateStandingOrder //
CREATE PROCEDURE UpdateStandingOrder(IN recipientName VARCHAR(100), IN orderTemplate TEXT, IN saleAmt DECIMAL(19,4),
  IN paymentTypID INT, IN deliveryZoneID INT, IN standingOrderID INT)
BEGIN
  DECLARE v_result INT DEFAULT 0;
  IF standingOrderID IS NOT NULL AND standingOrderID > 0 THEN
    IF EXISTS (SELECT 1 FROM STANDING_ORDER so WHERE so.ID = standingOrderID) THEN
      UPDATE STANDING_ORDER so SET so.RECIPIENT_NAME = recipientName, so.ORDER_TEMPLATE = orderTemplate,
        so.SALE_AMT = saleAmt, so.PAYMENT_TYP_ID = paymentTypID, so.DELIVERY_ZONE_ID = deliveryZoneID
      WHERE so.ID = standingOrderID;
    ELSE
      INSERT INTO STANDING_ORDER (ID, RECIPIENT_NAME, ORDER_TEMPLATE, SALE_AMT, PAYMENT_TYP_ID, DELIVERY_ZONE_ID)
      VALUES (standingOrderID, recipientName, orderTemplate, saleAmt, paymentTypID, deliveryZoneID);
    END IF;
    SET v_result = 1;
  END IF;
  SELECT v_result AS UPDATED;
END //

-- Saves the schedule of a standing order (the schedule's ID is the standing order's ID); returns that ID (INT).
-- The standing order gets the schedule's customer and store.
DROP PROCEDURE IF EXISTS StandingOrderSaveSchedulerData //
CREATE PROCEDURE StandingOrderSaveSchedulerData(IN StandingOrderID INT, IN CustID INT, IN StoreID INT,
  IN StartDate DATETIME, IN EndDate DATETIME, IN RecurrenceInd SMALLINT, IN DayOfWeekID INT, IN dataString TEXT)
BEGIN
  DECLARE v_id INT;
  SET v_id = StandingOrderID;
  IF v_id IS NULL OR v_id <= 0 THEN
    CALL NextID('STANDING_ORDER', v_id);
  END IF;
  REPLACE INTO STANDING_ORDER_SCHEDULE (ID, CUST_ID, STORE_ID, START_DATE, END_DATE, RECURRENCE_IND, DAY_OF_WEEK_ID, DELIVERY_DATES)
  VALUES (v_id, CustID, StoreID, StartDate, EndDate, RecurrenceInd, DayOfWeekID, dataString);
  UPDATE STANDING_ORDER so SET so.CUST_ID = CustID, so.STORE_ID = StoreID WHERE so.ID = v_id;
  SELECT v_id AS ID;
END //

DELIMITER ;
