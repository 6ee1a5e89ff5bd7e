/*
 * Passes a tap to the ScannerController to open the mini-game instead of showing a panel.
 * closeMinigame stops sounds through the inherited sound manager when one was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class TragaperrasOnTouchEvent : PosadaHandler {
    SlotMachineProgram machine;
     
    public GameObject miniGameCamera;
  
    void OnEnable() {
        machine = GetComponentInChildren<SlotMachineProgram>();
        PreScanPanel = GameObject.FindGameObjectWithTag("PreScanPanel");
    }

    public override void DoAction() {
        controller.OnMinigameStarts();
    }

  public void closeMinigame()
    {
        if (miniSoundManager != null)
        {
            miniSoundManager.StopAllSounds();
        }
      
    }
}
