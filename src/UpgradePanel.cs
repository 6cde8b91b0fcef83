/*
 * Upgrade screen that shows the soul total, switches between three content views through its
 * buttons and hides itself on close.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    public TMP_Text totalGold;
    public Button closeBtn;
    public Button upgradeBtn1;
    public Button upgradeBtn2;
    public Button upgradeBtn3;
    public GameObject content1;
    public GameObject content2;
    public GameObject content3;

    void Start()
    {
        // Start runs once, the first time the panel is enabled, so the label shows the total at
        // that moment.
        totalGold.SetText($"灵魂:{DataManger.Instance.goldSum}");
        upgradeBtn1.onClick.AddListener(() => ShowContent(content1));
        upgradeBtn2.onClick.AddListener(() => ShowContent(content2));
        upgradeBtn3.onClick.AddListener(() => ShowContent(content3));
        closeBtn.onClick.AddListener(() => gameObject.SetActive(false));
    }

    // 只显示对应编号的内容
    void ShowContent(GameObject content)
    {
        // Each view is active only when it is the chosen one, so one view is shown at a time.
        content1.SetActive(content == content1);
        content2.SetActive(content == content2);
        content3.SetActive(content == content3);
    }
}
