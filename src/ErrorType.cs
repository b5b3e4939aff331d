namespace CaltaZa {
    /// <summary>
    /// 编译消息类型定义
    /// </summary>
    internal enum ErrorType {
        /// <summary>
        /// This is the zero value, so a default ErrorType means no message at all, not an error.
        /// </summary>
        None,
        Warning,
        Error
    }
}
