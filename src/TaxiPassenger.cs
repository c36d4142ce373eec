using UnityEngine;

public class TaxiPassenger : MonoBehaviour
{
	public GameObject TargetBuilding;
	public GameObject TargetArea;
	public int fare;
	public bool inCar;

	/// <summary>
	/// Hides this passenger's pickup area. enableTargetArea shows it again unless the passenger has
	/// been picked up: inCar stays set after the drop-off, so a delivered passenger is not offered again.
	/// </summary>
	public void disableTargetArea ()
	{
		TargetArea.SetActive (false);
	}

	public void enableTargetArea ()
	{
		if (!inCar) {
			TargetArea.SetActive (true);
		}
	}
}
