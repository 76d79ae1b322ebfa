// Stand-in for NGUI's widgets: UILabel, UIToggle, UISlider, UIButton, EventDelegate and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class UIToggle : MonoBehaviour {
	public bool value;
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>
/// A click runs each of its delegates.
/// </summary>
public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() {
		foreach(EventDelegate d in onClick.ToArray()) d.Execute();
	}
}

/// <summary>
/// A method of a target behaviour, called by name with the arguments given.
/// </summary>
[System.Serializable]
public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters) {
		this.target = target;
		this.methodName = methodName;
		this.parameters = parameters;
	}

	public void Execute() {
		if(target != null) Engine.Send(target, methodName, parameters);
	}
}

public static class NGUITools {
	/// <summary>
	/// Both ends are included.
	/// </summary>
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}
