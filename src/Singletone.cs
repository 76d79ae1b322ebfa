using UnityEngine;

/// <summary>
/// One T for the whole game, made on first use on its own GameObject that survives scene loads.
/// </summary>
public static class Singletone<T> where T : MonoBehaviour, new() {
	static T instanceR;

	public static T instance {
		get {
			if(instanceR == null) {
				GameObject go = new GameObject(typeof(T).Name);
				instanceR = go.AddComponent<T>();
				Object.DontDestroyOnLoad(go);
			}
			return instanceR;
		}
	}
}
