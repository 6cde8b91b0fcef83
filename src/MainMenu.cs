using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Button startBtn;
    public Button quitBtn;
    /// <summary>
    /// The upgrade button opens upgradePanel.
    /// </summary>
    public Button upgradeBtn;
    public GameObject upgradePanel;
}
