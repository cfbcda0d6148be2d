/*
 * Writes back every edited service item in a list to the Service Items table, one UPDATE per item.
 * The constructor does all the work, walking the list in order and opening and closing a fresh
 * connection for each item. Nothing spans the items in a single transaction.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.SqlClient;

namespace LawnMower_Manager
{
    class updateServiceItems
    {
        string conString;
        serviceItems serviceItem;
        List<LawnMower_Manager.serviceItems> serviceItemList;

        /// <summary>
        /// An empty list does nothing. If one item fails, the items before it stay updated and the
        /// loop ends without attempting the rest.
        /// </summary>
        public updateServiceItems(List<serviceItems> returnedServiceItemList)
        {
            this.serviceItemList = returnedServiceItemList;

            for (int i = 0; i < serviceItemList.Count; i++)
            {
                // The item is matched to its row only by ItemNumber, which is bound to the WHERE
                // clause.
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

                    // If no row has the given Number, the UPDATE changes nothing and no error is
                    // raised.
                    cmd1.CommandText = @"UPDATE [Service Items] SET [Item] = @item, [Quantity] = @quantity, [Labor] = @labor, [Materials] = @materials, [Markup] = @markup, [Total] = @total, [Taxable] = @taxable  WHERE [Number] = @serviceitemnumber";

                    //add parameters 
                    SqlCeParameter item = new SqlCeParameter("@item", SqlDbType.NVarChar);
                    // Quantity and the item number are bound as BigInt, and the four amounts as
                    // Money, to match the table's columns.
                    SqlCeParameter quantity = new SqlCeParameter("@quantity", SqlDbType.BigInt);
                    SqlCeParameter labor = new SqlCeParameter("@labor", SqlDbType.Money);
                    SqlCeParameter materials = new SqlCeParameter("@materials", SqlDbType.Money);
                    SqlCeParameter markup = new SqlCeParameter("@markup", SqlDbType.Money);
                    SqlCeParameter total = new SqlCeParameter("@total", SqlDbType.Money);
                    SqlCeParameter taxable = new SqlCeParameter("@taxable", SqlDbType.NVarChar);
                    SqlCeParameter serviceItemNumber = new SqlCeParameter("@serviceitemnumber", SqlDbType.BigInt);

                    item.Value = serviceItem.Item;
                    quantity.Value = serviceItem.Quantity;
                    labor.Value = serviceItem.Labor;
                    materials.Value = serviceItem.Materials;
                    markup.Value = serviceItem.MarkUp;
                    total.Value = serviceItem.Total;
                    taxable.Value = serviceItem.Taxable;
                    serviceItemNumber.Value = serviceItem.ItemNumber;

                    cmd1.Parameters.Add(item);
                    cmd1.Parameters.Add(quantity);
                    cmd1.Parameters.Add(labor);
                    cmd1.Parameters.Add(materials);
                    cmd1.Parameters.Add(markup);
                    cmd1.Parameters.Add(total);
                    cmd1.Parameters.Add(taxable);
                    cmd1.Parameters.Add(serviceItemNumber);

                    //execute query
                    cmd1.ExecuteNonQuery();

                    cmd1.Dispose();

                }
                catch (SqlCeException ex)
                {
                    // Rethrowing leaves the loop, so no later item in the list is written; finally
                    // still closes this item's connection first.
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
