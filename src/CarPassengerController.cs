/*
 * Holds at most one passenger: SetPassenger seats it under the car, shows the pointer and reports
 * its fare; Update then aims the pointer at its TargetBuilding each frame; RemovePassenger pays
 * the fare into moneyLeft, drops the passenger at the exit point and resets the shown fare to
 * zero.
 */
using UnityEngine;

public class CarPassengerController : MonoBehaviour
{
	public GameObject passenger;
	public Transform passengerSeat;
	public Transform exitPoint;
	public GameObject pointer;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (passenger != null) {
			pointer.transform.LookAt(passenger.GetComponent<TaxiPassenger> ().TargetBuilding.transform);
		}
	}

	public void SetPassenger (GameObject passengerObj)
	{
		// Calls made while a passenger is already seated are ignored.
		if (passenger == null) {
			pointer.SetActive (true);
			passenger = passengerObj;
			passengerObj.transform.parent = gameObject.transform;
			passengerObj.transform.position = passengerSeat.transform.position;
			gameObject.GetComponent <ScriptAndLifeController> ().updateFare (passenger.GetComponent <TaxiPassenger> ().fare);
		}
	}

	public void RemovePassenger ()
	{
		if (passenger != null) {
            pointer.SetActive(false);
			gameObject.GetComponent <ScriptAndLifeController> ().moneyLeft += passenger.GetComponent <TaxiPassenger> ().fare;
			passenger.transform.parent = null;
			passenger.transform.position = exitPoint.transform.position;
			gameObject.GetComponent <ScriptAndLifeController> ().updateFare (0);
			passenger = null;
		}
	}

}
