using UnityEngine;

/// <summary>
/// Gives each manager one shared instance: Instance is the live T in the scene, or a new object
/// holding one when there is none.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
				instance = FindObjectOfType(typeof(T)) as T;
			if (!instance)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
