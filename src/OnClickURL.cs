/*
 * Opens the configured URL with the platform's default handler on click.
 */
using UnityEngine;

public class OnClickURL : MonoBehaviour
{
	public string URL;
	public void OnClick(){
		Application.OpenURL(URL);
	}
}
