/*
 * Pools floating HP text labels and styles each one by the kind of HP change before starting its
 * movement. Start creates 60 labels up front. ShowHp takes a free label, or reuses the oldest
 * label still in use, sets its colours, depth, size and text, and tells its HPTextHelper how to
 * move. OneDeadItemBack returns the oldest label in use to the free queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.LogicObjs;

public class HPTextContainerWrapper : MonoBehaviour
{

    public GameObject textItem;
    /// <summary>
    /// Labels on screen, oldest first; Labels ready for reuse.
    /// </summary>
    private Queue<GameObject> m_UsingQueue = new Queue<GameObject>();
    private Queue<GameObject> m_FreeQueue = new Queue<GameObject>();
    // Use this for initialization
    void Start()
    {
        m_UsingQueue.Clear();
        // 60 labels are created up front; together the two queues always hold all of them.
        for (int i = 0; i < 60; ++i)
        {
            GameObject obj = Instantiate(textItem) as GameObject;
            obj.transform.parent = this.gameObject.transform;
            m_FreeQueue.Enqueue(obj);
        }
    }

    /// <summary>
    /// 把一个血量文本显示出来
    /// </summary>
    public void ShowHp(Vector3 pos,Transform forward, string text, EHPShowType type, VALRORIO.DamageType damageType)
    {
        GameObject obj;

        if (m_FreeQueue.Count > 0)
        {
            obj = m_FreeQueue.Dequeue();
        }
        else
        {
            // With no free label, the label shown longest is taken over. For example, the 61st
            // label shown without any returned reuses the first one.
            obj = m_UsingQueue.Dequeue();
        }
        m_UsingQueue.Enqueue(obj);
        UILabel hpLabel = obj.GetComponent<UILabel>();

        Color colorlaberl1 = Color.white;
        Color colorlaberl2 = Color.white;
        string strE = string.Empty;
        switch (type)
        {
            case EHPShowType.eIncreaseHpByWarrior:
            case EHPShowType.eIncreaseHpByHero:
                // Channel values are written as 0–255 and divided by 255 to fit Unity's 0–1 Color
                // range.
                colorlaberl1 = new Color(171f / 255, 248f / 255, 136f / 255);
                colorlaberl2 = new Color(68f / 255, 184f / 255, 0f / 255);
                hpLabel.depth = 1;
                hpLabel.fontSize = 18;
                strE = "+";
                break;
            case EHPShowType.eDecreaseHpByHero:
                colorlaberl1 = new Color(252f / 255, 137f / 255, 48f / 255);
                colorlaberl2 = new Color(254f / 255, 51f / 255, 53f / 255);
                hpLabel.depth = 4;
                hpLabel.fontSize = 18;
                break;
            case EHPShowType.eDecreaseHpByWarrior:
                colorlaberl1 = new Color(253f / 255, 245f / 255, 37f / 255);
                colorlaberl2 = new Color(247f / 255, 180f / 255, 79f / 255);
                hpLabel.depth = 3;
                hpLabel.fontSize = 18;
                break;
            case EHPShowType.eMiss:
                colorlaberl1 = new Color(252f / 255, 137f / 255, 48f / 255);
                colorlaberl2 = new Color(254f / 255, 51f / 255, 53f / 255);
                hpLabel.depth = 2;
                hpLabel.fontSize = 18;
                break;
            case EHPShowType.eSkill:
                colorlaberl1 = new Color(50f / 255, 255f / 255, 50f / 255);
                colorlaberl2 = new Color(50f / 255, 255f / 255, 50f / 255);
                hpLabel.depth = 5;
                hpLabel.fontSize = 22;
                break;

            case EHPShowType.eBuff:
                colorlaberl1 = new Color(50f / 255, 5.1f, 255f / 255);
                colorlaberl2 = new Color(50f / 255, 5.1f, 255f / 255);
                hpLabel.depth = 5;
                hpLabel.fontSize = 22;
                break;
        }
        // Labels are reused, so a type that matches no case keeps the depth and font size from the
        // label's last use, with white colours.
        obj.transform.position = pos;
        hpLabel.color = colorlaberl1;
        hpLabel.effectColor = colorlaberl2;
        hpLabel.text = strE + text;
        obj.SetActive(true);
        // Skill text overrides the colours set above and uses the skill-name movement.
        if (type == EHPShowType.eSkill)
        {
            hpLabel.color = Color.white;
            hpLabel.effectColor = Color.gray;
            obj.GetComponent<HPTextHelper>().StartMove(EHpTextMoveType.eSkillName);
        }
        else if (damageType == VALRORIO.DamageType.Critical && type == EHPShowType.eDecreaseHpByHero)
        {
            // Critical hits dealt by a hero are raised 0.2 units and enlarged to size 28.
            obj.transform.position += Vector3.up * 0.2f; ;
            hpLabel.fontSize = 28;
            obj.GetComponent<HPTextHelper>().StartMove(EHpTextMoveType.eNormal);
        }
        else
        {
            obj.GetComponent<HPTextHelper>().StartMove(EHpTextMoveType.eStraigtUpward);
        }

        // The container copies the given transform's facing direction, so every label turns with
        // it.
        this.transform.forward = forward.forward;
    }


    /// <summary>
    /// The label returned is always the oldest one in use rather than a specific label, so this
    /// relies on labels finishing in the order they were shown; an empty queue does nothing.
    /// </summary>
    public void OneDeadItemBack()
    {
        if (m_UsingQueue.Count > 0)
        {
            GameObject obj = m_UsingQueue.Dequeue();
            obj.SetActive(false);
            m_FreeQueue.Enqueue(obj);
        }
    }


}
