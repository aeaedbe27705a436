/*
 * Fills a hero attribute detail panel: SetAttrDetailValue looks up each ability type in an array
 * of VALRORIO.Ability entries through GetValue and writes the result to its own label. Separate
 * setters write the attack range and the four bracketed percentages shown beside V15–V18. No state
 * is kept between calls, and each setter overwrites only its own labels, so the setters can run in
 * any order.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;

public class HeroAttrDetailFrameWrapper : MonoBehaviour {

    public UILabel V1;
    public UILabel V2;
    public UILabel V3;
    public UILabel V4;
    public UILabel V5;
    public UILabel V6;
    public UILabel V7;
    public UILabel V8;
    public UILabel V9;
    public UILabel V10;
    public UILabel V11;
    public UILabel V12;
    public UILabel V13;
    public UILabel V14;
    public UILabel V15;
    public UILabel V16;
    public UILabel V17;
    public UILabel V18;
    public UILabel V19;
    public UILabel V20;

    //百分比
    public UILabel V15Per;
    public UILabel V16Per;
    public UILabel V17Per;
    public UILabel V18Per;

    // Use this for initialization
    void Start()
    {
	    
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Scans the whole array rather than stopping at the first hit, so if a type appears more than
    /// once the last entry's value wins. A type that is absent, or an empty array, yields 0, and a
    /// null array throws at attrs.Length.
    /// </summary>
    float GetValue(VALRORIO.AbilityType t,VALRORIO.Ability[] attrs)
    {
        float v = 0;
        for (int i = 0; i < attrs.Length; i++)
        {
            if (t == attrs[i].type)
            {
                v = attrs[i].value;
            }
        }
        return v;
    }

    void SetAttrDetailValue(VALRORIO.Ability[] attrs)
    {
        // Casting to int truncates toward zero before formatting, so 12.9 shows as "12" and -3.7
        // as "-3".
        V1.text = ((int)GetValue(VALRORIO.AbilityType.attack, attrs)).ToString();
        V2.text = ((int)GetValue(VALRORIO.AbilityType.ap, attrs)).ToString();
        V3.text = ((int)GetValue(VALRORIO.AbilityType.realPhysical, attrs)).ToString();
        V4.text = ((int)GetValue(VALRORIO.AbilityType.realMagic, attrs)).ToString();
        V5.text = ((int)GetValue(VALRORIO.AbilityType.physicalArmor, attrs)).ToString();
        V6.text = ((int)GetValue(VALRORIO.AbilityType.magicArmor, attrs)).ToString();
        V7.text = ((int)GetValue(VALRORIO.AbilityType.damageFree, attrs)).ToString();
        V8.text = ((int)GetValue(VALRORIO.AbilityType.hp, attrs)).ToString();
        V9.text = ((int)GetValue(VALRORIO.AbilityType.autoHp, attrs)).ToString();
        V10.text = ((int)GetValue(VALRORIO.AbilityType.killToHeal, attrs)).ToString();
        V11.text = ((int)GetValue(VALRORIO.AbilityType.energy, attrs)).ToString();
        V12.text = ((int)GetValue(VALRORIO.AbilityType.energyRestorePerSec, attrs)).ToString();
        V13.text = ((int)GetValue(VALRORIO.AbilityType.energyRestorePerKill, attrs)).ToString();
        V14.text = ((int)GetValue(VALRORIO.AbilityType.energyReduce, attrs)).ToString();
        V15.text = ((int)GetValue(VALRORIO.AbilityType.shoot, attrs)).ToString();
        V16.text = ((int)GetValue(VALRORIO.AbilityType.miss, attrs)).ToString();
        V17.text = ((int)GetValue(VALRORIO.AbilityType.critical, attrs)).ToString();
        V18.text = ((int)GetValue(VALRORIO.AbilityType.tenacity, attrs)).ToString();
        // Unlike the lines above, violenceScale is not truncated: it is treated as a fraction,
        // scaled by 100 and given one decimal, so 0.125 shows as "12.5%".
        V19.text = (GetValue(VALRORIO.AbilityType.violenceScale, attrs)*100).ToString("F1")+"%";
    }

    void  SetAttackRange(float atkRange)
    {
         // Default float formatting is used here, so 3 shows as "3" and 2.5 as "2.5", with no
         // fixed number of decimals.
         V20.text = atkRange.ToString();
    }

    void SetShoot(float p)
    {
        // Converts a fraction to a bracketed percentage with one decimal, e.g. 0.25 becomes
        // "(25.0%)", shown next to the integer written into V15. The three setters below follow
        // the same rule for V16–V18.
        V15Per.text = "(" +( p*100).ToString("F1") + "%)";
    }

    void SetMiss(float p)
    {
        V16Per.text = "(" + (p * 100).ToString("F1") + "%)";
    }

    void  SetCritical(float p)
    {
        V17Per.text = "(" + (p * 100).ToString("F1") + "%)";
    }

    void   SetTenacity(float p)
    {
        V18Per.text = "(" + (p * 100).ToString("F1") + "%)";
    }
}
