using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
namespace LawnMower_Manager
{
    /// <summary>
    /// Builds the list of jobs that fall on a single calendar day, sorted for display.
    /// </summary>
    class returnCalender
    {
        #region OBJECTS
        //Declare the Objects
        List<LawnMower_Manager.service> serviceList;
        service service;
        private string conString;

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// startDate and endDate bound the query and must be strictly outside the wanted day; date
        /// must match DateTime.ToShortDateString under the current culture for any row to be kept.
        /// </summary>
        public returnCalender(DateTime startDate, DateTime endDate, string date)
            {
            this.serviceList = new List<service>();

                //declare the string that contains the connection
            conString = Properties.Settings.Default.lwnmanagerConnectionString;

            //create db connection string
            SqlCeConnection conn1 = new SqlCeConnection(conString);

            //create sql commad
            SqlCeCommand cmd1;

            cmd1 = conn1.CreateCommand();

            //open connection
            conn1.Open();

            //Begin DB Transaction
            try
            {


                // Both bounds are exclusive, so a job dated exactly on startDate or endDate is
                // never returned.
                cmd1.CommandText = @"SELECT * FROM Schedule WHERE (Date > @date1) AND ( Date < @date2)";

                cmd1.CommandType = CommandType.Text;


                SqlCeParameter param23 = new SqlCeParameter("@date1", SqlDbType.DateTime);
                SqlCeParameter param24 = new SqlCeParameter("@date2", SqlDbType.DateTime);
                

                // The bounds are passed as short date strings, dropping the time part, so the
                // range comparison is made on whole days.
                param23.Value = startDate.ToShortDateString();
                param24.Value = endDate.ToShortDateString();
              

                cmd1.Parameters.Add(param23);
                cmd1.Parameters.Add(param24);

                SqlCeDataReader DataReader13 = cmd1.ExecuteReader();

                while (DataReader13.Read())
                {
                    this.service = new service();
                    this.service.ScheduleNumber = int.Parse(DataReader13["Scedule Number"].ToString());
                    this.service.PropertyNumber = int.Parse(DataReader13["Property"].ToString());
                    this.service.Date = DateTime.Parse(DataReader13["date"].ToString());
                    this.service.Completed = DataReader13["Completed"].ToString();
                    this.service.Invoiced = DataReader13["Invoice"].ToString();
                    this.service.StartTime = DateTime.Parse(DataReader13["Start Time"].ToString());
                    this.service.EndTime = DateTime.Parse(DataReader13["Finish Time"].ToString());
                    this.service.Description = DataReader13["Description"].ToString();
                    this.service.Notes = DataReader13["Notes"].ToString();
                    // Rows are filtered a second time in memory by the text of their date; a row
                    // inside the range but on another day is dropped.
                    if (this.service.Date.ToShortDateString() == date)
                    {
                        this.serviceList.Add(this.service);
                    }
                }

                serviceList.Sort(new sortServices(sortServices.serviceSortOptions.date));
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
            #endregion

        #region METHODS

        #endregion

        #region PROPERTIES
        public List<service> ServiceList
        {
            get { return serviceList; }
            set { serviceList = value; }
        }



        #endregion
    }
}
