/*
 * Builds a CompilationUnit from the HLSL lexer's tokens in two passes. Parse first copies every
 * token that Skipped does not filter into a flat list with trimmed text and offsets, then walks
 * that list with a cursor p, sending structs, cbuffers, techniques and declarations to
 * recursive-descent methods. Scopes are Statements whose DeclaresList chains outer Declares before
 * their own, so lookups run innermost first. Calls are queued during the walk and resolved against
 * the finished unit; those that do not resolve are dropped. Open nodes start out ending at docEnd,
 * and Close trims them to their real end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using CaltaZa.Ast;

namespace CaltaZa.hlsl
{
	/// <summary>
	/// Semantic parser: builds the CompilationUnit that symbol lookup, quick info and the member
	/// lists read. Declarations go into the scopes' Declares, every resolved use becomes a
	/// VariantItem in the innermost Statement's ItemList. Broken input never throws.
	/// </summary>
	internal sealed class HlslParser
	{
		/// <summary>
		/// One kept token: its lexer ID, its start offset S, its end E (S plus the length of the
		/// trimmed text), and that text.
		/// </summary>
		private struct Tok
		{
			public int Id, S, E;
			public string Text;
		}

		/// <summary>State-block keys whose value gets a completion slot node.</summary>
		private static readonly Dictionary<string, Type> slots = new Dictionary<string, Type>
		{
			{ "filter", typeof(SamplerFilter) }, { "comparisonfilter", typeof(SamplerFilter) },
			{ "addressu", typeof(SamplerAddress) }, { "addressv", typeof(SamplerAddress) }, { "addressw", typeof(SamplerAddress) },
			{ "comparisonfunc", typeof(SamplerComparisonFunc) },
			{ "alphatocoverageenable", typeof(BooleanValue) }, { "blendenable", typeof(BooleanValue) },
			{ "srcblend", typeof(BlendState_Blend) }, { "destblend", typeof(BlendState_Blend) },
			{ "srcblendalpha", typeof(BlendState_Blend) }, { "destblendalpha", typeof(BlendState_Blend) },
			{ "blendop", typeof(BlendState_BlendOp) }, { "blendopalpha", typeof(BlendState_BlendOp) },
			{ "depthenable", typeof(BooleanValue) }, { "stencilenable", typeof(BooleanValue) },
			{ "frontfacestencilfail", typeof(DepthStencilState_StencilOp) }, { "frontfacestencilzfail", typeof(DepthStencilState_StencilOp) },
			{ "frontfacestencilpass", typeof(DepthStencilState_StencilOp) }, { "backfacestencilfail", typeof(DepthStencilState_StencilOp) },
			{ "backfacestencilzfail", typeof(DepthStencilState_StencilOp) }, { "backfacestencilpass", typeof(DepthStencilState_StencilOp) },
			{ "depthfunc", typeof(DepthStencilState_CompFunc) }, { "frontfacestencilfunc", typeof(DepthStencilState_CompFunc) },
			{ "backfacestencilfunc", typeof(DepthStencilState_CompFunc) },
			{ "fillmode", typeof(RasterizerState_FillMode) }, { "cullmode", typeof(RasterizerState_CullMode) },
			{ "frontcounterclockwise", typeof(BooleanValue) }, { "zclipenable", typeof(BooleanValue) },
			{ "depthclipenable", typeof(BooleanValue) }, { "scissorenable", typeof(BooleanValue) },
			{ "multisampleenable", typeof(BooleanValue) }, { "antialiasedlineenable", typeof(BooleanValue) }
		};

		/// <summary>Words the lexer leaves as identifiers that still only modify a declaration.</summary>
		private static readonly HashSet<string> modifierWords = new HashSet<string>
		{
			"groupshared", "precise", "snorm", "unorm", "point", "line", "triangle", "lineadj", "triangleadj"
		};

		private readonly HlslRecursiveDescentLexicalParser parser;
		/// <summary>
		/// The flat token list that p indexes; it is filled once in Parse before any construct is
		/// parsed.
		/// </summary>
		private readonly List<Tok> toks = new List<Tok>();
		/// <summary>
		/// Each call use together with the ItemList it was added to, so that Parse can resolve it
		/// later or remove it from that same list.
		/// </summary>
		private readonly List<KeyValuePair<ArrayList, VariantItem>> calls = new List<KeyValuePair<ArrayList, VariantItem>>();
		private CompilationUnit cu;
		/// <summary>
		/// p is the cursor into toks. docEnd is the offset where the document ends, and every node
		/// still open at the end of input ends there.
		/// </summary>
		private int p, docEnd;
		// Set when a function header shows up inside a body: open blocks close and the top level takes over.
		private bool bail;
		// Off inside techniques and state blocks, whose uses go to the unit but whose nodes would overlap them.
		private bool members = true;

		public HlslParser(HlslRecursiveDescentLexicalParser parser)
		{
			this.parser = parser;
		}

		public CompilationUnit CompilationUnit
		{
			get { return cu; }
		}

		public void Parse()
		{
			cu = new CompilationUnit();
			// The global Declares is also the first entry of its DeclaresList, so every nested
			// scope that copies this list sees the globals first.
			cu.Declares = new Declares();
			cu.DeclaresList = new DeclaresList();
			cu.DeclaresList.Declares.Add(cu.Declares);
			cu.ItemList = new ArrayList();
			try
			{
				IToken t = parser.Token;
				while (t != null && t.ID != HlslTokenID.DocumentEnd)
				{
					if (!Skipped(t.ID))
					{
						// Trimming keeps surrounding whitespace out of the token's text and its
						// end offset.
						string text = parser.TextBufferReader.GetSubstring(t.StartOffset, t.Length).Trim();
						toks.Add(new Tok { Id = t.ID, S = t.StartOffset, E = t.StartOffset + text.Length, Text = text });
					}
					// docEnd follows every token, skipped ones included, so trailing comments
					// count toward the unit's range.
					docEnd = t.EndOffset;
					t = parser.NextToken();
				}
				// When the DocumentEnd token is reached, its start replaces that end.
				if (t != null)
				{
					docEnd = t.StartOffset;
				}
				// Each TopLevel call moves p forward, and T reports DocumentEnd for any index past
				// the list, so this loop ends.
				while (Id != HlslTokenID.DocumentEnd)
				{
					TopLevel();
				}
			}
			catch (Exception)
			{
				// What was built so far stays usable.
			}
			cu.SetRange(0, docEnd);
			// Calls are resolved only now, once every function is declared, so a call written
			// above its callee still finds it. A name with no function in the unit is removed from
			// the list it was added to.
			foreach (KeyValuePair<ArrayList, VariantItem> call in calls)
			{
				call.Value.RelatedID = cu.FindFunction(call.Value.Name);
				if (call.Value.RelatedID == null)
				{
					call.Key.Remove(call.Value);
				}
			}
		}

		#region Tokens
		/// <summary>
		/// Token kinds left out of toks. The ranges rely on the numeric order of the HlslTokenID
		/// values.
		/// </summary>
		private static bool Skipped(int id)
		{
			return id == HlslTokenID.Invalid || (id >= HlslTokenID.LanguageTransitionStart && id <= HlslTokenID.MultiLineComment) || id == HlslTokenID.ReservedKeyword ||
				(id >= HlslTokenID.Sharp && id <= HlslTokenID.PreProcessor) || id == HlslTokenID.Disabled || id == HlslTokenID.AssemblyInstraction;
		}

		/// <summary>
		/// Out-of-range reads never throw. A negative index gives ID -1 and an index past the end
		/// gives DocumentEnd, both empty and placed at docEnd, so lookbehind such as T(p - 1) at p
		/// = 0 matches nothing.
		/// </summary>
		private Tok T(int i)
		{
			if (i >= 0 && i < toks.Count)
			{
				return toks[i];
			}
			return new Tok { Id = i < 0 ? -1 : HlslTokenID.DocumentEnd, S = docEnd, E = docEnd, Text = "" };
		}

		private Tok Cur
		{
			get { return T(p); }
		}

		private int Id
		{
			get { return T(p).Id; }
		}

		private int Peek(int k)
		{
			return T(p + k).Id;
		}

		/// <summary>Tokens that can name a variable: the case-insensitive keyword bands take words such as "front" or "one".</summary>
		private static bool IsName(int id)
		{
			return id == HlslTokenID.Identifier || id == HlslTokenID._vs || id == HlslTokenID._ps ||
				(id >= HlslTokenID._PASS && id <= HlslTokenID._FALSE) || (id >= HlslTokenID.Zero && id <= HlslTokenID.CullMode);
		}

		/// <summary>
		/// Keyword types only; struct and typedef names reach ParseType as Identifier.
		/// </summary>
		private static bool IsTypeKeyword(int id)
		{
			return (id >= HlslTokenID._bool && id <= HlslTokenID._double) || id == HlslTokenID._typedeftype ||
				(id >= HlslTokenID._void && id <= HlslTokenID._Buffer) || (id >= HlslTokenID._sampler && id <= HlslTokenID._RasterizerState) ||
				(id >= HlslTokenID._VERTEXSHADER && id <= HlslTokenID._HULLSHADER) || id == HlslTokenID._Texture;
		}

		/// <summary>Moves past the token that closes the bracket at p, or to the end.</summary>
		private void SkipBalanced()
		{
			// All three bracket kinds share one depth. For "[numthreads(8, 8, 1)]": '[' gives 1,
			// '(' gives 2, ')' gives 1 and ']' gives 0, and p ends just past ']'.
			int depth = 0;
			do
			{
				int id = Id;
				if (id == HlslTokenID.OpenParenthesis || id == HlslTokenID.OpenBracket || id == HlslTokenID.OpenCurlyBrace)
				{
					depth++;
				}
				else if (id == HlslTokenID.CloseParenthesis || id == HlslTokenID.CloseBracket || id == HlslTokenID.CloseCurlyBrace)
				{
					depth--;
				}
				// If p is not on an opener, depth is 0 or less after one token, so only that token
				// is skipped.
				p++;
			}
			while (depth > 0 && Id != HlslTokenID.DocumentEnd);
		}

		private void SkipModifiers()
		{
			// The _in.._column_major band covers the keyword modifiers; the word set covers those
			// the lexer reports as identifiers.
			while ((Id >= HlslTokenID._in && Id <= HlslTokenID._column_major) || (Id == HlslTokenID.Identifier && modifierWords.Contains(Cur.Text)))
			{
				p++;
			}
		}

		/// <summary>
		/// A type (keyword, struct, or any name, with an optional &lt;…&gt;) followed by a name. On
		/// success p is past the type.
		/// </summary>
		private bool ParseType(out string type)
		{
			// type is set even on failure; callers read it only when the method returns true.
			type = Cur.Text;
			if (!IsTypeKeyword(Id) && Id != HlslTokenID.Identifier && Id != HlslTokenID.PreProcessorDefinedValue)
			{
				return false;
			}
			// For a template type, q runs to the matching '>' with nesting counted. In
			// "Texture2D<float4> tex", '<' gives depth 1 and '>' gives 0, and q then steps to tex.
			int q = p + 1;
			if (T(q).Id == HlslTokenID.Less)
			{
				for (int depth = 0; ; q++)
				{
					int id = T(q).Id;
					if (id == HlslTokenID.Less)
					{
						depth++;
					}
					else if (id == HlslTokenID.Greater && --depth == 0)
					{
						break;
					}
					else if (id == HlslTokenID.SemiColon || id == HlslTokenID.OpenCurlyBrace || id == HlslTokenID.CloseCurlyBrace || id == HlslTokenID.DocumentEnd)
					{
						// A ';', a brace or the end before the closing '>' makes the scan give up,
						// so an expression such as "a < b;" is not taken for a type.
						return false;
					}
				}
				q++;
			}
			// Only a type followed by a name counts. A lone identifier inside an expression fails
			// here and leaves p unchanged.
			if (!IsName(T(q).Id))
			{
				return false;
			}
			p = q;
			return true;
		}

		/// <summary>Ends n at the closing token and moves past it; an open construct ends at the last token, or at the end of the document.</summary>
		private void Close(RangeObject n, int closeId)
		{
			// With closeId at p, the node ends at that token's end. If the document ran out, it
			// ends at docEnd. Otherwise it ends at the previous token's end and p stays put, so
			// the caller sees the unexpected token.
			int end = Id == closeId ? Cur.E : Id == HlslTokenID.DocumentEnd ? docEnd : T(p - 1).E;
			n.SetRange(n.StartOffset, end);
			if (Id == closeId)
			{
				p++;
			}
		}
		#endregion

		#region Tree
		/// <summary>
		/// Callers pass docEnd as the end for nodes that Close has not yet ended.
		/// </summary>
		private static void AddNode(AstNode parent, byte contextID, RangeObject node, int start, int end)
		{
			node.SetRange(start, end);
			new AstNodeListWrapper(parent, contextID).Add(node);
		}

		/// <summary>
		/// The new scope copies the parent's chain and appends its own Declares, so names declared
		/// in it stay invisible to the parent. It stays open to docEnd until Close ends it.
		/// </summary>
		private Statement NewScope(Statement parent, int start)
		{
			Declares decls = new Declares();
			DeclaresList list = new DeclaresList();
			list.Declares.AddRange(parent.DeclaresList.Declares);
			list.Declares.Add(decls);
			Statement stat = new Statement(list, decls);
			AddNode(parent, Statement.StatementContextID, stat, start, docEnd);
			return stat;
		}

		/// <summary>The variable a name means at this point, innermost scope first.</summary>
		private static Identifier Variable(Statement owner, string name)
		{
			// The walk runs from the last, innermost entry to the first, the globals, so a local
			// shadows a global of the same name.
			Identifier id = null;
			for (int k = owner.DeclaresList.Declares.Count - 1; k >= 0 && id == null; k--)
			{
				owner.DeclaresList.Declares[k].TryGetIdentifierName(name, out id);
			}
			return id;
		}

		private static StructDeclare StructType(Statement owner, string name)
		{
			StructDeclare sd = null;
			for (int k = owner.DeclaresList.Declares.Count - 1; k >= 0 && sd == null; k--)
			{
				owner.DeclaresList.Declares[k].TryGetTypeName(name, out sd);
			}
			return sd;
		}

		/// <summary>A VariantItem on a struct name.</summary>
		private bool StructRef(Statement owner, Tok t)
		{
			StructDeclare sd = StructType(owner, t.Text);
			if (sd != null)
			{
				owner.ItemList.Add(new VariantItem(t.Text, sd, new TextRange(t.S, t.E)));
			}
			return sd != null;
		}

		/// <summary>The SimpleName of a declared type, tokens ts up to te.</summary>
		private void TypeName(AstNode holder, Statement owner, int ts, int te, string type)
		{
			// For "Texture2D<float4> t", ts is Texture2D and te is t, so the SimpleName spans
			// Texture2D through '>'. type is the text of the first token only.
			holder.ChildNodes.Add(new SimpleName(type, new TextRange(T(ts).S, T(te - 1).E)));
			StructRef(owner, T(ts));
		}
		#endregion

		#region Declarations
		private void TopLevel()
		{
			// Each top-level construct starts fresh, so a bail from a broken function body or a
			// members switch from a technique does not carry over.
			bail = false;
			members = true;
			int id = Id;
			string text = Cur.Text;
			if (id == HlslTokenID._struct)
			{
				Struct(cu);
			}
			else if (id == HlslTokenID._cbuffer || (id == HlslTokenID.Identifier && text == "tbuffer"))
			{
				CBuffer();
			}
			else if (id == HlslTokenID._technique10 || id == HlslTokenID._technique11 || (id == HlslTokenID.Identifier && text == "technique"))
			{
				Technique();
			}
			else if (id == HlslTokenID.OpenBracket)
			{
				SkipBalanced();
			}
			else if (!Declaration(cu, true))
			{
				// A token that starts nothing known is stepped over one at a time.
				p++;
			}
		}

		/// <summary>
		/// [modifiers] type name…: a function at the top level, variables otherwise. Returns false,
		/// consuming nothing, when no declaration starts here.
		/// </summary>
		private bool Declaration(Statement owner, bool global)
		{
			// start is kept so that a failed or bailed attempt leaves p where it was.
			int start = p;
			SkipModifiers();
			int ts = p;
			string type;
			if (!ParseType(out type))
			{
				p = start;
				return false;
			}
			if (Peek(1) == HlslTokenID.OpenParenthesis)
			{
				// Inside a body, "type name(" is taken for a new function whose previous body
				// lacks its closing brace. bail stops every open Statements loop, and p stays on
				// the header so TopLevel reads it next.
				if (!global)
				{
					bail = true;
					p = start;
					return true;
				}
				// Functions and their return types always belong to the unit, whatever owner was
				// passed.
				TypeName(cu, cu, ts, p, type);
				FunctionDeclaration(type);
				return true;
			}
			TypeName(owner, owner, ts, p, type);
			Declarators(owner, type, T(ts).Id, global);
			return true;
		}

		/// <summary>
		/// Handles "a, b[4] = x, c;". Each name is added to Declares only after its initializer is
		/// scanned, so a use of the name inside its own initializer resolves to an outer
		/// declaration.
		/// </summary>
		private void Declarators(Statement owner, string type, int typeId, bool global)
		{
			while (IsName(Id))
			{
				Tok name = Cur;
				p++;
				Identifier id = new Identifier(type, name.Text, new TextRange(name.S, name.E));
				ArraySize(owner);
				// A sampler or state-object type followed by '{' or by '= word {' gets a state
				// block instead of an initializer. Its name is declared before the block is read.
				if (typeId >= HlslTokenID._sampler && typeId <= HlslTokenID._RasterizerState &&
					(Id == HlslTokenID.OpenCurlyBrace || (Id == HlslTokenID.Assignment && Peek(2) == HlslTokenID.OpenCurlyBrace)))
				{
					owner.Declares.IdentifierList.Add(id);
					StateBlock(owner, name.Text, typeId);
				}
				else
				{
					// Semantics and annotations are read only at global scope.
					if (global)
					{
						Semantic(owner, type, false);
						Annotation(owner, Statement.NodeContextID, type);
					}
					if (Id == HlslTokenID.Assignment)
					{
						p++;
						Expr(owner, true);
					}
					owner.Declares.IdentifierList.Add(id);
				}
				if (Id != HlslTokenID.Comma)
				{
					break;
				}
				p++;
			}
			// A missing ';' is tolerated: p stays on whatever token came next.
			if (Id == HlslTokenID.SemiColon)
			{
				p++;
			}
		}

		/// <summary>
		/// Dimension expressions are scanned for uses. A missing ']' ends the loop as soon as the
		/// next token is not '['.
		/// </summary>
		private void ArraySize(Statement owner)
		{
			while (Id == HlslTokenID.OpenBracket)
			{
				p++;
				Expr(owner, false);
				if (Id == HlslTokenID.CloseBracket)
				{
					p++;
				}
			}
		}

		/// <summary>": SEM" nodes, kind chosen by the declared type; register and packoffset get none.</summary>
		private void Semantic(AstNode holder, string type, bool function)
		{
			while (Id == HlslTokenID.Colon)
			{
				Tok colon = Cur;
				p++;
				// register(...) and packoffset(...) are skipped with their arguments, and the loop
				// then tries the next ':'.
				if (Id == HlslTokenID._register || Id == HlslTokenID._packoffset)
				{
					p++;
					if (Id == HlslTokenID.OpenParenthesis)
					{
						SkipBalanced();
					}
					continue;
				}
				// The semantic word may lex into the number-to-CullMode band or the identifier
				// band, so both are accepted. Anything else is not consumed, but a node may still
				// be added.
				if ((Id >= HlslTokenID.IntegerNumber && Id <= HlslTokenID.CullMode && !IsTypeKeyword(Id)) || (Id >= HlslTokenID.Identifier && Id <= HlslTokenID.ObjectFunction))
				{
					p++;
				}
				RangeObject node = null;
				// The node kind follows the declared type text, case-insensitively. Struct members
				// and parameters pass function = true and always get FunctionSemantics. At global
				// scope, "float3 L : X" gives Float4Semantics, while an int gets no node.
				string lower = type.ToLower();
				if (function)
				{
					node = new FunctionSemantics();
				}
				else if (lower == "float4x4" || lower == "float4x3" || lower == "float3x3" || lower == "matrix")
				{
					node = new Float4x4Semantics();
				}
				else if (lower == "float4" || lower == "float3")
				{
					node = new Float4Semantics();
				}
				else if (lower == "float2")
				{
					node = new Float2Semantics();
				}
				else if (lower == "float" || lower == "float1")
				{
					node = new FloatSemantics();
				}
				else if (lower == "bool")
				{
					node = new BooleanSemantics();
				}
				else if (lower.StartsWith("texture"))
				{
					node = new TextureSemantics();
				}
				if (node != null)
				{
					// The node runs from the colon to one past the start of the next token, capped
					// at docEnd.
					AddNode(holder, Statement.NodeContextID, node, colon.S, Math.Min(Cur.S + 1, docEnd));
				}
			}
		}

		/// <summary>"&lt; type name = value; … &gt;" with one AnnotationItem a line.</summary>
		private void Annotation(AstNode parent, byte contextID, string typeName)
		{
			if (Id != HlslTokenID.Less)
			{
				return;
			}
			Annotation ann = new Annotation();
			ann.TypeName = typeName;
			AddNode(parent, contextID, ann, Cur.S, docEnd);
			p++;
			// The annotation also ends when an item would start at '{', so a missing '>' does not
			// swallow the body that follows.
			while (Id != HlslTokenID.Greater && Id != HlslTokenID.OpenCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				int start = p;
				// Each item is scanned to its ';', and the texts of its first two tokens go to the
				// AnnotationItem. An item that reaches '>' without a ';' is dropped.
				while (Id != HlslTokenID.SemiColon && Id != HlslTokenID.Greater && Id != HlslTokenID.DocumentEnd)
				{
					p++;
				}
				if (Id == HlslTokenID.SemiColon)
				{
					AstNode item = new AnnotationItem(T(start).Text, T(start + 1).Text, new TextRange(T(start).S, Cur.S + 1));
					ann.Items.Add(item);
					p++;
				}
			}
			Close(ann, HlslTokenID.Greater);
		}

		/// <summary>struct N { members } [declarators];</summary>
		private void Struct(Statement owner)
		{
			int start = Cur.S;
			p++;
			Tok name = Cur;
			if (IsName(Id) || Id == HlslTokenID._typedeftype)
			{
				p++;
			}
			else
			{
				// An anonymous struct gets an empty name.
				name = new Tok { Text = "" };
			}
			// Without a body, "struct N v;" declares variables of type N.
			if (Id != HlslTokenID.OpenCurlyBrace)
			{
				Declarators(owner, name.Text, HlslTokenID._typedeftype, owner == cu);
				return;
			}
			StructDeclare sd = new StructDeclare(name.Text, new TextRange(start, docEnd));
			p++;
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				// A member line that is not a type followed by a name is stepped over one token at
				// a time, and the p == before check guarantees progress.
				int before = p;
				SkipModifiers();
				int ts = p;
				string type;
				if (ParseType(out type))
				{
					TypeName(sd, owner, ts, p, type);
					while (IsName(Id))
					{
						sd.Members.Add(new Identifier(type, Cur.Text, new TextRange(Cur.S, Cur.E)));
						p++;
						ArraySize(owner);
						Semantic(sd, type, true);
						if (Id != HlslTokenID.Comma)
						{
							break;
						}
						p++;
					}
				}
				if (Id == HlslTokenID.SemiColon || p == before)
				{
					p++;
				}
			}
			// The struct is added to StructList only after its body, so a member typed as the
			// struct itself gets no VariantItem.
			Close(sd, HlslTokenID.CloseCurlyBrace);
			new AstNodeListWrapper(owner, Statement.NodeContextID).Add(sd);
			owner.Declares.StructList.Add(sd);
			// The declaration's own name is a use too: references and rename then cover it.
			if (name.Text.Length > 0)
			{
				owner.ItemList.Add(new VariantItem(name.Text, sd, new TextRange(name.S, name.E)));
			}
			// Trailing declarators, as in "struct N {…} a, b;", take the struct name as their
			// type. owner == cu marks them as global.
			Declarators(owner, name.Text, HlslTokenID._typedeftype, owner == cu);
		}

		/// <summary>cbuffer N [: register(b0)] { globals }</summary>
		private void CBuffer()
		{
			// Header tokens, a register clause included, are skipped up to '{'. A ';' reached
			// first means there is no body.
			p++;
			while (Id != HlslTokenID.OpenCurlyBrace && Id != HlslTokenID.SemiColon && Id != HlslTokenID.DocumentEnd)
			{
				p++;
			}
			if (Id != HlslTokenID.OpenCurlyBrace)
			{
				return;
			}
			p++;
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				// Members are declared straight into the unit's globals, so they resolve like any
				// other global.
				if (!Declaration(cu, true))
				{
					p++;
				}
			}
			// Steps past the closing '}', or past the end.
			p++;
		}

		private void StateBlock(Statement owner, string name, int typeId)
		{
			// Skips '=' and the word after it, so p sits on '{'.
			if (Id == HlslTokenID.Assignment)
			{
				p += 2;
			}
			RangeObject decl;
			switch (typeId)
			{
				case HlslTokenID._BlendState:
					decl = new BlendStateDeclare { Name = name };
					break;
				case HlslTokenID._DepthStencilState:
					decl = new DepthStencilDeclare { Name = name };
					break;
				case HlslTokenID._RasterizerState:
					decl = new RasterizerDeclare { Name = name };
					break;
				default:
					decl = new SamplerDeclare { Name = name };
					break;
			}
			AddNode(owner, Statement.NodeContextID, decl, Cur.S, docEnd);
			p++;
			// Uses inside the block are still recorded, but members is cleared so that no Member
			// or SimpleName nodes overlap the slot nodes. The caller's value is restored
			// afterwards.
			bool saved = members;
			members = false;
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				int before = p;
				// Each entry reads as key [index] = value. The key is lowercased, so "AddressU"
				// and "addressu" find the same slot.
				string key = Cur.Text.ToLower();
				p++;
				ArraySize(owner);
				if (Id == HlslTokenID.Assignment)
				{
					int eq = Cur.S;
					p++;
					Expr(owner, false);
					Type slot;
					if (slots.TryGetValue(key, out slot))
					{
						// The slot spans from '=' to one past the start of the token that ended
						// the value. "Filter = MIN_MAG_MIP_LINEAR;" gives a SamplerFilter slot
						// from '=' through ';'.
						AddNode(decl, 5, (RangeObject)Activator.CreateInstance(slot), eq, Math.Min(Cur.S + 1, docEnd));
					}
				}
				if (Id == HlslTokenID.SemiColon || p == before)
				{
					p++;
				}
			}
			members = saved;
			Close(decl, HlslTokenID.CloseCurlyBrace);
		}
		#endregion

		#region Functions and statements
		private void FunctionDeclaration(string type)
		{
			Tok name = Cur;
			// A function's chain holds only the globals and its own Declares, so parameters and
			// locals shadow globals while other functions' locals stay hidden.
			DeclaresList list = new DeclaresList();
			Declares decls = new Declares();
			list.Declares.Add(cu.Declares);
			list.Declares.Add(decls);
			Function func = new Function(list, decls);
			func.Name = name.Text;
			func.TypeName = type;
			func.Parameters = new ArrayList();
			// A prototype or overload points at the first function, so every copy is renamed.
			Function first = cu.FindFunction(name.Text);
			if (first != null)
			{
				cu.ItemList.Add(new VariantItem(name.Text, first, new TextRange(name.S, name.E)));
			}
			AddNode(cu, CompilationUnit.FunctionContextID, func, name.S, docEnd);
			// Skips the name and the '(' that Declaration already checked for.
			p += 2;
			// Parameters are read until ')', or until '{' or ';' when the list is left unclosed.
			while (Id != HlslTokenID.CloseParenthesis && Id != HlslTokenID.OpenCurlyBrace && Id != HlslTokenID.SemiColon && Id != HlslTokenID.DocumentEnd)
			{
				int before = p;
				SkipModifiers();
				int ts = p;
				string ptype;
				if (ParseType(out ptype))
				{
					TypeName(func, func, ts, p, ptype);
					// ParseType succeeds only with a name at p, so Cur is the parameter name.
					Identifier param = new Identifier(ptype, Cur.Text, new TextRange(Cur.S, Cur.E));
					p++;
					ArraySize(func);
					Semantic(func, ptype, true);
					if (Id == HlslTokenID.Assignment)
					{
						p++;
						Expr(func, true);
					}
					// A parameter is declared after its default value is scanned.
					decls.IdentifierList.Add(param);
					func.Parameters.Add(param);
				}
				if (Id == HlslTokenID.Comma || p == before)
				{
					p++;
				}
			}
			if (Id == HlslTokenID.CloseParenthesis)
			{
				p++;
			}
			// A return semantic after ')', such as ": SV_Target", attaches to the function.
			Semantic(func, type, true);
			if (Id == HlslTokenID.OpenCurlyBrace)
			{
				p++;
				Statements(func);
				Close(func, HlslTokenID.CloseCurlyBrace);
			}
			else
			{
				// A prototype has no body and ends at its ';', which Close also steps past.
				Close(func, HlslTokenID.SemiColon);
			}
		}

		private void Statements(Statement stat)
		{
			// The loop stops at '}', at the end or on a bail, and leaves the '}' for the caller's
			// Close.
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd && !bail)
			{
				Stat(stat);
			}
		}

		private void Stat(Statement stat)
		{
			int start = p;
			switch (Id)
			{
				case HlslTokenID.OpenCurlyBrace:
					Statement block = NewScope(stat, Cur.S);
					p++;
					Statements(block);
					Close(block, HlslTokenID.CloseCurlyBrace);
					return;
				case HlslTokenID._for:
					For(stat);
					return;
				case HlslTokenID._case:
				case HlslTokenID._default:
					// A case label is skipped to its ':' without being scanned; the shared step
					// below then moves past the colon.
					while (Id != HlslTokenID.Colon && Id != HlslTokenID.SemiColon && Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
					{
						p++;
					}
					break;
				// A statement attribute such as [unroll] is skipped whole.
				case HlslTokenID.OpenBracket:
					SkipBalanced();
					return;
				case HlslTokenID._struct:
					Struct(stat);
					return;
				case HlslTokenID._technique10:
				case HlslTokenID._technique11:
				case HlslTokenID._cbuffer:
					// These cannot appear in a body, so the function is taken to be unclosed and
					// control returns to the top level.
					bail = true;
					return;
				default:
					// A nested function header also returns true here, with bail set.
					if (Declaration(stat, false))
					{
						return;
					}
					Expr(stat, false);
					break;
			}
			// The p == start check forces progress on a token neither branch consumed, such as a
			// stray ')' on which Expr returns at once.
			if (Id == HlslTokenID.SemiColon || Id == HlslTokenID.Colon || p == start)
			{
				p++;
			}
		}

		/// <summary>for ( init; cond; step ) body: a scope of its own from "for" to the end of the body.</summary>
		private void For(Statement parent)
		{
			// The scope begins at "for", so a loop variable declared in the header is visible in
			// the body but not after the loop.
			Statement stat = NewScope(parent, Cur.S);
			p++;
			if (Id == HlslTokenID.OpenParenthesis)
			{
				p++;
				// The init part is either a declaration, which consumes its own ';', or an
				// expression.
				if (!Declaration(stat, false))
				{
					Expr(stat, false);
					if (Id == HlslTokenID.SemiColon)
					{
						p++;
					}
				}
				if (!bail)
				{
					Expr(stat, false);
					if (Id == HlslTokenID.SemiColon)
					{
						p++;
					}
					Expr(stat, false);
					if (Id == HlslTokenID.CloseParenthesis)
					{
						p++;
					}
					if (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
					{
						// The body is one Stat inside the for scope; a block body opens a further
						// nested scope.
						Stat(stat);
					}
				}
			}
			// -1 never matches a real token, so the scope ends at the last consumed token's end,
			// or at docEnd.
			Close(stat, -1);
		}

		/// <summary>
		/// Scans an expression to ';' (or ',' and the unmatched closer in a declaration), marking
		/// uses and members. A '{' opens an initializer in a declaration and ends a statement.
		/// </summary>
		private void Expr(Statement owner, bool decl)
		{
			int depth = 0;
			// start records where this scan began, so that a '{' at the very start of a
			// declaration's value opens an initializer.
			for (int start = p; Id != HlslTokenID.SemiColon && Id != HlslTokenID.DocumentEnd; p++)
			{
				// "type name" cannot continue an expression: a ';' is missing before a declaration.
				if (depth == 0 && IsTypeKeyword(Id) && IsName(Peek(1)))
				{
					return;
				}
				switch (Id)
				{
					case HlslTokenID.OpenParenthesis:
					case HlslTokenID.OpenBracket:
						depth++;
						break;
					case HlslTokenID.OpenCurlyBrace:
						// Outside a declaration, any '{' ends the scan. Inside one, only a leading
						// or nested '{' is an initializer, as in "float2 a[2] = { {1,2}, {3,4}
						// };".
						if (!decl || (p > start && depth == 0))
						{
							return;
						}
						depth++;
						break;
					case HlslTokenID.CloseParenthesis:
					case HlslTokenID.CloseBracket:
					case HlslTokenID.CloseCurlyBrace:
						// An unmatched closer ends the scan with p on it, such as an argument
						// list's ')' or a block's '}', and leaves it for the caller.
						if (depth-- == 0)
						{
							return;
						}
						break;
					case HlslTokenID.Comma:
						if (decl && depth == 0)
						{
							return;
						}
						break;
					case HlslTokenID.Dot:
						// Member handles the dot. The name after the dot is then ignored by Use,
						// because its previous token is the dot.
						Member(owner);
						break;
					default:
						if (IsName(Id) || Id == HlslTokenID._typedeftype)
						{
							Use(owner);
						}
						break;
				}
			}
		}

		/// <summary>A name in an expression: a call (resolved after the parse), a variable, or a struct in a cast.</summary>
		private void Use(Statement owner)
		{
			Tok t = Cur;
			if (T(p - 1).Id == HlslTokenID.Dot)
			{
				return;
			}
			TextRange range = new TextRange(t.S, t.E);
			// A name followed by '(' is queued as a call with no target and is never looked up as
			// a variable; Parse later resolves or removes it.
			if (Peek(1) == HlslTokenID.OpenParenthesis)
			{
				VariantItem call = new VariantItem(t.Text, null, range);
				owner.ItemList.Add(call);
				calls.Add(new KeyValuePair<ArrayList, VariantItem>(owner.ItemList, call));
				return;
			}
			Identifier id = Variable(owner, t.Text);
			if (id != null)
			{
				owner.ItemList.Add(new VariantItem(t.Text, id, range));
			}
			else if (StructRef(owner, t) && members)
			{
				owner.ChildNodes.Add(new SimpleName(t.Text, range));
			}
		}

		/// <summary>"recv.name": a Member named by the receiver, from the dot to one past the name (or past its '(').</summary>
		private void Member(Statement owner)
		{
			if (!members)
			{
				return;
			}
			// Walks back over index brackets to the receiver. For "lights[i].color", q moves from
			// ']' back to '[' and then to lights.
			int q = p - 1;
			while (T(q).Id == HlslTokenID.CloseBracket)
			{
				for (int depth = 0; q >= 0; q--)
				{
					if (T(q).Id == HlslTokenID.CloseBracket)
					{
						depth++;
					}
					else if (T(q).Id == HlslTokenID.OpenBracket && --depth == 0)
					{
						break;
					}
				}
				q--;
			}
			// A chained receiver, such as the second dot of a.b.c, gives "", as does any receiver
			// that is not a name.
			string recv = IsName(T(q).Id) && T(q - 1).Id != HlslTokenID.Dot ? T(q).Text : "";
			int end = Cur.E;
			Tok next = T(p + 1);
			if (IsName(next.Id) || next.Id == HlslTokenID.ObjectFunction || next.Id == HlslTokenID.EmbeddedFunction)
			{
				// The node ends one past the member name or, for a method call, one past its '('.
				end = Peek(2) == HlslTokenID.OpenParenthesis ? T(p + 2).E + 1 : next.E + 1;
			}
			AddNode(owner, Statement.NodeContextID, new Member(recv), Cur.S, Math.Min(end, docEnd));
			// A struct member's use refers to its declaration in the struct.
			Identifier id = Variable(owner, recv);
			// Only a variable whose declared type names a struct in scope resolves, and the member
			// is matched by exact name.
			StructDeclare sd = id == null ? null : StructType(owner, id.Type);
			if (sd != null)
			{
				foreach (Identifier member in sd.Members)
				{
					if (member.Name == next.Text)
					{
						owner.ItemList.Add(new VariantItem(next.Text, member, new TextRange(next.S, next.E)));
						break;
					}
				}
			}
		}
		#endregion

		#region Techniques
		private void Technique()
		{
			// members stays off until the next TopLevel call resets it.
			members = false;
			p++;
			if (IsName(Id))
			{
				p++;
			}
			// An annotation after the technique name attaches to the unit.
			Annotation(cu, Statement.NodeContextID, "technique");
			if (Id != HlslTokenID.OpenCurlyBrace)
			{
				return;
			}
			TechniqueDeclare tech = new TechniqueDeclare();
			AddNode(cu, Statement.NodeContextID, tech, Cur.S, docEnd);
			p++;
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				if (Id == HlslTokenID._PASS)
				{
					Pass(tech);
				}
				else
				{
					// Anything other than a pass inside a technique is stepped over token by
					// token.
					p++;
				}
			}
			Close(tech, HlslTokenID.CloseCurlyBrace);
		}

		private void Pass(TechniqueDeclare tech)
		{
			p++;
			if (IsName(Id))
			{
				p++;
			}
			Annotation(tech, 6, "pass");
			if (Id != HlslTokenID.OpenCurlyBrace)
			{
				return;
			}
			PassDeclare pass = new PassDeclare();
			AddNode(tech, TechniqueDeclare.PassListContextID, pass, Cur.S, docEnd);
			p++;
			while (Id != HlslTokenID.CloseCurlyBrace && Id != HlslTokenID.DocumentEnd)
			{
				int id = Id, start = p;
				// Only calls in the _SetBlendState.._SetRenderTargets band get nodes. Within it,
				// the _SetVertexShader.._SetComputeShader sub-band makes shader setters, and the
				// rest make state groups.
				if (Peek(1) == HlslTokenID.OpenParenthesis && id >= HlslTokenID._SetBlendState && id <= HlslTokenID._SetRenderTargets)
				{
					string fn = Cur.Text;
					p++;
					if (id >= HlslTokenID._SetVertexShader && id <= HlslTokenID._SetComputeShader)
					{
						ShaderState state = new ShaderState { Name = fn };
						AddNode(pass, PassDeclare.ShaderStateListContextID, state, Cur.S, docEnd);
						p++;
						// CompileShader(…) gets its own node, whose arguments become Parameters.
						// The rest of the setter's argument is then scanned as a global expression
						// up to its ')'.
						if (Id == HlslTokenID._CompileShader && Peek(1) == HlslTokenID.OpenParenthesis)
						{
							CompileShader compile = new CompileShader { Name = "CompileShader" };
							AddNode(state, ShaderState.CompileShaderContextID, compile, T(p + 1).S, docEnd);
							p += 2;
							Arguments(compile, "CompileShader");
							Close(compile, HlslTokenID.CloseParenthesis);
						}
						Expr(cu, false);
						Close(state, HlslTokenID.CloseParenthesis);
					}
					else
					{
						StateGroup group = new StateGroup { Name = fn };
						AddNode(pass, PassDeclare.StateGroupListContextID, group, Cur.S, docEnd);
						p++;
						Arguments(group, fn);
						Close(group, HlslTokenID.CloseParenthesis);
					}
				}
				else
				{
					// Any other statement in a pass is scanned for uses in the global scope.
					Expr(cu, false);
				}
				if (Id == HlslTokenID.SemiColon || p == start)
				{
					p++;
				}
			}
			Close(pass, HlslTokenID.CloseCurlyBrace);
		}

		/// <summary>One Parameter a call argument, in the global scope.</summary>
		private void Arguments(AstNode call, string fn)
		{
			// Each argument is scanned with decl set, so it stops at a top-level ','. An empty
			// argument gets no Parameter but still takes an index; SetBlendState(bs,
			// float4(0,0,0,0), 0xFFFFFFFF) yields Parameters 0, 1 and 2.
			for (int index = 0; ; index++)
			{
				int start = p;
				Expr(cu, true);
				if (p > start)
				{
					Parameter param = new Parameter(fn, index, new TextRange(T(start).S, T(p - 1).E));
					param.DeclaresList = cu.DeclaresList;
					param.Declares = cu.Declares;
					new AstNodeListWrapper(call, 5).Add(param);
				}
				// With no further comma, p is left on the ')' for the caller's Close.
				if (Id != HlslTokenID.Comma)
				{
					return;
				}
				p++;
			}
		}
		#endregion
	}
}
