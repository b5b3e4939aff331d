namespace CaltaZa {
    /// <summary>
    /// One compiler message; Row and Column are 1-based, as the compilers report them.
    /// </summary>
    internal class ErrorMessage {
        public int Row { get; set; }
        public int Column { get; set; }
        public string Message { get; set; }
        public string OriginalMessage { get; set; }
        public ErrorType ErrorType { get; set; }
        public EditorType EditorType { get; set; }
    }
}
