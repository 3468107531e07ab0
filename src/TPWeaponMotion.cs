/*
 * Fires one weapon mount on a timer chain built from Invoke. LoadingBullet starts a burst,
 * optionally showing a preposition object first; CreateBullet fires one volley of
 * m_setBulletNumber bullets and schedules the next after m_attackIntervalTime until
 * m_attackMaxNumber volleys are out, then schedules the next burst so bursts repeat every
 * m_setLoopIntervalTime. Bullets come from TPBulletManager or, for gold prefabs, TPPropManager,
 * and are laid out in a row or a fan. CloseWeapon cancels both timers; StartWeapon,
 * ResetStartWeapon and ManagerWeapon reopen it, and m_isCloseWeapon gates every step.
 */
using UnityEngine;

public class TPWeaponMotion : MonoBehaviour
{
    /// <summary>
    /// 武器类型设置
    /// </summary>
      //子弹多方向发射方式
    public enum E_BulltType:int
    { 
      Landscape=0,
      Sector=1
    };

    public GameObject m_bulletPrefabs;
    public float m_beganWaitingTime = 0;//未开火时等待时间    
    public GameObject m_prepositionObj = null;//预制物
    public float m_prepositionMotionTime = 0;//预制物消失时间
    public float m_attackIntervalTime = 0;//连续攻击间隔时间
    /// <summary>
    /// Volleys fired in the current burst; reset to 0 when the burst ends or the weapon closes.
    /// </summary>
    private int m_attackNumber = 0;//当前发射子弹数
    public int m_attackMaxNumber = 1;//发射最大子弹数
    public int m_setBulletNumber = 1;//单次发射多少颗子弹
    /// <summary>
    /// Fan step, set in Start from m_setRange and m_setBulletNumber.
    /// </summary>
    private float m_bulletAngle = 0;//多子弹每一发的夹角
    public float m_bulletSeparationDistance=10;//单次子弹之间的距离
    public float m_setRange = 0; //作用范围
    public float m_setAngle = 0;//作用跟初始角度。
    /// <summary>
    /// Whole-degree jitter; one value is drawn per volley and shared by all its bullets.
    /// </summary>
    public int m_randomOffsetAngle = 0;
    public float m_setLoopIntervalTime = 0;//连续攻击循环间隔时间
    public E_BulltType m_manyBulletType;//多方向发射方式;
    /// <summary>
    /// Starts true, so an opening call is needed before anything fires.
    /// </summary>
    private bool m_isCloseWeapon = true;//武器是否关闭
    /// <summary>
    /// Set by CloseWeapon(true); keeps Start from auto-opening a weapon closed that way first.
    /// </summary>
    private bool m_isConstraintClose = false;
    public int m_planeType;//飞机类型
    public bool m_isLoadOpenFire = true;    //是否加载开火特效
    public bool m_isOpenAudio = true;   //开启武器声音
    public bool m_isWeaponStartOpen = true;    //默认武器打开
    public Transform m_rotationParent = null;//旋转参照物体

    public bool m_isActiveInfluence = false; //影响

    private Transform m_bulletGameObjectTf;
    private GameObject m_openFire = null;

    void Start()
    {  

        // A full 360° circle divides by the count so the last bullet does not overlap the first,
        // e.g. 4 bullets give 90°; any other range divides by count-1 so both edges get a bullet,
        // e.g. 60° with 3 gives 30°.
        if (m_setRange != 0 && m_setBulletNumber>1)
        {
            if (m_setRange==360)
            {
                m_bulletAngle = m_setRange / m_setBulletNumber;
            }
            else
            {
                m_bulletAngle = m_setRange / (m_setBulletNumber-1);
            }
        }
 
        // Reuses a scene object named Bullet, creating an empty one if none exists.
        GameObject containerObj = GameObject.Find("Bullet");
        if (containerObj != null)
        {
            m_bulletGameObjectTf = containerObj.transform;
        }
        else
        {
            m_bulletGameObjectTf = new GameObject().transform;
            m_bulletGameObjectTf.name = "Bullet";
        }

        if (m_isWeaponStartOpen && !m_isConstraintClose)
        {
            ResetStartWeapon();
        }
    }


