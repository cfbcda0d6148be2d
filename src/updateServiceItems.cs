using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.SqlClient;

namespace LawnMower_Manager
{
    /// <summary>
    /// Writes each edited service item back to the Service Items table as soon as the object is
    /// built; there is no separate save call.
    /// </summary>
    class updateServiceItems
    {
        string conString;
        serviceItems serviceItem;
        List<LawnMower_Manager.serviceItems> serviceItemList;

        public updateServiceItems(List<serviceItems> returnedServiceItemList)
        {
            this.serviceItemList = returnedServiceItemList;

            // Each item gets its own connection and UPDATE, so a failure partway leaves earlier
            // items already saved and later ones untouched.
            for (int i = 0; i < serviceItemList.Count; i++)
            {
                serviceItem = serviceItemList[i];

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

                    // Rows are matched on ItemNumber alone; an item whose number matches no row
                    // updates nothing and raises no error.
                    cmd1.CommandText = @"UPDATE [Service Items] SET [Item] = @item, [Quantity] = @quantity, [Labor] = @labor, [Materials] = @materials, [Markup] = @markup, [Total] = @total, [Taxable] = @taxable  WHERE [Number] = @serviceitemnumber";

                    //add parameters 
                    SqlCeParameter param9 = new SqlCeParameter("@item", SqlDbType.NVarChar);
                    SqlCeParameter param10 = new SqlCeParameter("@quantity", SqlDbType.BigInt);
                    SqlCeParameter param11 = new SqlCeParameter("@labor", SqlDbType.Money);
                    SqlCeParameter param12 = new SqlCeParameter("@materials", SqlDbType.Money);
                    SqlCeParameter param13 = new SqlCeParameter("@markup", SqlDbType.Money);
                    SqlCeParameter param14 = new SqlCeParameter("@total", SqlDbType.Money);
                    SqlCeParameter param15 = new SqlCeParameter("@taxable", SqlDbType.NVarChar);
                    // An empty list opens no connection and changes nothing.
                    SqlCeParameter param16 = new SqlCeParameter("@serviceitemnumber", SqlDbType.BigInt);

                    param9.Value = serviceItem.Item;
                    param10.Value = serviceItem.Quantity;
                    param11.Value = serviceItem.Labor;
                    param12.Value = serviceItem.Materials;
                    param13.Value = serviceItem.MarkUp;
                    param14.Value = serviceItem.Total;
                    param15.Value = serviceItem.Taxable;
                    param16.Value = serviceItem.ItemNumber;

                    cmd1.Parameters.Add(param9);
                    cmd1.Parameters.Add(param10);
                    cmd1.Parameters.Add(param11);
                    cmd1.Parameters.Add(param12);
                    cmd1.Parameters.Add(param13);
                    cmd1.Parameters.Add(param14);
                    cmd1.Parameters.Add(param15);
                    cmd1.Parameters.Add(param16);

                    //execute query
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
}
