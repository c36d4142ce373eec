/*
 * Trigger zone under a passenger: when a Player-tagged body rests in it, the passenger is handed
 * to that car, its target building is activated, and every passenger's target area is turned off.
 */
using UnityEngine;

public class NPCTargetAreaController : MonoBehaviour
{
    GameObject parentOBJ;
    GameObject parentTargetBuilding;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Pickup happens only when the car is nearly stopped, at a speed of at most 0.15 units
            // per second.
            if(other.gameObject.GetComponent<Rigidbody>().velocity.magnitude <= 0.15f)
            {
                parentOBJ = gameObject.transform.parent.gameObject;
                parentTargetBuilding = parentOBJ.GetComponent<TaxiPassenger>().TargetBuilding;

                parentTargetBuilding.GetComponent<BuildingYouCanEndAt>().ActivateBuilding();
                other.gameObject.GetComponent<CarPassengerController>().SetPassenger(parentOBJ);
                parentOBJ.GetComponent<TaxiPassenger>().inCar = true;

                // Deactivating this zone stops further trigger calls for it.
                gameObject.SetActive(false);
            
                TaxiPassenger[] passengers = FindObjectsOfType<TaxiPassenger>();

                foreach(TaxiPassenger passenger in passengers)
                {
                    passenger.disableTargetArea();
                }
            }
        }
    }
}
