/*
 * A behaviour tree node that, on its first run while active, spawns the warning prefab under the
 * fight camera and switches the music to BossBg. For BOSS and PLAYER, it also moves a UI panel to
 * m_posForShow and keeps it there until m_lastTime seconds after Init, then restores it and
 * succeeds. WARNING succeeds at once.
 */
using System;
using UnityEngine;

//作用用于显示boss和player两个人出现
public class TPShowAnimationBehaviour : TPBehaviourTreeNode
{
    public enum E_SHOW
    {
        BOSS,
        PLAYER,
        WARNING
    }
    public E_SHOW m_showObject;
    public Vector3 m_posForShow;

    private Transform m_show;
    private Vector3 m_initPosForShow;

    public float m_lastTime = 2;
    private float m_now;
    private bool m_flag;
    public override void Init()
    {
        base.Init();
        // The panel's resting position is captured before any Execute moves it, so OnInitPos can
        // put it back.
        OnShow();
        // The display timer starts at Init, not at the first Execute.
        m_now = Time.time;
    }

    private void OnShow()
    {
        switch (m_showObject)
        {
            case E_SHOW.BOSS:
                m_show = GameObject.Find("UIResult/Anchor/Panel/bossShow").transform;
                break;
            case E_SHOW.PLAYER:
                m_show = GameObject.Find("UIResult/Anchor/Panel/playerShow").transform;
                break;
            // WARNING looks up no panel, and the early return below keeps m_show from being read
            // while it is unset.
            case E_SHOW.WARNING:

                break;
        }

        if(m_showObject==E_SHOW.WARNING)
        {
            return;
        }

        m_initPosForShow = m_show.localPosition;
    }
    private void OnWarning()
    {     
       // The prefab's own local position and scale are saved and written back after reparenting,
       // because setting parent keeps the world transform and would otherwise change both.
       UnityEngine.Object warningPrefab = Resources.Load("Prefabs/UI/warning");
       GameObject warning = Instantiate(warningPrefab) as GameObject;
       Vector3 initScale = warning.transform.localScale;
       Vector3 initPos = warning.transform.localPosition;
       warning.transform.parent = TPCommonManager.m_FightCamera.transform;
       warning.transform.localPosition = initPos;
       warning.transform.localScale = initScale;
       // The path is set before PlayBackgroudMusic is called, because that method reads it to load
       // the boss track.
       TPCommonManager.s_bgMusicPath = "BossBg" ;
       if(TPCommonManager.s_audioManager!=null)
       {
           TPCommonManager.s_audioManager.PlayBackgroudMusic();
       }

    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        // m_flag is not reset in Init, so the warning and the music change happen once for this
        // component, whichever panel it shows.
        if(!m_flag&&this.gameObject.activeSelf)
        {
            m_flag = true;
            OnWarning();
        }
        if(m_showObject==E_SHOW.WARNING)
        {
            return E_BEHAVIOUR_STATUS.SUCCESS;
        }

        // The panel is set to the show position on every running tick. For example, with
        // m_lastTime 2 and Init at 5 s, the panel stays shown until the time passes 7 s, then
        // returns to its stored position.
        m_show.localPosition = m_posForShow;

        if (Time.time - m_now > m_lastTime)
        {
            OnInitPos();
            return E_BEHAVIOUR_STATUS.SUCCESS;
        }
        return E_BEHAVIOUR_STATUS.RUNNING;
    }

    private void OnInitPos()
    {
        m_show.localPosition = m_initPosForShow;
    }

}
