/*
 * Applies a preset quality, saves a matching value, then swaps from currentObject to nextObject.
 */
using UnityEngine;

public class SetQuality : MonoBehaviour {

  public GameObject currentObject;
  public GameObject nextObject;
  public ACQuality quality;
	
  public enum ACQuality {
    HIGH,
    MEDIUM,
    LOW,
  }

  public void OnClick() {
    switch (quality) {
    case ACQuality.HIGH: 
      // The engine level index and the stored value differ: HIGH uses 4 and 3, MEDIUM uses 3 and
      // 2, LOW uses 0 and 1.
      QualitySettings.SetQualityLevel(4);
      PlayerPrefs.SetInt("Quality", 3);
      break;
    case ACQuality.MEDIUM: 
      QualitySettings.SetQualityLevel(3);
      PlayerPrefs.SetInt("Quality", 2);
      break;
    case ACQuality.LOW: 
      QualitySettings.SetQualityLevel(0);
      PlayerPrefs.SetInt("Quality", 1);
      break;
    default:
      break;
    }
    nextObject.SetActive(true);
    currentObject.SetActive(false);
  }
}
