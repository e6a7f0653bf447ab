// Stand-in for the NGUI user-interface package: the widgets that the scripts use and the button
// message that menu buttons send, holding only the members they read and write. Nothing is drawn;
// NGUI's OnClick/OnPress reach scripts through GameObject.SendMessage, which is how the host clicks.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	public Transform foreground;
	float value = 1f;

	public float sliderValue {
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public class UISlicedSprite : MonoBehaviour {
	public Color color = Color.white;
}

public class UIAnchor : MonoBehaviour {
}

public class UICamera : MonoBehaviour {
}

/// <summary>Sends functionName to target when the button is clicked.</summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		target.SendMessage(functionName);
	}
}
