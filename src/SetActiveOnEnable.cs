/*
 * Activates the assigned object every time this component is enabled.
 */
using UnityEngine;

public class SetActiveOnEnable : MonoBehaviour {

  public GameObject gameObj;

  public void OnEnable() {
    gameObj.SetActive (true);
  }
}
