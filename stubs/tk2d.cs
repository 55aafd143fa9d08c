// Stand-in for 2D Toolkit: a sprite's colour, and a button that sends its actions to targetObject on mouse down and
// up, with itemNumber as the value; an empty action sends nothing. There is no art, so targetScale changes nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string ActionDown = "", ActionUp = "";
	public int itemNumber;
	public float targetScale;

	void OnMouseDown() { Send(ActionDown); }
	void OnMouseUp() { Send(ActionUp); }

	void Send(string action)
	{
		if (targetObject != null && action != "")
			targetObject.SendMessage(action, itemNumber);
	}
}
