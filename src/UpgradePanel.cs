using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    public TMP_Text totalGold;
    public Button closeBtn;
    /// <summary>
    /// Each of the three buttons pairs with the content object that has the same number.
    /// </summary>
    public Button upgradeBtn1;
    public Button upgradeBtn2;
    public Button upgradeBtn3;
    public GameObject content1;
    public GameObject content2;
    public GameObject content3;
}
