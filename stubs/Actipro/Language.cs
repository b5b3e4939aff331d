// Stands in for the Actipro SyntaxEditor syntax languages, the mergable lexing engine and the semantic parser service.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ActiproSoftware.SyntaxEditor.ParserGenerator;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>Lexing, colouring, folding and IntelliPrompt hooks for a document.</summary>
	public abstract class SyntaxLanguage
	{
		protected SyntaxLanguage(string key)
		{
			Key = key;
			HighlightingStyles = new HighlightingStyleCollection();
			LexicalStates = new LexicalStateCollection();
			ErrorDisplayEnabled = true;
		}

		public string Key { get; private set; }
		public string ExampleText { get; set; }
		public HighlightingStyleCollection HighlightingStyles { get; private set; }
		public LexicalStateCollection LexicalStates { get; private set; }
		public ILexicalState DefaultLexicalState { get; set; }
		public bool IsUpdating { get; set; }
		public bool ErrorDisplayEnabled { get; set; }
		public string LineCommentDelimiter { get; set; }

		public virtual void ResetErrorDisplayEnabled()
		{
			ErrorDisplayEnabled = true;
		}

		public virtual bool ShouldSerializeErrorDisplayEnabled()
		{
			return !ErrorDisplayEnabled;
		}

		public virtual void ResetLineCommentDelimiter()
		{
			LineCommentDelimiter = null;
		}

		public virtual bool ShouldSerializeLineCommentDelimiter()
		{
			return LineCommentDelimiter != null;
		}

		public virtual IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState)
		{
			return new PlainToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, 1));
		}

		public virtual IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState)
		{
			return new PlainToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, 0));
		}

		public virtual IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
		{
			return new PlainToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
		}

		/// <summary>The style of a token; null leaves the editor's colours.</summary>
		public virtual HighlightingStyle GetHighlightingStyle(IToken token)
		{
			return token.LexicalState != null ? token.LexicalState.DefaultHighlightingStyle : null;
		}

		public virtual string GetTokenString(int tokenID)
		{
			return null;
		}

		/// <summary>
		/// Lexes the document and stores its tokens, ending with a document end token; returns the
		/// range lexed. A language without a lexer has only the end token.
		/// </summary>
		public virtual TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget parseTarget)
		{
			document.Tokens = new List<IToken> { CreateDocumentEndToken(document.Length, DefaultLexicalState) };
			return new TextRange(0, document.Length);
		}

		public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
		{
		}

		/// <summary>Called for each token while folding regions are built; Start and End pairs with one key make a region.</summary>
		public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
		}

		public virtual bool IntelliPromptMemberListSupported
		{
			get { return false; }
		}

		public virtual bool IntelliPromptParameterInfoSupported
		{
			get { return false; }
		}

		public virtual bool IntelliPromptQuickInfoSupported
		{
			get { return false; }
		}

		public virtual bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		public virtual bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		public virtual bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		public virtual bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		/// <summary>After each change, with the tokens already updated.</summary>
		protected internal virtual void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
		{
		}

		protected internal virtual void OnDocumentSemanticParseDataChanged(Document document, EventArgs e)
		{
		}

		/// <summary>After a typed character or line break is in the document and lexed.</summary>
		protected internal virtual void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e)
		{
		}

		protected internal virtual void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
		{
		}

		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}

		protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}
	}

	/// <summary>A language whose lexer is driven character by character through an ITextBufferReader.</summary>
	public abstract class MergableSyntaxLanguage : SyntaxLanguage
	{
		protected MergableSyntaxLanguage(string key) : base(key)
		{
		}

		protected internal virtual IMergableLexicalParser MergableLexicalParser
		{
			get { return null; }
		}

		/// <summary>Called by MergableLexicalParserManager.PerformSemanticParse; returns the parse data.</summary>
		protected internal virtual object PerformSemanticParse(MergableLexicalParserManager manager)
		{
			return null;
		}

		/// <summary>Lexes the whole text from offset 0, so the lexer sees every directive before the range.</summary>
		public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget parseTarget)
		{
			List<IToken> tokens = new List<IToken>();
			ITextBufferReader reader = new StringTextBufferReader(document.Text);
			while (!reader.IsAtEnd)
			{
				tokens.Add(NextToken(reader));
			}
			tokens.Add(CreateDocumentEndToken(document.Length, DefaultLexicalState));
			document.Tokens = tokens;
			return new TextRange(0, document.Length);
		}

		/// <summary>
		/// Lexes one token at the reader. A character no rule matches becomes a one-character
		/// token with the state's default data.
		/// </summary>
		internal IToken NextToken(ITextBufferReader reader)
		{
			int start = reader.Offset;
			ITokenLexicalParseData data = null;
			if (MergableLexicalParser.GetNextTokenLexicalParseData(reader, DefaultLexicalState, ref data) != MatchType.Success || reader.Offset <= start)
			{
				reader.Offset = start + 1;
				data = MergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(reader, DefaultLexicalState);
			}
			return CreateToken(start, reader.Offset - start, LexicalParseFlags.None, null, data);
		}
	}

	/// <summary>Feeds a recursive-descent parser with tokens lexed from a reader.</summary>
	public class MergableLexicalParserManager
	{
		internal MergableLexicalParserManager(MergableSyntaxLanguage language, ITextBufferReader reader, string filename)
		{
			Language = language;
			TextBufferReader = reader;
			Filename = filename;
		}

		public MergableSyntaxLanguage Language { get; private set; }
		public ITextBufferReader TextBufferReader { get; private set; }
		public string Filename { get; private set; }

		/// <summary>Lexes the next token at the reader with the language's lexer.</summary>
		public IToken GetNextToken()
		{
			return Language.NextToken(TextBufferReader);
		}

		/// <summary>Builds a manager over the reader and returns the language's semantic parse result.</summary>
		public static object PerformSemanticParse(MergableSyntaxLanguage language, ITextBufferReader reader, string filename)
		{
			return language.PerformSemanticParse(new MergableLexicalParserManager(language, reader, filename));
		}
	}

	public interface ISemanticParseData
	{
	}

	public interface ISemanticParserServiceProcessor
	{
		void Process(SemanticParserServiceRequest request);
	}

	public class SemanticParserServiceRequest
	{
		public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags,
			ISemanticParserServiceProcessor processor, object target)
		{
			Priority = priority;
			Document = document;
			ParseTextRange = parseTextRange;
			Flags = flags;
			Processor = processor;
			Target = target;
			Filename = document.Filename;
			TextBufferReader = new StringTextBufferReader(document.Text);
			ParseHashKey = GetParseHashKey(document, target);
		}

		public int Priority { get; private set; }
		public Document Document { get; private set; }
		public TextRange ParseTextRange { get; private set; }
		public SemanticParseFlags Flags { get; private set; }
		public ISemanticParserServiceProcessor Processor { get; private set; }
		public object Target { get; private set; }
		public string Filename { get; private set; }
		public string ParseHashKey { get; private set; }
		/// <summary>A reader over the text as it was when the request was made.</summary>
		public ITextBufferReader TextBufferReader { get; private set; }
		public ISemanticParseData SemanticParseData { get; set; }

		public static string GetParseHashKey(Document document, object target)
		{
			return RuntimeHelpers.GetHashCode(document) + "/" + (target == null ? 0 : RuntimeHelpers.GetHashCode(target));
		}
	}

	/// <summary>
	/// Runs semantic parse requests. Requests run at once on the calling thread, one at a time,
	/// because the language's lexer instance is shared with document lexing; so nothing is ever
	/// pending and WaitForParse returns at once.
	/// </summary>
	public static class SemanticParserService
	{
		private static readonly object sync = new object();

		/// <summary>Processes the request and delivers its data to the target document.</summary>
		public static void Parse(SemanticParserServiceRequest request)
		{
			lock (sync)
			{
				try
				{
					request.Processor.Process(request);
				}
				catch (Exception)
				{
					// A failed request leaves the previous data in place, as a worker would.
					return;
				}
			}
			Document target = request.Target as Document ?? request.Document;
			target.SemanticParseData = request.SemanticParseData;
		}

		public static void WaitForParse(string parseHashKey)
		{
			lock (sync)
			{
			}
		}

		/// <summary>Nothing is queued, so there is nothing to stop; later requests still run.</summary>
		public static void Stop()
		{
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.ParserGenerator
{
	/// <summary>Token source for a recursive-descent semantic parser.</summary>
	public abstract class MergableRecursiveDescentLexicalParser
	{
		protected MergableRecursiveDescentLexicalParser(MergableSyntaxLanguage language, MergableLexicalParserManager manager)
		{
			Language = language;
			Manager = manager;
		}

		public MergableSyntaxLanguage Language { get; private set; }
		public MergableLexicalParserManager Manager { get; private set; }

		public ITextBufferReader TextBufferReader
		{
			get { return Manager.TextBufferReader; }
		}

		public bool IsAtEnd
		{
			get { return TextBufferReader.IsAtEnd; }
		}

		/// <summary>The current token; null before InitializeTokens.</summary>
		public IToken Token { get; private set; }

		public void InitializeTokens()
		{
			Token = GetNextTokenCore();
		}

		public IToken NextToken()
		{
			Token = GetNextTokenCore();
			return Token;
		}

		protected abstract IToken GetNextTokenCore();
	}
}
