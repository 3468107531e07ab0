/*
 * Runs a click-driven tutorial overlay whose progress lives in the shared TPCommonManager step
 * counter and click flag. Awake registers this instance as TPCommonManager.s_showMg, and Start
 * hooks the click handler. Each accepted click moves the button and hint objects, resizes or swaps
 * the two plane objects and rewrites the hint text for the current step. It then advances the
 * counter and raises ClickShowEvent with the new value.
 */
using UnityEngine;

public class TPShowManager : MonoBehaviour {

    public delegate void ClickShowBtnHandle(int id);

    /// <summary>
    /// Subscribers receive the already-incremented step, so a click handled at step 1 raises the
    /// event with 2.
    /// </summary>
    public static event ClickShowBtnHandle ClickShowEvent;

    public GameObject m_clickBtn;
    public GameObject m_btnObj;
    public GameObject m_showObj;
    public UILabel m_label;


    public GameObject m_plane1;
    public GameObject m_plane2;

    void Awake()
    {
        TPCommonManager.s_showMg = this;
    }

    // Use this for initialization
    void Start()
    {
        // 点击事件委托
        UIEventListener.Get(m_clickBtn).onClick += OnClickMyBtn;

        m_plane2.SetActive(true);

        // When the counter is already 7 at start, plane2 gets the 230×135 scale before any click.
        if(TPCommonManager.s_guideCount == 7)
        {
            m_plane2.transform.localScale = new Vector3(230f, 135f, 1f);
        }
    }


    void OnClickMyBtn(GameObject go)
    {
        // The sound plays before the flag check, so clicks that are then ignored still make a
        // sound.
        if(null != TPCommonManager.s_audioManager)
        {
             TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }


        // Clearing the flag here means the next click does nothing unless it is set true again.
        // The switch sets it back only at steps 2, 8, 11 and 12. After the other steps it stays
        // false until something else resets it.
        if(!TPCommonManager.s_isNewBtnClick)
        {
            return;
        }
        TPCommonManager.s_isNewBtnClick = false;

        // Steps 3 to 6, and any value outside 1 to 13, change nothing here but still advance the
        // counter and raise the event.
        switch (TPCommonManager.s_guideCount)
        {
            case 1:
                {
                    m_btnObj.transform.localPosition = new Vector3(194f, 248f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -200f, -10f);

                    m_plane2.transform.localScale = new Vector3(140f,110f, 1f);

                    m_label.text = "战斗前！\n先买个护盾防防没长眼的子弹！\n炸弹、祝福神马不急！\n我们先去战斗！";

                    // Hides plane1's parent object and everything under it, not just plane1.
                    m_plane1.transform.parent.gameObject.SetActive(false);
                }
                break;
            case 2:
                {

                        m_btnObj.transform.localPosition = new Vector3(0f, -440f, -10f);
                        m_showObj.transform.localPosition = new Vector3(0f, -200f, -10f);

                        m_label.text = "您准备好了吗?那就让我们一起去战斗吧！";
                        m_plane2.transform.localScale = new Vector3(320f, 140f, 1f);

                        TPCommonManager.s_isNewBtnClick = true;

                }
                break;
            case 3:
                {
                    
                }
                break;
            case 4:
                {
                     
                }
                break;
            case 5:
                {
                     
                }
                break;
            case 6:
                {
                     
                }
                break;
            case 7:
                {
                    
                    m_btnObj.transform.localPosition = new Vector3(-10f, -244f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -375f, -10f);

                    m_label.text = "点击升级就能够提升战机的各项属性！\n让你体验更多的快感！";

                    m_plane1.transform.parent.gameObject.SetActive(false);
                }
                break;
            case 8:
                {
                        m_btnObj.transform.localPosition = new Vector3(-276f, -428f, -10f);
                        m_showObj.transform.localPosition = new Vector3(0f, -375f, -10f);

                        m_label.text = "战机升级完毕，接下来我们去挑选强力的僚机与我们一起作战吧！";

                        // Steps 8 and 12 show plane1 and hide plane2, and step 9 reverses that.
                        m_plane1.SetActive(true);
                        m_plane2.SetActive(false);

                        TPCommonManager.s_isNewBtnClick = true;
                }
                break;
            case 9:
                {
                    m_btnObj.transform.localPosition = new Vector3(150f, -152f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -322f, -10f);

                    m_plane1.SetActive(false);
                    m_plane2.SetActive(true);


                    m_label.text = "点击僚机选择，让我们去看看我们的小伙伴们！";

                    m_plane1.transform.parent.gameObject.SetActive(false);
                }
                break;
            case 10:
                {
                    m_btnObj.transform.localPosition = new Vector3(165f, -148f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -322f, -10f);

                    m_plane2.transform.localScale = new Vector3(180f, 160f, 1f);
                    m_label.text = "这是赠送的小伙伴！其它的小伙伴还需要用不同的材料解锁哦！\n解锁后一定要记得点出战哦！";
                }
                break;
            case 11:
                {
                    m_btnObj.transform.localPosition = new Vector3(165f, -68f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -322f, -10f);

                    m_label.text = "小伙伴也需要提升等级才能变得更厉害哦！";
                    TPCommonManager.s_isNewBtnClick = true;
                }
                break;
            case 12:
                {
                    m_btnObj.transform.localPosition = new Vector3(-276f, -419f, -10f);
                    m_showObj.transform.localPosition = new Vector3(0f, -322f, -10f);

                    m_label.text = "好了，接下来我们就可以再去跟敌人战斗，用他们来验证一下我们的实力吧！";

                    m_plane1.SetActive(true);
                    m_plane2.SetActive(false);

                    TPCommonManager.s_isNewBtnClick = true;
                }
                break;
            case 13:
                {
                    // Unity defers Destroy to the end of the frame, so the lines after it still
                    // run. The saved preference and cleared new-player flag mark the guide as
                    // finished.
                    Destroy(this.gameObject);
                    PlayerPrefs.SetInt("MyNewGuide", 1);
                    TPCommonManager.s_isNewPlayer = false;

                }
               break;
        }
        // For example, a click handled at step 12 leaves the counter at 13, so the next accepted
        // click ends the guide.
        TPCommonManager.s_guideCount++;

        if (ClickShowEvent != null)
        {
            ClickShowEvent(TPCommonManager.s_guideCount);
        }

    }
}
