/*
 * Enemy plane type that adds only an empty per-frame Update to TPEnemyPlane.
 */
using UnityEngine;

public class TPEnemyPlaneBullet:TPEnemyPlane
{
	void Update()
	{
	}
}
