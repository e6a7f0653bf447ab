/*
 * Applies the selected rider and bike textures, read from PlayerPrefs as 1-based indices, to a
 * model's renderers or to its ragdolls. IsSelectedModel reports whether this model serves the
 * selected rider by checking applicableRiders, with rider 1 as the default.
 */
using UnityEngine;

public class RiderBikeSelector : MonoBehaviour {
	public Renderer riderRenderer;
	public Texture[] riderTextures;
	public Renderer[] bikeRenderers;
	public Texture[] bikeTextures;
	public int[] applicableRiders;

	public bool IsSelectedModel() {
		int selectedRider = PlayerPrefs.GetInt("selectedRider", 1);
		
		foreach (int rider in applicableRiders) {
			if (rider == selectedRider) {
				return true;
			}
		}
		
		return false;
	}
	
	public void SetTextures(ACPlayer player) {
		int selectedRider = PlayerPrefs.GetInt("selectedRider", 1);
		int selectedBike = PlayerPrefs.GetInt("selectedBike" + PlayerPrefs.GetInt("selectedRider"), 1);
		
		if (riderRenderer != null) {
			riderRenderer.material.mainTexture = riderTextures[selectedRider - 1];
		}
		
		foreach (Renderer bikeRenderer in bikeRenderers) {
			bikeRenderer.material.mainTexture = bikeTextures[selectedBike - 1];
		}
		
		// The chosen textures are also passed to the player, which stores them as its ragdoll and
		// bike textures.
		player.ragdollTexture = riderTextures[selectedRider - 1];
		player.bikeTexture = bikeTextures[selectedBike - 1];
	}
	
	public void SetTextures(Renderer riderRagdoll, Renderer bikeRagdoll) {
		int selectedRider = PlayerPrefs.GetInt("selectedRider", 1);
		int selectedBike = PlayerPrefs.GetInt("selectedBike" + PlayerPrefs.GetInt("selectedRider"), 1);
		
		// An empty texture array leaves that ragdoll's material unchanged.
		if (riderTextures.Length > 0) {
			riderRagdoll.material.mainTexture = riderTextures[selectedRider - 1];
		}
		
		if (bikeTextures.Length > 0) {
			bikeRagdoll.material.mainTexture = bikeTextures[selectedBike - 1];
		}
	}
}
