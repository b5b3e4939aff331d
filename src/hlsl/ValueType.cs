namespace CaltaZa.hlsl {
    /// <summary>
    /// 定义HLSL代码中参数的值类型
    /// </summary>
    internal enum ValueType {
        /// <summary>
        /// Integer is the zero value, so an unset ValueType reads as Integer.
        /// </summary>
        Integer,
        Float
    }
}
