/*
 * Cycles the bike texture for the current rider, applies it to every listed renderer and saves the
 * choice in PlayerPrefs under a per-rider key.
 */
using UnityEngine;

public class BikeColorSelector : MonoBehaviour {
	public Renderer[] bikeRenderers;
	public Texture[] bikeTextures;

	public void Start() {
		SetSelectedBike(GetSelectedBike());
	}
	
	private int GetSelectedBike() {
		return PlayerPrefs.GetInt("selectedBike" + PlayerPrefs.GetInt("selectedRider"), 1);
	}
	
	private void SetSelectedBike(int selectedBike) {
		PlayerPrefs.SetInt("selectedBike" + PlayerPrefs.GetInt("selectedRider"), selectedBike);
		
		foreach (Renderer bikeRenderer in bikeRenderers) {
			bikeRenderer.material.mainTexture = bikeTextures[selectedBike - 1];
		}
	}
	
	public void SelectNextBike() {
		int selectedBike = GetSelectedBike();

		selectedBike++;
		// Choices are 1-based and wrap around. With three textures, 3 goes to 1 going forward and
		// 1 goes to 3 going back.
		if (selectedBike > bikeTextures.Length) {
			selectedBike = 1;
		}
		
		SetSelectedBike(selectedBike);
	}
	
	public void SelectPreviousBike() {
		int selectedBike = GetSelectedBike();

		selectedBike--;
		if (selectedBike < 1) {
			selectedBike = bikeTextures.Length;
		}
		
		SetSelectedBike(selectedBike);
	}
}
