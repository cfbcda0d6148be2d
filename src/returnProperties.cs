/*
 * Reads rows from the Properties table of the SQL Server Compact database named in the application
 * settings and turns each row into a property object. Each constructor opens its own connection,
 * runs one query, maps the columns field by field and closes the connection in finally. The
 * parameterless and client-number constructors fill PropertyList sorted by address. The two-number
 * constructor looks up rows by Number and exposes the result through Property. Callers read
 * results through the two properties after construction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace LawnMower_Manager
{
    class returnProperties
    {
        /// <summary>
        /// Reused for each row while reading. After the two-number constructor it holds the last
        /// row read, or null if none matched.
        /// </summary>
        property property;
        string conString;
        List<property> propertyList;

        public returnProperties()
        {
            propertyList = new List<property>();
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            // Open sits outside the try, so a failure to open propagates without reaching the
            // finally block.
            myConnection.Open();

            try
            {
                myCommand.CommandText = "SELECT * FROM Properties";
                myCommand.CommandType = System.Data.CommandType.Text;
                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    property = new property();
                    // A database null becomes an empty string through DBNull.ToString, so text
                    // fields never come back null.
                    property.Address = myReader["Address"].ToString();
                    property.City = myReader["City"].ToString();
                    property.Contact = myReader["Contact"].ToString();
                    property.Phone = myReader["Phone"].ToString();
                    property.Notes = myReader["Notes"].ToString();
                    property.State = myReader["State"].ToString();
                    // int.Parse throws FormatException on an empty or non-numeric value. That is
                    // not a SqlCeException, so it escapes the catch below, though finally still
                    // closes the connection.
                    property.Zip = int.Parse(myReader["Zip"].ToString());
                    property.ClientNumber = int.Parse(myReader["Client Number"].ToString());
                    property.Number = int.Parse(myReader["Number"].ToString());
                    propertyList.Add(property);
                }

                // Sorted only after all rows are added, using sortProperties with its address
                // option.
                propertyList.Sort(new sortProperties(sortProperties.propertySortOptions.address));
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

        public returnProperties(int clientNumber)
        {
            propertyList = new List<property>();
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            myConnection.Open();

            try
            {
                // The column name contains a space, so it is bracketed; the client number travels
                // as a parameter, not inside the query text.
                myCommand.CommandText = "SELECT * FROM Properties WHERE [Client Number] = @clientnumber";
                myCommand.CommandType = System.Data.CommandType.Text;

                // Declared as BigInt; the int value is assigned below.
                SqlCeParameter client = new SqlCeParameter("@clientnumber", System.Data.SqlDbType.BigInt);

                client.Value = clientNumber;
                myCommand.Parameters.Add(client);
                SqlCeDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    property = new property();
                    property.Address = myReader["Address"].ToString();
                    property.City = myReader["City"].ToString();
                    property.Contact = myReader["Contact"].ToString();
                    property.Phone = myReader["Phone"].ToString();
                    property.Notes = myReader["Notes"].ToString();
                    property.State = myReader["State"].ToString();
                    property.Zip = int.Parse(myReader["Zip"].ToString());
                    property.ClientNumber = int.Parse(myReader["Client Number"].ToString());
                    property.Number = int.Parse(myReader["Number"].ToString());
                    propertyList.Add(property);
                }
                propertyList.Sort(new sortProperties(sortProperties.propertySortOptions.address));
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
        /// The query filters on propertyNumber alone. Property gets the matching row, and
        /// PropertyList is left null.
        /// </summary>
        public returnProperties(int clientNumber, int propertyNumber)
        {
            conString = Properties.Settings.Default.lwnmanagerConnectionString;
            SqlCeConnection myConnection = new SqlCeConnection(conString);
            SqlCeCommand myCommand = myConnection.CreateCommand();
            myConnection.Open();

            try
            {
                myCommand.CommandText = "SELECT * FROM Properties WHERE [Number] = @propertynumber";
                myCommand.CommandType = System.Data.CommandType.Text;

                SqlCeParameter number = new SqlCeParameter("@propertynumber", System.Data.SqlDbType.BigInt);

                number.Value = propertyNumber;
                myCommand.Parameters.Add(number);
                SqlCeDataReader myReader = myCommand.ExecuteReader();
                
                // No list is built here: each row read replaces property, so with several matches
                // Property ends up holding the last one.
                while (myReader.Read())
                {
                    property = new property();
                    property.Address = myReader["Address"].ToString();
                    property.City = myReader["City"].ToString();
                    property.Contact = myReader["Contact"].ToString();
                    property.Phone = myReader["Phone"].ToString();
                    property.Notes = myReader["Notes"].ToString();
                    property.State = myReader["State"].ToString();
                    property.Zip = int.Parse(myReader["Zip"].ToString());
                    property.ClientNumber = int.Parse(myReader["Client Number"].ToString());
                    property.Number = int.Parse(myReader["Number"].ToString());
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

        public property Property
        {
            get { return this.property; }
            set { this.property = value; }
        }
        public List<property> PropertyList
        {
            get { return this.propertyList; }
            set { this.propertyList = value; }
        }
    }
}
