/*
 * Lets a screen tap trigger a one-shot camera autofocus. On each release of button 0, unless
 * screenHasBeenTouched(true) has been called, getFocus requests trigger autofocus and schedules
 * resetFocus one second later to return to focusMode. If trigger mode is refused, focusMode
 * switches to continuous autofocus, and the refusal is reported to Crashlytics as a non-fatal only
 * while a PlayerPrefs flag is unset.
 */
using UnityEngine;
using Vuforia;

public class FocusConfiguration : MonoBehaviour
{
  public CameraDevice.FocusMode focusMode = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;
  /// <summary>
  /// Set from outside through screenHasBeenTouched; while it is true, releases do not request
  /// focus. Every enable clears it.
  /// </summary>
  private bool screenTouched;
  
	void OnEnable ()
  {
    screenHasBeenTouched(false);
  }

	public void screenHasBeenTouched(bool touched)
  {
    Debug.Log("Screen Touched: " + touched);
    screenTouched = touched;
  }

  public void getFocus()
  {
    bool focusModeSet = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
    if (!focusModeSet)
    {
      Debug.Log("Failed to set focus mode (unsupported mode).");
      // This overwrites the field, so every later resetFocus returns to continuous autofocus
      // rather than the inspector value.
      focusMode = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;
      focusModeSet = CameraDevice.Instance.SetFocusMode(focusMode);
      
      // The saved flag limits the report to the first failure; after Save it stays set across
      // launches.
      if (PlayerPrefs.GetInt("UNSUPPORTED_FOCUS_MODE", 0) == 0)
      {
        Fabric.Crashlytics.Crashlytics.SetKeyValue("UNSUPPORTED_FOCUS_MODE", CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO.ToString());
        Fabric.Crashlytics.Crashlytics.ThrowNonFatal();
        PlayerPrefs.SetInt("UNSUPPORTED_FOCUS_MODE", 1);
        PlayerPrefs.Save();
      }
    }
    
    // Called by name, so renaming resetFocus breaks the restore without an error. It is scheduled
    // whether or not the fallback was taken.
    Invoke("resetFocus", 1.0f);
  }

  public void resetFocus()
  {
    CameraDevice.Instance.SetFocusMode(focusMode);
  }
  
  void Update ()
  {
    // By default Unity maps the first touch to mouse button 0, so lifting a finger also counts.
    if (Input.GetMouseButtonUp(0) && !screenTouched)
    {
      getFocus();
    }
  }
}
