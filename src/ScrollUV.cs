/*
 * Scrolls this renderer's main texture offset every frame by elapsed time times the per-axis
 * speeds; Reset and SetOffSet let other code restart or move that offset.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(Renderer))]
public class ScrollUV : MonoBehaviour {

	private Material _material;
	public float scrollSpeed_X = 5f;
	public float scrollSpeed_Y = 0.5f;

    private Vector2 vector = Vector2.zero;

	IEnumerator Start() {
		// Reading renderer.material gives this object its own material instance, so other objects
		// sharing the material do not scroll.
		_material = renderer.material;
		while ( true ) {
			if(Application.isPlaying){
                vector.x += Time.deltaTime * scrollSpeed_X;
                vector.y += Time.deltaTime * scrollSpeed_Y;
                _material.mainTextureOffset = vector;
			}
			yield return 0; 
		}
	}

    //重置
    public void Reset()
    {
        vector = Vector2.zero;
    }
    /// <summary>
    /// 动态更新设置偏移量
    /// </summary>
    public Vector2 SetOffSet
    {
        get { return vector; }
        set { vector = value; }
    }
}
