/*
 * Draws a numeric string as a row of sprite glyphs under a parent object, and a row of plane icons
 * for remaining lives. ShowScore picks a glyph size per type and a sprite-name prefix from
 * GetFileNameByType. It then either rebuilds the children, one Number prefab clone per character
 * after DeleteAllChild, or, in check mode, reuses existing slot objects and switches which glyph
 * in each slot is on screen. In both modes GetImgPosition places each glyph from its index, the
 * string length, a direction code and the step width times the scale.
 */
using System;
using UnityEngine;

/// <summary>
/// 加载图片展示分数和boss血条通用类
/// </summary>
public class TPImageReplaceWord
{
    /// <summary>
    /// 显示分数
    /// </summary>
    /// <param name="m_strNums">分数</param>
    public static void ShowScore(string m_strNums, GameObject m_obj, int m_type, int m_dir, float m_scale, bool check = false)
    {
        // Only the first seven characters are drawn; a longer string such as "12345678" shows as
        // "1234567".
        if (m_strNums.Length > 7)
        {
            m_strNums = m_strNums.Substring(0, 7);
        }
        // An unknown type gives an empty prefix here and a unit glyph size below, so its sprites
        // are named by the bare character.
        string strFileName = GetFileNameByType(m_type);
        // Check mode keeps the existing children, because it expects them to be the reusable
        // slots.
        if(!check)
            DeleteAllChild(m_obj);

        for (int i = 0; i < m_strNums.Length; i++)
        {
            Vector3 tempSizeVec3 = Vector3.one;
            GameObject m_templateObj = null;
            GameObject m_scoreObj = null;
            GameObject childnode = null;
            // Each branch sets the glyph size in pixels, which becomes the local scale once
            // multiplied by m_scale; types not listed keep Vector3.one.
            if (m_type == 4 || m_type == 5)//红色和金色的boss血条
            {
                tempSizeVec3 = new Vector3(50f / 2, 60f / 2, 0f);
            }
            else if (m_type == 1)//白色
            {
                tempSizeVec3 = new Vector3(34f, 46f, 0f);
            }
            else if (m_type == 2)//红色
            {
                tempSizeVec3 = new Vector3(11f, 20f, 0f);
            }
            else if (m_type == 3)//大白色
            {
                if (m_strNums[i].ToString() == "m")
                {
                    tempSizeVec3 = new Vector3(195f, 66f, 0f);
                }
                else
                {
                    tempSizeVec3 = new Vector3(53f, 68f, 0f);
                }
            }
            else if (m_type == 6)//小蓝色
            {
                tempSizeVec3 = new Vector3(14f, 18f, 0f);
            }
            else if (m_type == 7)//机械剩余分数
            {
                tempSizeVec3 = new Vector3(24f, 34f, 0f);
            }
            else if (m_type == 8)//机械得分
            {
                tempSizeVec3 = new Vector3(18f, 28f, 0f);
            }
            else if (m_type == 9)//机械血条
            {
                tempSizeVec3 = new Vector3(15f, 21f, 0f);
            }
            else if (m_type == 0)//血包补血量
            {
                tempSizeVec3 = new Vector3(19f, 27f, 0f);
            }
            else if (m_type == 11)//关卡得分
            {
                tempSizeVec3 = new Vector3(31f, 37f, 0f);
            }
            // Positions step by the glyph width, which for type 3 is the digit width even for "m".
            float stepWidth = m_type == 3 ? 53f : tempSizeVec3.x;

            if (check)
            {
                 // Check mode needs a child named create0, create1 and so on for every character
                 // index; a missing slot makes FindChild return null and this line throws.
                 childnode = m_obj.transform.FindChild("create" + i).gameObject;          
                 childnode.SetActive(true);
                for (int j = 0; j < childnode.transform.childCount; j++)
                {
                    m_scoreObj = childnode.transform.GetChild(j).gameObject;
                    m_scoreObj.transform.localScale = new Vector3(tempSizeVec3.x * m_scale, tempSizeVec3.y * m_scale, 0f);
                    // Glyphs inside a slot are matched by the bare character, e.g. a child named
                    // "7", not by prefix plus character as in create mode. Every glyph is
                    // rescaled, but only the matching one is placed.
                    if(m_strNums[i].ToString() == m_scoreObj.name )
                    {
                        GetImgPosition(m_scoreObj, i, m_strNums.Length, m_type, m_dir, m_scale,stepWidth,false);
                    }else
                    {
                        // Non-matching glyphs are moved far off to the side instead of being
                        // deactivated.
                        m_scoreObj.transform.localPosition = new Vector3(10000f,0f,100f);
                    }
                }
            }
            else
            {
                // The template is loaded once per character; a failed load skips that character
                // and leaves a gap at its index, since positions come from i.
                m_templateObj = Resources.Load("Prefabs/Number/Number") as GameObject;
                if (null == m_templateObj)
                {
                    continue;
                }
                UISprite tempSprite = m_templateObj.GetComponent<UISprite>();
                // The sprite name is set on the loaded template before cloning so the clone starts
                // with it; e.g. type 1 and character '4' give "by4".
                tempSprite.spriteName = strFileName + m_strNums[i];
                m_scoreObj = UnityEngine.Object.Instantiate(m_templateObj) as GameObject;
                m_scoreObj.gameObject.name = strFileName + m_strNums[i];
                // Scale is set after parenting so it is taken relative to m_obj.
                m_scoreObj.transform.parent = m_obj.transform;
                m_scoreObj.transform.localScale = tempSizeVec3 * m_scale;

                GetImgPosition(m_scoreObj, i, m_strNums.Length, m_type, m_dir, m_scale,stepWidth,false);
            }
        }
    }

