/*
 * Spawns one car at this spawner's position and rotation, choosing the prefab from a random roll
 * whose range depends on the shared manager's score and game state, then deletes the spawner. Each
 * copy takes the spawner's name, which CarS compares with a click's raycast hit. The roll r maps
 * in bands of ten: 0–9 Car1, 10–19 Car3, 20–29 Car4, 30–39 Car5, 40–49 Car7, 50–59 Car9, 60–69
 * Car10, and 70–75 Car8.
 */
using UnityEngine;

[System.Serializable]
public class CarSpawner : MonoBehaviour
{
    public GameObject Car1;
    public GameObject Car3;
    public GameObject Car4;
    public GameObject Car5;
    public GameObject Car6;
    public GameObject Car7;
    public GameObject Car8;
    public GameObject Car9;
    public GameObject Car10;
    public GameObject clone;
    public int r;
    GameObject Manager;
    manager MS;

    public virtual void Start()
    {
        Manager = GameObject.Find("Manager");
        MS = (manager) Manager.GetComponent(typeof(manager));
        // Integer Random.Range excludes its upper bound: above score 10 r runs 0 to 74, so Car8
        // can appear; at score 10 or below, 0 to 69 leaves Car8 out.
        if (MS.score > 10 && MS.game != 3) { r = Random.Range(0, 75); }
        else
        {
            if (MS.score <= 10 && MS.game != 3) { r = Random.Range(0, 70); }
            else
            {
                // With game 3, score 5 and nonzero rot, r fixed at 72 always selects Car8; any
                // other game 3 case rolls 0 to 29, limiting it to Car1, Car3 and Car4.
                if (MS.game == 3 && MS.score == 5 && MS.rot != 0)
                {//rdeča luč
                    r = 72;
                }
                else { r = Random.Range(0, 30); } //v rdeči luči naj prihaja manj avtomobilov
            }
        }

        if (r < 10)
        {
            clone = (GameObject)Instantiate(Car1, transform.position, transform.rotation);
            clone.name = gameObject.name; //nastavi im ime, da ugotovimo če smo jih zadeli, drugače se jih ustvari skupaj
        }
        else
        {
            if (r < 20)
            {
                clone = (GameObject)Instantiate(Car3, transform.position, transform.rotation);
                clone.name = gameObject.name;
            }
            else
            {
                if (r < 30)
                {
                    clone = (GameObject)Instantiate(Car4, transform.position, transform.rotation);
                    clone.name = gameObject.name;
                }
                else
                {
                    if (r < 40)
                    {
                        clone = (GameObject)Instantiate(Car5, transform.position, transform.rotation);
                        clone.name = gameObject.name;
                    }
                    else
                    {
                        if (r < 50)
                        {
                            clone = (GameObject)Instantiate(Car7, transform.position, transform.rotation);
                            clone.name = gameObject.name;
                        }
                        else
                        {
                            if (r < 60)
                            {
                                clone = (GameObject)Instantiate(Car9, transform.position, transform.rotation);
                                clone.name = gameObject.name;
                            }
                            else
                            {
                                if (r < 70)
                                {
                                    clone = (GameObject)Instantiate(Car10, transform.position, transform.rotation);
                                    clone.name = gameObject.name;
                                }
                                else { if (r < 76) { clone = (GameObject)Instantiate(Car8, transform.position, transform.rotation); clone.name = gameObject.name; } }
                            }
                        }
                    }
                }
            }
        }

        // Every possible r is below 76, so each spawner makes exactly one car before it is
        // removed.
        UnityEngine.Object.Destroy(gameObject);
    }
}
