/*
 * Drives a plane's weapon levels, each held in a child named LV1 to LVmax, plus LV(max+1) as a
 * timed overcharge. Start switches on the starting level's child; WeaponAddStrong and other
 * callers move the level through MyWeaponChange, which swaps children, and going past the maximum
 * triggers WeaponsOutbreak and timers that later swap back to LVmax. An optional repeating mode
 * also cycles through every child in turn. Firing belongs to the TPWeaponMotion components under
 * each child, which are stopped and restarted on swaps; Laser-type managers skip that restart on
 * ordinary swaps.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;


public class TPWeaponManager : MonoBehaviour
{
    public enum E_WeaponType:int
    { 
        Defult=0,
        Laser=1
    };
    public E_WeaponType m_weaponType;
    public bool m_isOpenSelfmotion = false;

    //初始武器等级
    public int m_initLevel = 1;
    //从武器初始等级开始自动变化第一个值
    public int m_changeStart = 1;
    //下一个武器幅度等级
    public int m_changeAdd = 1;
    //武器变化幅度时间
    public float m_changeTime = 4;
    //当前武器等级
    private int m_weaponNowLevel = 1;
    //武器最大等级
    public int m_maxLevel = 5;
    //武器等级自动变化下一个值
    private int m_changeEnd = 0;


    private bool m_isWeaponOutbreak = false;

    private Animation[] m_anm = null;
    private ParticleSystem[] m_psa = null;
    private tk2dTiledSprite[] m_tkts = null;
    private TPLaserBullet[] m_lb = null;

    void Awake() 
    {
        // Player weapons publish their overcharge level, one above m_maxLevel.
        if (this.name.StartsWith("Player")) 
        {
            //试验阶段
            TPCommonManager.s_weaponMaxLevel = m_maxLevel + 1;
        }
        //武器等级自动变化下一个值
        m_changeEnd = m_changeStart + 1;
    }

    void Start()
    {
        InitMyLevel();
    }
    //初始武器等级
    private void InitMyLevel()
    {
        // Boss stages and new players start at the maximum level; anyone else is clamped to it.
        if (TPCommonManager.s_isBossStyle == 1)
        {
           TPCommonManager.s_playerOfWeapon = m_maxLevel;
        }
        else if (TPCommonManager.s_isNewPlayer)
        {
            TPCommonManager.s_playerOfWeapon = m_maxLevel;
        }
        else if ((int)TPCommonManager.s_playerOfWeapon > m_maxLevel)
        {
            TPCommonManager.s_playerOfWeapon = m_maxLevel;
        }


        m_weaponNowLevel = TPCommonManager.s_playerOfWeapon;


        // Falls back to LV1 when the stored level has no child; with neither, the method returns
        // with no cycling or firing started.
        Transform weaponLevelObj= this.transform.FindChild("LV" + m_weaponNowLevel);
        if (weaponLevelObj==null)
        {
            weaponLevelObj = this.transform.FindChild("LV" + 1);
        }
        if (weaponLevelObj== null)
        {
            print("请注意你的武器前缀LV大写！");
            return;
        }

        weaponLevelObj.gameObject.SetActive(true);
        //是否开启自变武器模式
        if (m_isOpenSelfmotion)
        {
            // Cycling first fires after m_changeTime and repeats at the same interval.
            InvokeRepeating("SelfmotionChangeOpenfire", m_changeTime, m_changeTime);
        }
        if (m_weaponType== E_WeaponType.Laser)
        {
            // Laser children are only switched on here; their TPWeaponMotion components are not
            // restarted.
            return;
        }
        OpenWeapon(weaponLevelObj);
    }


    //开启武器自变模式
    private void SelfmotionChangeOpenfire()
    {
         // Steps LV(start) to LV(end), then advances both; with m_maxLevel 5 it walks LV1 to LV6,
         // then end passes 6 and wraps to 1, so the next step goes LV6 to LV1.
         Transform agoTransform = this.transform.FindChild("LV" + m_changeStart);
         Transform lastTransform=this.transform.FindChild("LV" + m_changeEnd);

         if (agoTransform==null || lastTransform==null)
         {
             // A missing child stops the cycle for good, since start and end are not advanced.
             return;
         }
         ChangeWeapon(agoTransform, lastTransform);
         m_weaponNowLevel = m_changeEnd;
         m_changeStart = m_changeEnd;
         //武器等级自动变化下一个值加
         m_changeEnd = m_changeEnd + 1;
        //跳出重新循环
        if (m_changeEnd> m_maxLevel+1)
        {
            m_changeEnd = 1;
        }

    }


   
    //武器等级增加
    public void WeaponAddStrong()
    {
        MyWeaponChange(1);
    }
    //武器替换
    public void ChangeWeapon(Transform agoTf,Transform lastTf)
    {
            // Default weapons stop the old child's motions before it is hidden and restart the new
            // child's after it is shown.
            if (m_weaponType == E_WeaponType.Defult)
            { 
                this.CloseWeapon(agoTf);
            }

            agoTf.gameObject.SetActive(false);
            lastTf.gameObject.SetActive(true);

            if (m_weaponType == E_WeaponType.Defult)
            {
                this.OpenWeapon(lastTf);
            }
    }
    /// <summary>
    /// 我的武器替换
    /// </summary>
    /// <param name="lastLevel">武器上个等级偏移值</param>
    /// <param name="intensifyTime">武器过等级冲刺时间</param>
    public void MyWeaponChange(int lastLevel, float intensifyTime = 6)
    {
        // lastLevel is an offset, so WeaponAddStrong's 1 moves e.g. level 3 to 4, turning LV3 off
        // and LV4 on below.
        m_weaponNowLevel = m_weaponNowLevel + lastLevel;

        if (m_weaponNowLevel > m_maxLevel)
        {
            // The passed duration is replaced: s_intensifyTime 5 gives 6, so a fresh overcharge
            // plays its end animation at 5 s and reverts at 6 s, while a renewed one uses 4 s and
            // 5 s.
            intensifyTime = TPCommonManager.s_intensifyTime + 1;
            m_weaponNowLevel = m_maxLevel;
            // Read before WeaponsOutbreak sets the flag, to tell a renewal from a fresh
            // overcharge.
            bool renewed = m_isWeaponOutbreak;
            //武器激变
            WeaponsOutbreak();

            //武器时间清除
            if (intensifyTime != 1)
            {
                if (renewed)
                {
                    intensifyTime--;
                }

                // Reached only when s_intensifyTime is not 0; cancelling first makes a renewal
                // replace the pending timers instead of stacking them.
                CancelInvoke("IntensifyTimeOut"); CancelInvoke("IntensifyEndAnn");
                Invoke("IntensifyEndAnn", intensifyTime - 1);
                Invoke("IntensifyTimeOut", intensifyTime);
            }
            TPCommonManager.s_playerOfWeapon = m_maxLevel;
            return;
        }
        // The level held is kept, so a later overcharge turns off the child that is on.
        TPCommonManager.s_playerOfWeapon = m_weaponNowLevel;

        //过度替换
        if (this.transform.FindChild("LV"+(m_weaponNowLevel- lastLevel))!=null && this.transform.FindChild("LV" + m_weaponNowLevel)!=null)
        {
            ChangeWeapon(this.transform.FindChild("LV" + (m_weaponNowLevel - lastLevel)), this.transform.FindChild("LV" + m_weaponNowLevel));  
        }
        else if (this.transform.FindChild("LV" + (m_weaponNowLevel - lastLevel)) == null)
        {
           print(string.Empty+ m_weaponNowLevel+"   "+lastLevel);
        }
        else 
        {
            // New child missing: falls back to LVmax, so the old child is still turned off.
            ChangeWeapon(this.transform.FindChild("LV" + (m_weaponNowLevel - lastLevel)), this.transform.FindChild("LV" + m_maxLevel));
        }

    }
    //武器使命
    private void WeaponsOutbreak()
    {
        // The stored level is the child still on, which is closed and hidden before LV(max+1) is
        // shown and fired.
        if ((int)TPCommonManager.s_playerOfWeapon > m_maxLevel)
        {
            TPCommonManager.s_playerOfWeapon = m_maxLevel;
        }
        CloseWeapon(this.transform.FindChild("LV" + TPCommonManager.s_playerOfWeapon));
        this.transform.FindChild("LV" + TPCommonManager.s_playerOfWeapon).gameObject.SetActive(false);
        this.transform.FindChild("LV" + (m_maxLevel + 1)).gameObject.SetActive(true);

        OpenWeapon(this.transform.FindChild("LV" + (m_maxLevel + 1)));

        //------------------动画------------------
        int num = (int)TPCommonManager.s_MySelectPlaneId - 100;

        if (!m_isWeaponOutbreak)
        {
            // Components under LV(max+1) are looked up once, inactive ones included, and reused by
            // later overcharges, the timeout and the end animation.
            if (m_anm == null && m_psa == null && m_tkts == null && m_lb == null)
            {
                m_anm = this.transform.FindChild("LV" + (m_maxLevel + 1)).GetComponentsInChildren<Animation>(true);
                m_psa = this.transform.FindChild("LV" + (m_maxLevel + 1)).GetComponentsInChildren<ParticleSystem>(true);
                m_tkts = this.transform.FindChild("LV" + (m_maxLevel + 1)).GetComponentsInChildren<tk2dTiledSprite>(true);
                m_lb = this.transform.FindChild("LV" + (m_maxLevel + 1)).GetComponentsInChildren<TPLaserBullet>(true);
            }

            foreach (Animation a in m_anm)
            {
                a.Stop();
                a.PlayQueued("start" + num + "Animation");
            }

            foreach (ParticleSystem p in m_psa) 
            {
                p.Play();
            }
            foreach (tk2dTiledSprite t in m_tkts)
            {
                t.dimensions = new Vector2(t.dimensions.x, 0);
            }
            foreach (TPLaserBullet containerBullet in m_lb)
            {
                // Laser bullets are revived and re-initialised, with their Top/Sprite child
                // hidden.
                containerBullet.m_alive = true;
                containerBullet.BulletInit();

                if (containerBullet.transform.Find("Top/Sprite"))
                {
                    containerBullet.transform.Find("Top/Sprite").gameObject.SetActive(false);
                }
            }
        }
        else if(m_anm!=null)
        {
            // During a renewal only animations still playing are restarted; particles, sprites and
            // lasers are left as they are.
            foreach (Animation a in m_anm)
            {
                if (a.isPlaying)
                {
                    a.Stop();
                    a.PlayQueued("start" + num + "Animation");
                }
            }
        }
        m_isWeaponOutbreak = true;
    }

    /// <summary>
    /// 等级冲刺结束的时间
    /// </summary>
    private void IntensifyTimeOut()
    {
        CancelInvoke("IntensifyTimeOut");
        // Swaps LV(max+1) back to LVmax, since the level was held at the maximum during the
        // overcharge.
        if (this.transform.FindChild("LV" + (m_weaponNowLevel + 1)) != null && this.transform.FindChild("LV" + (m_weaponNowLevel)) != null)
        {
            ChangeWeapon(this.transform.FindChild("LV" + (m_weaponNowLevel + 1)), this.transform.FindChild("LV" + (m_weaponNowLevel)));
        }
        else
        {
            print("武器等级越界！   " + m_weaponNowLevel);
        }
        m_isWeaponOutbreak = false;

        foreach (TPLaserBullet containerBullet in m_lb)
        {
            containerBullet.m_alive = false;
        }
    }
    //过等级动画
    private void IntensifyEndAnn()
    {
        // Plays end{num}Animation, which MyWeaponChange schedules one second before
        // IntensifyTimeOut.
        int num = (int)TPCommonManager.s_MySelectPlaneId - 100;

        foreach (Animation a in m_anm)
        {
            a.Play("end" + num + "Animation");
        }
    }



    //开火
    void OpenWeapon(Transform tf)
    {
        // Includes inactive children, and forces each motion to restart even if it is already
        // firing.
        TPWeaponMotion[] tpst = tf.GetComponentsInChildren<TPWeaponMotion>(true);
        foreach (TPWeaponMotion tp in tpst)
        {
            tp.ResetStartWeapon(true);
        }
    }
    //停火
    void CloseWeapon(Transform tf)
    {
        // Stops every motion under the child, inactive ones included, cancelling their pending
        // shots.
        TPWeaponMotion[] tpst = tf.GetComponentsInChildren<TPWeaponMotion>(true);
        foreach (TPWeaponMotion tp in tpst)
        {
            tp.CloseWeapon();
        }
    }
}
