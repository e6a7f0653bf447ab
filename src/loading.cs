/*
 * While start is set, shows Loading and loads scene whichlevel once its streamed data reaches 1,
 * meaning fully available. Otherwise it clears the text.
 */
using UnityEngine;

public class loading : MonoBehaviour {

public int whichlevel;
public GUIText loadingGUiText;
public bool start;

// Update is called once per frame
public void Update () {
		if(start){
			
		loadingGUiText.text = "Loading";
			
			if(Application.GetStreamProgressForLevel(whichlevel) == 1){
				Application.LoadLevel(whichlevel);
					}
				}else if(!start){		
				loadingGUiText.text = string.Empty;
		}
	}
}
