namespace cyleLia.Utility
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public static class CxUtils
    {
        /// <summary>
        /// True for null, empty text and text of spaces only.
        /// </summary>
        public static bool IsEmpty(string s)
        {
            return s == null || s.Trim().Length == 0;
        }

        public static bool NotEmpty(string s)
        {
            return !CxUtils.IsEmpty(s);
        }

        /// <summary>
        /// Equality by the elements' own Equals; two nulls are equal, a null and a value are not.
        /// </summary>
        public static bool Compare<T>(T a, T b)
        {
            if (a == null)
            {
                return b == null;
            }
            return a.Equals(b);
        }
    }
}
