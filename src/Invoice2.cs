/*
 * Holds the fields of one invoice as plain get/set properties, with no validation and no
 * calculation. The client, property and schedule are referenced only by their integer numbers.
 * Total is stored exactly as assigned, so nothing here keeps it in step with Labor, Materials and
 * Tax, and whoever fills the object must set it.
 */
using System;

namespace LawnMower_Manager
{
    public class Invoice2
    {
        //Instantiate the private variables
        int number;
        int schedule;
        int property;
        int client;
        string notes;
        /// <summary>
        /// The constructor does not set the issue date or the due date, so Date and Due read as
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        DateTime date;
        DateTime due;
        /// <summary>
        /// The money amounts are held as double, so adding up cent values can leave small binary
        /// rounding errors in the result.
        /// </summary>
        double total;
        double labor;
        double materials;
        double tax;

        //Constructors
        public Invoice2()
        {
            // Notes starts as an empty string rather than null, so callers can read it or append
            // to it without a null check. The four money fields are zeroed explicitly, although 0
            // is already their default.
            this.notes = "";
            this.total = 0;
            this.labor = 0;
            this.materials = 0;
            this.tax = 0;
               
        }
        //End of constructors

// Properties

// number
        public int Number
        {
            get
            {
               return number;
            }
            set
            {
                number = value;
            }
        }
// job number
        public int Schedule
        {
            get
            {
                return schedule;
            }
            set
            {
                schedule = value;
            }
        }
// property number
        public int Property
        {
            get
            {
                return  property;
            }
            set
            {
                property = value;
            }
        }

// client number
        public int Client
        {
            get
            {
                return  client;
            }
            set
            {
                client = value;
            }
        }

// notes
        public string Notes
        {
            get
            {
                return notes;    
            }
            set
            {
                notes = value;
            }
        }

// Date
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
//Due
        public DateTime Due
        {
            get
            {
                return due;
            }
            set
            {
                due = value;
            }
        
        }

// Tax
        public double Tax
        {
            get
            {
                return tax;
            }
            set
            {
                tax = value;
            }
        }

// Materials
        public double Materials
        {
            get
            {
                return materials;
            }
            set
            {
                materials = value;
            }
        }

// Labor
        public double Labor
        {
            get
            {
                return labor;
            }
            set
            {
                labor = value;
            }
        }

// Total
        public double Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }

    }
}
