namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tweens will be playing.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so negating one gives the other.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