    //加载
    private void LoadingBullet()
    {

        // Cancelling first keeps at most one pending burst start; the guard makes a call that
        // lands while inactive or closed fire nothing.
        CancelInvoke("LoadingBullet");
        if (!gameObject.activeInHierarchy || m_isCloseWeapon)
        {
             return;
        }
        //发射子弹
        if (m_prepositionObj == null)
        {
            CreateBullet();
        }
        //发射预制物品并播放动画
        else 
        {
            m_prepositionObj.SetActive(true);
          
            // The preposition object is shown only before a burst's first volley; CreateBullet
            // hides it again.
            Invoke("CreateBullet", m_prepositionMotionTime);
        }
    }
    //创建子弹
    void CreateBullet()
    {
        if (!gameObject.activeInHierarchy || m_isCloseWeapon)
        {
            return;
        }
        if (m_prepositionObj != null)
        {
            m_prepositionObj.SetActive(false);
        }
        // Drops any other pending volley so only the chain from this call goes on.
        CancelInvoke("CreateBullet");

        if (m_bulletPrefabs == null) return;

        // Integer Random.Range excludes the upper bound, so an offset of 5 gives -5 to 4.
        int offsetAngle= Random.Range(-m_randomOffsetAngle, m_randomOffsetAngle);
        for (int i = 0; i < m_setBulletNumber; i++)
        {
            // Gold prefabs are props placed at the weapon with no rotation, row or fan layout.
            if (m_bulletPrefabs.name.StartsWith("gold"))
            {
                GameObject go = TPPropManager.GetInstances().GetPropGO(m_bulletPrefabs);
                if (go != null)
                {
                    go.transform.position = this.gameObject.transform.position;
                }
            }
            else
            {
                GameObject bullet;
                TPBullet tpBullet = m_bulletPrefabs.GetComponent<TPBullet>();
                // Laser and non-TPBullet prefabs pass true, true; other TPBullet prefabs pass
                // false, true.
                if (tpBullet != null)
                {
                    if (m_bulletPrefabs.GetComponent<TPLaserBullet>() != null) 
                    {
                        bullet = TPBulletManager.Instance.CreatBullet(m_bulletPrefabs, true, true); //加载激光
                    }
                    else
                    {
                        bullet = TPBulletManager.Instance.CreatBullet(m_bulletPrefabs, false, true);    //含追踪
                    }

                }
                else
                {
                    bullet = TPBulletManager.Instance.CreatBullet(m_bulletPrefabs, true, true); //其他子弹
                }

                if (bullet == null)
                {
                    Debug.Log("子弹初始化失败");
                    // Returns before the volley count and rescheduling below, so this call
                    // schedules no further shots.
                    return;
                }

                //记录子弹的Z坐标轴和大小
                float positionZ = bullet.transform.localPosition.z;
                Vector3 localScale = bullet.transform.localScale;

                bullet.transform.localEulerAngles = Vector3.zero;

                // Bullets without TPBullet only get the weapon's position, with zero rotation and
                // no name or layout.
                if (tpBullet == null) //对象池含父对象有BUG 暂时处理先放在body底下
                {                   
                    bullet.transform.position = this.transform.position;
                }
                else//正常子弹
                {
                    //设置父对象 
                    TPBullet tb = bullet.GetComponent<TPBullet>();  //子弹相关属性脚本
                    if (tpBullet.m_isTrackingObject)
                    {
                        // Plane type 0 marks the player's weapon: bullets are named Player_ and
                        // given the Player parent type; others become Enemy_.
                        if (m_planeType == 0)
                        {
                            bullet.name = "Player_";
                            if(tb != null)
                                tb.m_bulletParent = TPBullet.E_BulletSetParentType.Player;
                        }
                        else
                            bullet.name = "Enemy_";
                    } 
                    else
                    {
                        if (m_planeType == 0)
                        {
                            bullet.name = "Player_";
                            if (tb != null)
                                tb.m_bulletParent = TPBullet.E_BulletSetParentType.Player;
                        }
                        else
                            bullet.name = "Enemy_";
                    }
                    // With no rotation parent assigned, the weapon's parent is stored and used
                    // from then on.
                    if (!m_rotationParent)
                    {
                        m_rotationParent = this.transform.parent;
                    }
                    if (tb.m_bulletType== TPBullet.E_BulletType.Laser)
                    {
                        // Laser bullets are reparented to the weapon so they move with it.
                        bullet.transform.parent = this.transform; //激光子弹父对象为武器
                    }

                    //多发射子弹排序定位
                    if (m_manyBulletType == E_BulltType.Landscape)
                    {
                        // Odd counts centre on the weapon: 3 bullets 10 apart sit at x-10, x and
                        // x+10.
                        if ((m_setBulletNumber) % 2 == 1)  //对称点上
                        {
                            bullet.transform.position = new Vector3(this.transform.position.x - ((m_setBulletNumber - 1) / 2.0f - i) * m_bulletSeparationDistance, this.transform.position.y, this.transform.position.z);
                        }
                        else  //不对称点上
                        {
                            // Even counts straddle it: 2 bullets 10 apart sit at x-5 and x+5; n/2
                            // is exact for even n.
                            bullet.transform.position = new Vector3(this.transform.position.x - (m_setBulletNumber / 2 - i - 0.5f) * m_bulletSeparationDistance, this.transform.position.y, this.transform.position.z);
                        }
                    }
                    else if (m_manyBulletType == E_BulltType.Sector)
                    {
                        bullet.transform.position = this.transform.position;
                    }
                    bullet.transform.localPosition = new Vector3(bullet.transform.localPosition.x, bullet.transform.localPosition.y, positionZ); //还原Z轴
                    bullet.transform.localScale = localScale;   //还原大小


                    //多方向发射
                    if (m_manyBulletType == E_BulltType.Landscape)
                    {
                        // Row bullets all share one heading: base angle, the weapon's and rotation
                        // parent's Z, and the jitter.
                        if (m_rotationParent != null)
                            bullet.transform.Rotate(new Vector3(0.0f, 0.0f, m_setAngle + this.transform.localEulerAngles.z + m_rotationParent.localEulerAngles.z+ offsetAngle));
                        else
                            bullet.transform.Rotate(new Vector3(0.0f, 0.0f, m_setAngle + this.transform.localEulerAngles.z + offsetAngle));
                    }
                    else if (m_manyBulletType == E_BulltType.Sector)
                    {
                        // Fan bullets start at +range/2 and step by m_bulletAngle. For
                        // example, a 60° range with 3 bullets gives +30, 0 and -30.
                        if (m_rotationParent != null)
                            bullet.transform.Rotate(new Vector3(0.0f, 0.0f, m_setAngle + this.transform.localEulerAngles.z + m_rotationParent.localEulerAngles.z + (m_setRange / 2.0f) - m_bulletAngle * i+ offsetAngle));
                        else
                            bullet.transform.Rotate(new Vector3(0.0f, 0.0f, m_setAngle + this.transform.localEulerAngles.z +( m_setRange / 2.0f) - m_bulletAngle * i+ offsetAngle));
                    }
                }
            }
        }
         // Counts volleys, not bullets.
         m_attackNumber++;
        //攻击
        if (!gameObject.activeInHierarchy || m_isCloseWeapon)
        {
            return;
        }
        if (m_attackNumber == m_attackMaxNumber)
        {
            m_attackNumber = 0;
            if (m_setLoopIntervalTime != 0)
            {
                // Subtracting the in-burst gaps and preposition delay makes bursts start
                // m_setLoopIntervalTime apart: loop 2, 3 volleys 0.3 apart and a 0.2 preposition
                // give 2 - 0.6 - 0.2 = 1.2 s of rest. With a zero loop time the weapon stops after
                // one burst.
                Invoke("LoadingBullet", m_setLoopIntervalTime - ((m_attackMaxNumber - 1) * (m_attackIntervalTime)) - m_prepositionMotionTime);
            }
        }
        else
        {
            //多次攻击
            if (m_attackIntervalTime != 0 && m_attackMaxNumber > 1)
            {
                // With a zero interval no next volley is scheduled and the burst stops here.
                Invoke("CreateBullet", m_attackIntervalTime);
            }
        }
    }


