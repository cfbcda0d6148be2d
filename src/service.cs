/*
 * Carries one scheduled job between the database lookups, the updates and the console output. Date
 * holds the day, while StartTime and EndTime are full date-and-time values. Nothing stops these
 * from being set to different days. The fields are plain get and set with no checks.
 */
using System;

namespace LawnMower_Manager
{
    /// <summary>
    /// Plain data holder for one scheduled job, a row of the Schedule table.
    /// </summary>
    class service
    {
        //Instantiate the private variables
        int scheduleNumber;
        /// <summary>
        /// Number of the property the job is at; the invoice lists reach the owning client through
        /// it.
        /// </summary>
        int propertyNumber;
        DateTime date;
        DateTime startTime;
        DateTime endTime;
        /// <summary>
        /// Completed and Invoiced are text flags rather than bool: the tests store yes and no, and
        /// invoicing writes Yes, so code reading them has to allow for both cases.
        /// </summary>
        string completed;
        string invoiced;
        string description;
        string notes;
        /// <summary>
        /// Filled by the lookups from the job's property: after only PropertyNumber was changed and
        /// the job saved, a re-read gave the new property's address, so a job is moved by changing
        /// PropertyNumber.
        /// </summary>
        string propertyAddress;

// Properties

// schedule number
        public int ScheduleNumber
        {
            get
            {
                return scheduleNumber;
            }
            set
            {
                scheduleNumber = value;
            }
        }

// property number
        public int PropertyNumber
        {
            get
            {
                return propertyNumber;
            }
            set
            {
                propertyNumber = value;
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

// Start time
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

// Finish time
        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }

// completed
        public string Completed
        {
            get
            {
                return completed;
            }
            set
            {
                completed = value;
            }
        }

// invoiced
        public string Invoiced
        {
            get
            {
                return invoiced;
            }
            set
            {
                invoiced = value;
            }
        }

// description
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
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

// property address
        public string PropertyAddress
        {
            get
            {
                return propertyAddress;
            }
            set
            {
                propertyAddress = value;
            }
        }

    }
}
