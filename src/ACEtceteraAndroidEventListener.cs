/*
 * Relays EtceteraAndroidManager's alert button and alert cancel events to
 * Globals.NotifyPopupFinished, so both outcomes end the popup the same way.
 */
using UnityEngine;

public class ACEtceteraAndroidEventListener : MonoBehaviour {
	#region MonoBehaviour
	/// <summary>
	/// Subscriptions exist only while the component is enabled, because OnDisable removes them from
	/// the static events.
	/// </summary>
	private void OnEnable() {
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
	}

	private void OnDisable() {
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
	}
	#endregion

	#region Prompt delegates
	private void alertButtonClickedEvent(string positiveButton) {
		Globals.NotifyPopupFinished();
	}

	private void alertCancelledEvent() {
		Globals.NotifyPopupFinished();
	}
	#endregion
}
