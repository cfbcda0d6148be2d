using System.Data.SqlServerCe;
using System.Data;
using System.Data.SqlClient;

namespace LawnMower_Manager
{
    /// <summary>
    /// Deletes the client with the given account number at once, on construction.
    /// </summary>
    class deleteClient
    {
        //Declare the connection string
        string conString;

        public deleteClient(int clientNumber)
        {
            //declare the string that contains the connection
            conString = Properties.Settings.Default.lwnmanagerConnectionString;

            //create db connection string
            SqlCeConnection conn1 = new SqlCeConnection(conString);

            //create sql commad
            SqlCeCommand cmd1;

            cmd1 = conn1.CreateCommand();

            //begin database transaction
            try
            {
                //open connection
                conn1.Open();

                //fill command object
                cmd1.CommandText = @"DELETE FROM [Clients] WHERE (([Account Number] = @clientNumber))";

                //add paramters to sqlcecommand object
                SqlCeParameter client = new SqlCeParameter("@clientNumber", SqlDbType.BigInt);
                // An account number that matches no row deletes nothing and raises no error.
                client.Value = clientNumber;
                cmd1.Parameters.Add(client);

                //excute
                cmd1.ExecuteNonQuery();
                cmd1.Dispose();
            }
            catch (SqlCeException ex)
            {

               throw ex;

            }

            finally
            {
                conn1.Close();
            }
        }
    }
}
