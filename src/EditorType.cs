namespace CaltaZa {
    /// <summary>
    /// HLSL编辑器枚举类型
    /// </summary>
    internal enum EditorType {
        /// <summary>
        /// HLSL is the first member, so a default EditorType value is HLSL.
        /// </summary>
        HLSL,
        Command
    }
}
