using UnityEngine;

/// <summary>
/// Flashes the child lights in turn, one every 0.5 s of game time, while activeLight is true. While it
/// is false every child light is off.
/// </summary>
public class PoliceLights : MonoBehaviour
{
    public bool activeLight = true;
    float elapsed;
    int current;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= 0.5f)
        {
            elapsed -= 0.5f;
            current = (current + 1) % transform.childCount;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(activeLight && i == current);
        }
    }
}
