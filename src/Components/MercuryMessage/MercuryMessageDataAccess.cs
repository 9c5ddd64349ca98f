/*
 * Stores each row of the MercuryMessageSaveMsg table through the stored procedure of the same
 * name, with one call and one connection per row. Before each call, a row without a positive
 * MSG_ID gets a new ID from the MSG counter.
 */
using System.Collections.Generic;
using System.Data;
using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Components.MercuryMessage
{
    /// <summary>
    /// Stores Mercury messages.
    /// </summary>
    public class MercuryMessageDataAccess
    {
        public MercuryMessageDataset CreateMercuryMessagedataset()
        {
            return new MercuryMessageDataset();
        }

        /// <summary>
        /// Stores each message of the data set; a message without MSG_ID gets a new one.
        /// </summary>
        public void Save(MercuryMessageDataset messages)
        {
            foreach (MercuryMessageDataset.MercuryMessageSaveMsgRow row in messages.MercuryMessageSaveMsg)
            {
                if (row.MSG_ID <= 0)
                {
                    row.MSG_ID = DataAccess.GetNextCounter("MSG");
                }
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                foreach (DataColumn column in messages.MercuryMessageSaveMsg.Columns)
                {
                    // Each column becomes one parameter named @ plus the column name, so the
                    // procedure's parameter names must match the table's columns.
                    parameters.Add(DataAccess.CreateParameter(Database.Mercury, "@" + column.ColumnName, row[column]));
                }
                DataAccess.ExecuteNonQuery(Database.Mercury, CommandType.StoredProcedure, "MercuryMessageSaveMsg", parameters.ToArray());
            }
            // This is reached only when every row was stored; an exception leaves the earlier rows
            // in the database but accepts no row.
            messages.AcceptChanges();
        }
    }
}
