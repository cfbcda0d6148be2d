/*
 * Computes estimate and invoice totals for an earlier reporting window chosen by name. The
 * constructor sets the window from today's date, counts the estimates inside it and their
 * conversion rate, then sums the invoice money columns and derives profit. All results are read
 * afterwards through the properties. Database errors are shown in a message box instead of being
 * thrown, so the object may come back only partly filled.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
namespace LawnMower_Manager
{
    /// <summary>
    /// Every figure is fixed once the constructor finishes; the setters only overwrite the stored
    /// values.
    /// </summary>
    class returnLastYearHistory
    {
        private string conString;
        /// <summary>
        /// Both bounds are exclusive in the queries, so records dated exactly on either day are
        /// left out.
        /// </summary>
        DateTime startDate;
        DateTime endDate;
        int estimateConverted;
        int estimateNotConverted;
        int totalEstimates;
        double totalUpcoming;
        double totalOutstanding;
        double conversionRate;
        double totalEarnings;
        double totalTax;
        /// <summary>
        /// The tax, materials and labor sums are not reset in the try, so they rely on their
        /// default of 0 in a new instance.
        /// </summary>
        double totalMaterials;
        double totalLabor;
        double totalProfit;

        public returnLastYearHistory(string type)
        {
            //declare the string that contains the connection
            conString = Properties.Settings.Default.lwnmanagerConnectionString;

            //create db connection string
            SqlCeConnection conn1 = new SqlCeConnection(conString);

            //create sql commad
            SqlCeCommand cmd1;
            cmd1 = conn1.CreateCommand();
            
            SqlCeCommand cmd3;
            cmd3 = conn1.CreateCommand();

            //open connection
            conn1.Open();
            

            //Begin DB Transaction
            try
            {
                // Each window ends one period back, for example "week" spans 14 to 7 days before
                // today. An unmatched type leaves both dates at DateTime.MinValue, and the strict
                // bounds then match nothing, so every total stays 0.
                switch (type)
                { 
                    case "week":
                        startDate = DateTime.Today.AddDays(-14);
                        endDate = DateTime.Today.AddDays(-7);
                        break;
                    case "month":
                        startDate = DateTime.Today.AddDays(-60);
                        endDate = DateTime.Today.AddDays(-30);
                        break;
                    case "year":
                        startDate = DateTime.Today.AddDays(-730);
                        endDate = DateTime.Today.AddDays(-365);
                        break;
                
                }

                estimateConverted = 0;
                estimateNotConverted = 0;
                totalEstimates = 0;
                conversionRate = 0.00;
                totalUpcoming = 0.00;
                totalOutstanding = 0.00;
                totalEarnings = 0.00;
                totalProfit = 0.00;

                cmd1.CommandText = @"SELECT * FROM Estimates WHERE Date > @date AND Date < @date1";

                cmd1.CommandType = CommandType.Text;

                SqlCeParameter estimateStart = new SqlCeParameter("@date", SqlDbType.DateTime);
                SqlCeParameter estimateEnd = new SqlCeParameter("@date1", SqlDbType.DateTime);

                estimateStart.Value = startDate;
                estimateEnd.Value = endDate;

                cmd1.Parameters.Add(estimateStart);
                cmd1.Parameters.Add(estimateEnd);

                SqlCeDataReader estimateReader = cmd1.ExecuteReader();

                while (estimateReader.Read())
                {
                    // Only the exact, case-sensitive text "yes" counts as converted; any other
                    // value, including an empty one, counts as not converted.
                    if (estimateReader["Accepted"].ToString() == "yes") { estimateConverted += 1; totalEstimates += 1; }
                    else { estimateNotConverted += 1; totalEstimates += 1; }
                   // The rate is recomputed on every row, so it ends as converted over total. For
                   // example, 3 of 4 gives 75. With no rows it stays 0, and no division by zero is
                   // attempted.
                   conversionRate = ((double)estimateConverted / totalEstimates) * 100.00;
                }

                // The estimate reader is disposed before the invoice query runs on the same
                // connection.
                estimateReader.Dispose();

                // A second command is used, so the @date and @date1 names can be bound again
                // without clashing with cmd1's parameters.
                cmd3.CommandText = @"SELECT Date, Total, Tax, Labor, Materials FROM Invoices WHERE Date > @date AND Date < @date1";
                
                SqlCeParameter invoiceStart = new SqlCeParameter("@date", SqlDbType.DateTime);
                SqlCeParameter invoiceEnd = new SqlCeParameter("@date1", SqlDbType.DateTime);

                invoiceStart.Value = startDate;
                invoiceEnd.Value = endDate;

                cmd3.Parameters.Add(invoiceStart);
                cmd3.Parameters.Add(invoiceEnd);

                DataTable dt = new DataTable();

                using (SqlCeDataReader invoiceReader = cmd3.ExecuteReader()) {

                dt.Load(invoiceReader);
                // Columns are read by position in the SELECT order: 1 Total, 2 Tax, 3 Labor, 4
                // Materials. Reordering the SELECT would shift these values.
                foreach (DataRow row in dt.Rows) {
                    // double.Parse reads the text in the current culture. A null value reads as
                    // empty text and throws a FormatException, which the SqlCeException handler
                    // does not catch.
                    totalEarnings += double.Parse(row[1].ToString());
                    totalTax += double.Parse(row[2].ToString());
                    totalLabor += double.Parse(row[3].ToString());
                    totalMaterials += double.Parse(row[4].ToString());
                }
                    
                
                    // Profit is earnings minus everything else. For example, 500 total with 40
                    // tax, 200 labor and 60 materials gives 200.
                    totalProfit = totalEarnings - (totalTax + totalLabor + totalMaterials);


                        }

            }
            catch (SqlCeException ex)
            {
                // The error is only displayed, so the constructor returns normally with whatever
                // totals were reached before the failure.
                MessageBox.Show(ex.ToString(), "Error");
            }
            finally
            {
                conn1.Close();
            }

            }

        #region PROPERTIES

        public double ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; }
        }

        public int TotalEstimates
        {
            get { return totalEstimates; }
            set { totalEstimates = value; }
        }
        
        public double TotalUpcoming
        {
            get { return totalUpcoming; }
            set { totalUpcoming = value; }
        }

        public double TotalOutstanding
        {
            get { return totalOutstanding; }
            set { totalOutstanding = value; }
        }

        public double TotalEarnings
        {
            get { return totalEarnings; }
            set { totalEarnings = value; }
        }

        public double TotalProfit
        {
            get { return totalProfit; }
            set { totalProfit = value; }
        }
       
       
        #endregion
    }
}
