/*
 * Converts strings and objects to bool. ParseEx returns the parsed value or the given default. The
 * Parse overloads call ParseEx and throw ExBooleanConvertException only when the result has no
 * value, which needs a null default. With a bool default, Parse never throws that exception.
 */
using System;

namespace cyleLia.Utility
{
    
    public class CxBool
    {
        
        
        /// <summary>
        /// Matching is case-insensitive through ToUpper. Y, YES, TRUE, T and 1 give true, and N,
        /// NO, FALSE, F and 0 give false. Null, padded or any other text gives defValue, so " yes"
        /// returns the default.
        /// </summary>
        public static Nullable<bool> ParseEx(string s, Nullable<bool> defValue)
        {
            if (s != null)
            {
                string upper = s.ToUpper();
                if (upper == "Y" || upper == "YES" || upper == "TRUE" || upper == "T" || upper == "1")
                {
                    return true;
                }
                if (upper == "N" || upper == "NO" || upper == "FALSE" || upper == "F" || upper == "0")
                {
                    return false;
                }
            }
            return defValue;
        }
        public static bool Parse(string s, Nullable<bool> defValue)
        {
            Nullable<bool> result = CxBool.ParseEx(s, defValue);
            if (!result.HasValue)
            {
                throw new ExBooleanConvertException(s);
            }
            return result.Value;
        }
        public static bool Parse(string s, bool defValue)
        {
            return CxBool.Parse(s, new Nullable<bool>(defValue));
        }
        /// <summary>
        /// Unrecognised text yields false instead of an exception.
        /// </summary>
        public static bool Parse(string s)
        {
            return CxBool.Parse(s, false);
        }
        /// <summary>
        /// A boxed bool is returned as is, and an int is true when non-zero, so -1 gives true. A
        /// string goes through the string overload. Null or any other type, such as long or double,
        /// gives defValue.
        /// </summary>
        public static Nullable<bool> ParseEx(object o, Nullable<bool> defValue)
        {
            if (o != null)
            {
                if (o is bool)
                {
                    return (bool)o;
                }
                if (o is Nullable<bool>)
                {
                    return (Nullable<bool>)o;
                }
                if (o is int)
                {
                    return (int)o != 0;
                }
                if (o is string)
                {
                    return CxBool.ParseEx((string)o, defValue);
                }
            }
            return defValue;
        }
        public static bool Parse(object o, Nullable<bool> defValue)
        {
            Nullable<bool> result = CxBool.ParseEx(o, defValue);
            if (!result.HasValue)
            {
                throw new ExBooleanConvertException((o != null) ? o.ToString() : "null");
            }
            return result.Value;
        }
        public static bool Parse(object o, bool defValue)
        {
            return CxBool.Parse(o, new Nullable<bool>(defValue));
        }
        public static bool Parse(object o)
        {
            return CxBool.Parse(o, false);
        }
    }
}
