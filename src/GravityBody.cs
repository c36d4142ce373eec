/*
 * Each LateUpdate, passes the rigidbody to the assigned attractor and stores the returned vector
 * for getGravVector.
 */
using UnityEngine;

public class GravityBody : MonoBehaviour
{
    public GravityAttractor CurrentAttraction;
    public Rigidbody objectBody;
    Vector3 gravityVector;

	void Start ()
    {		
	}

	private void LateUpdate ()
    {      
         if (CurrentAttraction != null)
         {
             if(objectBody != null)
             {
                 gravityVector = CurrentAttraction.Attract(objectBody);
             }
         }
	}

    /// <summary>
    /// Zero vector until the first attraction runs.
    /// </summary>
    public Vector3 getGravVector()
    {
        return gravityVector;
    }
}
