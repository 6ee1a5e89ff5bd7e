using UnityEngine;

/// <summary>
/// Like PosadaHandler, but each message comes with a matching sub-text at the same index.
/// </summary>
public class PosadaHandlerBulkText : PosadaHandler
{
    public UnityEngine.UI.Text SubText;
    public string[] subText;

    public override void DoAction()
    {
        if (SaveData.Instance.data.isVibrateOn)
        {
            Handheld.Vibrate();
        }
        if (txts.Length > 0)
        {
            // The index is drawn from subText's length and used for txts as well, so txts must
            // have at least as many entries as subText.
            int i = Random.Range(0, subText.Length);
            Debug.Log("Random=" + i);
            msg.text = txts[i];

            // On this one prefab, results 1 and 4 hide the main message and show only the
            // sub-text; the others show it again.
            if (this.gameObject.name == "TempPrefabMatrimonio")
            {
                msg.gameObject.SetActive(i != 1 && i != 4);
            }

            SubText.text = subText[i];
        }

        panel.SetActive(true);
        controller.EnterPanel();
    }
}
