using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.ParserGenerator;

namespace CaltaZa.hlsl {
	/// <summary>Represents a lexical parser that consumes characters of specified languages and produces a stream of tokens.</summary>
	internal class HlslRecursiveDescentLexicalParser : MergableRecursiveDescentLexicalParser {

		/// <summary>Initializes a new instance of the <b>HlslRecursiveDescentLexicalParser</b> class.</summary>
		/// <param name="language">The syntax language for this parser.</param>
		/// <param name="manager">The manager responsible for creating and managing this parser.</param>
        public HlslRecursiveDescentLexicalParser(HlslSyntaxLanguage language, MergableLexicalParserManager manager)
			: base(language, manager) {}
		
		/// <summary>Scans the text buffer and gets the next token.</summary>
		/// <returns>The next token parsed from the text buffer.</returns>
		protected override IToken GetNextTokenCore() {
			IToken token = null;
			// The offset where the token being sought begins. If only skipped tokens remain, the
			// document-end token starts here.
			int tokenStartOffset = TextBufferReader.Offset;
			
			while (!this.IsAtEnd) {
				token = this.Manager.GetNextToken();
				
				// Only in the default state are whitespace, line breaks and comments dropped. In
				// any other state, every token except a language-start token is dropped.
				if (token.LexicalState == ((SyntaxLanguage)this.Language).DefaultLexicalState) {
					switch (token.ID) {
						case HlslTokenID.Whitespace:
						case HlslTokenID.LineTerminator:
						case HlslTokenID.SingleLineComment:
						case HlslTokenID.MultiLineComment:
							// Loop for more tokens
							break;
						default:
							// Handle all other tokens as normal
							return token;
					}
				}
				else {
					// Returning the language-start token lets the caller see the switch into
					// another language.
					if (token.HasFlag(LexicalParseFlags.LanguageStart))
						return token;
				}
				
				// Moves past each dropped token, so the end token begins right after the last
				// token consumed.
				tokenStartOffset = TextBufferReader.Offset;
			}

			// Uses the lexical state of the parser's current token, so the end token belongs to
			// that state. With no token yet, the default state is used.
			if (this.Token != null)
				return ((SyntaxLanguage)this.Language).CreateDocumentEndToken(tokenStartOffset, this.Token.LexicalState);
			else
				return ((SyntaxLanguage)this.Language).CreateDocumentEndToken(tokenStartOffset, ((SyntaxLanguage)this.Language).DefaultLexicalState);
		}

	}
}
