/*
 * Holds one SqlConnection and an optional SqlTransaction for a caller. It builds and opens the
 * connection from a connection string, starts a transaction on it, and closes it. The expected
 * order is OpenConnection, then CreateTransaction, then CloseConnection. Both fields are public as
 * well as exposed through the properties, so every caller works on the same state.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace DataBaseLayer
{
    public class Placeholder
    {
    }

    public class SQLConnection
    {
        
        public SqlConnection _objConnection = null;
        public SqlConnection objConnection
        {
            get { return _objConnection; }
            set { _objConnection = value; }
        }

        public SqlTransaction _objTransaction = null;
        public SqlTransaction objTransaction
        {
            get { return _objTransaction; }
            set { _objTransaction = value; }
        }
        /// <summary>
        /// Creates a connection only when none is held. A later call with a different string
        /// therefore reuses the existing connection. The connection is opened only if it is not
        /// already open.
        /// </summary>
        public void OpenConnection(string ConnectionString)
        {
            try
            {
                if (this._objConnection == null)
                {
                    this._objConnection = new SqlConnection(ConnectionString.Trim());

                }

                if (this._objConnection.State != System.Data.ConnectionState.Open)
                {
                    this._objConnection.Open();
                }
            }
            catch (Exception ex)
            {
                string ErrorMessage = ex.Message;
            }
        }

        public void CloseConnection()
        {
            try
            {
                if (this._objConnection != null)
                {
                    if (this._objConnection.State != System.Data.ConnectionState.Closed)
                    {
                        if (this._objTransaction != null)
                        {
                            // Only the reference to the transaction is dropped here; it is neither
                            // committed nor rolled back in this method.
                            this._objTransaction = null;
                        }

                        this._objConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                string ErrorMessage = ex.Message;
            }
            finally
            {

                // This runs even if Close throws, so the next OpenConnection builds a new
                // SqlConnection instead of reusing this one.
                this._objConnection = null;

            }
        }

        public void CreateTransaction()
        {
            try
            {
                if (this._objConnection != null)
                {
                    // BeginTransaction needs an open connection, so any other state clears the
                    // transaction. With no connection at all, the previous transaction is left
                    // unchanged.
                    if (this._objConnection.State == System.Data.ConnectionState.Open)
                    {
                        this._objTransaction = this._objConnection.BeginTransaction();
                    }
                    else
                    {
                        this._objTransaction = null;
                    }
                }
            }
            catch (Exception ex)
            {
                string ErrorMessage = ex.Message;
            }
        }
    }

}
