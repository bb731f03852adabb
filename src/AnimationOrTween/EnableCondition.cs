namespace AnimationOrTween
{
	/// <summary>
	/// Enable condition enumeration.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Unlike Direction this is unsigned; DoNothing is zero, the default value.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
