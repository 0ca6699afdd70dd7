namespace cyleLia.Utility
{
    /// <summary>
    /// 数组工具类
    /// </summary>
    public static class CxArray
    {
        /// <summary>
        /// 确定数组是否包含特定值
        /// </summary>
        /// <param name="array">目标数组</param>
        /// <param name="element">目标元素</param>
        public static bool Contains<T>(T[] array, T element)
        {
            // Linear scan using CxUtils.Compare rather than ==; a null array throws.
            for (int i = 0; i < array.Length; i++)
            {
                if (CxUtils.Compare(array[i], element)) return true;
            }
            return false;
        }
    }
}
