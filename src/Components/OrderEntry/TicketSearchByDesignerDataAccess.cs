/*
 * Runs two stored-procedure lookups for order entry, each returning a typed dataset. Each method
 * logs its inputs at debug level, checks the store ID and delivery date, builds named parameters
 * against the inherited Database, and casts the dataset that comes back. A failure is logged at
 * error level and rethrown as a MercuryException. A MercuryException that was already thrown keeps
 * its ErrorID, and any other exception is given SYSTEM_ERROR.
 */
using System;
using System.Data;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.OrderEntry
{
	/// <summary>
	/// DataAccess for TicketSearchByDesigner component
	/// </summary>
	public class TicketSearchByDesignerDataAccess: OrderEntryComponentBase
	{
		public TicketSearchByDesignerDataAccess()
		{
            
		
		}
        /// <summary>
        /// Searches tickets for one store, with an optional delivery date, designer, ticket number
        /// and four indicator values, all passed to the procedure as given.
        /// </summary>
        public TicketSearchByDesignerDataset TicketSearchByDesigner(DateTime?  deliveryDate, int? designerID, 
		int? storeID, string ticketID, int? assignedInd, int? unassignedInd, int? designedInd, int? notdesignedInd)
        {
            try 
            {
                string tracemessage = string.Format("DeliveryDate: {0}, DesignerID: {1}, StoreID: {2}, " +
                "Ticket ID: {3}, Assigned: {4}, Unassigned: {5}, Designed: {6}, NotDesigned: {7}" , 
                deliveryDate, designerID, storeID, ticketID, assignedInd,unassignedInd,designedInd,notdesignedInd);
                                    
                Log.Write(Common.LogLevel.DEBUG, tracemessage);

                // check required params
                if(storeID < 0 || storeID == null ) 
                    {
                        // A null or negative storeID is refused, while zero passes. With int?, a
                        // null makes storeID < 0 false, so the separate null test is what rejects
                        // it. The plain Exception thrown here is caught below and rewrapped as
                        // SYSTEM_ERROR.
                        throw new Exception("Invalid Store ID. ");
                    }
        
                // check required params
                if(deliveryDate != null && deliveryDate == DateTime.MinValue)
                {
                    // A null date is accepted; only a date equal to DateTime.MinValue is refused.
                    throw new Exception("Invalid Parameters. (Dates are Minimum values)");
                }
        
                IDbDataParameter[] parameters = null;
                
                    // The names must match the procedure's parameters; note that ticketID is sent
                    // as @ticketNumber.
                    parameters = new IDbDataParameter[] {
					DataAccess.CreateParameter(Database, "@deliveryDate", deliveryDate),
					DataAccess.CreateParameter(Database, "@designerID", designerID),
					DataAccess.CreateParameter(Database, "@storeID", storeID),
					DataAccess.CreateParameter(Database, "@ticketNumber", ticketID),
					DataAccess.CreateParameter(Database, "@assignedInd", assignedInd),
					DataAccess.CreateParameter(Database, "@unassignedInd", unassignedInd),
                    DataAccess.CreateParameter(Database, "@designedInd", designedInd),
                    DataAccess.CreateParameter(Database, "@notDesignedInd", notdesignedInd)
				};
            
                // An empty TicketSearchByDesignerDataset is passed in to be filled, and the cast
                // relies on ExecuteDataset returning that same instance type.
                return (TicketSearchByDesignerDataset) DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "TicketSearchByDesigner", new TicketSearchByDesignerDataset(), parameters);		
            }
			catch (MercuryException ex)
			{
				// This handler keeps the original ErrorID, so callers still see the specific error
				// code rather than a generic one.
				Log.Write(Common.LogLevel.ERROR, 
					"Error occurred attempting to load Ticket By Designer List", ex);

				// throw exception with inner exception reference to the calls stored procedure
				throw new MercuryException(ex.ErrorID, ex);
			}
			catch (Exception ex)
			{
				// The validation failures above end up here, so an invalid store or date surfaces
				// as SYSTEM_ERROR with the message kept in the inner exception.
				Log.Write(Common.LogLevel.ERROR, 
					"Error occurred attempting to load Ticket By Designer List", ex);

				// throw exception with inner exception reference to the calls stored procedure
				throw new MercuryException(Common.MercuryErrorCode.SYSTEM_ERROR, ex);
			}
        
        }

		/// <summary>
		/// Loads design analysis for one store and an optional delivery date. It uses the same
		/// checks and error mapping as TicketSearchByDesigner.
		/// </summary>
		public DesignerAnalysisDataSet GetDesignAnalysis(DateTime?  deliveryDate, int? storeID)
		{
		    try 
		    {
            string tracemessage = string.Format("DeliveryDate: {0}, StoreID: {1}, " , 
                deliveryDate, storeID);
                                    
            Log.Write(Common.LogLevel.DEBUG, tracemessage);
			// check required params
			if(storeID < 0 || storeID == null ) 
			{
				throw new Exception("Invalid Store ID. ");
			}
			
			// check required params
			if(deliveryDate != null && deliveryDate == DateTime.MinValue)
			{
				throw new Exception("Invalid Parameters. (Dates are Minimum values)");
			}

			IDbDataParameter[] parameters = null;
                
				// This procedure takes snake_case names, @delivery_date and @store_id, unlike the
				// ticket search.
				parameters = new IDbDataParameter[] {
					DataAccess.CreateParameter(Database, "@delivery_date", deliveryDate),
					DataAccess.CreateParameter(Database, "@store_id", storeID)
				};
            
			// The returned object is cast to DesignerAnalysisDataSet, the type of the empty
			// instance supplied for filling.
			return (DesignerAnalysisDataSet) DataAccess.ExecuteDataset(Database, CommandType.StoredProcedure, "GetDesignAnalysis", new DesignerAnalysisDataSet(), parameters);		
            }
			catch (MercuryException ex)
			{
				Log.Write(Common.LogLevel.ERROR, 
					"Error occurred in GetDesignAnalysis", ex);

				// throw exception with inner exception reference to the calls stored procedure
				throw new MercuryException(ex.ErrorID, ex);
			}
			catch (Exception ex)
			{
				Log.Write(Common.LogLevel.ERROR, 
					"Error occurred in GetDesignAnalysis", ex);

				// throw exception with inner exception reference to the calls stored procedure
				throw new MercuryException(Common.MercuryErrorCode.SYSTEM_ERROR, ex);
			}
        }
	}
}
