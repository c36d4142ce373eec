/*
 * Builds a taxi, a drop-off area hidden under one building, and two passengers bound for that
 * building, each with a pickup area. No physics engine runs, so the tests send OnTriggerStay to an
 * area with a visitor's collider themselves. They check that only the taxi, moving slowly enough,
 * takes a passenger aboard and seats it, that the pointer then turns toward the passenger's
 * building, and that the drop-off pays the fare and shows the other passenger's area again.
 */
using UnityEngine;
using Xunit;

public class TaxiTests : SceneTest
{
	GameObject taxi, dropOff;
	CarPassengerController car;
	ScriptAndLifeController life;
	TaxiPassenger[] passengers = new TaxiPassenger[2];

	public TaxiTests ()
	{
		taxi = Make ("Taxi", "Player");
		taxi.AddComponent<Rigidbody> ();
		taxi.AddComponent<Collider> ();
		car = taxi.AddComponent<CarPassengerController> ();
		car.passengerSeat = Make ("Seat").transform;
		// Seat and exit are plain world points; the tests compare the passenger's position with
		// them.
		car.passengerSeat.position = new Vector3 (0, 1, 0);
		car.exitPoint = Make ("Exit").transform;
		car.exitPoint.position = new Vector3 (5, 0, 5);
		car.pointer = Make ("Pointer");
		car.pointer.SetActive (false);
		life = taxi.AddComponent<ScriptAndLifeController> ();
		GameObject building = Make ("Building");
		building.transform.position = new Vector3 (-20, 3, 40);
		building.AddComponent<BuildingYouCanEndAt> ().TargetArea = dropOff = Make ("Drop-off");
		dropOff.transform.parent = building.transform;
		dropOff.AddComponent<BuildingTargetAreaController> ();
		dropOff.SetActive (false);
		for (int i = 0; i < 2; i++) {
			passengers[i] = Make ("Passenger").AddComponent<TaxiPassenger> ();
			passengers[i].TargetBuilding = building;
			// Fares 10 and 11.
			passengers[i].fare = 10 + i;
			passengers[i].TargetArea = Make ("Pickup");
			passengers[i].TargetArea.transform.parent = passengers[i].transform;
			passengers[i].TargetArea.AddComponent<NPCTargetAreaController> ();
		}
	}

	static void Stay (GameObject area, GameObject visitor)
	{
		area.SendMessage ("OnTriggerStay", visitor.GetComponent<Collider> ());
	}

	[Fact]
	public void StoppedTaxiPicksUpThePassenger ()
	{
		GameObject van = Make ("Van");
		van.AddComponent<Collider> ();
		Stay (passengers[0].TargetArea, van);
		taxi.GetComponent<Rigidbody> ().velocity = new Vector3 (0.2f, 0, 0);
		Stay (passengers[0].TargetArea, taxi);
		// A van with a collider is ignored, and the taxi at speed 0.2 is too fast; at 0.1 the
		// pickup happens.
		Assert.Null (car.passenger);

		taxi.GetComponent<Rigidbody> ().velocity = new Vector3 (0.1f, 0, 0);
		Stay (passengers[0].TargetArea, taxi);
		Assert.True (passengers[0].inCar);
		Assert.Same (taxi.transform, passengers[0].transform.parent);
		Assert.Equal (car.passengerSeat.position, passengers[0].transform.position);
		Assert.Equal (10, life.currentFare);
		Assert.True (car.pointer.activeSelf);
		Assert.True (dropOff.activeSelf);
		// While one passenger rides, every pickup area is hidden, the other passenger's too.
		Assert.All (passengers, p => Assert.False (p.TargetArea.activeSelf));
	}

	[Fact]
	public void PointerTurnsTowardTheTargetBuilding ()
	{
		Stay (passengers[1].TargetArea, taxi);
		taxi.SendMessage ("Update");
		Vector3 toward = (passengers[1].TargetBuilding.transform.position - car.pointer.transform.position).normalized;
		// After one Update, the pointer at the origin faces the building at (-20, 3, 40) to within
		// a tiny angle.
		Assert.True (Vector3.Dot (car.pointer.transform.forward, toward) > 0.9999f);
	}

	[Fact]
	public void StoppedTaxiDropsOffAndPays ()
	{
		life.moneyLeft = 5;
		Stay (passengers[0].TargetArea, taxi);
		Stay (dropOff, taxi);
		// 5 plus passenger 0's fare of 10 gives 15, and no fare is left pending.
		Assert.Equal (15, life.moneyLeft);
		Assert.Equal (0, life.currentFare);
		Assert.Null (passengers[0].transform.parent);
		Assert.Equal (car.exitPoint.position, passengers[0].transform.position);
		Assert.False (dropOff.activeSelf);
		Assert.False (car.pointer.activeSelf);
		Assert.True (passengers[1].TargetArea.activeSelf);
		// Only the waiting passenger's area comes back.
		Assert.False (passengers[0].TargetArea.activeSelf);
	}
}
