/*
 * Writes changes to service rows in the Schedule table of a SQL Server Compact database, doing all
 * the work inside constructors, so creating an instance is the update. One constructor copies
 * every editable field from a service object onto the row with its schedule number. The other
 * takes just a schedule number and an action string, and sets one flag column. Each opens its own
 * connection from the application settings and closes it in a finally block once the update has
 * run.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;
using System.Windows.Forms;

namespace LawnMower_Manager {
    class updateServices{
        private String conString;
        private service service;


        /// <summary>
        /// Overwrites all eight data columns of the row whose schedule number equals
        /// editedService.ScheduleNumber. If no row matches, ExecuteNonQuery changes nothing and
        /// raises no error, and its row count is not checked.
        /// </summary>
        public updateServices(service editedService) {
            service = editedService;
            conString = LawnMower_Manager.Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection con = new SqlCeConnection(conString);
            SqlCeCommand comm = con.CreateCommand();
            // The connection is opened before the try, so the finally that closes it covers only
            // failures after opening succeeds.
            con.Open();

            try {
                comm.CommandText = "UPDATE [Schedule] SET [Property] = @property, [Date] = @date, [Completed] = @completed, [Invoice] = @invoice, [Start Time] = @start, [Finish Time] = @finish, [Description] = @description, [Notes] = @notes WHERE [Scedule Number] = @schedulenumber";
                comm.CommandType = CommandType.Text;
                SqlCeParameter propertyNumber = new SqlCeParameter("@property", SqlDbType.BigInt);
                SqlCeParameter serviceDate = new SqlCeParameter("@date", SqlDbType.DateTime);
                // Completed and Invoice are stored as text (NVarChar), not bits, so their values
                // are strings such as the ones the second constructor writes.
                SqlCeParameter completed = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                SqlCeParameter invoice = new SqlCeParameter("@invoice", SqlDbType.NVarChar);
                SqlCeParameter start = new SqlCeParameter("@start", SqlDbType.DateTime);
                SqlCeParameter finish = new SqlCeParameter("@finish", SqlDbType.DateTime);
                SqlCeParameter description = new SqlCeParameter("@description", SqlDbType.NVarChar);
                SqlCeParameter notes = new SqlCeParameter("@notes", SqlDbType.NVarChar);
                SqlCeParameter scheduleNumber = new SqlCeParameter("@schedulenumber", SqlDbType.BigInt);
                // Values come straight from the service object, so its StartTime and EndTime must
                // suit a DateTime column and PropertyNumber a BigInt.
                propertyNumber.Value = service.PropertyNumber;
                serviceDate.Value = service.Date;
                completed.Value = service.Completed;
                invoice.Value = service.Invoiced;
                start.Value = service.StartTime;
                finish.Value = service.EndTime;
                description.Value = service.Description;
                notes.Value = service.Notes;
                scheduleNumber.Value = service.ScheduleNumber;
                comm.Parameters.Add(propertyNumber);
                comm.Parameters.Add(serviceDate);
                comm.Parameters.Add(completed);
                comm.Parameters.Add(invoice);
                comm.Parameters.Add(start);
                comm.Parameters.Add(finish);
                comm.Parameters.Add(description);
                comm.Parameters.Add(notes);
                comm.Parameters.Add(scheduleNumber);

                comm.ExecuteNonQuery();
                comm.Dispose();
            } catch (SqlCeException ex) {
                throw ex;

            } finally {
                // Runs whether the update succeeded or threw, so the connection is released on
                // both paths.
                con.Close();
            }         
        }

        /// <summary>
        /// The action string picks the column: "complete" sets Completed, and "invoice" sets
        /// Invoice. The match is exact and case-sensitive.
        /// </summary>
        public updateServices(int serviceNumber, String action) {
            conString = LawnMower_Manager.Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection con = new SqlCeConnection(conString);
            SqlCeCommand comm = con.CreateCommand();
            con.Open();
            // The two branches share one connection and command. Since action can equal only one
            // of the strings, at most one update runs.
            if (action == "complete") {
                try {
                    comm.CommandText = "UPDATE [Schedule] SET [Completed] = @completed WHERE [Scedule Number] = @scedulenumber";
                    comm.CommandType = CommandType.Text;
                    SqlCeParameter scheduleNumber = new SqlCeParameter("@scedulenumber", SqlDbType.BigInt);
                    SqlCeParameter completed = new SqlCeParameter("@completed", SqlDbType.NVarChar);
                    scheduleNumber.Value = serviceNumber;
                    // The Completed flag is written as lowercase "yes". Code that reads this
                    // column sees that exact text.
                    completed.Value = "yes";
                    comm.Parameters.Add(scheduleNumber);
                    comm.Parameters.Add(completed);

                    comm.ExecuteNonQuery();
                    comm.Dispose();
                } catch (SqlCeException ex) {
                    throw ex;

                } finally {
                    con.Close();
                }
            }
            // This branch closes the connection in its own finally, separately from the complete
            // branch.
            if (action == "invoice") {
                try {
                    comm.CommandText = "UPDATE [Schedule] SET [Invoice] = @invoiced WHERE [Scedule Number] = @scedulenumber";
                    comm.CommandType = CommandType.Text;
                    SqlCeParameter scheduleNumber = new SqlCeParameter("@scedulenumber", SqlDbType.BigInt);
                    SqlCeParameter invoiced = new SqlCeParameter("@invoiced", SqlDbType.NVarChar);
                    scheduleNumber.Value = serviceNumber;
                    // The Invoice flag is written as "Yes" with a capital Y, unlike the "yes"
                    // stored in Completed.
                    invoiced.Value = "Yes";
                    comm.Parameters.Add(scheduleNumber);
                    comm.Parameters.Add(invoiced);

                    comm.ExecuteNonQuery();
                    comm.Dispose();
                } catch (SqlCeException ex) {
                    throw ex;
                } finally {
                    con.Close();
                }
            }
        }
    }
}
