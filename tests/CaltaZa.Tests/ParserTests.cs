/*
 * Parses HLSL snippets with a Document whose language is HlslSyntaxLanguage and reads the
 * resulting CompilationUnit from SemanticParseData. Parse also saves the document's text in the
 * static field text. Target relies on that field to find the n-th whole-word match of a name, and
 * then the single VariantItem use spanning exactly that word. Target is therefore only meaningful
 * for the most recent Parse. Uses flattens a statement's items and those of all nested statements,
 * depth first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor;
using CaltaZa;
using CaltaZa.Ast;
using Xunit;

// The semantic parser's scopes and its recovery, through the language's own semantic parse.
public class ParserTests
{
	static string text;

	static CompilationUnit Parse(string source)
	{
		var doc = new Document();
		doc.Language = new HlslSyntaxLanguage();
		doc.Text = source;
		// Offsets come from the document's own text so they line up with the offsets in the parse
		// tree.
		text = doc.Text;
		return (CompilationUnit)doc.SemanticParseData;
	}

	static IEnumerable<VariantItem> Uses(Statement stat)
	{
		// Recurses through nested statements, yielding each statement's own items before those of
		// its children.
		return stat.ItemList.Cast<VariantItem>().Concat(stat.Statements.Cast<Statement>().SelectMany(Uses));
	}

	/// <summary>What the n-th occurrence of the word name refers to, or null.</summary>
	static AstNode Target(CompilationUnit cu, string name, int n)
	{
		// n counts from zero. In "float g; ... * g;" the match with n = 0 is the declaration and n
		// = 1 is the use. The name goes into the pattern unescaped, so it must be a plain
		// identifier.
		int offset = Regex.Matches(text, @"\b" + name + @"\b")[n].Index;
		var uses = Uses(cu).Concat(cu.Functions.Cast<Function>().SelectMany(Uses));
		// Yields null when no use spans the word, or when that use has a null RelatedID. Throws if
		// two uses span it.
		return uses.Where(vi => vi.StartOffset == offset && vi.EndOffset == offset + name.Length).Select(vi => vi.RelatedID).SingleOrDefault();
	}

	[Fact]
	public void Uses_resolve_to_globals_parameters_and_functions_declared_later()
	{
		var cu = Parse("float g;\nfloat A(in float x) { return B(x) * g; }\nfloat B(float y) { return y; }\n");
		Assert.Same(cu.Declares.IdentifierList.Single(), Target(cu, "g", 1));
		var a = (Function)cu.Functions[0];
		Assert.Same(a.Parameters[0], Target(cu, "x", 1));
		Assert.Same(cu.Functions[1], Target(cu, "B", 0));
		// DisplayText shows type and name only, without the "in" modifier.
		Assert.Equal(new[] { "float x" }, a.Parameters.Cast<Identifier>().Select(p => p.DisplayText));
	}

	[Fact]
	public void A_block_scopes_its_locals_and_an_inner_name_hides_an_outer_one()
	{
		var cu = Parse("void F()\n{\n\tfloat k = 1;\n\t{ float k = 2; k += 1; }\n\tfor (int i = 0; i < 2; i++) { k += i; }\n\ti = k;\n}\n");
		var f = (Function)cu.Functions[0];
		var block = (Statement)f.Statements[0];
		var outer = f.Declares.IdentifierList.Single();
		var inner = block.Declares.IdentifierList.Single();
		// The inner block's scope chain lists the outermost scope first: unit, then function, then
		// block.
		Assert.Equal(new[] { cu.Declares, f.Declares, block.Declares }, block.DeclaresList.Declares);
		// Occurrences of k: 0 is the outer declaration, 1 the inner one, 2 the inner "k += 1", 3
		// "k += i" and 4 "i = k". Only 2 resolves to the inner k.
		Assert.Same(inner, Target(cu, "k", 2));
		Assert.Same(outer, Target(cu, "k", 3));
		Assert.Same(outer, Target(cu, "k", 4));
		// The for header is a scope of its own: i is gone after the loop.
		Assert.NotNull(Target(cu, "i", 3));
		// Occurrences of i: 3 is "k += i" inside the loop body and 4 is "i = k" after the loop.
		Assert.Null(Target(cu, "i", 4));
	}

	[Fact]
	public void A_member_access_names_its_receiver_and_struct_names_refer_to_the_struct()
	{
		var cu = Parse("struct S { float4 pos : POSITION; };\nfloat4 F(S s) { return s.pos; }\n");
		var sd = (StructDeclare)cu.Nodes.Cast<AstNode>().Single(n => n is StructDeclare);
		Assert.Equal(new[] { "float4 pos" }, sd.Members.Cast<Identifier>().Select(m => m.DisplayText));
		// Occurrence 0 of S is the struct's own name and occurrence 1 is the parameter type; both
		// refer to the struct.
		Assert.Same(sd, Target(cu, "S", 0));
		Assert.Same(sd, Target(cu, "S", 1));
		Assert.Same(sd.Members[0], Target(cu, "pos", 1));
		var f = (Function)cu.Functions[0];
		int dot = text.IndexOf('.');
		var member = (Member)cu.FindNodeRecursive(dot);
		Assert.Equal("s", member.Name);
		Assert.Same(f, member.ParentNode);
		// The member node found at the dot ends one character past "pos", so it covers the ';'
		// that follows.
		Assert.Equal(dot + ".pos".Length + 1, member.EndOffset);
	}

	[Fact]
	public void Broken_text_still_gives_a_tree_and_the_parse_goes_on_after_the_break()
	{
		// A's if block and body are never closed and "x = 1" lacks ';'. A must still end before B
		// starts, and B's parameter must still resolve.
		var cu = Parse("float4 A(float x)\n{\n\tif (x > 0) {\n\t\tx = 1\nfloat4 B(float y)\n{\n\treturn y;\n}\n");
		var a = (Function)cu.Functions[0];
		var b = (Function)cu.Functions[1];
		Assert.True(a.EndOffset <= b.StartOffset);
		Assert.Same(b.Parameters[0], Target(cu, "y", 1));

		// A missing ';' ends at the next declaration; stray closers are skipped.
		cu = Parse("float g = ;;) }}\nfloat h = g\nfloat k\n");
		// g has an empty initializer and h and k lack ';', yet all three declarations are
		// collected in order.
		Assert.Equal(new[] { "g", "h", "k" }, cu.Declares.IdentifierList.Select(i => i.Name));
		Assert.Same(cu.Declares.IdentifierList[0], Target(cu, "g", 1));
		// Arbitrary broken text must still yield a non-null unit rather than throw.
		Assert.NotNull(Parse("struct { technique10 < pass { ( ] float4 P("));
	}
}
