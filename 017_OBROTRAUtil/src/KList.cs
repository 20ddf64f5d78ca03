/*
 * Keeps a list of untyped items, together with an element Type used to construct blank items and a
 * property name used to total them by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBROTRA.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;


    public class KList : List<Object>
    {

        private Type lType;
        private string sSumPropName;
        public Type ListType
        {
            get { return this.lType; }
            set { this.lType = value; }
        }

        public string PropNameToSum
        {
            get { return this.sSumPropName; }
            set { this.sSumPropName = value; }
        }
        
        public KList(Type type)
        {
            this.ListType = type;
        }

        public void AddGeneric()
        {
            // ListType needs a public parameterless constructor; otherwise GetConstructor returns
            // null and this call throws.
            this.Add(ListType.GetConstructor(Type.EmptyTypes).Invoke(new Type[] { }));
        }

        public void AddGeneric(object item)
        {
            this.Add(item);
        }

        public void DeleteGeneric(object item)
        {
            this.Remove(item);
        }

        /// <summary>
        /// Soma os elementos na propriedade PropNameToSum
        /// </summary>
        public decimal GetTotal()
        {
            // Returns 0 when no property name is set or ListType lacks that property. Otherwise
            // each item's runtime type is searched for the property and its boxed value is unboxed
            // to decimal, so the property must be decimal. An empty list totals 0.
            if (sSumPropName == null || ListType.GetProperty(sSumPropName) == null)
                return new decimal(0);
            else
                return this.Sum(lst => (decimal)lst.GetType().GetProperties().ToList().Find(prp =>
                                                        { return (prp.Name == sSumPropName); }).GetValue(lst, null));
        }

    }
}
