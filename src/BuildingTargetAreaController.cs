using UnityEngine;

public class BuildingTargetAreaController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			print ("car in trigger");

			// Drop-off fires only once the car is nearly stopped, at speed 0.15 or less, while it
			// stays inside this area.
			if (other.gameObject.GetComponent <Rigidbody> ().velocity.magnitude <= 0.15) {
				////gameObject is the Target Area
				transform.parent.GetComponent <BuildingYouCanEndAt> ().DeactivateBuilding ();
				other.gameObject.GetComponent <CarPassengerController> ().RemovePassenger ();
				gameObject.SetActive (false);
				// After the drop-off, every TaxiPassenger in the scene gets enableTargetArea.
				TaxiPassenger[] passengers = FindObjectsOfType <TaxiPassenger> ();
				foreach (TaxiPassenger passenger in passengers) {
					passenger.enableTargetArea ();
				}
			}
		}

	}
}
