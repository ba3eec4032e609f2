using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       // This turns about local z at 5 degrees per second per unit of horizontal input. Positive
       // input gives a negative turn.
       transform.Rotate(-Vector3.forward * Time.deltaTime * 5 *CnControls.CnInputManager.GetAxis("Horizontal"));
    }
}
