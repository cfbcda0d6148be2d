/*
 * Loads the Schedule rows that fall strictly between two dates, keeps only those whose date
 * matches a given day, and exposes them sorted through ServiceList. All the work happens in the
 * constructor, which opens the connection, reads every row into a new service object and closes
 * the connection in finally. Callers read ServiceList after construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
namespace LawnMower_Manager
{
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
        /// startDate and endDate bound the query. The date argument must be in the current
        /// culture's short-date format, because it is compared as text against each row's formatted
        /// date.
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


                // The bounds are strict, so rows dated exactly on startDate or endDate are never
                // returned.
                cmd1.CommandText = @"SELECT * FROM Schedule WHERE (Date > @date1) AND ( Date < @date2)";

                cmd1.CommandType = CommandType.Text;


                SqlCeParameter start = new SqlCeParameter("@date1", SqlDbType.DateTime);
                SqlCeParameter end = new SqlCeParameter("@date2", SqlDbType.DateTime);
                

                // The parameter is typed DateTime, but the value bound is the date's short-date
                // text in the current culture rather than the DateTime itself.
                start.Value = startDate.ToShortDateString();
                end.Value = endDate.ToShortDateString();
              

                cmd1.Parameters.Add(start);
                cmd1.Parameters.Add(end);

                SqlCeDataReader dataReader = cmd1.ExecuteReader();

                while (dataReader.Read())
                {
                    // A fresh service object is made for every row, so each list entry is distinct
                    // even though the field is reused.
                    this.service = new service();
                    // A null column reads as empty text, which int.Parse and DateTime.Parse reject
                    // with a FormatException, and the SqlCeException handler does not catch that.
                    this.service.ScheduleNumber = int.Parse(dataReader["Scedule Number"].ToString());
                    this.service.PropertyNumber = int.Parse(dataReader["Property"].ToString());
                    this.service.Date = DateTime.Parse(dataReader["date"].ToString());
                    this.service.Completed = dataReader["Completed"].ToString();
                    this.service.Invoiced = dataReader["Invoice"].ToString();
                    this.service.StartTime = DateTime.Parse(dataReader["Start Time"].ToString());
                    this.service.EndTime = DateTime.Parse(dataReader["Finish Time"].ToString());
                    this.service.Description = dataReader["Description"].ToString();
                    this.service.Notes = dataReader["Notes"].ToString();
                    // Both sides are short-date strings, so the time of day is ignored. A row that
                    // the query returns but that falls on another day is read and then dropped.
                    if (this.service.Date.ToShortDateString() == date)
                    {
                        this.serviceList.Add(this.service);
                    }
                }

                // The sort runs once after all rows are read, using sortServices in its date mode.
                serviceList.Sort(new sortServices(sortServices.serviceSortOptions.date));
            }
            catch (SqlCeException ex)
            {
                throw ex;
            }

            finally
            {
                // Runs on success and on failure, so the connection opened before the try is
                // always closed.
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
