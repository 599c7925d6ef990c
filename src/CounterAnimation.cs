using UnityEngine;

/// <summary>
/// Counts the number on its label up to a target, a step each frame.
/// </summary>
public class CounterAnimation : MonoBehaviour
{
	/// <summary>
	/// How many frames a count takes.
	/// </summary>
	public int frames = 30;
	long current, target, step;
	bool counting;

	public void StartCounter(long target, int from)
	{
		this.target = target;
		current = from;
		step = System.Math.Max(1, (target - from + frames - 1) / frames);
		counting = true;
		show();
	}

	public void StartCounter_1(int target)
	{
		StartCounter(target, 0);
	}

	void Update()
	{
		if (!counting)
			return;
		current = System.Math.Min(target, current + step);
		counting = current < target;
		show();
	}

	void show()
	{
		GetComponent<UILabel>().text = current.ToString();
	}
}
