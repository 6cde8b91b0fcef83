/*
 * Drives the battle HUD: soul total, soul target, HP text and slider, current mask icon, and a
 * goal panel. setOn shows the panel, and writes the success tip only when isComplete finds
 * DataManger's total at or above GameManager's target.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BattleUI : MonoSingleton<BattleUI>
{
    public TMP_Text targetGold;
    public TMP_Text totalGold;
    public TMP_Text HP;
    public Slider HpSlider;
    public Image maskImage;
    public GameObject panel;
    public TMP_Text tip;
    public void AddTotalGold(int gold)
    {
        // Replaces the label with the given running total rather than adding to it.
        totalGold.SetText($"灵魂:{gold}");
    }

    public void SetTargetGold(int gold)
    {
        targetGold.SetText($"目标:{gold}灵魂");
    }
    public void InitHp(float hp)
    {
        HpSlider.maxValue = hp;
        SetHp(hp);
    }
    public void SetHp(float hp)
    {
        HP.SetText($"HP:{hp}");
        HpSlider.value = hp;
    }
    public void SetMask(int maskIndex)
    {
        // The index maps to a letter: 0 gives "Mask/MaskA" and 2 gives "Mask/MaskC", and "_Icon"
        // is appended before loading.
        string path = $"Mask/Mask{(char)('A'+maskIndex)}";
        Sprite sprite = ResLoader.Load<Sprite>(path + "_Icon");
        // A failed load leaves the previous icon in place.
        if (sprite != null)
        {
            maskImage.sprite = sprite;
        }
    }
    public void setOn()
    {
        if(!panel.activeInHierarchy)
            panel.SetActive(true);
        if(isComplete())
        {
            tip.SetText($"成功!\n你达成了{GameManager.Instance.targetGold}灵魂的目标，击杀任意生物即可开启传送门回到营地");
        }
    }
    public void setOff()
    {
        if (panel.activeInHierarchy)
            panel.SetActive(false);
    }
    public bool isComplete()
    {
        return DataManger.Instance.goldSum >= GameManager.Instance.targetGold;
    }
}
