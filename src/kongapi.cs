/*
 * Keeps itself across scene loads and asks the hosting page to start the Kongregate API when its
 * support script is present. The page then calls OnKongregateAPILoaded with the user's ID, name
 * and token.
 */
using UnityEngine;

public class kongapi : MonoBehaviour
{
		public bool isKongregate;
		public int userId;
		public string gameAuthToken=string.Empty;
		static string username = "Guest";

		public void OnKongregateAPILoaded(string userInfoString)
		{
			isKongregate = true;
			Debug.Log("ON KONG");
			// Expects "id|name|token", so "42|player|abc" gives userId 42; fewer fields or a
			// non-numeric ID throw an exception.
			string[] parameters = userInfoString.Split('|');
        	userId = int.Parse(parameters[0]);
        	username = parameters[1];
        	gameAuthToken = parameters[2];
		}
		
		public void Update () 
		{
		}
		public void Start () 
		{
			DontDestroyOnLoad(gameObject);
			Application.ExternalEval(
				"if(typeof(kongregateUnitySupport) != 'undefined'){" +
				" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
				"}");
		}
		
		public void Awake()    
		{
			DontDestroyOnLoad(transform.gameObject);
			Application.ExternalEval(
				"if(typeof(kongregateUnitySupport) != 'undefined'){" +
				" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
				"}");
			// Runs before the callback can arrive, so this stores the current static name, which
			// stays "Guest" until a login has been received.
			PlayerPrefs.SetString("Player Name", username);
		}
}
