/*
 * Opens SQL Server connections by the name of a Database member and runs text or stored-procedure
 * commands through two private Run overloads. One overload opens and disposes a connection for a
 * single call; the other runs on the connection and transaction that a MercuryDataTransaction
 * holds. CreateParameter builds the parameters and turns null into DBNull, and Run attaches them
 * to the command only while the call runs. ExecuteDataset fills a data set by position, mapping
 * the adapter's default result-set names onto the tables the data set already has. A
 * MercuryDataTransaction keeps its connection open from construction until Commit or Rollback
 * closes it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CALBETEC.Mercury.Common.Data
{
    /// <summary>
    /// The databases the components use; each names a connection string in the calling program's config file.
    /// </summary>
    public enum Database
    {
        Mercury,
        ReadOnly_MFM,
        SQL
    }

    /// <summary>
    /// Runs commands against the store's SQL Server databases.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// The database of the SQL Server that holds the store's tables.
        /// </summary>
        public static Database SQLServerDatabase
        {
            get { return Database.SQL; }
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose or close. The config
        /// key is the member's name as ToString gives it, so Database.ReadOnly_MFM looks up the
        /// entry ReadOnly_MFM, and renaming a member needs a matching config entry.
        /// </summary>
        internal static SqlConnection OpenConnection(Database database)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[database.ToString()];
            // A missing entry stops here with an error that names the key, instead of a
            // NullReferenceException on settings.
            if (settings == null)
            {
                throw new ConfigurationErrorsException(string.Format("No connection string named {0} in the config file.", database));
            }
            SqlConnection connection = new SqlConnection(settings.ConnectionString);
            connection.Open();
            return connection;
        }

        public static SqlParameter CreateParameter(Database database)
        {
            return new SqlParameter();
        }

        public static SqlParameter CreateParameter(Database database, string name, object value)
        {
            // A char is passed as a one-character string, so 'X' reaches the database as the text
            // X.
            if (value is char)
            {
                value = value.ToString();
            }
            // SqlClient does not send a parameter whose Value is null, so null becomes
            // DBNull.Value and the procedure receives SQL NULL; a DBNull already taken from a data
            // row passes through unchanged.
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        public static MercuryDataTransaction CreateTransaction(Database database)
        {
            return new MercuryDataTransaction(database);
        }

        /// <summary>
        /// Hands out the next id of a table from the counter kept in the database.
        /// </summary>
        public static int GetNextCounter(string tableName)
        {
            // Runs on its own connection, never inside a caller's MercuryDataTransaction. When the
            // procedure returns no row, ExecuteScalar yields null and Convert.ToInt32 turns it
            // into 0.
            return Convert.ToInt32(ExecuteScalar(Database.Mercury, CommandType.StoredProcedure, "GetNextCounter",
                CreateParameter(Database.Mercury, "@tableName", tableName)));
        }

        /// <summary>
        /// Runs a command on the connection; its parameters are handed back afterwards, so that callers may use them again.
        /// </summary>
        private static T Run<T>(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, IDbDataParameter[] parameters, Func<SqlCommand, T> action)
        {
            using (SqlCommand command = new SqlCommand(commandText, connection, transaction))
            {
                command.CommandType = commandType;
                try
                {
                    // A null array, as when a caller passes null for the params argument, adds no
                    // parameters.
                    foreach (IDbDataParameter parameter in parameters ?? new IDbDataParameter[0])
                    {
                        command.Parameters.Add(parameter);
                    }
                    return action(command);
                }
                finally
                {
                    // A SqlParameter can sit in only one parameter collection at a time. Clearing
                    // the collection here, even when the action throws, lets the same parameter
                    // objects be added to another command afterwards.
                    command.Parameters.Clear();
                }
            }
        }

        private static T Run<T>(Database database, CommandType commandType, string commandText, IDbDataParameter[] parameters, Func<SqlCommand, T> action)
        {
            using (SqlConnection connection = OpenConnection(database))
            {
                return Run(connection, null, commandType, commandText, parameters, action);
            }
        }

        public static object ExecuteScalar(Database database, CommandType commandType, string commandText, params IDbDataParameter[] parameters)
        {
            return Run(database, commandType, commandText, parameters, c => c.ExecuteScalar());
        }

        public static object ExecuteScalar(MercuryDataTransaction transaction, CommandType commandType, string commandText, params IDbDataParameter[] parameters)
        {
            // Uses the transaction's open connection and passes its SqlTransaction, which
            // SqlClient requires for a command on a connection with a pending transaction; no
            // connection is opened or closed here.
            return Run(transaction.Connection, transaction.Transaction, commandType, commandText, parameters, c => c.ExecuteScalar());
        }

        public static int ExecuteNonQuery(Database database, CommandType commandType, string commandText, params IDbDataParameter[] parameters)
        {
            return Run(database, commandType, commandText, parameters, c => c.ExecuteNonQuery());
        }

        public static DataSet ExecuteDataset(Database database, CommandType commandType, string commandText, params IDbDataParameter[] parameters)
        {
            // With an empty data set, the adapter creates its own tables, named Table, Table1 and
            // so on.
            return ExecuteDataset(database, commandType, commandText, new DataSet(), parameters);
        }

        /// <summary>
        /// Fills the data set: the n-th result set goes to the n-th table of the data set.
        /// </summary>
        public static DataSet ExecuteDataset(Database database, CommandType commandType, string commandText, DataSet dataSet, params IDbDataParameter[] parameters)
        {
            return Run(database, commandType, commandText, parameters, c => Fill(c, dataSet));
        }

        public static DataSet ExecuteDataset(MercuryDataTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, params IDbDataParameter[] parameters)
        {
            return Run(transaction.Connection, transaction.Transaction, commandType, commandText, parameters, c => Fill(c, dataSet));
        }

        private static DataSet Fill(SqlCommand command, DataSet dataSet)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                for (int i = 0; i < dataSet.Tables.Count; i++)
                {
                    // The adapter names result sets Table, Table1, Table2 and so on. For tables
                    // Sale and Ticket this maps Table to Sale and Table1 to Ticket; a result set
                    // beyond the table count keeps its default name and fills a new table.
                    adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, dataSet.Tables[i].TableName);
                }
                adapter.Fill(dataSet);
                return dataSet;
            }
        }
    }

    /// <summary>
    /// A database transaction with its own connection.
    /// </summary>
    public class MercuryDataTransaction
    {
        internal SqlConnection Connection { get; private set; }
        internal SqlTransaction Transaction { get; private set; }

        public MercuryDataTransaction(Database database)
        {
            Connection = DataAccess.OpenConnection(database);
            Transaction = Connection.BeginTransaction();
        }

        public void Commit()
        {
            Transaction.Commit();
            Connection.Close();
        }

        /// <summary>
        /// Rolls back the transaction; does nothing once it has been committed or rolled back.
        /// </summary>
        public void Rollback()
        {
            // SqlTransaction.Connection becomes null once the transaction is committed or rolled
            // back, and calling Rollback then would throw InvalidOperationException.
            if (Transaction.Connection != null)
            {
                Transaction.Rollback();
            }
            Connection.Close();
        }
    }
}
