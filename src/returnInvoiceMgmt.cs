/*
 * Builds a list of scheduled services, each joined to its property, for the invoice management
 * view. The constructor picks one of five fixed queries by the action string, runs it, and turns
 * every row into a service object carrying the property's address. The list is then read through
 * ServiceList. Only the "all" case leaves the completed and invoiced flags unfiltered. The command
 * is disposed and the connection closed in finally whichever case runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
namespace LawnMower_Manager
{
    /// <summary>
    /// Does all its work in the constructor, so each new instance runs exactly one query against
    /// the database.
    /// </summary>
    class returnInvoiceMgmt
    {
        #region OBJECTS

        //declare obj OBJECT
        private string conString;
        /// <summary>
        /// The row currently being filled. It is replaced on every read, so the list holds separate
        /// objects.
        /// </summary>
        service service;
        /// <summary>
        /// Stays null if the action matches no case, because each case creates its own list before
        /// reading.
        /// </summary>
        List<LawnMower_Manager.service> serviceList;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// completed and invoiced are not used by any query; each filtered case binds the fixed
        /// values "yes" and "no" ("yes" and "yes" for "completedinvoiced"). number is the client
        /// account number for "client" and the property number for "property", and is ignored
        /// otherwise.
        /// </summary>
        public returnInvoiceMgmt(string completed, string invoiced, int number,string action)
            {
            
            //declare the string that contains the connection
            conString = Properties.Settings.Default.lwnmanagerConnectionString;

            //create db connection string
            SqlCeConnection conn1 = new SqlCeConnection(conString);

            //create sql commad
            SqlCeCommand cmd1;

            // A single command serves whichever case runs. Each case sets its own text and
            // parameters, and only one case executes per call.
            cmd1 = conn1.CreateCommand();

            //open connection
            conn1.Open();

            //begin database transaction
            try
            {
                // The action is matched exactly and case-sensitively. Any other string, or null,
                // runs no query and leaves ServiceList null.
                switch (action) 
                {
                    // Lists every schedule entry whatever its completed and invoiced values, with
                    // no parameters bound.
                    case "all":
                        {
                            
                            serviceList = new List<service>();
                            
                            // The INNER JOIN drops any schedule row whose Property has no matching
                            // Properties.Number, so such jobs never appear in any case.
                            cmd1.CommandText = @"SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number ";
                            
                            cmd1.CommandType = CommandType.Text;

                            // The reader is not closed explicitly; disposing the command and
                            // closing the connection in finally ends it.
                            SqlCeDataReader DataReader5 = cmd1.ExecuteReader();

                            while (DataReader5.Read())
                            {
                                this.service = new service();
                                service.ScheduleNumber = int.Parse(DataReader5["Scedule Number"].ToString());
                                // PropertyNumber is set again from Properties.Number below. The
                                // join condition makes the two columns equal, so the value is the
                                // same.
                                service.PropertyNumber = int.Parse(DataReader5["Property"].ToString());
                                service.Date = DateTime.Parse(DataReader5["date"].ToString());
                                service.Completed = DataReader5["Completed"].ToString();
                                service.Invoiced = DataReader5["Invoice"].ToString();
                                service.StartTime = DateTime.Parse(DataReader5["Start Time"].ToString());
                                service.EndTime = DateTime.Parse(DataReader5["Finish Time"].ToString());
                                service.Description = DataReader5["Description"].ToString();
                                service.Notes = DataReader5["Notes"].ToString();
                                // Address comes from the joined Properties row, which the Schedule
                                // table alone does not supply.
                                service.PropertyAddress = DataReader5["Address"].ToString();
                                service.PropertyNumber = int.Parse(DataReader5["Number"].ToString());
                                serviceList.Add(service);
                                
                            }
                            break;
                        }
                    // Lists work marked completed but not yet invoiced, by binding the fixed
                    // values "yes" and "no".
                    case "completed":
                        {

                            serviceList = new List<service>();

                            cmd1.CommandText = @"SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number WHERE Schedule.Completed = @completed AND Schedule.Invoice = @invoiced";

                            cmd1.CommandType = CommandType.Text;

                            // Both flags are bound as NVarChar, so the match is a text comparison
                            // against the stored "yes" or "no".
                            SqlCeParameter param = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                            SqlCeParameter param1 = new SqlCeParameter("@invoiced", SqlDbType.NVarChar);

                            param.Value = "yes";
                            param1.Value = "no";

                            cmd1.Parameters.Add(param);
                            cmd1.Parameters.Add(param1);


                            SqlCeDataReader DataReader5 = cmd1.ExecuteReader();

                            while (DataReader5.Read())
                            {
                                this.service = new service();
                                service.ScheduleNumber = int.Parse(DataReader5["Scedule Number"].ToString());
                                service.PropertyNumber = int.Parse(DataReader5["Property"].ToString());
                                service.Date = DateTime.Parse(DataReader5["date"].ToString());
                                service.Completed = DataReader5["Completed"].ToString();
                                service.Invoiced = DataReader5["Invoice"].ToString();
                                service.StartTime = DateTime.Parse(DataReader5["Start Time"].ToString());
                                service.EndTime = DateTime.Parse(DataReader5["Finish Time"].ToString());
                                service.Description = DataReader5["Description"].ToString();
                                service.Notes = DataReader5["Notes"].ToString();
                                service.PropertyAddress = DataReader5["Address"].ToString();
                                service.PropertyNumber = int.Parse(DataReader5["Number"].ToString());
                                serviceList.Add(service);

                            }
                            break;
                        }
                    // Same query as "completed", but both flags are bound to "yes", so only work
                    // that has already been invoiced is returned.
                    case "completedinvoiced":
                        {

                            serviceList = new List<service>();

                            cmd1.CommandText = @"SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number WHERE Schedule.Completed = @completed AND Schedule.Invoice = @invoiced";

                            cmd1.CommandType = CommandType.Text;

                            SqlCeParameter param = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                            SqlCeParameter param1 = new SqlCeParameter("@invoiced", SqlDbType.NVarChar);

                            param.Value = "yes";
                            param1.Value = "yes";

                            cmd1.Parameters.Add(param);
                            cmd1.Parameters.Add(param1);


                            SqlCeDataReader DataReader5 = cmd1.ExecuteReader();

                            while (DataReader5.Read())
                            {
                                this.service = new service();
                                service.ScheduleNumber = int.Parse(DataReader5["Scedule Number"].ToString());
                                service.PropertyNumber = int.Parse(DataReader5["Property"].ToString());
                                service.Date = DateTime.Parse(DataReader5["date"].ToString());
                                service.Completed = DataReader5["Completed"].ToString();
                                service.Invoiced = DataReader5["Invoice"].ToString();
                                service.StartTime = DateTime.Parse(DataReader5["Start Time"].ToString());
                                service.EndTime = DateTime.Parse(DataReader5["Finish Time"].ToString());
                                service.Description = DataReader5["Description"].ToString();
                                service.Notes = DataReader5["Notes"].ToString();
                                service.PropertyAddress = DataReader5["Address"].ToString();
                                service.PropertyNumber = int.Parse(DataReader5["Number"].ToString());
                                serviceList.Add(service);

                            }
                            break;
                        }
                    // Narrows the completed-but-not-invoiced work to one client's properties
                    // through an extra join from Properties to Clients.
                    case "client":
                        {

                            serviceList = new List<service>();

                            // Clients.Name is selected but never read into the service object. The
                            // extra INNER JOIN also drops any property whose Client Number has no
                            // matching Clients row.
                            cmd1.CommandText = @"SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Clients.Name, Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number INNER JOIN Clients ON Properties.[Client Number] = Clients.[Account Number] WHERE (Clients.[Account Number] = @client) AND Schedule.Completed = @completed AND Schedule.Invoice = @invoiced ";

                            cmd1.CommandType = CommandType.Text;

                            SqlCeParameter param = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                            SqlCeParameter param1 = new SqlCeParameter("@invoiced", SqlDbType.NVarChar);
                            // The int account number is bound as BigInt to match the column type
                            // used for account numbers.
                            SqlCeParameter param2 = new SqlCeParameter("@client", SqlDbType.BigInt);


                            param.Value = "yes";
                            param1.Value = "no";
                            param2.Value = number;

                            cmd1.Parameters.Add(param);
                            cmd1.Parameters.Add(param1);
                            cmd1.Parameters.Add(param2);
                        


                            SqlCeDataReader DataReader5 = cmd1.ExecuteReader();

                            while (DataReader5.Read())
                            {
                                this.service = new service();
                                service.ScheduleNumber = int.Parse(DataReader5["Scedule Number"].ToString());
                                service.PropertyNumber = int.Parse(DataReader5["Property"].ToString());
                                service.Date = DateTime.Parse(DataReader5["date"].ToString());
                                service.Completed = DataReader5["Completed"].ToString();
                                service.Invoiced = DataReader5["Invoice"].ToString();
                                service.StartTime = DateTime.Parse(DataReader5["Start Time"].ToString());
                                service.EndTime = DateTime.Parse(DataReader5["Finish Time"].ToString());
                                service.Description = DataReader5["Description"].ToString();
                                service.Notes = DataReader5["Notes"].ToString();
                                service.PropertyAddress = DataReader5["Address"].ToString();
                                service.PropertyNumber = int.Parse(DataReader5["Number"].ToString());
                                serviceList.Add(service);

                            }
                            break;
                        }
                    // Narrows the completed-but-not-invoiced work to a single property, matched on
                    // Properties.Number.
                    case "property":
                        {

                            serviceList = new List<service>();

                            // This case also joins Clients, so a property that has no matching
                            // client returns no rows even when it has completed work.
                            cmd1.CommandText = @"SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Clients.Name, Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number INNER JOIN Clients ON Properties.[Client Number] = Clients.[Account Number] WHERE (Properties.Number = @properties) AND Schedule.Completed = @completed AND Schedule.Invoice = @invoiced ";

                            cmd1.CommandType = CommandType.Text;

                            SqlCeParameter param = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                            SqlCeParameter param1 = new SqlCeParameter("@invoiced", SqlDbType.NVarChar);
                            // Here number is the property number, bound as BigInt under the
                            // @properties name the query expects.
                            SqlCeParameter param2 = new SqlCeParameter("@properties", SqlDbType.BigInt);

                            param.Value = "yes";
                            param1.Value = "no";
                            param2.Value = number;

                            cmd1.Parameters.Add(param);
                            cmd1.Parameters.Add(param1);
                            cmd1.Parameters.Add(param2);

                            SqlCeDataReader DataReader5 = cmd1.ExecuteReader();

                            while (DataReader5.Read())
                            {
                                this.service = new service();
                                service.ScheduleNumber = int.Parse(DataReader5["Scedule Number"].ToString());
                                service.PropertyNumber = int.Parse(DataReader5["Property"].ToString());
                                service.Date = DateTime.Parse(DataReader5["date"].ToString());
                                service.Completed = DataReader5["Completed"].ToString();
                                service.Invoiced = DataReader5["Invoice"].ToString();
                                service.StartTime = DateTime.Parse(DataReader5["Start Time"].ToString());
                                service.EndTime = DateTime.Parse(DataReader5["Finish Time"].ToString());
                                service.Description = DataReader5["Description"].ToString();
                                service.Notes = DataReader5["Notes"].ToString();
                                service.PropertyAddress = DataReader5["Address"].ToString();
                                service.PropertyNumber = int.Parse(DataReader5["Number"].ToString());
                                serviceList.Add(service);

                            }
                            break;
                        }
                }



                    

                }
            catch (SqlCeException)
            {
                // A bare throw rethrows the SqlCeException with its original stack trace. Other
                // exceptions, such as a FormatException from a parse, pass through uncaught here.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the connection is closed even when a case
                // throws part way through reading.
                cmd1.Dispose();
                conn1.Close();
            }

            
            }

        #endregion

        #region METHODS

        

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The getter hands out the list itself, so changes a caller makes to it change this
        /// object's list too.
        /// </summary>
        public List<service> ServiceList
        {
            get { return serviceList; }
            set { serviceList = value; }
        }



        #endregion
    }
}
