/*
 * Animates a hair sprite by cycling frames loaded from a Resources folder picked per character.
 * OnEnable chooses the folder from ButtonManager.redBrojLika the first time, then ChangeHair
 * restarts the HairAnimation coroutine. That coroutine loops while the object is active, playing
 * bursts of a four-frame cycle at a randomly chosen speed.
 */
using UnityEngine;
using System.Collections;

public class KosaAnimSkripta : MonoBehaviour
{
    /// <summary>
    /// Empty until first set; once filled, later enables reuse it, so a path given to ChangeHair
    /// survives deactivation.
    /// </summary>
    string pathToHair = string.Empty;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        if (pathToHair == string.Empty)
        {
            // Values 0 to 3 map to four character folders; any other value leaves the path empty.
            if (ButtonManager.redBrojLika == 0)
            {
                pathToHair = "Odeca/Dinah/Kosa/1";

            }
            else if (ButtonManager.redBrojLika == 1)
            {
                pathToHair = "Odeca/Aria/Kosa/1";

            }
            else if (ButtonManager.redBrojLika == 2)
            {
                pathToHair = "Odeca/Philip/Kosa/1";
            }
            else if (ButtonManager.redBrojLika == 3)
            {
                pathToHair = "Odeca/Character4/Kosa/1";
            }
        }
          
        ChangeHair(pathToHair);
    }
    public void ChangeHair(string path)
    {
      


        pathToHair = path;

        // Stopping by name first keeps just one loop running; the string form of StopCoroutine
        // only stops coroutines started by string, so both calls use the name.
        StopCoroutine("HairAnimation");
        StartCoroutine("HairAnimation");


    }

    IEnumerator HairAnimation()
    {
        Sprite[] hair;
        // Loaded once per start, so a new path takes effect only through ChangeHair's restart; the
        // folder needs at least three sprites for indices 0 to 2.
        hair = Resources.LoadAll<Sprite>(pathToHair);

        while (gameObject.activeSelf)
        {
            // Integer Range excludes the maximum, giving 1 to 9: even values play at 0.15 s per
            // frame, odd ones at 0.25 s. The value is also the cycle count, e.g. 4 gives 4 cycles
            // of 4 frames, about 2.4 s.
            int random = Random.Range(1, 10);
            if (random % 2 == 0)
            {
                while (random > 0)
                {
                    // Each cycle shows frames 0, 1, 2, 1, so the motion swings back before
                    // repeating.
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[0];
                    yield return new WaitForSeconds(0.15f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[1];
                    yield return new WaitForSeconds(0.15f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[2];
                    yield return new WaitForSeconds(0.15f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[1];
                    yield return new WaitForSeconds(0.15f);
                    yield return new WaitForEndOfFrame();
                    random--;
                }
            }
            else
            {
                while (random > 0)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[0];
                    yield return new WaitForSeconds(0.25f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[1];
                    yield return new WaitForSeconds(0.25f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[2];
                    yield return new WaitForSeconds(0.25f);
                    yield return new WaitForEndOfFrame();
                    gameObject.GetComponent<SpriteRenderer>().sprite = hair[1];
                    yield return new WaitForSeconds(0.25f);
                    yield return new WaitForEndOfFrame();
                    random--;
                }
            }
        }
    }
}
