public enum E_WrapMode
{
	/// <summary>
	/// Once is 0, the value of an unset field.
	/// </summary>
	Once = 0,
	Loop = 1, // 循环
	PingPong = 2, // 正反双向循环
}
