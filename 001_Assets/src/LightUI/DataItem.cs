/*
 * Boxed dynamic value that serves as a node of the CommonDataCollection tree. Implicit conversions
 * let strings, numbers, bools and collections be assigned into it and read back out. The two
 * indexers treat the value as a nested collection and create one on demand, so chains such as
 * item["list"][2]["name"] build the tree as they are read or written.
 */
namespace LightUI
{
    public class DataItem
    {
        /// <summary>
        /// Holds either a scalar or a CommonDataCollection; the indexers and conversion operators
        /// decide how it is read.
        /// </summary>
        public object val;

        public DataItem()
        {
            
        }

        public override string ToString()
        {
            // Requires a non-null value.
            return val.ToString();
        }

        public DataItem this[string name]
        {
            get
            {
                // A read replaces only a null value; a non-null scalar makes the cast below throw.
                if (val == null)
                {
                    val = new CommonDataCollection();
                }
                return ((CommonDataCollection)val)[name];
            }
            set
            {
                // A write replaces any non-collection value, so item = 5 followed by item["a"] =
                // "x" discards the 5.
                if (!(val is CommonDataCollection))
                {
                    val = new CommonDataCollection();
                }
                ((CommonDataCollection)val)[name] = value;
            }
        }

        public DataItem this[int idx]
        {
            get
            {
                if (val == null)
                {
                    val = new CommonDataCollection();
                }
                return ((CommonDataCollection)val)[idx];
            }
            set
            {
                if (!(val is CommonDataCollection))
                {
                    val = new CommonDataCollection();
                }
                ((CommonDataCollection)val)[idx] = value;
            }
        }

        /// <summary>
        /// Each incoming conversion wraps the value in a new DataItem; the collection setters then
        /// copy only its val.
        /// </summary>
        public static implicit operator DataItem(string x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }

        public static implicit operator DataItem(bool x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }

        public static implicit operator DataItem(int x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }

        public static implicit operator DataItem(long x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }

        public static implicit operator DataItem(float x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }

        public static implicit operator DataItem(double x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }
        
        public static implicit operator DataItem(CommonDataCollection x)
        {
            DataItem item = new DataItem();
            item.val = x;
            return item;
        }
        
        public static implicit operator string(DataItem item)
        {
            // String, bool and collection reads cast directly, so val must already hold exactly
            // that type.
            return (string)item.val;
        }

        public static implicit operator bool(DataItem item)
        {
            return (bool)item.val;
        }

        public static implicit operator int(DataItem item)
        {
            // Numeric reads go through Convert: a long 7 or the string "42" become ints, a null
            // value gives 0, a double 2.5 rounds to 2, and out-of-range values throw.
            return System.Convert.ToInt32(item.val);
        }

        public static implicit operator long(DataItem item)
        {
            return System.Convert.ToInt64(item.val);
        }

        public static implicit operator float(DataItem item)
        {
            return System.Convert.ToSingle(item.val);
        }

        public static implicit operator double(DataItem item)
        {
            return System.Convert.ToDouble(item.val);
        }

        public static implicit operator CommonDataCollection(DataItem item)
        {
            return (CommonDataCollection)item.val;
        }
    }
}
