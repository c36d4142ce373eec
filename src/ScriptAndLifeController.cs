using UnityEngine;

public class ScriptAndLifeController : MonoBehaviour
{
	public int moneyLeft;
	public int currentFare;

	/// <summary>
	/// Keeps the fare now pending; 0 means none is.
	/// </summary>
	public void updateFare (int fare)
	{
		currentFare = fare;
	}
}
