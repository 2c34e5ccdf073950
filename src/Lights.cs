/*
 * Blinks a lights object with a sine wave while play is unpaused, reading pause from the shared
 * manager.
 */
using UnityEngine;

[System.Serializable]
public class Lights : MonoBehaviour
{
    public float duration;
    float phi;
    float amplitude;
    GameObject Manager;
    manager MS;
    public GameObject lights;

    public Lights() { duration = 1; }

    public virtual void Start()
    {
        Manager = GameObject.Find("Manager");
        MS = (manager) Manager.GetComponent(typeof(manager));
    }

    public virtual void Update()
    {
        phi = Time.time / duration * 3.14f;
        // Amplitude spans 0 to 0.6; at or below 0.3 the sine is non-positive, so lights stay on
        // for about half of each 2*duration period.
        amplitude = Mathf.Sin(phi) * 0.3f + 0.3f;

        if (MS.pause == 0)
        {
            if (amplitude <= 0.3f)
            {
                lights.SetActive(true);
            }
            else
            {
                lights.SetActive(false);
            }
        }
    }
}
