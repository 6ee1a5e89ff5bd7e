/*
 * Replaces the base reaction: a tap sets the coin flag on the slot machine in the children and
 * starts it, with none of the base sound, vibration or panel.
 */
using UnityEngine;

public class TragaperrasOnMininiGameStarts : PosadaHandler {
    SlotMachineProgram machine;

    void Start() {
        machine = GetComponentInChildren<SlotMachineProgram>();
        PreScanPanel = GameObject.FindGameObjectWithTag("PreScanPanel");
    }

        public override void DoAction() {
        machine.coin = true;
        machine.StartMachine();
    }


}
