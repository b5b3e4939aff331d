// Stands in for SharpDX.D3DCompiler.ShaderBytecode: the Direct3D HLSL compiler, which cannot run here.
using System.Collections.Generic;
using System.Text;

namespace SharpDX.D3DCompiler
{
    /// <summary>
    /// Checks only what needs no compiler: balanced (), [] and {}, and closed comments and
    /// strings. Each fault is reported as the compiler reports it, one line each,
    /// "unknown(row,col): error Xnnnn: text", rows and columns 1-based.
    /// </summary>
    public class ShaderBytecode
    {
        /// <summary>
        /// The profile is never read and no bytecode is made, whereas the real compiler compiles
        /// for the named shader profile.
        /// </summary>
        public static CompilationResult Compile(string shaderSource, string profile)
        {
            var errors = new StringBuilder();
            var open = new Stack<int[]>();
            int row = 1, col = 0, startRow = 0, startCol = 0;
            char state = ' ';
            for (int i = 0; i < shaderSource.Length; i++)
            {
                char c = shaderSource[i];
                char next = i + 1 < shaderSource.Length ? shaderSource[i + 1] : '\0';
                if (c == '\n')
                {
                    if (state == '"')
                        Report(errors, startRow, startCol, "X1010", "newline in string");
                    if (state != '*')
                        state = ' ';
                    row++;
                    col = 0;
                    continue;
                }
                if (c == '\r')
                    continue;
                col++;
                if (state == '/')
                    continue;
                if (state == '*')
                {
                    if (c == '*' && next == '/')
                    {
                        state = ' ';
                        i++;
                        col++;
                    }
                }
                else if (state == '"')
                {
                    if (c == '\\' && next != '\n' && next != '\r')
                    {
                        i++;
                        col++;
                    }
                    else if (c == '"')
                        state = ' ';
                }
                else if (c == '/' && (next == '/' || next == '*'))
                {
                    state = next;
                    startRow = row;
                    startCol = col;
                    i++;
                    col++;
                }
                else if (c == '"')
                {
                    state = c;
                    startRow = row;
                    startCol = col;
                }
                else if ("([{".IndexOf(c) >= 0)
                    open.Push(new int[] { c, row, col });
                else if (")]}".IndexOf(c) >= 0)
                {
                    if (open.Count > 0 && "([{"[")]}".IndexOf(c)] == open.Peek()[0])
                        open.Pop();
                    else
                        Report(errors, row, col, "X3000", "syntax error: unexpected token '" + c + "'");
                }
            }
            if (state == '*')
                Report(errors, startRow, startCol, "X1004", "unexpected end of file in comment");
            if (state == '"')
                Report(errors, startRow, startCol, "X1010", "newline in string");
            foreach (var bracket in open)
                Report(errors, bracket[1], bracket[2], "X3000", "syntax error: unexpected end of file, '" + (char)bracket[0] + "' is not closed");
            return new CompilationResult(errors.Length > 0, errors.ToString());
        }

        static void Report(StringBuilder errors, int row, int col, string code, string text)
        {
            errors.Append("unknown(" + row + "," + col + "): error " + code + ": " + text + "\n");
        }
    }

    /// <summary>Outcome of ShaderBytecode.Compile; Message holds the compiler's lines.</summary>
    public class CompilationResult
    {
        /// <summary>
        /// Only the error flag and the message are kept; the real CompilationResult also carries
        /// the compiled Bytecode.
        /// </summary>
        public bool HasErrors { get; private set; }
        public string Message { get; private set; }

        internal CompilationResult(bool hasErrors, string message)
        {
            HasErrors = hasErrors;
            Message = message;
        }
    }
}
