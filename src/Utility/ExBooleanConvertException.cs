using System;

namespace cyleLia.Utility
{
    /// <summary>
    /// Summary description for ExBooleanConvertException.
    /// </summary>
    public class ExBooleanConvertException : ApplicationException
    {
        /// <summary>
        /// 构建异常
        /// </summary>
        public ExBooleanConvertException(string text)
            : base(string.Format("Could not convert '{0}' to Boolean.", text))
        {
        }
    }
}
