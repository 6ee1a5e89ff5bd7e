/*
 * Drives the scanner scene's screens: a pre-scan panel, a scanning panel, content panels and a
 * slot-machine mini-game. Start shows only the pre-scan panel, and the scan button switches to the
 * scanning panel. Handlers call EnterPanel to hide the AR camera while their panel is up, and
 * ExitPanel to restore the camera and return to the pre-scan panel. OnMinigameStarts swaps the AR
 * camera for the mini-game camera and OnMinigameEnds swaps them back; scene changes and a
 * one-second trigger autofocus are offered as well.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Fabric.Crashlytics;
using UnityEngine.SceneManagement;

public class ScannerController : MonoBehaviour {
    public GameObject preScannerPanel;
    public GameObject scannerPanel;
    public GameObject scannerTarget;
    public GameObject ARCamera;
    public GameObject backButton;
    public GameObject miniGame;
    public GameObject miniGameCamera;
    public GameObject miniGameMachine;
    public GameObject[] targets;
    public GameObject loadingPanel;
    public CameraDevice.FocusMode focusMode = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;
    void Start () {
        preScannerPanel.SetActive(true);
        scannerPanel.SetActive(false);
        // The mini-game camera starts off, so only the AR camera renders.
        miniGameCamera.SetActive(false);
    }

    public void scannerButtonClicked() {
        preScannerPanel.SetActive(false);
        scannerPanel.SetActive(true);

        StartScanning();
    }

    public void goBackToMenu() {
        // The loading panel is shown before the async load begins, so it covers the wait.
        loadingPanel.SetActive(true);
        GoMenu();
    }

    void GoMenu() {
        // Requires a MiniSoundManager on this same object.
        GetComponent<MiniSoundManager>().ButtonBack();
        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void goBackToSplash() {
        SceneManager.LoadSceneAsync("Splash");
    }

    public void goBack() {
        preScannerPanel.SetActive(true);
        scannerPanel.SetActive(false);
    }

    public void getFocus() {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
        // Switches to trigger autofocus, then returns to focusMode one second later through a call
        // by method name.
        Invoke("resetFocus", 1.0f);
    }

    public void resetFocus() {
        CameraDevice.Instance.SetFocusMode(focusMode);
    }

	public void StartScanning () {
    }
    public void EnterPanel()
    {
        ARCamera.SetActive(false);
    }
    public void ExitPanel()
    {
        ARCamera.SetActive(true);
        scannerPanel.SetActive(false);
        preScannerPanel.SetActive(true);
    }

    public void OnMinigameStarts()
    {
        print("STARTED MINIGAME");
        ARCamera.SetActive(false);
        miniGameCamera.SetActive(true);
        miniGame.SetActive(true);
        scannerPanel.SetActive(false);
        // miniGameMachine must carry a SlotMachineProgram.
        miniGameMachine.GetComponent<SlotMachineProgram>().coin = true;
    }

    public void OnMinigameEnds()
    {
        ARCamera.SetActive(true);
        miniGameCamera.SetActive(false);
        scannerTarget.SetActive(true);
        // targets needs at least seven entries; the one at index 6 is hidden as the AR view
        // returns.
        targets[6].SetActive(false);
        preScannerPanel.SetActive(true);

    }
}
