using System;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.hlsl {
	/// <summary>Represents a token returned by a lexical parser.</summary>
	internal class HlslToken : MergableToken {

		/// <summary>Initializes a new instance of the <b>HlslToken</b> class.</summary>
		/// <param name="startOffset">The offset of the first character.</param>
		/// <param name="length">The token length.</param>
		/// <param name="lexicalParseFlags">Flags that indicate the lexical parse state of the token.</param>
		/// <param name="parentToken">The token that contains this token.</param>
		/// <param name="lexicalParseData">The <see cref="ITokenLexicalParseData"/> representing extra information about the token from the lexical parse data.</param>
		public HlslToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
			: base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData) {}
		
		/// <summary>Clones the token with new offset and length values.</summary>
		/// <param name="startOffset">The new start offset for the token.</param>
		/// <param name="length">The new length for the token.</param>
		/// <returns>A new <see cref="IToken"/> instance that is the same type of token as the source token with new offset and length values.</returns>
		public override IToken Clone(int startOffset, int length) {
			// Carries over the flags, parent token and parse data. Only the offset and length
			// change.
			return new HlslToken(startOffset, length, this.LexicalParseFlags, this.ParentToken, this.LexicalParseData);
		}

		/// <summary>
		/// Gets a value indicating whether the token is a comment.
		/// </summary>
		public override bool IsComment {
			// Only the two comment IDs count here. Preprocessor lines and disabled text are
			// reported by IsWhitespace instead.
			get {
				switch (this.ID) {
					case HlslTokenID.SingleLineComment:
					case HlslTokenID.MultiLineComment:
						return true;
				}

				return false;
			}
		}

		/// <summary>Gets a value indicating whether the token is a special document end token that represents the end of the document.</summary>
		public override bool IsDocumentEnd {
			// Compares against the shared TokenTag value, not an HlslTokenID constant.
			get { return this.ID == (int)TokenTag.DocumentEnd; }
		}

		/// <summary>Gets a value indicating whether the token is an invalid token.</summary>
		public override bool IsInvalid {
			get { return this.ID == (int)TokenTag.Invalid; }
		}

		/// <summary>Gets a value indicating whether the token is the end of a set of paired tokens.</summary>
		public override bool IsPairedEnd {
			// Only curly braces and parentheses form pairs. Any other bracket token is never
			// reported as a pair end.
			get {
				switch (this.ID) {
					case HlslTokenID.CloseCurlyBrace:
					case HlslTokenID.CloseParenthesis:
						return true;
				}
				
				return false;
			}
		}
		
		/// <summary>Gets a value indicating whether the token is the start of a set of paired tokens.</summary>
		public override bool IsPairedStart {
			// Must list the same token kinds as IsPairedEnd and MatchingTokenID, or pair matching
			// would find no partner.
			get {
				switch (this.ID) {
					case HlslTokenID.OpenCurlyBrace:
					case HlslTokenID.OpenParenthesis:
						return true;
				}
				
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the token is whitespace.
		/// </summary>
		public override bool IsWhitespace {
			get {
				switch (this.ID) {
					// Document end, preprocessor lines and disabled regions all count as
					// whitespace, so anything that skips whitespace skips these too.
					case HlslTokenID.DocumentEnd:
					case HlslTokenID.Whitespace:
					case HlslTokenID.LineTerminator:
					case HlslTokenID.PreProcessor:
					case HlslTokenID.Disabled:
						return true;
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// Gets a string that represents the unique key of the token.
		/// </summary>
		public override string Key {
			// The key comes from the token ID alone, so two tokens with the same ID share a key
			// whatever their text.
			get { return HlslTokenID.GetTokenKey(this.ID); }
		}

		/// <summary>
		/// Gets the <see cref="IToken.ID"/> of the matching token if the current token is the end of a set of paired tokens.
		/// </summary>
		public override int MatchingTokenID {
			get {
				// Maps both ways: a closing token reports its opener, and an opening token reports
				// its closer.
				switch (this.ID) {
					case HlslTokenID.CloseCurlyBrace:
						return HlslTokenID.OpenCurlyBrace;
					case HlslTokenID.OpenCurlyBrace:
						return HlslTokenID.CloseCurlyBrace;
					case HlslTokenID.CloseParenthesis:
						return HlslTokenID.OpenParenthesis;
					case HlslTokenID.OpenParenthesis:
						return HlslTokenID.CloseParenthesis;
				}
				
				// Any other token reports TokenTag.None, meaning it has no partner.
				return (int)TokenTag.None;
			}
		}
		
		/// <summary>Returns a string that represents the current object.</summary>
		/// <returns>A string that represents the current object.</returns>
		/// <filterpriority>2</filterpriority>
		public override string ToString() {
			// The label passed to the base names this token kind in the text it returns.
			return base.ToString("Simple Token");
		}

	}
}
