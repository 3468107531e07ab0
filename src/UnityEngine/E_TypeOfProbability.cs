/*
 * Declared inside the UnityEngine namespace. SIMPLE is zero and COMPLEX is one.
 */
namespace UnityEngine
{
	public enum E_TypeOfProbability
	{
		SIMPLE,
		COMPLEX,
	}
}
