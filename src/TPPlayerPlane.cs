/*
 * Player-controlled plane: it registers itself in the TPCommonManager globals and follows a mouse
 * drag on desktop or a single-finger drag on mobile. It clamps its position to the screen and
 * checks distance-based collisions against every live enemy. Update calls OnMotion, which first
 * runs a one-second upward entry move after spawning, then collision checks and input. A hit must
 * pass several gates before it reaches the base damage path: the no-hit flag, the matched or
 * invincible flags, a grace period after Awake, and a survival-bonus event. Death removes a life,
 * resets the weapon level and raises eventDeathForPlayer.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TPPlayerPlane : TPPlane
{

    public GameObject m_showPet;

    public delegate void DelegateDeathForPlayer();
    // 当玩家被击中死亡时。
    public static event DelegateDeathForPlayer eventDeathForPlayer;
    /// <summary>
    /// Handlers return a bonus; any nonzero result makes OnHittedByPlane absorb the hit. With
    /// several subscribers, only the last handler's return value is seen.
    /// </summary>
    public delegate int DelegateBonusToSurviveForPlayer();
    public static event DelegateBonusToSurviveForPlayer eventBonusToSurviveForPlayer;

    /// <summary>
    /// 玩家能够移动的坐标范围
    /// </summary>
    public float m_leftConfine = -270;
    public float m_rightConfine = 270;
    public float m_upConfine = 450;
    public float m_downConfine = -450;
    /// <summary>
    /// The number of seconds after Awake, measured from m_now, during which hits are ignored.
    /// </summary>
    public float m_matchTime = 3;
    public static TPPlayerPlane playerPlane;
    

    private bool m_isPlayingInPC;
    private Vector3 m_distancePos;
    private Vector3 m_inputPos;
    private Transform m_tf;
    private Camera m_fightCamera;
    /// <summary>
    /// Set in Awake; it starts both the entry move and the hit grace period.
    /// </summary>
    private float m_now;
    /// <summary>
    /// The entry move lasts this many seconds at m_speedForCreate: 1 s at 200 units/s lifts the
    /// plane about 200 units.
    /// </summary>
    private float m_lastTime = 1;
    private float m_speedForCreate = 200;
    /// <summary>
    /// The offset above the plane where the score text appears.
    /// </summary>
    private Vector3 m_baseV = new Vector3(0, 50, 0);
    private Transform m_anchor1 = null;
    private Transform m_anchor2 = null;
    public bool m_isMatchedByTrudge;
    
    void Awake()
    {
        // Clears any invincibility left over from a previous plane before this one registers as
        // the global player.
        TPCommonManager.s_isPlayerInvincible = false;
        playerPlane = this;
        TPCommonManager.s_playerCs = this;
        m_tf = this.transform;
        m_now = Time.time;
    }

    void Start()
    {
        SetPlatformPc();
        TPCommonManager.s_Player = this.transform;
        TPCommonManager.s_radiusForCollisionForPlayer = m_radiusForCollision;
        m_fightCamera = TPCommonManager.m_FightCamera;
        // CancelPretect switches off the "Hudun" child after 3 seconds.
        Invoke("CancelPretect", 3f);
        m_isMatchedByTrudge = false;
        m_anchor1 = this.transform.Find("anchor1");
        m_anchor2 = this.transform.Find("anchor2");
        // Expects a child named PlayerProtect; its GameObject is kept for OpenProtected.
        m_protectObj = this.transform.Find("PlayerProtect").gameObject;
    }

    public void ShowScore(int score, float num)
    {
        GameObject obj = TPPropManager.GetInstances().GetPropGO();
        if (obj != null)
        {
            obj.transform.position = m_tf.position + m_baseV;
            // The pooled object must carry a tk2dTextMesh.
            obj.GetComponent<tk2dTextMesh>().text = "+ " + score;
            // num multiplies the current scale: 1.5 makes the text half again as large.
            obj.transform.localScale *= num;
        }
    }

    public void OpenProtected()
    {
        if (m_protectObj != null)
        {
            m_protectObj.SetActive(true);
        }
    }
    private GameObject m_protectObj = null;

    public void OpenPet()
    {
        if (TPCommonManager.s_isNewPlayer)
        {
            m_anchor1.gameObject.SetActive(true);
            m_anchor2.gameObject.SetActive(true);
            if (m_showPet != null)
            {
                GameObject obj = GameObject.Instantiate(m_showPet) as GameObject;
                Vector3 s = obj.transform.localScale;
                Vector3 v = m_tf.position;
                v.z = 300;
                obj.transform.parent = m_tf;
                obj.transform.position = v;
                // The local scale is read before parenting and written back after, because
                // assigning transform.parent keeps world scale and would change the local scale.
                obj.transform.localScale = s;
            }
        }
    }

    private void CancelPretect()
    {
        CancelInvoke("CancelPretect");
        if (transform.FindChild("Hudun") != null)
        {
            transform.FindChild("Hudun").gameObject.SetActive(false);
        }
    }

    private void SetPlatformPc()
    {
        // Only Android and iPhone use touch; every other platform, the editor included, uses the
        // mouse.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                m_isPlayingInPC = false;
                break;
            default:
                m_isPlayingInPC = true;
                break;
        }
    }

	private void CatchTouchEvent()
    {

        //不是单点触摸
        if (Input.touchCount != 1)
        {
            // No touch, or more than one, leaves the plane where it is.
            return;
        }

        Touch finger0 = Input.GetTouch(0);
        Vector3 nowPos = m_fightCamera.ScreenToWorldPoint(finger0.position);

        //触摸开始
        if (finger0.phase == TouchPhase.Began)
        {
            m_inputPos = nowPos;
            // The offset between plane and finger is kept, so the plane moves with the finger
            // instead of snapping under it.
            m_distancePos = new Vector3(
                m_tf.position.x - m_inputPos.x,
                m_tf.position.y - m_inputPos.y, 0
            );
        }

        //触摸移动
        else if (finger0.phase == TouchPhase.Moved)
        {
			// A jump of 100 or more world units since the last position only re-anchors the offset
			// and does not move the plane.
			if ( Vector2.Distance(nowPos, m_inputPos) >= 100 ) {
                m_inputPos = nowPos;
                m_distancePos = new Vector3(
                    m_tf.position.x - m_inputPos.x,
                    m_tf.position.y - m_inputPos.y, 0
                );
                
                return;
            }

            m_inputPos = nowPos;
            // The plane keeps its own z, so dragging never changes its depth.
            m_tf.position = new Vector3(m_distancePos.x + m_inputPos.x, m_distancePos.y + m_inputPos.y, m_tf.position.z);

            // 检查飞机移动范围
            PlaneMoveRange();
		}
    }

    private void CatchMouseEvent()
    {
        // Pressing the button only records the offset; while it is held, later frames move the
        // plane.
        if (Input.GetMouseButtonDown(0))
        {
            m_inputPos = m_fightCamera.ScreenToWorldPoint(Input.mousePosition);
            m_distancePos = new Vector3(
                    m_tf.position.x - m_inputPos.x,
                    m_tf.position.y - m_inputPos.y, 0
                );
            
            return;
        }

        if (Input.GetMouseButton(0))
        {
            m_inputPos = m_fightCamera.ScreenToWorldPoint(Input.mousePosition);
            m_tf.position = new Vector3(m_distancePos.x + m_inputPos.x,
                    m_distancePos.y + m_inputPos.y, m_tf.position.z);
            // 检查飞机移动范围
            PlaneMoveRange();
        }
    }

    private void PlaneMoveRange()
    {
        float minY = 0;
        float maxY = 0;

        // The bounds are recomputed on each call. A width of 640 at scale 1 gives x in [-320,
        // 320]. On a 1080×1920 screen, y is then clamped to about [-568.9, 568.9].
        m_leftConfine = -TPCommonManager.s_MyStandardWidth * TPCommonManager.s_bgScale / 2;
        m_rightConfine = TPCommonManager.s_MyStandardWidth * TPCommonManager.s_bgScale / 2;
        maxY = m_rightConfine * (Screen.height / (float)Screen.width);
        minY = -m_rightConfine * (Screen.height / (float)Screen.width);
        //左
        if (m_tf.localPosition.x < m_leftConfine)
        {
            m_tf.localPosition = new Vector3(m_leftConfine, m_tf.localPosition.y, m_tf.localPosition.z);
        }

        //右
        if (m_tf.localPosition.x > m_rightConfine)
        {
            m_tf.localPosition = new Vector3(m_rightConfine, m_tf.localPosition.y, m_tf.localPosition.z);
        }

        //下
        if (m_tf.localPosition.y < minY)
        {
            m_tf.localPosition = new Vector3(m_tf.localPosition.x, minY, m_tf.localPosition.z);
        }

        //上
        if (m_tf.localPosition.y > maxY)
        {
            m_tf.localPosition = new Vector3(m_tf.localPosition.x, maxY, m_tf.localPosition.z);
        }
    }

    protected override void OnMotion()
    {

        if (!Application.isPlaying)
        {
            return;
        }

        // While paused or after the game ends, there are no collision checks and no input.
        if (TPCommonManager.s_isParse)
        {
            return;
        }

        if (TPCommonManager.s_isEnd)
        {
            return;
        }

        // During the entry move, collisions and input are skipped.
        if (TPCommonManager.s_isJustBeCreatedOfPlayer)
        {
            OnMoveForCreate();
            return;
        }

		//敌机是否碰白机
		PlayerIsByEnemyCollder();

		// 画面タッチ
		if( m_isPlayingInPC )
		{
			CatchMouseEvent();
		}
		else
		{
			CatchTouchEvent();
		}
	}

    private void Update()
    {
        if (m_planeType == E_PLANETYPE.BULLET) return;
        // Motion is skipped while time is frozen.
        if (Time.timeScale == 0)
        {
            return;
        }
        OnMotion();

    }


    private void OnMoveForCreate()
    {

        // At 0.5 s after Awake the plane is still rising; after 1 s the global flag is cleared and
        // normal control starts.
        if (Time.time - m_now < m_lastTime)
        {
            m_tf.position += new Vector3(0, m_speedForCreate * Time.deltaTime, 0);
        }
        else
        {
            TPCommonManager.s_isJustBeCreatedOfPlayer = false;
        }

    }

    public void OnMatchedPlayer(bool flag)
    {
        // While true, every hit is ignored.
        m_isMatchedByTrudge = flag;
    }

    /// <summary>
    /// 当飞机被击中时
    /// </summary>
    /// <param name="attack"></param>
    public override void OnHittedByPlane(int attack)
    {
        //无敌外挂
        if (TPCommonManager.s_isPlayerNoHit) {
            return;
        }
        //途中参加in game fixed 抽奖up
        //同样使用道具，玩家明明“吃”到道具，却被撞死了。
        //游戏设计问题 抽中护盾不会被撞死i
        if (m_isMatchedByTrudge || TPCommonManager.s_isPlayerInvincible) {
            return;
        }
        //无敌
        if (Time.time - m_now > m_matchTime)
        {
            int rewardSur= 0;
            if (eventBonusToSurviveForPlayer != null)
            {
                rewardSur = eventBonusToSurviveForPlayer();
            }
            // Only a zero result lets damage through; with no subscribers the value stays 0.
            if (rewardSur==0) {
                // BeHitted repeats the same gates before calling the base path.
                BeHitted(attack);
            }
        }
    }

    private void BeHitted(int attack) {
        //无敌外挂
        if (TPCommonManager.s_isPlayerNoHit) {
            return;
        }
        //既然护盾抽中了无敌buff，就不会被撞死
        if (m_isMatchedByTrudge || TPCommonManager.s_isPlayerInvincible) {
            return;
        }
        //无敌
        if (Time.time - m_now > m_matchTime)
        {
            // The base path runs OnBeHitted, which calls this class's OnDeath once blood reaches
            // zero.
            base.OnHittedByPlane(attack);
        }
    }

    /// <summary>
    /// Undoes doWeakState: it clears the flag and restores 0.05 to each of the three multipliers.
    /// </summary>
    private void resetWeakState() {
        TPCommonManager.s_weakState = false;
        TPCommonManager.s_goldAddition += 0.05f;
        TPCommonManager.s_scoreAddition += 0.05f;
        TPCommonManager.s_firePowerAddition += 0.05f;
    }

    private void doWeakState(TPSkillManager smanager) {
        // Only a passive wing-plane skill with ProtectPer30s applies; the s_weakState check keeps
        // the 0.05 penalty from stacking until resetWeakState runs 30 s later.
        if (smanager.skillReceptor == SkillReceptor.WingPlane && 
            smanager.skillType == SkillType.Passive &&
            smanager.specialSWingPlane == SpecialSkillOfWingPlane.ProtectPer30s &&
            !TPCommonManager.s_weakState
        ) {
            TPCommonManager.s_weakState = true;
            TPCommonManager.s_goldAddition -= 0.05f;
            TPCommonManager.s_scoreAddition -= 0.05f;
            TPCommonManager.s_firePowerAddition -= 0.05f;
            Invoke("resetWeakState", 30f);
        }
    }

    public override void OnDeath()
    {
        if (m_isDead)
        {
            return;
        }
        // Set before base.OnDeath, so any repeated call returns at once.
        m_isDead = true;

        base.OnDeath();
        if (TPCommonManager.s_audioManager != null)
            TPCommonManager.s_audioManager.PlayingMiddleEnemyExplode();
        TPUIManager.Shake();
        // One life is removed and the weapon level goes back to 1.
        TPCommonManager.s_ZenviRioManager.ReduceLive();
        TPCommonManager.s_playerOfWeapon =1;
        // 当玩家被击中死亡时。
        if (eventDeathForPlayer != null)
        {
            eventDeathForPlayer();
        }
    }

    /// <summary>
    /// 玩家的碰撞检测还搁浅的
    /// </summary>
    private void PlayerIsByEnemyCollder()
    {

        if (TPCommonManager.s_enemyAliveList == null)
        {
            return;
        }
        for (int i = 0; i < TPCommonManager.s_enemyAliveList.Count; i++)
        {
            if (TPCommonManager.s_enemyAliveList[i] == null)
            {
                continue;
            }

            // Enemies at z of 1000 or more are skipped, as are those at x of exactly ±10000.
            if (TPCommonManager.s_enemyAliveList[i].transform.position.z >= 1000)
            {
                continue;
            }
            if (Mathf.Abs(TPCommonManager.s_enemyAliveList[i].transform.localPosition.x) == 10000)
            {
                continue;
            }
            // An enemy with width and height uses half its smaller side as its radius: a 100×60
            // enemy and a player radius of 200 collide within 230 units. Other enemies use their
            // own m_radiusForCollision.
            if (TPCommonManager.s_enemyAliveList[i].m_width != 0 && TPCommonManager.s_enemyAliveList[i].m_height != 0)
            {

                if (Vector2.Distance(transform.position, TPCommonManager.s_enemyAliveList[i].transform.position) <
                    (Mathf.Min(TPCommonManager.s_enemyAliveList[i].m_width, TPCommonManager.s_enemyAliveList[i].m_height) / 2 + m_radiusForCollision))
                {
                    // The damage is the enemy's attack plus 1000; with the default blood of 1, any
                    // collision that passes the gates kills.
                    OnHittedByPlane(TPCommonManager.s_enemyAliveList[i].m_attack + 1000);
                }
            }
            else
            {
                if (Vector2.Distance(transform.position, TPCommonManager.s_enemyAliveList[i].transform.position) <
                    (TPCommonManager.s_enemyAliveList[i].m_radiusForCollision + m_radiusForCollision))
                {
                    OnHittedByPlane(TPCommonManager.s_enemyAliveList[i].m_attack + 1000);
                }
            }
        }
    }

    public void ClosePlayerWeapon()
    {
        // Every TPWeaponMotion under the player is closed.
        TPWeaponMotion[] weaponCs = this.gameObject.GetComponentsInChildren<TPWeaponMotion>();
        foreach (TPWeaponMotion each in weaponCs)
        {
            each.CloseWeapon(true);
        }

        Transform tr1 = null, tr2 = null;
        if (m_anchor1.childCount != 0)
            tr1 = m_anchor1.GetChild(0);
        if (m_anchor2.childCount != 0)
            tr2 = m_anchor2.GetChild(0);
        // Hides LV1 up to LV s_weaponMaxLevel on the plane and on the first child of each anchor;
        // each of them is expected to have a child with every such name.
        for (int i = 1; i <= TPCommonManager.s_weaponMaxLevel; i++)
        {
            transform.Find("LV" + i).gameObject.SetActive(false);
            if(tr1)
                tr1.Find("LV" + i).gameObject.SetActive(false);
            if (tr2)
                tr2.Find("LV" + i).gameObject.SetActive(false);
        }
    }
}
