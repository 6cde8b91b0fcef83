/*
 * Wires the menu buttons: start loads build scene 1, quit exits the application, and upgrade only
 * shows the upgrade panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Button startBtn;
    public Button quitBtn;
    public Button upgradeBtn;
    public GameObject upgradePanel;

    void Start()
    {
        startBtn.onClick.AddListener(() => SceneManager.LoadScene(1));
        quitBtn.onClick.AddListener(Application.Quit);
        upgradeBtn.onClick.AddListener(() => upgradePanel.SetActive(true));
    }
}
