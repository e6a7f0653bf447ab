/*
 * Tells the assigned BikeColorSelector to advance to the next bike.
 */
using UnityEngine;

public class SelectNextBike : MonoBehaviour {

  public BikeColorSelector bikeColorSelector;

  public void OnClick() {
    bikeColorSelector.SelectNextBike();
  }
}
