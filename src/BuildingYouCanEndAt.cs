using UnityEngine;

public class BuildingYouCanEndAt : MonoBehaviour
{
	public GameObject TargetArea;
	public string buildingName;
	private bool isActiveTargetBuilding;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Shows this building's target area. DeactivateBuilding hides it, and isActiveTargetBuilding
	/// records whichever call came last.
	/// </summary>
	public void ActivateBuilding ()
	{
		TargetArea.SetActive (true);
		isActiveTargetBuilding = true;
	}

	public void DeactivateBuilding ()
	{
		TargetArea.SetActive (false);
		isActiveTargetBuilding = false;
	}
}
