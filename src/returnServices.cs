/*
 * Reads schedule entries from the Schedule table of the SQL Server Compact database named in the
 * application settings and maps each row to a service object. Each constructor opens its own
 * connection, runs one parameterised query, copies the columns field by field and closes the
 * connection in finally. One constructor fetches a single entry joined with its property's address
 * and exposes it through Service. The others fill ServiceList, sorted through sortServices by
 * date, either for a date range or for entries overlapping a time window on one day, optionally
 * leaving out one schedule number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace LawnMower_Manager
{
    class returnServices
    {
        /// <summary>
        /// Filled by the list constructors; the single-entry constructor leaves it null.
        /// </summary>
        List<service> serviceList;
        /// <summary>
        /// Reused for each row. After the single-entry constructor it holds the last row read, or
        /// null when the query returns none.
        /// </summary>
        service service;
        string conString;

        public returnServices(int serviceNumber)
        {
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            // Open is outside the try, so a failed open propagates without running the finally
            // block.
            myConnection.Open();

            try
            {
                // The INNER JOIN drops an entry whose Property has no matching Properties.Number.
                // Such an entry yields no row, and Service stays null.
                myCommand.CommandText = "SELECT Schedule.Property, Schedule.Date, Schedule.Completed, Schedule.Invoice, Schedule.[Start Time], Schedule.[Finish Time], Schedule.Description, Schedule.Notes, Schedule.[Scedule Number], Properties.Address, Properties.Number FROM Schedule INNER JOIN Properties ON Schedule.Property = Properties.Number WHERE (Schedule.[Scedule Number] = @number)";
                myCommand.CommandType = System.Data.CommandType.Text;

                SqlCeParameter number = new SqlCeParameter("@number", System.Data.SqlDbType.BigInt);

                number.Value = serviceNumber;

                myCommand.Parameters.Add(number);

                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    service = new service();
                    // int.Parse and DateTime.Parse throw FormatException on empty text, which is
                    // what a database null gives through ToString. That exception is not a
                    // SqlCeException, so it escapes the catch, while finally still closes the
                    // connection.
                    service.ScheduleNumber = int.Parse(myReader["Scedule Number"].ToString());
                    service.PropertyNumber = int.Parse(myReader["Property"].ToString());
                    service.Date = DateTime.Parse(myReader["date"].ToString());
                    service.Completed = myReader["Completed"].ToString();
                    service.Invoiced = myReader["Invoice"].ToString();
                    service.StartTime = DateTime.Parse(myReader["Start Time"].ToString());
                    service.EndTime = DateTime.Parse(myReader["Finish Time"].ToString());
                    service.Description = myReader["Description"].ToString();
                    service.Notes = myReader["Notes"].ToString();
                    service.PropertyAddress = myReader["Address"].ToString();
                    // The join makes Properties.Number equal Schedule.Property, so this overwrites
                    // PropertyNumber with the same value.
                    service.PropertyNumber = int.Parse(myReader["Number"].ToString());
                }

            }
            catch (SqlCeException exception)
            {
                throw exception;
            }
            finally
            {
                myConnection.Close();
            }
        }
        
        /// <summary>
        /// Loads entries whose Date lies strictly between the two bounds.
        /// </summary>
        public returnServices(DateTime startDate, DateTime endDate)
        {
            serviceList = new List<service>();
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            myConnection.Open();

            try
            {
                // Both comparisons are strict, so a row whose Date equals either bound is
                // excluded.
                myCommand.CommandText = "SELECT * FROM Schedule WHERE (Date > @date1) AND ( Date < @date2)";
                myCommand.CommandType = System.Data.CommandType.Text;

                SqlCeParameter start = new SqlCeParameter("@date1", System.Data.SqlDbType.DateTime);
                SqlCeParameter end = new SqlCeParameter("@date2", System.Data.SqlDbType.DateTime);

                // ToShortDateString drops the time part, so each bound is midnight of its day. For
                // example, an entry at noon on endDate's day is not before that midnight and is
                // left out.
                start.Value = startDate.ToShortDateString();
                end.Value = endDate.ToShortDateString();

                myCommand.Parameters.Add(start);
                myCommand.Parameters.Add(end);

                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    service = new service();
                    service.ScheduleNumber = int.Parse(myReader["Scedule Number"].ToString());
                    service.PropertyNumber = int.Parse(myReader["Property"].ToString());
                    service.Date = DateTime.Parse(myReader["date"].ToString());
                    service.Completed = myReader["Completed"].ToString();
                    service.Invoiced = myReader["Invoice"].ToString();
                    service.StartTime = DateTime.Parse(myReader["Start Time"].ToString());
                    service.EndTime = DateTime.Parse(myReader["Finish Time"].ToString());
                    service.Description = myReader["Description"].ToString();
                    service.Notes = myReader["Notes"].ToString();
                    serviceList.Add(service);
                }

                // Rows are ordered only after all are read, with sortServices using its date
                // option.
                serviceList.Sort(new sortServices(sortServices.serviceSortOptions.date));
            }
            catch (SqlCeException exception)
            {
                throw exception;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Loads services on the given date whose start or finish time lies inside [startTime,
        /// endTime], inclusive at both ends, or that starts before and ends after the window.
        /// </summary>
        public returnServices(DateTime date, DateTime startTime, DateTime endTime)
        {
            serviceList = new List<service>();
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            myConnection.Open();

            try
            {
                // The three tests cover each way an entry can touch the window. For an entry from
                // 9:00 to 11:00 and a window from 10:00 to 10:30, neither end of the entry falls
                // in the window, so only the third test matches, because the window start lies
                // inside the entry. The query has no date condition, so the same-day check happens
                // in the loop below.
                myCommand.CommandText = "SELECT * FROM Schedule WHERE ([Start Time] BETWEEN (@starttime) AND (@endtime) OR [Finish Time] BETWEEN (@starttime) AND (@endtime) OR (@starttime) BETWEEN [Start Time] AND [Finish Time])";
                myCommand.CommandType = System.Data.CommandType.Text;

                SqlCeParameter datepara = new SqlCeParameter("@date", System.Data.SqlDbType.DateTime);
                SqlCeParameter start = new SqlCeParameter("@starttime", System.Data.SqlDbType.DateTime);

                SqlCeParameter end = new SqlCeParameter("@endtime", System.Data.SqlDbType.DateTime);

                datepara.Value = date;
                start.Value = startTime;
                end.Value = endTime;

                myCommand.Parameters.Add(datepara);
                myCommand.Parameters.Add(start);
                myCommand.Parameters.Add(end);

                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    service = new service();
                    service.ScheduleNumber = int.Parse(myReader["Scedule Number"].ToString());
                    service.PropertyNumber = int.Parse(myReader["Property"].ToString());
                    service.Date = DateTime.Parse(myReader["date"].ToString());
                    service.Completed = myReader["Completed"].ToString();
                    service.Invoiced = myReader["Invoice"].ToString();
                    service.StartTime = DateTime.Parse(myReader["Start Time"].ToString());
                    service.EndTime = DateTime.Parse(myReader["Finish Time"].ToString());
                    service.Description = myReader["Description"].ToString();
                    service.Notes = myReader["Notes"].ToString();
                    // Comparing short date strings keeps entries on the same calendar day as date,
                    // whatever their time of day. Entries from other days that overlap the time
                    // window are dropped here.
                    if (service.Date.ToShortDateString() == date.ToShortDateString())
                    {
                        serviceList.Add(service);
                    }

                }

                serviceList.Sort(new sortServices(sortServices.serviceSortOptions.date));
            }
            catch (SqlCeException exception)
            {
                throw exception;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Same overlap test and same-day filter as the three-argument constructor, with one extra
        /// condition.
        /// </summary>
        public returnServices(DateTime date, DateTime startTime, DateTime endTime, int schedule)
        {
            serviceList = new List<service>();
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            myConnection.Open();

            try
            {
                // Without the outer parentheses, AND would bind tighter than OR. The schedule
                // exclusion would then apply only to the last test.
                myCommand.CommandText = "SELECT * FROM Schedule WHERE ([Start Time] BETWEEN @starttime AND @endtime OR [Finish Time] BETWEEN @starttime AND @endtime OR @starttime BETWEEN [Start Time] AND [Finish Time]) AND ([Scedule Number] <> @schedule)";
                myCommand.CommandType = System.Data.CommandType.Text;
                SqlCeParameter sched = new SqlCeParameter("@schedule", System.Data.SqlDbType.BigInt);
                SqlCeParameter datepara = new SqlCeParameter("@date", System.Data.SqlDbType.DateTime);
                SqlCeParameter start = new SqlCeParameter("@starttime", System.Data.SqlDbType.DateTime);
                SqlCeParameter end = new SqlCeParameter("@endtime", System.Data.SqlDbType.DateTime);

                // schedule is matched against Scedule Number, so the row with that number is left
                // out even when it overlaps the window.
                sched.Value = schedule;
                datepara.Value = date;
                start.Value = startTime;
                end.Value = endTime;
                myCommand.Parameters.Add(sched);
                myCommand.Parameters.Add(datepara);
                myCommand.Parameters.Add(start);
                myCommand.Parameters.Add(end);

                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    service = new service();
                    service.ScheduleNumber = int.Parse(myReader["Scedule Number"].ToString());
                    service.PropertyNumber = int.Parse(myReader["Property"].ToString());
                    service.Date = DateTime.Parse(myReader["date"].ToString());
                    service.Completed = myReader["Completed"].ToString();
                    service.Invoiced = myReader["Invoice"].ToString();
                    service.StartTime = DateTime.Parse(myReader["Start Time"].ToString());
                    service.EndTime = DateTime.Parse(myReader["Finish Time"].ToString());
                    service.Description = myReader["Description"].ToString();
                    service.Notes = myReader["Notes"].ToString();
                    // Same calendar-day filter as above, applied after the SQL overlap and
                    // exclusion tests.
                    if (service.Date.ToShortDateString() == date.ToShortDateString())
                    {
                        serviceList.Add(service);
                    }
                }

                serviceList.Sort(new sortServices(sortServices.serviceSortOptions.date));
            }
            catch (SqlCeException exception)
            {
                throw exception;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Null after the single-entry constructor; otherwise it holds the sorted results, which
        /// may be empty.
        /// </summary>
        public List<service> ServiceList
        {
            get { return serviceList; }
            set { serviceList = value; }
        }

        /// <summary>
        /// After a list constructor this holds the last row read, whether or not that row passed
        /// the same-day filter.
        /// </summary>
        public service Service
        {
            get { return service; }
            set { service = value; }
        }
    }
}
