namespace Assets.ZenviRio.Scripts.GameLogic.Animate
{
	/// <summary>
	/// Clockwise is 0, so an unset direction turns clockwise.
	/// </summary>
	public enum E_Direction
	{
		/// <summary>
		/// 顺时针
		/// </summary>
		Clockwise = 0,

		/// <summary>
		/// 逆时针
		/// </summary>
		Anticlockwise=1,
	}
}
