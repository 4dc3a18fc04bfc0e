/*
 * Runs a more-games screen: it sizes the camera to the screen shape, builds one banner per game in
 * UcitajSaServera.igre once that list is marked updated, and turns taps on banners and buttons
 * into store links. Banner images are read from files in UcitajSaServera.moreGamesDataPath. A tap
 * counts only when press and release hit the same named collider and MGSlider.distance shows no
 * drag.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using UnityEngine.UI;
public class PodesiMoreGamesWWW : MonoBehaviour
{
    /// <summary>
    /// Total scroll height, (brRedova + 2) * stepY, set by PopuniBanere; kept static so any script
    /// can read it.
    /// </summary>
    public static float pomRangeY = 0;
    public GameObject bannerPrefab;
    string rez = string.Empty;
    /// <summary>
    /// Grown by the number of banners in PopuniBanere; the starting value adds fixed extra rows to
    /// the height.
    /// </summary>
    public int brRedova = 4;
    public int brKolona = 1;
    int brojBanera;
    public GameObject MeniMoreGames;
    public GameObject ButtonCom;

    Transform mg_holder;
    Transform mg_slider;
    MGSlider mgs;
    public float SlideY;
    public TextMesh info;

    /// <summary>
    /// Vertical spacing between banner rows, in mg_holder local units.
    /// </summary>
    float stepY = 4f;

    /// <summary>
    /// Name given to the next banner; starting at 4 makes banner names begin at "4".
    /// </summary>
    int br_banner = 4;


    void OnEnable()
    {
        Debug.Log(Camera.main.aspect.ToString());
        float asp = Camera.main.aspect;

        // Later tests overwrite earlier ones, so above 0.7 gives 7.2, above 0.63 gives 8.1, 0.57
        // up to below 0.63 gives 6, and below 0.57 gives 7; exactly 0.63 changes nothing. E.g.
        // 0.58 first sets 9, then 6.
        if (asp > (0.63))
        {
            Camera.main.orthographicSize = 8.1f;
        }

        if (asp > (0.7))
        {
            Camera.main.orthographicSize = 7.2f;
        }

        if (asp < (0.6))
        {
            Camera.main.orthographicSize = 9f;
        }

        if (asp < (0.63))
        {
            Camera.main.orthographicSize = 6f;

        }

        if (asp < (0.57))
        {
            Camera.main.orthographicSize = 7f;
        }

    }
    void Start()
    {
        // The coroutine runs only to its first wait before the lookups below, and that 0.1 s wait
        // lets mg_holder be found before PopuniBanere uses it.
        StartCoroutine(SacekajAzuriranje());

        mg_holder = MeniMoreGames.transform.Find("MG_Container");
        mg_holder.transform.position = new Vector3(1.2f, 1f, -3f);
        mg_slider = MeniMoreGames.transform.Find("1");

        mgs = mg_slider.GetComponent<MGSlider>();

    }
    void Update()
    {
        // Remembers what the press hit so the release can be compared against it.
        if (Input.GetMouseButtonDown(0))
        {
            rez = RaycastFunct(Input.mousePosition);
            if (rez != string.Empty && rez != "Zatamni" && rez != "Slider")
            {
            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            // A press on Zatamni or on nothing makes the release do nothing.
            if (rez != string.Empty && rez != "Zatamni")
            {
                string rez2 = RaycastFunct(Input.mousePosition);
                // Only a release on the same named object counts as a tap.
                if (rez == rez2)
                {


                    if (rez2 == "DugmeBack")
                    {

                        gameObject.SetActive(false);

                    }
                    // Below 0.1 the slider has not been dragged, so the tap opens a link; a drag
                    // ending on a banner does nothing.
                    if (MGSlider.distance < 0.1)
                    {

                        if (rez2 == "test1")
                        {
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.mermaidsalondressupgames");
                            // Reports the choice with a label through a ButtonClick message on
                            // ButtonCom.
                            ButtonCom.SendMessage("ButtonClick", "More games***achristmasstorygame");
                        }
                        else if (rez2 == "test2")
                        {
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.christmasdressupgames");
                            ButtonCom.SendMessage("ButtonClick", "More games***christmasdressupgames");

                        }
                        else if (rez2 == "test3")
                        {

                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.fairysalondressupgames");
                            ButtonCom.SendMessage("ButtonClick", "More games***fairysalondressupgames");

                        }

                    }

                    if (rez2 == "btnCloseMoreGames")
                    {
                    }
                    else
                    {
                        // Banners are named 4 to Count + 3, so this bound covers them; e.g. 3
                        // games give names 4, 5, 6 and i runs 0 to 6.
                        for (int i = 0; i < UcitajSaServera.igre.Count + 4; i++)
                        {
                            if (rez2 == i.ToString())
                            {
                                if (MGSlider.distance < 0.1)
                                {
                                    // Find returns an active object with that name, and the banner
                                    // prefab must carry IgraPodaci.
                                    GameObject go = GameObject.Find(i.ToString());
                                    IgraPodaci ip = go.GetComponent<IgraPodaci>();

                                    try
                                    {
                                        Application.OpenURL(ip.Adresa);
                                    }
                                    catch (System.Exception)
                                    {
                                        Debug.LogError("PodesiMoreGamesWWW: openURL error");
                                    }
                                }
                            }
                        }

                    }

                }
            }
        }
    }

    private static bool JeUnutarFoldera(string baza, string putanja)
    {
        // Both paths are made absolute, resolving segments like "..", and the trailing separator
        // stops a sibling such as MoreGamesData2 matching by prefix. E.g. base /d/MoreGamesData/
        // with ../x.png becomes /d/x.png and is rejected. Exceptions from GetFullPath are not
        // caught here.
        string punaBaza = Path.GetFullPath(baza);
        if (!punaBaza.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            punaBaza += Path.DirectorySeparatorChar;
        }
        string puna = Path.GetFullPath(putanja);
        return puna.StartsWith(punaBaza, System.StringComparison.Ordinal);
    }

    string RaycastFunct(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray;
        ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);

        // Returns the name of the first 3D collider hit within 30 units, or an empty string on a
        // miss; 2D colliders are not hit.
        if (Physics.Raycast(ray, out hit, 30.0f))
        {
            return hit.transform.name;
        }
        return string.Empty;
    }

    IEnumerator SacekajAzuriranje()
    {
        yield return new WaitForSeconds(.1f);

        Debug.Log("********KRAJ");

        // Shows the game count and data folder on the info text.
        info.text += "\n  UC " + UcitajSaServera.igre.Count;
        info.text += "\n " + UcitajSaServera.moreGamesDataPath;

        // Checked once; if the web update has not finished within 0.1 s, no banners are built on
        // this start.
        if (UcitajSaServera.bAzurirano)
        {
            PopuniBanere();
        }
        yield return new WaitForSeconds(1f);

    }

    void PopuniBanere()
    {
        brojBanera = UcitajSaServera.igre.Count;



        // E.g. a start of 4 with 3 games gives 7 rows.
        brRedova += brojBanera;
        int red = 0;
        int kolona = 0;
        Debug.Log(UcitajSaServera.igre.Count);
        foreach (var item in UcitajSaServera.igre)
        {
            GameObject slika = (GameObject)Instantiate(bannerPrefab);
            slika.name = br_banner.ToString();
            IgraPodaci ip = slika.GetComponent<IgraPodaci>();
            ip.Adresa = item.Value.Adresa;
            ip.Slika = item.Value.Slika;
            ip.Naziv = item.Value.Naziv;

            float x = 1.5f;
            float y = 3.5f;
            slika.transform.parent = mg_holder;
            // Each banner sits one row lower: with stepY 4, rows 0, 1, 2 go to local y 3.5, -0.5,
            // -4.5.
            slika.transform.localPosition = new Vector3(x, y - red * stepY);
            slika.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            slika.transform.localScale = new Vector3(1.3f, 1.3f, 1);

            BoxCollider bx = slika.GetComponent<BoxCollider>();
            // Any failure in this block, such as a missing or undecodable file, leaves the
            // prefab's own sprite and collider in place.
            try
            {
                var texture = new Texture2D(1, 1);

                // Rejects image names that resolve outside the data folder; the throw lands in the
                // catch below.
                if (!JeUnutarFoldera(UcitajSaServera.moreGamesDataPath, UcitajSaServera.moreGamesDataPath + ip.Slika))
                {
                    throw new IOException("Invalid image path: " + ip.Slika);
                }
                FileStream fsSource = new FileStream(UcitajSaServera.moreGamesDataPath + ip.Slika, FileMode.Open, FileAccess.Read);
                byte[] data = new byte[fsSource.Length];
                fsSource.Read(data, 0, (int)fsSource.Length);
                // LoadImage resizes the 1x1 texture to the decoded image.
                texture.LoadImage(data);
                fsSource.Close();

                // Pivot (1, 1) puts the sprite's origin at its top-right corner; the collider is
                // then fitted to the sprite's bounds.
                Sprite dugme = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(1, 1));
                slika.transform.Find("slika").GetComponent<SpriteRenderer>().sprite = dugme;
                bx.center = dugme.bounds.center;
                bx.size = dugme.bounds.size;
            }
            catch { }
            // The counter advances for every banner, so a failed image keeps its own name.
            br_banner++;
            kolona++;
            red++;
        }
        // The holder's 2D collider must be a BoxCollider2D for this cast.
        BoxCollider2D bx2 = (BoxCollider2D)mg_holder.GetComponent<Collider2D>();
        if (brRedova > 0)
        {
            // E.g. brRedova 7 gives 9 * 4 = 36, a collider 29 tall with y offset -10.
            pomRangeY = (brRedova + 2) * stepY;
            Debug.Log("pomRangeY " + pomRangeY);
            bx2.size = new Vector2(10.5f, pomRangeY - 7f);
            bx2.offset = new Vector2(-0.4f, -pomRangeY / 2 + 8f);
            bx2.enabled = true;
        }
        else
        {
            // Reached only when brRedova ends at zero or below; the collider is then disabled.
            pomRangeY = 0;
            bx2.size = new Vector2(10.5f, 0 - 7f);
            bx2.offset = new Vector2(-0.4f, 0);
            bx2.enabled = false;
        }
    }

}
