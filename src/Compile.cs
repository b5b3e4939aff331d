using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.CSharp;
using SharpDX.D3DCompiler;

namespace CaltaZa
{
	/// <summary>
	/// Compiles the HLSL document as an fx_5_0 effect and the command script as C#. Neither
	/// throws: each returns false with its messages.
	/// </summary>
	static class Compile
	{
		// name(row,col): error X3000: text; the column may be a range "col-col".
		static readonly Regex hlslMessage = new Regex(@"^.*?\((\d+),(\d+)(?:-\d+)?\)\s*:\s*(error|warning)\s+\w+\s*:\s*(.*)$");

		public static bool CompileEffect(string hlsl, out List<ErrorMessage> messages)
		{
			messages = new List<ErrorMessage>();
			try
			{
				CompilationResult result = ShaderBytecode.Compile(hlsl, "fx_5_0");
				if (result.Message != null)
				{
					messages = ParseEffectMessage(result.Message);
				}
				return !result.HasErrors;
			}
			catch (Exception ex)
			{
				messages.Add(new ErrorMessage() { Row = 1, Column = 1, Message = ex.Message, OriginalMessage = ex.Message, ErrorType = ErrorType.Error, EditorType = EditorType.HLSL });
				return false;
			}
		}

		/// <summary>
		/// One ErrorMessage per error or warning line of the compiler; other lines are skipped.
		/// </summary>
		internal static List<ErrorMessage> ParseEffectMessage(string text)
		{
			var messages = new List<ErrorMessage>();
			foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Match m = hlslMessage.Match(line);
				if (m.Success)
				{
					messages.Add(new ErrorMessage()
					{
						Row = int.Parse(m.Groups[1].Value),
						Column = int.Parse(m.Groups[2].Value),
						Message = m.Groups[4].Value,
						OriginalMessage = line,
						ErrorType = m.Groups[3].Value == "error" ? ErrorType.Error : ErrorType.Warning,
						EditorType = EditorType.HLSL
					});
				}
			}
			return messages;
		}

		/// <summary>
		/// Compiles the script against mscorlib, System, and EffectScript and SharpDX beside the exe.
		/// </summary>
		public static bool CompileCommand(string csharp, out List<ErrorMessage> messages)
		{
			messages = new List<ErrorMessage>();
			try
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				var parameters = new CompilerParameters(new string[] { "mscorlib.dll", "System.dll",
					Path.Combine(dir, "EffectScript.dll"), Path.Combine(dir, "SharpDX.dll"), Path.Combine(dir, "SharpDX.Mathematics.dll") });
				parameters.GenerateInMemory = true;
				CompilerResults results;
				using (var provider = new CSharpCodeProvider())
				{
					results = provider.CompileAssemblyFromSource(parameters, csharp);
				}
				foreach (CompilerError error in results.Errors)
				{
					messages.Add(new ErrorMessage()
					{
						Row = error.Line,
						Column = error.Column,
						Message = error.ErrorText,
						OriginalMessage = error.ToString(),
						ErrorType = error.IsWarning ? ErrorType.Warning : ErrorType.Error,
						EditorType = EditorType.Command
					});
				}
				return !results.Errors.HasErrors;
			}
			catch (Exception ex)
			{
				messages.Add(new ErrorMessage() { Row = 1, Column = 1, Message = ex.Message, OriginalMessage = ex.Message, ErrorType = ErrorType.Error, EditorType = EditorType.Command });
				return false;
			}
		}
	}
}
