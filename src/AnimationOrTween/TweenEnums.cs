namespace AnimationOrTween
{
	/// <summary>
	/// State that the object will change to.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction: -1 pairs with Reverse, 1 with Forward, 0 with Toggle.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Whether the object will be enabled before the tween begins.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
