/*
 * In a browser-hosted player, asks the page for a Facebook profile at start and shows the name and
 * photo the page sends back. It also offers a centred button that posts a form to a server script.
 */
using UnityEngine;
using System.Collections;

public class WebCommunication : MonoBehaviour
{
    
    public GUITexture m_guiTexture;
    public GUIText m_guiText;
    
    public void Start()
    {
        Application.ExternalCall("RequestFacebookProfile");
    }
                
    public void SetFacebookProfileName(string a_username)
    {
	    m_guiText.text = a_username;
    }
        
    public IEnumerator SetFacebookProfilePhoto(string a_photoUrl)
    {      
	    WWW www = new WWW(a_photoUrl);
	    // Waits until the download finishes. Because this method is an IEnumerator, it only runs
	    // when started as a coroutine.
	    yield return www;    
	    if (www.error != null) 
        {
		    Debug.Log(www.error);
	    }
        else
        {
            Texture2D newTextureFromWeb = www.texture;

            m_guiTexture.texture = newTextureFromWeb;
            // Sizes the on-screen texture to the image's pixel dimensions.
            m_guiTexture.pixelInset = new Rect(0f, 0f, newTextureFromWeb.width, newTextureFromWeb.height);
        }
    }

    public void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width * 0.5f - 64, Screen.height * 0.5f, 128, 24), "Post something to my wall!"))
        {
            StartCoroutine(PublishToWall());
        }
    }

    public IEnumerator PublishToWall()
    {
	    WWWForm form = new WWWForm();
	    string url = "http://www.games-studio.example/unityfacebook/publishtowall.php";
	
	    form.AddField("description", "Come play");
	    form.AddField("msg","PLACE MESSAGE HERE");

	    WWW www = new WWW(url, form);
	    yield return www;    
	    if (www.error != null) 
        {
		    Debug.Log(www.error);
	    }
	    // This is logged whether or not the request failed.
	    Debug.Log("FaceBook Publish");
    }
}