    /// <summary>
    /// 调整展示分数的位置信息
    /// </summary>
    public static void GetImgPosition(GameObject m_scoreObj, int m_case, int m_count, int m_type, int m_dir, float m_scale,float m_x,bool check = false)
    {
        // A single glyph is centred at the origin whatever the direction, and an unknown direction
        // code leaves the position unchanged; every case uses z of -10.
        if (m_count == 1)//只有一个数字 血包补血量显示
        {
            m_scoreObj.transform.localPosition = new Vector3(0f, 0f, -10f);
        }
        else if (m_dir == 1)//从左往右  血条进度值显示
        {
            // Left-aligned: glyph i sits i steps right of the origin.
            m_scoreObj.transform.localPosition = new Vector3(0f + m_case * m_x * m_scale, 0f, -10f);
        }
        else if (m_dir == 2)//两边扩展  boss血条由中间往两边扩展
        {
            // Centred: with 4 glyphs, step 10 and scale 1, indices 0 to 3 land at -20, -10, 0, 10
            // (the count is halved with integer division); with 3 glyphs the else branch gives
            // -10, 0, 10.
            if (m_count % 2 == 0)
            {
                m_scoreObj.transform.localPosition = new Vector3(0f - (m_count / 2 - m_case) * m_x * m_scale, 0f, -10f);
            }
            else
            {
                m_scoreObj.transform.localPosition = new Vector3((m_case - (m_count - 1) / 2) * m_x * m_scale, 0f, -10f);
            }
        }
        else if (m_dir == 3)//从右往左 我的游戏得分和关卡得分问题
        {
            // Right-aligned: the last glyph sits at the origin and earlier ones step left, e.g. 3
            // glyphs with step 10 land at -20, -10, 0.
            m_scoreObj.transform.localPosition = new Vector3(0f - (m_count - m_case - 1) * m_x * m_scale, 0f, -10f);
        }
    }

    /// <summary>
    /// Maps a type code to the sprite-name prefix used by ShowScore; type 11 and any unlisted code
    /// return an empty string.
    /// </summary>
    public static string GetFileNameByType(int m_type)
    {
        string tempStr = string.Empty;
        switch (m_type)
        {
            case 1:
                tempStr = "by";
                break;
            case 2:
                tempStr = "wl";
                break;
            case 3:
                tempStr = "bbw";
                break;
            case 4:
                tempStr = "bbo";
                break;
            case 5:
                tempStr = "bbb";
                break;
            case 6:
                tempStr = "bs";
                break;
            case 7:
                tempStr = "a";
                break;
            case 8:
                tempStr = "b";
                break;
            case 9:
                tempStr = "hs";
                break;
            case 0:
                tempStr = "l";
                break;
            case 11:
                tempStr = "";
                break;
        }
        return tempStr;
    }

    /// <summary>
    /// 销毁所有子物体
    /// </summary>
    public static void DeleteAllChild(GameObject m_obj)
    {
        if (m_obj.transform.childCount <= 0)
            return;

        // Object.Destroy takes effect only at the end of the frame, so childCount does not shrink
        // during the loop and every child is reached; the old children still exist until then.
        for (int i = 0; i < m_obj.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(m_obj.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 飞机剩余数显示
    /// </summary>
    public static void ShowPlane(GameObject parentObj, int icount,int planeId)
    {
        // The parent is always cleared first, and a count of zero or less leaves it empty.
        DeleteAllChild(parentObj);
        if (icount <= 0)
            return;

        string planeName = string.Empty;
        // Only plane ids 101, 102 and 103 have an icon sprite; any other id leaves the sprite name
        // empty.
        switch(planeId)
        {
            case 101:
                planeName = "comm0028";
                break;
            case 102:
                planeName = "comm0029";
                break;
            case 103:
                planeName = "comm0030";
                break;
        }

        for (int i = 0; i < icount; i++)
        {
            GameObject m_templateObj = Resources.Load("Prefabs/Number/Plane") as GameObject;
            if (null == m_templateObj)
            {
                continue;
            }
            // The template's own scale is read before cloning and put back after parenting, so the
            // icon keeps the prefab's size under the new parent.
            Vector3 tempScale = m_templateObj.transform.localScale;
            UISprite tempSprite = m_templateObj.GetComponent<UISprite>();
            tempSprite.spriteName = planeName;
            GameObject m_scoreObj = UnityEngine.Object.Instantiate(m_templateObj) as GameObject;
            m_scoreObj.gameObject.name = planeName;
            m_scoreObj.transform.parent = parentObj.transform;
            m_scoreObj.transform.localScale = tempScale;
            // One icon is centred; several are laid out leftward 70 units apart, e.g. three icons
            // at 0, -70 and -140.
            if(icount == 1)
                 m_scoreObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            else
                m_scoreObj.transform.localPosition = new Vector3(0f - i * 70, 0f, 0f);
        }
    }
}
