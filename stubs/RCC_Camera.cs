// Stand-in for Realistic Car Controller's camera: it follows the car it holds at a fixed offset.
using UnityEngine;

/// <summary>
/// Each frame the camera stands at offset from playerCar.
/// </summary>
public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public Vector3 offset = new Vector3(0, 3, -6);

    void Update()
    {
        if (playerCar != null)
        {
            transform.position = playerCar.position + offset;
        }
    }
}
