/*
 * Reads point-of-sale data through stored procedures: terminals, user authorization, opening
 * balances, manual sale entries, session history and detail, receipts, end-of-day figures and
 * open-drawer data. Each public method writes a debug log line, rejects bad arguments by throwing
 * a plain Exception, builds a parameter array, and runs either a scalar query or a typed dataset
 * query through DataAccess against the inherited Database. Any failure is logged at error level
 * and rethrown as a MercuryException. A MercuryException keeps its error ID, while any other
 * exception, including the argument checks' own exceptions, becomes FATAL_UNHANDLED_ERROR. The
 * methods keep no state of their own beyond the inherited Log and Database, so they can be called
 * in any order.
 */
namespace CALBETEC.Mercury.Components.OrderEntry
{
	using System;
	using System.Data;

	using CALBETEC.Mercury.Common;
	using CALBETEC.Mercury.Common.Data;

	/// <summary>
	/// Depends on OrderEntryComponentBase for the Log used by every method and the Database handle
	/// passed to every DataAccess call.
	/// </summary>
	public class POSDataAccess : OrderEntryComponentBase
	{

        #region public methods
		
		// Constructor
		public POSDataAccess()
		{

		}

		/// <summary>
		/// Takes no parameters, so there is nothing to validate before the stored procedure call.
		/// </summary>
		public POSTerminalDataSet GetPOSTerminalList()
		{
			// Both catch blocks below log and rethrow, so callers only ever see MercuryException
			// from this method.
			try
			{
				// Logged before the query runs, so a debug trace shows the attempt even when the
				// call then fails.
				base.Log.Write(LogLevel.DEBUG, "Loading POS Terminal List.");
				// A new typed POSTerminalDataSet is passed to ExecuteDataset and the returned
				// object is cast back to that type. If a different type came back, the cast would
				// throw InvalidCastException, which the general catch turns into a fatal error.
				return ((POSTerminalDataSet)(DataAccess.ExecuteDataset(base.Database,
														               CommandType.StoredProcedure,
														               "GetPOSTerminalList",
														               new POSTerminalDataSet())));
			}
			catch(MercuryException mEx)
			{
				// Database errors already raised as MercuryException are logged here with their
				// original exception attached.
				base.Log.Write(LogLevel.ERROR,
							   "Error occurred attempting to load POS Terminal List.",
							   mEx);
				// Rewraps the exception under the same error ID, for example ID 5 stays 5, so
				// callers can still branch on the specific MercuryErrorCode.
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);				
			}
			catch(Exception fatalEx)
			{
				// Any non-Mercury exception reaches this block. The C# compiler requires this
				// general catch to come after the MercuryException catch; in the reverse order the
				// specific catch would be unreachable and the code would not compile.
				base.Log.Write(LogLevel.ERROR,
							   "Error occurred attempting to load POS Terminal List.",
							   fatalEx);
				// All unexpected exceptions collapse into the single FATAL_UNHANDLED_ERROR code.
				// The original exception is kept as the inner exception for diagnosis.
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);				
			}
		}

		/// <summary>
		/// Returns the integer produced by the AuthorizeUser procedure. The password is expected as
		/// a Base64 string and is sent to the database as raw bytes.
		/// </summary>
		public int GetAuthorization(int empID, string empLogin, string empPassword, int posTransactionTypID)
		{
			// Declared outside the try so it stays in scope across the whole method; it remains
			// null until all validation has passed.
			IDbDataParameter[] parms = null;

			try
			{
				// Only the employee ID and transaction type are written to the log; the login and
				// password are not included.
				base.Log.Write(LogLevel.DEBUG,
							   string.Format("Getting Authorization for user: {0} for transaction type: {1}",
							                 empID.ToString(),
							                 posTransactionTypID.ToString()));
				
				// Zero is accepted as an employee ID here; only negative values are rejected.
				if (empID < 0)
				{
					throw new Exception(@"Employee ID is less than zero.");
				}

				// The comparison is with string.Empty only, so it rejects exactly the empty
				// string.
				if (empLogin == string.Empty)
				{
					throw new Exception(@"Employee Login is empty.");
				}

				// Accepts transaction types 1 through 10 inclusive. For example, 0 fails the first
				// test, 11 fails the second, and 10 passes both.
				if (posTransactionTypID <= 0 || posTransactionTypID >= 11)
				{
					// Thrown as a plain Exception, so the general catch below reports it as
					// FATAL_UNHANDLED_ERROR rather than as a validation-specific code.
					throw new Exception(@"Invalid POS Transaction Type. (Less than or equal to zero or greater than 10).");
				}

				// Convert.FromBase64String throws FormatException for text that is not valid
				// Base64, and that exception is also reported as a fatal error. For example,
				// "AQID" decodes to the three bytes 1, 2, 3.
				byte[] pwEncrypt = Convert.FromBase64String(empPassword);
				// The parameter names must match the AuthorizeUser procedure's declared
				// parameters. The password goes in as the decoded byte array, not as the original
				// string.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@EmpID", empID), 
															DataAccess.CreateParameter(base.Database, "@empLogName", empLogin),
															DataAccess.CreateParameter(base.Database, "@empPassword", pwEncrypt),
															DataAccess.CreateParameter(base.Database, "@POSTransactionTypeID", posTransactionTypID)};

				// Unboxes the scalar with an int cast. If the result is null or not a boxed int,
				// the cast throws, and that exception is reported as a fatal error.
				return (int)DataAccess.ExecuteScalar(base.Database, CommandType.StoredProcedure, "AuthorizeUser", parms);
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR, 
							   string.Format("Error occurred getting Authorization for user: {0} for transaction type: {1}",
							                 empID.ToString(),
							                 posTransactionTypID.ToString()),
							   mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR, 
					           string.Format("Error occurred getting Authorization for user: {0} for transaction type: {1}",
					                         empID.ToString(),
					                         posTransactionTypID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Looks up a terminal by host name and network adapter address through the
		/// GetPOSTerminalID procedure, returning a typed dataset rather than a bare ID.
		/// </summary>
		public POSTerminalDataSet GetPOSTerminal(string hostName, string nicAddress)
		{
			// Stays null until both string checks below have passed.
			IDbDataParameter[] parms = null;

			try
			{
				// Both identifying strings are written to the debug log as given.
				base.Log.Write(LogLevel.DEBUG,
							   string.Format("Getting POS Terminal information for host: {0} for nic address: {1}", 
							                 hostName,
							                 nicAddress));

				// Only the empty string is rejected here, and the host name is checked before the
				// address, so an empty host name is reported first.
				if (hostName == string.Empty)
				{
					throw new Exception(@"Invalid Host Name - The value is empty.");
				}
				
				// Checked only after the host name has passed its check.
				if (nicAddress == string.Empty)
				{
					throw new Exception(@"Invalid Nic Address - The value is empty.");
				}

				// The two values are bound in the order the procedure's @sHostName and
				// @sNICAddress parameters expect.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@sHostName", hostName), 
															DataAccess.CreateParameter(base.Database, "@sNICAddress", nicAddress)};

				// A new POSTerminalDataSet is passed to ExecuteDataset and the result is cast back
				// to that type. This is the same dataset type GetPOSTerminalList returns.
				return ((POSTerminalDataSet)(DataAccess.ExecuteDataset(base.Database,
															  		   CommandType.StoredProcedure,
															  		   "GetPOSTerminalID",
															  		   new POSTerminalDataSet(),
															   		   parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
							   string.Format("Error occurred attempting to load POS Terminal Information for host: {0} for nic address: {1}",
							                 hostName,
							                 nicAddress),
							   mEx);
				// Keeps the original error ID, so a MercuryException raised inside DataAccess
				// reaches the caller with its code unchanged.
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
							   string.Format("Error occurred attempting to load POS Terminal Information for host: {0} for nic address: {1}",
							                 hostName,
							                 nicAddress),
							   fatalEx);
				// Argument failures above arrive here as plain Exceptions and leave as
				// FATAL_UNHANDLED_ERROR.
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Returns the decimal produced by POSPriorOpeningBalanceAmt for one terminal.
		/// </summary>
		public decimal GetPOSPriorOpeningBalanceAmt(int posTerminalID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				base.Log.Write(LogLevel.DEBUG,
				               string.Format("Getting Prior Opening Balance for terminal id: {0}",
						                     posTerminalID.ToString()));

				// Terminal IDs must be strictly positive; for example, 0 and -3 are both rejected.
				if (posTerminalID <= 0)
				{
					throw new Exception("Invalid POS Terminal ID. (POS Terminal ID is less than or equal to zero.");
				}

				// The single parameter is named @terminalID, which is the name this procedure
				// expects.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@terminalID", posTerminalID)};

				// The cast unboxes the scalar as decimal. A null or non-decimal result makes the
				// cast throw, and that exception is reported as a fatal error.
				return  (decimal)DataAccess.ExecuteScalar(base.Database, CommandType.StoredProcedure, "POSPriorOpeningBalanceAmt", parms);
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load Prior Opening Balance Amt for Terminal ID: {0}",
					                         posTerminalID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load Prior Opening Balance Amt for Terminal ID: {0}",
					           				 posTerminalID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Fetches the manual sale entries for one store on one date through the GetPOSSaleDetail
		/// procedure.
		/// </summary>
		public POSManualEntryDataSet GetPOSManualEntry(int storeID, DateTime saleDate)
		{
			IDbDataParameter[] parms = null;

			try
			{
				// saleDate.ToString() uses the current culture's format, so the logged date text
				// depends on the machine's settings.
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting POS manual entries for store: {0}, date: {1}",
					                         storeID.ToString(),
					                         saleDate.ToString()));

				// Only the store ID is validated; any DateTime value, including DateTime.MinValue,
				// is passed through.
				if (storeID <= 0)
				{
					throw new Exception("Invalid Store ID. (Store ID is less than or equal to zero).");
				}

				// The date parameter comes before the store ID in this array. Parameters are
				// matched to the procedure by their names.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@date", saleDate),
															DataAccess.CreateParameter(base.Database, "@storeID", storeID)};

				// A new POSManualEntryDataSet is passed in and the result is cast back to that
				// type.
				return ((POSManualEntryDataSet)(DataAccess.ExecuteDataset(base.Database,
															      		  CommandType.StoredProcedure,
															      		  "GetPOSSaleDetail",
															      		  new POSManualEntryDataSet(),
															      		  parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
				               string.Format("Error occurred attempting to load POS Manual Entry for store ID: {0}, sale date: {1}",
				                             storeID.ToString(),
									         saleDate.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load POS Manual Entry for store ID: {0}, sale date: {1}",
					                         storeID.ToString(),
					           				 saleDate.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Looks up session history either by a session ID or by a date range; a session ID of zero
		/// means the caller must supply both dates.
		/// </summary>
		public POSSessionHistoryDataSet GetPOSSessionHistory(int sessionID, DateTime? dateFrom, DateTime? dateTo)
		{
			// Stays null until both checks below have passed.
			IDbDataParameter[] parms = null;

			try
			{
				// Calling ToString on a DateTime? with no value yields an empty string, so missing
				// dates appear as blanks in this log line.
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting POS Session History for session: {0}, date from: {1}, date to: {2}",
				 	                         sessionID.ToString(),
					           				 dateFrom.ToString(),
					                         dateTo.ToString()));

				// Negative session IDs are rejected, but zero is allowed through to the date-range
				// check.
				if (sessionID < 0)
				{
					throw new Exception("Invalid POS Session ID. (Session ID is less than zero)");
				}

				// GetValueOrDefault turns a null date into DateTime.MinValue, so a missing date
				// and an explicit MinValue are treated alike. For example, session 0 with dateFrom
				// set and dateTo null is rejected, while session 5 with both dates null is
				// accepted.
				if (sessionID == 0 && (dateFrom.GetValueOrDefault() == System.DateTime.MinValue || dateTo.GetValueOrDefault() == System.DateTime.MinValue))
				{
					throw new Exception("Invalid Parameters. (Session ID is zero and Dates are Minimum values)");
				}

				// The nullable dates are handed to CreateParameter as they are, so the range can
				// be open when a session ID is given.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID),
															DataAccess.CreateParameter(base.Database, "@DateFrom", dateFrom),
															DataAccess.CreateParameter(base.Database, "@DateTo", dateTo)};
				
				// A new POSSessionHistoryDataSet is passed in and the result is cast back to that
				// type.
				return ((POSSessionHistoryDataSet)(DataAccess.ExecuteDataset(base.Database,
															      		 	 CommandType.StoredProcedure,
															      		 	 "GetPOSSessionHistory",
															      		 	 new POSSessionHistoryDataSet(),
															      		 	 parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
				               string.Format("Error occurred attempting to load POS Session History for session: {0}, date from: {1}, date to: {2}",
							                 sessionID.ToString(),
				                             dateFrom.ToString(),
							                 dateTo.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load POS Session History for session: {0}, date from: {1}, date to: {2}",
					                         sessionID.ToString(),
								           	 dateFrom.ToString(),
					           				 dateTo.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Returns the transactions of a single session from the GetPOSTransactions procedure.
		/// </summary>
		public POSSessionDetailDataSet GetPOSSessionDetail(int sessionID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				base.Log.Write(LogLevel.DEBUG,
							   string.Format("Getting POS Session Detail for session: {0}", sessionID.ToString()));
				// Unlike GetPOSSessionHistory, zero is rejected here, so only session IDs of 1 or
				// more reach the database.
				if (sessionID <= 0)
				{
					throw new Exception("Invalid Session ID. (less than or equal to zero)");
				}

				// Uses the same @nSessionID parameter name as the session-history query.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};
				
				// A new POSSessionDetailDataSet is passed in and the result is cast back to that
				// type.
				return ((POSSessionDetailDataSet)(DataAccess.ExecuteDataset(base.Database,
																	  		CommandType.StoredProcedure,
																	  		"GetPOSTransactions",
																	  		new POSSessionDetailDataSet(),
																	  		parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load POS Session Detail for session: {0}", sessionID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occurred attempting to load POS Session Detail for session: {0}", sessionID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Loads receipt data through POSReceiptData using any combination of transaction, sale and
		/// session IDs.
		/// </summary>
		public POSReceiptDataSet GetPOSReceipt(int transactionID, int saleID, int sessionID)
		{
			IDbDataParameter[] parms = null;
			
			try
			{
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting POS Receipt for transaction: {0}, sale: {1}, session: {2}",
					                         transactionID.ToString(),
					                         saleID.ToString(),
					                         sessionID.ToString()));

				// The call is refused only when all three IDs are zero. For example, (0, 0, 7) and
				// (-1, 0, 0) both pass this check.
				if (transactionID == 0 && saleID == 0 && sessionID == 0)
				{
					throw new Exception("Invalid Transaction ID, Sale ID and Session ID. (all are zero)");
				}

				// All three IDs are always sent, including the zero ones.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nTransActionID", transactionID),
															DataAccess.CreateParameter(base.Database, "@nSaleID", saleID),
															DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};
				
				// A new POSReceiptDataSet is passed in and the result is cast back to that type.
				return ((POSReceiptDataSet)(DataAccess.ExecuteDataset(base.Database,
															  		  CommandType.StoredProcedure,
															  		  "POSReceiptData",
															  		  new POSReceiptDataSet(),
															  		  parms)));	
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load POS Receipt for transaction: {0}, sale: {1}, session: {2}",
									         transactionID.ToString(),
					                         saleID.ToString(),
					                         sessionID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load POS Receipt for transaction: {0}, sale: {1}, session: {2}",
						                     transactionID.ToString(),
					                         saleID.ToString(),
					                         sessionID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Fetches end-of-day employee figures keyed by a transaction ID, a session ID, or both.
		/// </summary>
		public EndOfDayEmployeeInfoDataSet GetEndOfDayEmployeeInfo(int transactionID, int sessionID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting end of day Employee for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					                         sessionID.ToString()));

				// Rejects the call only when both IDs are zero. For example, (0, 12) passes, and
				// so does (-4, 0).
				if (transactionID == 0 && sessionID == 0)
				{
					throw new Exception("Invalid Transaction ID and Session ID. (Both are Less than or equal to zero)");
				}

				// Both IDs are always bound. This array has the same shape as in the hourly and
				// count queries that follow.
				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nTransActionID", transactionID),
															DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};

				// A new EndOfDayEmployeeInfoDataSet is passed in and the result is cast back to
				// that type.
				return ((EndOfDayEmployeeInfoDataSet)(DataAccess.ExecuteDataset(base.Database,
																		  		CommandType.StoredProcedure,
																		  		"GetEndOfDayEmployeeInfo",
																		  		new EndOfDayEmployeeInfoDataSet(),
																		  		parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Employee Info for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					                         sessionID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Employee Info for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					                         sessionID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Fetches end-of-day hourly figures, keyed and validated exactly like the employee query.
		/// </summary>
		public EndOfDayHourlyInfoDataSet GetEndOfDayHourlyInfo(int transactionID, int sessionID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting end of day Hourly for Transaction: {0}, session: {1}",
					           				 transactionID.ToString(),
					                         sessionID.ToString()));

				// Same rule as the employee query: only a pair of zeros is refused.
				if (transactionID == 0 && sessionID == 0)
				{
					throw new Exception("Invalid Transaction ID and Session ID. (Both are Less than or equal to zero)");
				}

				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nTransActionID", transactionID),
															DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};
				
				// A new EndOfDayHourlyInfoDataSet is passed in and the result is cast back to that
				// type.
				return ((EndOfDayHourlyInfoDataSet)(DataAccess.ExecuteDataset(base.Database,
																		  		CommandType.StoredProcedure,
																		  		"GetEndOfDayHourlyInfo",
																		  		new EndOfDayHourlyInfoDataSet(),
																		  		parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Hourly Info for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					                         sessionID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Hourly Info for Transaction: {0}, session: {1}",
					           				 transactionID.ToString(),
					           				 sessionID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Fetches end-of-day count figures, with the same keys and validation as the other two
		/// end-of-day queries.
		/// </summary>
		public EndOfDayCountInfoDataSet GetEndOfDayCountInfo(int transactionID, int sessionID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				base.Log.Write(LogLevel.DEBUG,
					           string.Format("Getting end of day Count for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					                         sessionID.ToString()));

				// Only a pair of zeros is refused, so changing this rule in one end-of-day method
				// without the others would make the three queries accept different inputs.
				if (transactionID == 0 && sessionID == 0)
				{
					throw new Exception("Invalid Transaction ID and Session ID. (Both are Less than or equal to zero)");
				}

				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nTransActionID", transactionID),
															DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};

				// A new EndOfDayCountInfoDataSet is passed in and the result is cast back to that
				// type.
				return ((EndOfDayCountInfoDataSet)(DataAccess.ExecuteDataset(base.Database,
																	  		 CommandType.StoredProcedure,
																	  		 "GetEndOfDayCountInfo",
																	  		 new EndOfDayCountInfoDataSet(),
																	  		 parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Count Info for Transaction: {0}, session: {1}",
					                         transactionID.ToString(),
					           				 sessionID.ToString()),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to load End of day Count Info for Transaction: {0}, session: {1}",
					           				 transactionID.ToString(),
					           				 sessionID.ToString()),
					           fatalEx);
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

		/// <summary>
		/// Loads open-drawer data for one session through GetOpenDrawerData.
		/// </summary>
		public OpenDrawerDataDataSet GetOpenDrawerData(int sessionID)
		{
			IDbDataParameter[] parms = null;

			try
			{
				// The int is passed straight to string.Format, which formats it the same way the
				// other methods' explicit ToString calls do.
				base.Log.Write(LogLevel.DEBUG,
							   string.Format("Getting Open Drawer Data for Session ID: {0}", sessionID));

				// The test is equality with zero, so only a session ID of exactly 0 is refused
				// here.
				if (sessionID == 0)
				{
					throw new Exception("Invalid Session ID. (Less than or equal to zero)");
				}

				parms = new System.Data.IDbDataParameter[] {DataAccess.CreateParameter(base.Database, "@nSessionID", sessionID)};

				// A new OpenDrawerDataDataSet is passed in and the result is cast back to that
				// type.
				return ((OpenDrawerDataDataSet)(DataAccess.ExecuteDataset(base.Database,
																	      CommandType.StoredProcedure,
																	      "GetOpenDrawerData",
																	      new OpenDrawerDataDataSet(),
																	      parms)));
			}
			catch (MercuryException mEx)
			{
				base.Log.Write(LogLevel.ERROR,
					           string.Format("Error occured attempting to get open Drawer data for Session ID: {0}", sessionID),
					           mEx);
				throw new MercuryException((MercuryErrorCode)mEx.ErrorID, mEx);
			}
			catch (Exception fatalEx)
			{
				base.Log.Write(LogLevel.ERROR,
					          string.Format("Error occured attempting to get open Drawer data for Session ID: {0}", sessionID),
					           fatalEx);
				// As in every method here, non-Mercury failures, including the session-ID check
				// above, leave as FATAL_UNHANDLED_ERROR with the original exception attached.
				throw new MercuryException(MercuryErrorCode.FATAL_UNHANDLED_ERROR, fatalEx);
			}
		}

        #endregion

	}
}
