namespace CaltaZa.hlsl {
	/// <summary>Token IDs with a special meaning; None is no token at all.</summary>
	internal enum TokenTag {
		None = -1,
		Invalid = HlslTokenID.Invalid,
		DocumentEnd = HlslTokenID.DocumentEnd
	}
}
