// Stands in for the Actipro SyntaxEditor add-on languages (dynamic, C#) and the .NET project resolver.
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.SyntaxLanguages;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>A mergable language that folds by the regions its outlining callback marks.</summary>
	public abstract class DynamicOutliningSyntaxLanguage : MergableSyntaxLanguage
	{
		/// <summary>The flag is accepted for the callers' signature; nothing here depends on it.</summary>
		protected DynamicOutliningSyntaxLanguage(string key, bool secure) : base(key)
		{
			AutomaticOutliningBehavior = AutomaticOutliningBehavior.Automatic;
		}

		public AutomaticOutliningBehavior AutomaticOutliningBehavior { get; set; }

		public virtual void ResetAutomaticOutliningBehavior()
		{
			AutomaticOutliningBehavior = AutomaticOutliningBehavior.Automatic;
		}

		public virtual bool ShouldSerializeAutomaticOutliningBehavior()
		{
			return AutomaticOutliningBehavior != AutomaticOutliningBehavior.Automatic;
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.SyntaxLanguages
{
	/// <summary>Base of the .NET languages; plain text without a lexer.</summary>
	public abstract class DotNetSyntaxLanguage : SyntaxLanguage
	{
		protected DotNetSyntaxLanguage(string key) : base(key)
		{
			LexicalStates.Add(new DefaultLexicalState(0, "DefaultState"));
			DefaultLexicalState = LexicalStates["DefaultState"];
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
	/// <summary>The command script language: shown as plain text.</summary>
	public class CSharpSyntaxLanguage : DotNetSyntaxLanguage
	{
		public CSharpSyntaxLanguage() : base("C#")
		{
			LineCommentDelimiter = "//";
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
	/// <summary>Keeps the assemblies the command script may reference.</summary>
	public class DotNetProjectResolver
	{
		private readonly List<string> references = new List<string>();

		public string CachePath { get; set; }

		public void AddExternalReferenceForMSCorLib()
		{
			references.Add("mscorlib");
		}

		public void AddExternalReferenceForSystemAssembly(string name)
		{
			references.Add(name);
		}

		public void AddExternalReference(string name)
		{
			references.Add(name);
		}

		public void Dispose()
		{
			references.Clear();
		}

		/// <summary>No reflection cache is written under CachePath, so there is nothing to prune.</summary>
		public void PruneCache()
		{
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
	/// <summary>Placeholder: src imports this namespace but takes nothing from it.</summary>
	public static class DotNetNamespace
	{
	}
}

namespace ActiproSoftware.Shared
{
	/// <summary>Placeholder: src imports this namespace but takes nothing from it.</summary>
	public static class SharedNamespace
	{
	}
}

namespace ActiproSoftware.Shared.Collections
{
	/// <summary>Placeholder: src imports this namespace but takes nothing from it.</summary>
	public static class CollectionsNamespace
	{
	}
}

namespace ActiproSoftware.Shared.Threading
{
	/// <summary>Placeholder: src imports this namespace but takes nothing from it.</summary>
	public static class ThreadingNamespace
	{
	}
}
