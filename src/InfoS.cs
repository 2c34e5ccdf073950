/*
 * Removes its object once its frame counter i exceeds 150.
 */
using UnityEngine;

[System.Serializable]
public class InfoS : MonoBehaviour
{
    public int i;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (i > 150) { UnityEngine.Object.Destroy(gameObject); }
        i += 1;
    }
}