    /// <summary>
    /// 关闭武器
    /// </summary>
    public void CloseWeapon(bool isConstraint=false)
    {
        // A forced close is remembered so Start will not auto-open the weapon if this ran first; a
        // later plain close clears it.
        m_isConstraintClose = isConstraint;
        m_isCloseWeapon = true;
        CancelInvoke("LoadingBullet");
        CancelInvoke("CreateBullet");
        if (m_openFire!=null)
        {
            m_openFire.SetActive(false);
        }
        // Resetting the count makes the next opening begin a fresh burst.
        m_attackNumber = 0;
    }

    public void ManagerWeapon(E_StartWeaponType type)
    { 
        // Other type values are ignored.
        if (type== E_StartWeaponType.Reset)
        {
            ResetStartWeapon();
        }
        else if (type== E_StartWeaponType.OpenFire)
        {
            StartWeapon();
        }
        else if (type== E_StartWeaponType.Close)
        { 
            CloseWeapon();
        }
    }
    /// <summary>
    /// 开启武器
    /// </summary>
    public void StartWeapon()
    {
            // Already open: does nothing, so repeated calls cannot start a second chain.
            if (!m_isCloseWeapon)
            {
                return;
            }

        //开火效果
        if (m_openFire != null)
        {
            m_openFire.SetActive(true);
        }
        else if (m_planeType == 0 && m_openFire == null && m_isLoadOpenFire)
        {
            LoadingOpenFireEffect();
        }

        m_isCloseWeapon = false;
        // Fires at once, ignoring m_beganWaitingTime, unlike ResetStartWeapon.
        LoadingBullet();

    }
    /// <summary>
    /// 重启动武器 用于Boss武器切换
    /// </summary>
    public void ResetStartWeapon(bool isConstraint=false)
    {
        // isConstraint true skips the already-open check so a running weapon restarts; leftover
        // CreateBullet timers are dropped when the next CreateBullet runs.
        if (!isConstraint)
        {
            if (!m_isCloseWeapon)
            {
                return;
            }
        }

        //开火效果
        if (m_openFire != null)
        {
            m_openFire.SetActive(true);
        }
        else if (m_planeType == 0 && m_openFire == null && m_isLoadOpenFire)
        {
            LoadingOpenFireEffect();
        }

        m_isCloseWeapon = false;
        // Delays the first burst by m_beganWaitingTime seconds; zero fires immediately.
        if (m_beganWaitingTime != 0)
        {
            Invoke("LoadingBullet", m_beganWaitingTime);
        }
        else
        { 
            LoadingBullet();
        }
    }
    //加载开火效果
    void LoadingOpenFireEffect()
    {
    }

    void OnEnable()
    {
        if (!m_isActiveInfluence)
        {
            return;
        }
        // Marked closed first so ResetStartWeapon's open check passes and each enable restarts the
        // chain, including its initial wait.
        m_isCloseWeapon = true;
        ResetStartWeapon();
    }

    void OnDisable()
    {
        if (!m_isActiveInfluence)
        {
            return;
        }
        // Stops coroutines only; Invoke timers are left to the activeInHierarchy guards.
        StopAllCoroutines();
    }
}
