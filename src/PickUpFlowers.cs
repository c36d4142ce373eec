/*
 * When a flower-tagged collider enters the trigger, it is removed from the terrain's placed-object
 * list and attached to the hand transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickUpFlowers : MonoBehaviour
{
    public Transform hand;
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "flower")
        {
            
            // Removing it from the list keeps RegenMap from destroying the carried flower.
            GameObject.Find("Terrain").GetComponent<PlaceStuff>().everything.Remove(Other.gameObject);
            Other.gameObject.transform.parent = hand;
            Other.gameObject.transform.position = hand.position;
        }
    }
}
