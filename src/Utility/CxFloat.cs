namespace cyleLia.Utility
{
    /// <summary>
    /// 浮点数工具类
    /// </summary>
    public static class CxFloat
    {
        /// <summary>
        /// Parses whatever float.TryParse accepts in the current culture, thousands separators
        /// and surrounding spaces included; anything else, null included, gives defValue.
        /// </summary>
        public static float ParseFloat(string s, float defValue)
        {
            float fRtn;
            return float.TryParse(s, out fRtn) ? fRtn : defValue;
        }
    }
}
