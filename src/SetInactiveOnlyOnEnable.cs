/*
 * Keeps the assigned object hidden while this component is enabled and reactivates it on disable.
 */
using UnityEngine;

public class SetInactiveOnlyOnEnable : MonoBehaviour {

  public GameObject gameObj;

  public void OnEnable() {
    gameObj.SetActive (false);
  }

  public void OnDisable() {
    gameObj.SetActive (true);
  }

}
