/*
 * Orders service records by their Date for sorts that take an IComparer; the option is kept per
 * instance, though every path compares dates.
 */
using System;
using System.Collections.Generic;

namespace LawnMower_Manager {
    class sortServices : IComparer<service> {
        private serviceSortOptions _sortOption;

        /// <summary>
        /// Leaves _sortOption at its default, the first enum value, date.
        /// </summary>
        protected sortServices() {
        }

        public sortServices(serviceSortOptions sortOptions) {
            _sortOption = sortOptions;
        }

        public enum serviceSortOptions {
            date
        };

        public int Compare(service serviceOne, service serviceTwo) {
            switch (_sortOption) {
                case serviceSortOptions.date:
                    return serviceOne.Date.CompareTo(serviceTwo.Date);
            }
            return serviceOne.Date.CompareTo(serviceTwo.Date);
        }
    }
}
