/*
 * Shows the rank reward screen. On Awake it slides the panel in and posts a request for the rank
 * award, then displays how much diamond and gold the player gained. Each gain is the server's new
 * total minus the count captured before the request, and the shared static counts are overwritten
 * with those totals. The OK button slides the panel back out and, half a second later, replaces
 * this screen with the main UI.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class TPTopAward : MonoBehaviour
{
    public GameObject m_okBtn;
    public GameObject m_awardGoldCount;
    public GameObject m_awardDiamondCount;
    public GameObject m_awardObj;//排名奖励物品object
    public GameObject m_tpObj;
    
    /// <summary>
    /// Relative path that is appended to s_loginBaseUrl.
    /// </summary>
    private string m_rankAwardUrl = "fj/rankAward.htm"; //获取排名奖励物品和数量

    private void Awake()
    {
        // Type 0 selects the slide-in range in DoPosition.
        ShowAwardInfo(0);
        StartCoroutine(GetAward());
    }

    private IEnumerator GetAward()
    {
        // The counts are captured before the request so the award can be shown as a difference
        // once the server returns the new totals.
        int goldCount = TPCommonManager.s_goldCount;
        int diamondCount = TPCommonManager.s_diamondCount;
        string url = TPCommonManager.s_loginBaseUrl + m_rankAwardUrl;
        WWWForm wwwform = new WWWForm();
        wwwform.AddField("playerId", TPCommonManager.s_userName);
        wwwform.AddField("sid", TPCommonManager.s_sid);
        wwwform.AddField("c", 1);
        wwwform.AddField("pType", 1);
        Debug.Log(url);
        WWW www = new WWW(url, wwwform);
        // wait for http connect, it will be destroy, if over 10 seconds
        GameObject waitObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Menu/AnimationShow")) as GameObject;
        Vector3 scale = waitObj.transform.localScale;
        waitObj.transform.parent = TPCommonManager.s_ZenviRioManager.transform.FindChild("Anchor");
        waitObj.transform.localPosition = new Vector3(0, 0, -30);
        waitObj.transform.localScale = scale;
        // Both result branches below also destroy the object at once, so the ten-second timer only
        // takes effect while the request is still pending.
        UnityEngine.Object.Destroy(waitObj, 10f);
        yield return www;
        if (www.error != null)
        {
            UnityEngine.Object.Destroy(waitObj);
            Debug.Log("error is :" + www.error);
        }
        else
        {
            Debug.Log(www.text);
            UnityEngine.Object.Destroy(waitObj);
            TPRankAward rankAward = JsonMapper.ToObject<TPRankAward>(www.text);
            // Only result 1 updates the counts and the reward rows. Any other result leaves them
            // untouched.
            if (rankAward.result == 1)
            {
                TPCommonManager.s_goldCount = rankAward.golden;
                TPCommonManager.s_diamondCount = rankAward.dimond;
                TPTopUI.ShowGoldAndDiamond((int)(TPCommonManager.s_goldCount), (int)(TPCommonManager.s_diamondCount), 2);
                
                // Rows are filled in order. If diamonds increased, they take child 0 and any gold
                // gain takes child 1; otherwise gold takes child 0. For example, diamonds going
                // from 50 to 60 with gold unchanged shows only child 0 with 10.
                if (rankAward.dimond - diamondCount != 0)
                {
                    UnityEngine.Transform tf = m_awardObj.transform.GetChild(0);
                    tf.localPosition = new Vector3(-120, 80, 0);
                    tf.gameObject.SetActive(true);
                    TPImageReplaceWord.ShowScore(string.Empty + (rankAward.dimond - diamondCount), tf.FindChild("Count").gameObject, 8, 1, 1f, false);
                    tf.FindChild("Label").GetComponent<UILabel>().text = "获得钻石 x";
                    tf.FindChild("Name").GetComponent<UISprite>().spriteName = "prop0009";
                    if (rankAward.golden - goldCount != 0)
                    {
                        tf = m_awardObj.transform.GetChild(1);
                        tf.localPosition = new Vector3(-110, 0, 0);
                        tf.gameObject.SetActive(true);
                        TPImageReplaceWord.ShowScore(string.Empty + (rankAward.golden - goldCount), tf.FindChild("Count").gameObject, 8, 1, 1f, false);
                        tf.FindChild("Label").GetComponent<UILabel>().text = "获得金币 x";
                        tf.FindChild("Name").GetComponent<UISprite>().spriteName = "prop0007";
                    }
                }
                else if (rankAward.golden - goldCount != 0)
                {
                    // When gold fills the first row, its x is -110, the same x used for the second
                    // row, rather than the -120 used by the diamond row.
                    UnityEngine.Transform tf = m_awardObj.transform.GetChild(0);
                    tf.localPosition = new Vector3(-110, 80, 0);
                    tf.gameObject.SetActive(true);
                    TPImageReplaceWord.ShowScore(string.Empty + (rankAward.golden - goldCount), tf.FindChild("Count").gameObject, 8, 1, 1f, false);
                    tf.FindChild("Label").GetComponent<UILabel>().text = "获得金币 x";
                    tf.FindChild("Name").GetComponent<UISprite>().spriteName = "prop0007";
                }
            }
        }
        
    }

    

    private void Start()
    {
        // The OK handler is attached in Start, after Awake has already started the request.
        UIEventListener.Get(m_okBtn).onClick += OnOkClick;
    }

    private void OnOkClick(GameObject go)
    {
        // Type 1 selects the slide-out range. The 0.5-second wait matches the tween's duration, so
        // the screen is swapped only after the panel has left.
        ShowAwardInfo(1);
        StartCoroutine(goMainUI(0.5f));
    }

    private void ShowAwardInfo(int type)
    {
        if (null == m_tpObj)
        {
            return;
        }
        // Any existing tween is removed before a new one is added, so only the fresh tween drives
        // the position.
        if (null != m_tpObj.GetComponent<TweenPosition>())
        {
            UnityEngine.Object.Destroy(m_tpObj.GetComponent<TweenPosition>());
        }
        DoPosition(m_tpObj, type);
    }

    private void DoPosition( GameObject tpObj, int type)
    {
        TweenPosition t = tpObj.AddComponent<TweenPosition>();
        {
            // The case key is the object's name followed by the type, so only an object named Main
            // gets a range. For any other name, the added tween keeps its default values.
            switch (tpObj.name + type)
            {
                case "Main0":
                    // Type 0 slides the panel down from y 650 to 0 in half a second; type 1
                    // reverses the motion.
                    t.from = new Vector3(0, 650, 0);
                    t.to = new Vector3(0, 0, 0);
                    t.duration = 0.5f;
                    t.eventReceiver = tpObj;
                    break;
                case "Main1":
                    t.from = new Vector3(0, 0, 0);
                    t.to = new Vector3(0, 650, 0);
                    t.duration = 0.5f;
                    t.eventReceiver = tpObj;
                    break;
            }
            
        }
    }

    private IEnumerator goMainUI(float time)
    {
        yield return new WaitForSeconds(time);
        // The award UI is removed before the main UI is created.
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.AWARDUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
    }
}
