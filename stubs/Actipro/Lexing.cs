// Stands in for the Actipro SyntaxEditor lexing types: tokens, lexical states, the text reader and the token cursors.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	public interface IToken
	{
		int ID { get; }
		ILexicalState LexicalState { get; }
		int StartOffset { get; }
		int EndOffset { get; }
		int Length { get; }
		TextRange TextRange { get; }
		bool IsComment { get; }
		bool IsDocumentEnd { get; }
		bool IsInvalid { get; }
		bool IsPairedStart { get; }
		bool IsPairedEnd { get; }
		bool IsWhitespace { get; }
		string Key { get; }
		int MatchingTokenID { get; }
		bool HasFlag(LexicalParseFlags flag);
		IToken Clone(int startOffset, int length);
	}

	public interface ILexicalState
	{
		int ID { get; }
		string Key { get; }
		/// <summary>ID given to characters no lexer rule matches.</summary>
		int DefaultTokenID { get; }
		HighlightingStyle DefaultHighlightingStyle { get; set; }
	}

	public class DefaultLexicalState : ILexicalState
	{
		public DefaultLexicalState(int id, string key)
		{
			ID = id;
			Key = key;
		}

		public int ID { get; private set; }
		public string Key { get; private set; }
		public int DefaultTokenID { get; set; }
		public HighlightingStyle DefaultHighlightingStyle { get; set; }
	}

	public class LexicalStateCollection
	{
		private readonly List<ILexicalState> states = new List<ILexicalState>();

		public void Add(ILexicalState state)
		{
			states.Add(state);
		}

		public int Count
		{
			get { return states.Count; }
		}

		public ILexicalState this[string key]
		{
			get { return states.Find(s => s.Key == key); }
		}
	}

	public interface ITokenLexicalParseData
	{
	}

	/// <summary>Token data carrying the state and the ID.</summary>
	public class LexicalStateAndIDTokenLexicalParseData : ITokenLexicalParseData
	{
		public LexicalStateAndIDTokenLexicalParseData(ILexicalState lexicalState, byte id)
		{
			LexicalState = lexicalState;
			ID = id;
		}

		public ILexicalState LexicalState { get; private set; }
		public byte ID { get; private set; }
	}

	public interface IMergableLexicalParser
	{
		ITokenLexicalParseData GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState);
		MatchType GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData);
	}

	public interface ILexicalParseTarget
	{
	}

	/// <summary>A cursor over text; past either end it reads '\0' without moving.</summary>
	public interface ITextBufferReader
	{
		int Offset { get; set; }
		int Length { get; }
		bool IsAtEnd { get; }
		bool IsAtStart { get; }
		/// <summary>Returns the character at Offset and moves past it.</summary>
		char Read();
		char Peek();
		/// <summary>Peek(1) is Peek(); Peek(2) is the character after it.</summary>
		char Peek(int distance);
		/// <summary>Moves back one character and returns it.</summary>
		char ReadReverse();
		/// <summary>The character before Offset.</summary>
		char PeekReverse();
		string GetSubstring(int offset, int length);
	}

	internal class StringTextBufferReader : ITextBufferReader
	{
		private readonly string text;
		private int offset;

		internal StringTextBufferReader(string text)
		{
			this.text = text;
		}

		public int Offset
		{
			get { return offset; }
			set { offset = Math.Max(0, Math.Min(value, text.Length)); }
		}

		public int Length
		{
			get { return text.Length; }
		}

		public bool IsAtEnd
		{
			get { return offset >= text.Length; }
		}

		public bool IsAtStart
		{
			get { return offset <= 0; }
		}

		public char Read()
		{
			return offset < text.Length ? text[offset++] : '\0';
		}

		public char Peek()
		{
			return Peek(1);
		}

		public char Peek(int distance)
		{
			int i = offset + distance - 1;
			return i >= 0 && i < text.Length ? text[i] : '\0';
		}

		public char ReadReverse()
		{
			return offset > 0 ? text[--offset] : '\0';
		}

		public char PeekReverse()
		{
			return offset > 0 ? text[offset - 1] : '\0';
		}

		public string GetSubstring(int offset, int length)
		{
			return text.Substring(offset, length);
		}
	}

	/// <summary>Base of the tokens a language creates; ID and state come from the parse data.</summary>
	public abstract class MergableToken : IToken
	{
		protected MergableToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
		{
			StartOffset = startOffset;
			Length = length;
			LexicalParseFlags = lexicalParseFlags;
			ParentToken = parentToken;
			LexicalParseData = lexicalParseData;
		}

		public int StartOffset { get; private set; }
		public int Length { get; private set; }
		public LexicalParseFlags LexicalParseFlags { get; private set; }
		public IToken ParentToken { get; private set; }
		public ITokenLexicalParseData LexicalParseData { get; private set; }

		public int EndOffset
		{
			get { return StartOffset + Length; }
		}

		public TextRange TextRange
		{
			get { return new TextRange(StartOffset, EndOffset); }
		}

		public int ID
		{
			get
			{
				LexicalStateAndIDTokenLexicalParseData data = LexicalParseData as LexicalStateAndIDTokenLexicalParseData;
				return data != null ? data.ID : 0;
			}
		}

		public ILexicalState LexicalState
		{
			get
			{
				LexicalStateAndIDTokenLexicalParseData data = LexicalParseData as LexicalStateAndIDTokenLexicalParseData;
				return data != null ? data.LexicalState : null;
			}
		}

		public bool HasFlag(LexicalParseFlags flag)
		{
			return (LexicalParseFlags & flag) == flag;
		}

		public abstract IToken Clone(int startOffset, int length);
		public abstract bool IsComment { get; }
		public abstract bool IsDocumentEnd { get; }
		public abstract bool IsInvalid { get; }
		public abstract bool IsPairedEnd { get; }
		public abstract bool IsPairedStart { get; }
		public abstract bool IsWhitespace { get; }
		public abstract string Key { get; }
		public abstract int MatchingTokenID { get; }

		protected string ToString(string kind)
		{
			return kind + " " + Key + " (" + ID + ") " + TextRange;
		}
	}

	/// <summary>Token of a language without its own token class: 0 is invalid, 1 the document end.</summary>
	internal class PlainToken : MergableToken
	{
		internal PlainToken(int startOffset, int length, LexicalParseFlags flags, IToken parentToken, ITokenLexicalParseData data)
			: base(startOffset, length, flags, parentToken, data)
		{
		}

		public override IToken Clone(int startOffset, int length)
		{
			return new PlainToken(startOffset, length, LexicalParseFlags, ParentToken, LexicalParseData);
		}

		public override bool IsComment { get { return false; } }
		public override bool IsDocumentEnd { get { return ID == 1; } }
		public override bool IsInvalid { get { return ID == 0; } }
		public override bool IsPairedEnd { get { return false; } }
		public override bool IsPairedStart { get { return false; } }
		public override bool IsWhitespace { get { return ID == 1; } }
		public override string Key { get { return ID.ToString(); } }
		public override int MatchingTokenID { get { return -1; } }
	}

	/// <summary>A cursor over the document's current tokens.</summary>
	public class TextStream
	{
		private readonly Document document;
		private readonly List<IToken> tokens;
		private int index, offset;

		internal TextStream(Document document, int offset)
		{
			this.document = document;
			tokens = document.Tokens;
			Offset = offset;
		}

		/// <summary>Setting it selects the token containing the offset.</summary>
		public int Offset
		{
			get { return offset; }
			set
			{
				offset = Math.Max(0, Math.Min(value, document.Length));
				index = Math.Max(0, document.TokenIndexAt(offset));
			}
		}

		public IToken Token
		{
			get { return index < tokens.Count ? tokens[index] : null; }
		}

		public string TokenText
		{
			get { return Token != null ? document.GetSubstring(Token.StartOffset, Token.Length) : null; }
		}

		public bool IsAtTokenStart
		{
			get { return Token != null && offset == Token.StartOffset; }
		}

		public void GoToCurrentTokenStart()
		{
			if (Token != null)
			{
				offset = Token.StartOffset;
			}
		}

		public bool GoToPreviousToken()
		{
			if (index == 0)
			{
				return false;
			}
			MoveTo(index - 1);
			return true;
		}

		/// <summary>Returns the current token and moves to the next one.</summary>
		public IToken ReadToken()
		{
			IToken token = Token;
			if (index + 1 < tokens.Count)
			{
				MoveTo(index + 1);
			}
			return token;
		}

		/// <summary>Moves to the previous token and returns it; null at the start.</summary>
		public IToken ReadTokenReverse()
		{
			return GoToPreviousToken() ? Token : null;
		}

		/// <summary>Skips the current token and then whitespace; false at the end of the document.</summary>
		public bool GoToNextNonWhitespaceToken()
		{
			int i = index + 1;
			while (i < tokens.Count && tokens[i].IsWhitespace)
			{
				i++;
			}
			if (i >= tokens.Count || tokens[i].IsDocumentEnd)
			{
				return false;
			}
			MoveTo(i);
			return true;
		}

		/// <summary>From an opening token forward to its partner, counting nesting.</summary>
		public bool GoToNextMatchingToken(IToken token)
		{
			return GoToMatchingToken(token, 1);
		}

		/// <summary>From a closing token back to its partner, counting nesting.</summary>
		public bool GoToPreviousMatchingToken(IToken token)
		{
			return GoToMatchingToken(token, -1);
		}

		private bool GoToMatchingToken(IToken token, int step)
		{
			int depth = 0;
			for (int i = index + step; i >= 0 && i < tokens.Count; i += step)
			{
				if (tokens[i].ID == token.ID)
				{
					depth++;
				}
				else if (tokens[i].ID == token.MatchingTokenID && depth-- == 0)
				{
					MoveTo(i);
					return true;
				}
			}
			return false;
		}

		private void MoveTo(int i)
		{
			index = i;
			offset = tokens[i].StartOffset;
		}
	}

	/// <summary>A token cursor by index, handed to the outlining callback.</summary>
	public class TokenStream
	{
		private readonly List<IToken> tokens;
		private int position;

		internal TokenStream(List<IToken> tokens)
		{
			this.tokens = tokens;
		}

		public int Position
		{
			get { return position; }
			set { position = Math.Max(0, Math.Min(value, tokens.Count - 1)); }
		}

		public IToken Peek()
		{
			return position < tokens.Count ? tokens[position] : null;
		}

		public IToken PeekReverse()
		{
			return position > 0 ? tokens[position - 1] : null;
		}

		/// <summary>Moves back one token and returns the token now current.</summary>
		public IToken ReadReverse()
		{
			if (position > 0)
			{
				position--;
			}
			return Peek();
		}

		/// <summary>Moves at least one token, then past whitespace; true if a non-whitespace token was reached.</summary>
		public bool FindNonWhitespace(bool forward)
		{
			int step = forward ? 1 : -1;
			int i = position + step;
			while (i >= 0 && i < tokens.Count && tokens[i].IsWhitespace)
			{
				i += step;
			}
			if (i < 0 || i >= tokens.Count)
			{
				position = forward ? tokens.Count - 1 : 0;
				return false;
			}
			position = i;
			return true;
		}
	}
}
