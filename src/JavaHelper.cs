using UnityEngine;

#if UNITY_ANDROID
public class JavaHelper

{
    /// <summary>
	/// 支付统计
	/// </summary>
	/// <param name="money">Money.</param>
	/// <param name="item">Item.</param>
	/// <param name="number">Number.</param>
	/// <param name="price">Price.</param>
	/// <param name="source">Source.</param>
    public static void Pay(double money, string item, int number, double price, int source)
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("pay", money, item, number, price, source);
			}
		}
	}
	/// <summary>
	/// 关卡统计
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="levelId">Level identifier.</param>
	public static void Level (int result, string levelId)
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("level", result, levelId);
			}
		}
	}
	/// <summary>
	/// 购买统计
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="count">Count.</param>
	/// <param name="unitPrice">Unit price.</param>
	public static void Buy(string itemName, int count, int unitPrice)
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("buy", itemName, count, unitPrice);
			}
		}
	}
	/// <summary>
	/// 使用统计
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="count">Count.</param>
	/// <param name="unitPrice">Unit price.</param>
	public static void Use(string itemName,  int count, int unitPrice)
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("use", itemName, count, unitPrice);
			}
		}
	}
}


#endif
