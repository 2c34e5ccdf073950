/// <summary>
/// Runs a scripted tutorial from FixedUpdate while the shared manager's game value is 3, using
/// DoOnce as a tick counter that times everything. It reads the manager's score as a stage marker
/// (-1, 0, 2, 5, 7). In each stage it spawns cars at fixed ticks, then shows a slide and sets pause
/// to 1. Once pause is back at 0, it destroys the slide. At stage 7, after enough ticks, it hands
/// control back with game set to 1, records the "Tutorial" preference and destroys itself.
/// </summary>
[System.Serializable]
public class tutorial : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject CarSpawner;
    public int DoOnce;
    public int num;
    public UnityEngine.GameObject clone;
    public UnityEngine.GameObject Pause;
    public UnityEngine.GameObject FSlide;
    public UnityEngine.GameObject SSlide;
    public UnityEngine.GameObject TSlide;
    public UnityEngine.GameObject FoSlide;
    private UnityEngine.GameObject Manager;
    private manager MS;
    public virtual void Start()
    {
        // Start runs before the first FixedUpdate, so MS is set before any stage logic reads it.
        this.Manager = UnityEngine.GameObject.Find("Manager");
        this.MS = ((manager)this.Manager.GetComponent(typeof(manager)));
    }
    public virtual void FixedUpdate()
    {
        if (MS.game == 3)
        {
            if (MS.score == -1)
            {
                // A score of -1 restarts the sequence: DoOnce goes back to 0 and score becomes 0,
                // so the next tick spawns the first car.
                DoOnce = 0;
                MS.score = 0;
            }
            else if (MS.score == 0)
            {
                if (DoOnce == 0)
                {
                    // Each spawn sets rot first. The code pairs 1 with the -135° spawns at (11.74,
                    // -10.8) and 0 with every other spawn.
                    MS.rot = 0;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(-13.18f, 0.1f, 9.26f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 45, 0))));
                    clone.name = "car" + num;
                }
                else if (DoOnce == 50)
                {
                    MS.rot = 0;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(-8.47f, 0.1f, -12.4f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, -45, 0))));
                    clone.name = "car" + num;
                }
                // num grows on every tick of stages 0, 2 and 5, so each "car" + num name is
                // distinct.
                num++;
                // The cap at 115 holds DoOnce in place if the stage lasts longer. When score
                // reaches 2, counting resumes at 115, and the first stage-2 car appears 5 ticks
                // later, at 120.
                if (DoOnce < 115)
                    DoOnce++;
                // The check runs after the increment, so the slide appears on the tick where
                // DoOnce goes from 103 to 104. clone now refers to the slide, not the last car.
                if (DoOnce == 104)
                {
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(FSlide, new UnityEngine.Vector3(3.76f, 1.83f, -4.78f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(40, 0, 180))));
                    MS.pause = 1;
                }
                // Only the slide is destroyed here, once pause has been cleared and at least two
                // ticks have passed since it appeared.
                if (DoOnce > 105 && MS.pause == 0)
                    UnityEngine.Object.Destroy(clone);
            }
            else if (MS.score == 2)
            {
                if (DoOnce == 120)
                {
                    MS.rot = 1;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(11.74f, 0.1f, -10.8f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, -135, 0))));
                    clone.name = "car" + num;
                }
                else if (DoOnce == 130)
                {
                    MS.rot = 0;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(-12.44f, 0.1f, 10f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 45, 0))));
                    clone.name = "car" + num;
                }
                else if (DoOnce == 140)
                {
                    MS.rot = 0;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(13.18f, 0.1f, -9.26f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, -135, 0))));
                    clone.name = "car" + num;
                }
                num++;
                // The cap at 200 makes stage 5 start exactly at its first spawn tick, because
                // DoOnce == 200 on arrival.
                if (DoOnce < 200)
                    DoOnce++;
                if (DoOnce == 194)
                {
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(SSlide, new UnityEngine.Vector3(-3.84f, 0.86f, -6.83f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(40, 0, 180))));
                    MS.pause = 1;
                }
                if (DoOnce > 195 && MS.pause == 0)
                    UnityEngine.Object.Destroy(clone);
            }
            if (MS.score == 5)
            {
                if (DoOnce == 200)
                {
                    MS.rot = 1;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(11.74f, 0.1f, -10.8f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, -135, 0))));
                    clone.name = "car" + num;
                }
                else if (DoOnce == 210)
                {
                    MS.rot = 0;
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(CarSpawner, new UnityEngine.Vector3(-12.44f, 0.1f, 10f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 45, 0))));
                    clone.name = "car" + num;
                }
                num++;
                // The cap at 300 matches stage 7's slide check, which runs before its increment,
                // so that slide appears on the first stage-7 tick.
                if (DoOnce < 300)
                    DoOnce++;
                if (DoOnce == 294)
                {
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(TSlide, new UnityEngine.Vector3(-4.27f, 0.86f, -6.83f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(40, 0, 180))));
                    MS.pause = 1;
                }
                if (DoOnce > 295 && MS.pause == 0)
                    UnityEngine.Object.Destroy(clone);
            }
            if (MS.score == 7)
            {
                // Stage 7 has no cap. Counting from 300, the tutorial ends once DoOnce passes 430,
                // 131 ticks after the slide appeared. The steps here reset the score, hand control
                // back with game set to 1, show the Pause object, remove the slide and this
                // object, and store Tutorial = 1.
                if (DoOnce > 430)
                {
                    MS.score = 0;
                    MS.game = 1;
                    Pause.SetActive(true);
                    UnityEngine.Object.Destroy(clone);
                    UnityEngine.Object.Destroy(this.gameObject);
                    UnityEngine.PlayerPrefs.SetInt("Tutorial", 1);
                }
                if (DoOnce == 300)
                    clone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(FoSlide, new UnityEngine.Vector3(0, 1.56f, -5.37f), UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(40, 0, 180))));
                DoOnce++;
            }
        }
    }
}
