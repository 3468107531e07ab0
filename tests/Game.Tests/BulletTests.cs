/*
 * Tests bullets and the bullet pool without loading a scene. The constructor builds a bare fight
 * camera and an Effect object and sets the blood coefficient. Enemy and BulletPrefab make minimal
 * enemies and bullets, and each test steps the engine loop and the bullet manager's MyUpdate by
 * hand, then checks blood, alive flags and pool lists.
 */
using UnityEngine;
using Xunit;

public class BulletTests : GameTest
{
    public BulletTests()
    {
        GameObject camera = new GameObject("FightCamera");
        camera.tag = "FightCamera";
        camera.AddComponent<Camera>();
        new GameObject("Effect");
        TPCommonManager.s_bloodCoefficient = 1f;
    }

    /// <summary>
    /// Radius 50, with empty phase, limit and smoke arrays. The enemy is registered in
    /// s_enemyAliveList, which holds the enemies these tests expect bullets to meet.
    /// </summary>
    private static TPEnemyPlane Enemy(Vector3 at, int blood)
    {
        GameObject go = new GameObject("Enemy");
        go.tag = "Enemy";
        TPEnemyPlane enemy = go.AddComponent<TPEnemyPlane>();
        enemy.m_blood = blood;
        enemy.m_radiusForCollision = 50;
        enemy.m_phaseList = new TPBehaviourTreeNode[0];
        enemy.m_bloodLimitForPhase = new int[0];
        enemy.m_smokeObjs = new GameObject[0];
        go.transform.position = at;
        TPCommonManager.s_enemyAliveList.Add(enemy);
        return enemy;
    }

    private static GameObject BulletPrefab(bool isEnemy)
    {
        GameObject prefab = new GameObject("Bullet");
        TPBullet bullet = prefab.AddComponent<TPBullet>();
        bullet.m_isEnemy = isEnemy;
        bullet.m_attack = 10;
        bullet.m_speed = 300;
        return prefab;
    }

    [Fact]
    public void APlayerBulletFliesUpHitsTheEnemyInReachAndGoesBackToThePool()
    {
        TPCommonManager.s_playerWeaponAdd = 1000;
        TPEnemyPlane enemy = Enemy(new Vector3(0, 100, 0), 100);
        GameObject prefab = BulletPrefab(false);
        GameObject bullet = TPBulletManager.Instance.CreatBullet(prefab);
        bullet.transform.position = Vector3.zero;

        // At speed 300, each 0.1 s frame carries the bullet 30 toward the enemy at y 100 until it
        // is within the radius of 50. One hit of attack 10 then leaves 90 blood.
        EngineLoop.frameTime = 0.1f;
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Frame();
            TPBulletManager.Instance.MyUpdate();
        }
        // EngineLoop.frameTime is static and shared by every test, so it is put back.
        EngineLoop.frameTime = 1f / 30f;

        Assert.Equal(90, enemy.m_blood);
        Assert.False(bullet.GetComponent<TPBullet>().m_alive);
        // A released bullet is parked at x -10000.
        Assert.Equal(-10000f, bullet.transform.localPosition.x);
        Assert.Empty(m_errors);
    }

    [Fact]
    public void APlayerBulletPassesEnemyBulletsAndParkedEnemies()
    {
        // The first enemy, typed BULLET, sits right on the bullet, and the second is parked at x
        // -10000. Neither may lose blood, and the bullet stays alive.
        TPEnemyPlane enemyBullet = Enemy(new Vector3(0, 0, 0), 100);
        enemyBullet.m_planeType = E_PLANETYPE.BULLET;
        TPEnemyPlane parked = Enemy(new Vector3(-10000, 0, 0), 100);
        GameObject bullet = TPBulletManager.Instance.CreatBullet(BulletPrefab(false));
        bullet.transform.position = new Vector3(0, 0, 0);

        TPBulletManager.Instance.MyUpdate();

        Assert.Equal(100, enemyBullet.m_blood);
        Assert.Equal(100, parked.m_blood);
        Assert.True(bullet.GetComponent<TPBullet>().m_alive);
    }

    [Theory]
    [InlineData(true, 29f, 1)]
    [InlineData(true, 31f, 2)]
    [InlineData(false, 0f, 2)]
    public void OnlyAnEnemyBulletHitsThePlayerAndOnlyWithinThePlayersRadius(bool isEnemy, float distance, int bloodLeft)
    {
        // Player radius 30: an enemy bullet 29 away hits and takes blood from 2 to 1, one 31 away
        // misses, and a player bullet on the player does nothing. Speed 0 keeps the bullet where
        // it was put.
        TPPlayerPlane player = new GameObject("Player").AddComponent<TPPlayerPlane>();
        player.m_radiusForCollision = 30;
        player.m_matchTime = -1;
        player.m_blood = 2;
        GameObject bullet = TPBulletManager.Instance.CreatBullet(BulletPrefab(isEnemy));
        bullet.GetComponent<TPBullet>().m_attack = 1;
        bullet.GetComponent<TPBullet>().m_speed = 0;
        bullet.transform.position = new Vector3(distance, 0, 0);

        TPBulletManager.Instance.MyUpdate();

        Assert.Equal(bloodLeft, player.m_blood);
    }

    [Fact]
    public void AnEnemyBulletPastThePoolsCapLeavesTheAliveListWhenReleased()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Bullet/EnemyBullet");
        // Two more enemy bullets than m_bulletMax are made and all are released. The empty alive
        // list shows that the ones past the cap leave it too.
        GameObject[] bullets = new GameObject[TPBulletManager.Instance.m_bulletMax + 2];
        for (int i = 0; i < bullets.Length; i++)
            bullets[i] = TPBulletManager.Instance.CreatBullet(prefab);

        foreach (GameObject bullet in bullets)
            TPBulletManager.Instance.DestroyBullet(bullet, 1);

        Assert.Empty(TPCommonManager.s_enemyAliveList);
    }

    /// <summary>A weapon with no loop fires its three volleys, and again after it is turned off and on.</summary>
    [Fact]
    public void AWeaponWithoutALoopFiresOneBurstEachTimeItIsTurnedOn()
    {
        GameObject go = new GameObject("Weapon");
        // The object is inactive while the weapon is added and set, so the first SetActive(true)
        // is its first turning on. One second covers three volleys 0.1 s apart.
        go.SetActive(false);
        TPWeaponMotion weapon = go.AddComponent<TPWeaponMotion>();
        weapon.m_bulletPrefabs = BulletPrefab(false);
        weapon.m_attackMaxNumber = 3;
        weapon.m_attackIntervalTime = 0.1f;
        weapon.m_isActiveInfluence = true;

        go.SetActive(true);
        EngineLoop.Run(1);
        go.SetActive(false);
        go.SetActive(true);
        EngineLoop.Run(1);

        // Two bursts of m_attackMaxNumber 3 give 6 entries in the first pool's list.
        Assert.Equal(6, TPBulletManager.Instance.m_bulletPool[0].m_list.Count);
    }
}
