/*
 * Menu button handlers, most of them with empty bodies. The High, Medium and Low handlers set
 * engine quality levels 3, 2 and 1 without applying expensive changes. Start caches the quality
 * level names, and Update logs a greeting and every cached name each frame.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
    /// <summary>
    /// Holds the level picked by the quality handlers, but Update also uses it as its loop index,
    /// so after any frame it equals names.Length.
    /// </summary>
    int i;
    /// <summary>
    /// Read once in Start.
    /// </summary>
    string[] names;
	
	
    void Start () {
		names = QualitySettings.names;
	}

    void OnPressedStart (){}

    void OnPressedOptions (){}

    void OnPressedGameCentre (){}
	
    void OnPressedInventory (){}
	
    void OnPressedPickHim (){}

    void OnPressedNext (){}

    void OnPressedPrevious (){}

    void OnPressedMainMenu (){}
    void OnPressedFaceBook (){}
    void OnPressedGameHelp (){}
    void OnPressedWebsite () {}
    
    
    
    //Graphics Settings
    
    void OnPressedQuality (){}
	
    void OnPressedTrailers () {}
	
    void OnPressedCredits () {}

    void OnPressedHigh ()
	 {
		i=3;
		QualitySettings.SetQualityLevel(i,false);
	 }
	
     void OnPressMedium () 
	 {
		i=2;
		QualitySettings.SetQualityLevel(i,false);
		
	 }
	
     void OnPressedLow () 
	 {
		i=1;
		QualitySettings.SetQualityLevel(i,false);
	 }

    void Update () {
		
		Debug.Log("Hello");
		
		// Start always runs before the first Update, so names is already filled here.
		for(i=0;i<names.Length;i+=1){
			Debug.Log("Available Quality Options Are "+names[i]);
		}
	
	}

}
