/*
 * Carries one service item, a line with quantity, labour, materials, markup and total, from the
 * console or a form to the update that saves it. Fields are plain get and set; nothing here
 * computes Total or checks that quantities are positive.
 */
namespace LawnMower_Manager
{
    /// <summary>
    /// Plain data holder for one service item; money amounts are kept as double.
    /// </summary>
    class serviceItems
    {
        //Instantiate the private variables
        int itemNumber;
        string item;
        int quantity;
        /// <summary>
        /// Money is held as double, so decimal fractions are binary approximations: 0.1 + 0.2 gives
        /// 0.30000000000000004, and sums can drift by such amounts.
        /// </summary>
        double labor;
        double materials;
        double markUp;
        double total;
        /// <summary>
        /// Taxable is text, yes or no in the tests, not a bool.
        /// </summary>
        string taxable;

// Properties

// item number
        public int ItemNumber
        {
            // ItemNumber picks the row an update rewrites; the tests show other rows left as they
            // were.
            get
            {
                return itemNumber;
            }
            set
            {
                itemNumber = value;
            }
        }

// item
        public string Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

// quantity
        public int Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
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

// Mark up
        public double MarkUp
        {
            get
            {
                return markUp;
            }
            set
            {
                markUp = value;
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

// taxable
        public string Taxable
        {
            get
            {
                return taxable;
            }
            set
            {
                taxable = value;
            }
        }

    }
}
