/*
 * Carries one property's address, owning client, contact details and notes between the database
 * lookups and their callers. Each property is a bare get and set over its field with no checks, so
 * nulls, zeros and any other values pass through as given.
 */
namespace LawnMower_Manager
{
    /// <summary>
    /// Plain data holder for one property, a row of the Properties table.
    /// </summary>
    class property
    {
        //Instantiate the private variables
        int number;
        /// <summary>
        /// Account number of the owning client; the by-client property listing filters on this
        /// value.
        /// </summary>
        int clientNumber;
        string address;
        string city;
        string state;
        /// <summary>
        /// Held as an int, so leading zeros do not survive: 02134 is kept as 2134.
        /// </summary>
        int zip;
        /// <summary>
        /// Contact, phone and notes are free text with no format enforced.
        /// </summary>
        string contact;
        string phone;
        string notes;

// Properties

// number
        public int Number
        {
            // Number is the key a single lookup takes and the value the picker hands back.
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

// client number
        public int ClientNumber
        {
            get
            {
                return clientNumber;
            }
            set
            {
                clientNumber = value;
            }
        }

// address
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

// city
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

// state
        public string State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

// zip
        public int Zip
        {
            get
            {
                return zip;
            }
            set
            {
                zip = value;
            }
        }

// contact
        public string Contact
        {
            get
            {
                return contact;
            }
            set
            {
                contact = value;
            }
        }

// phone
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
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

    }
}
