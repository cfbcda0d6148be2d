/*
 * Orders properties for sorting by comparing their Address strings with CompareTo, which uses the
 * current culture; the one enum value and the fallback after the switch give the same order. A
 * null property, or a null Address on the first one, throws NullReferenceException.
 */
using System;
using System.Collections.Generic;

namespace LawnMower_Manager {
    class sortProperties : IComparer<property> {
        private propertySortOptions _sortOption;

        protected sortProperties() {
        }

        public sortProperties(propertySortOptions sortOptions) {
            _sortOption = sortOptions;
        }

        public enum propertySortOptions {
            address
        };

        /// <summary>
        /// Orders properties by address, alphabetically.
        /// </summary>
        public int Compare(property propertyOne, property propertyTwo) {
            switch (_sortOption) {
                case propertySortOptions.address:
                    return propertyOne.Address.CompareTo(propertyTwo.Address);
            }
            return propertyOne.Address.CompareTo(propertyTwo.Address);
        }
    }
}
