/*
 * Keeps AddressType items in an untyped CollectionBase list and offers typed add, insert, remove,
 * contains and index access, plus a lookup by type name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class AddressTypeCollection : CollectionBase
    {
        public AddressTypeCollection()
        {
        }

        /// <summary>
        /// Returns the index where the item was placed, which is the count before adding.
        /// </summary>
        public int Add(AddressType addressType)
        {
            return (List.Add(addressType));
        }

        public void Insert(int index, AddressType addressType)
        {
            List.Insert(index, addressType);
        }

        public void Remove(AddressType addressType)
        {
            List.Remove(addressType);
        }

        public Boolean Contains(AddressType addressType)
        {
            return (List.Contains(addressType));
        }

        public AddressType this[int index]
        {
            get
            {
                return (AddressType)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Scans in list order with an exact, case-sensitive comparison and returns the first
        /// match, or null if there is none; it has no setter.
        /// </summary>
        public AddressType this[string addressType]
        {
            get
            {
                foreach (AddressType addrT in List)
                {
                    if (addrT.addressType == addressType)
                    {
                        return addrT;
                    }
                }

                return null;
            }
        }

    }
}
