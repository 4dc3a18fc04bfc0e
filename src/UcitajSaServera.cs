/*
 * Keeps a list of promoted games and their banner images in a local folder, synced with a server.
 * Start picks the folder, loads the saved XML into the static igre, then downloads the server XML.
 * On success the parsed list replaces igre, the XML is saved over the local copy, and each missing
 * image is downloaded and written as PNG. bAzurirano marks that this has happened;
 * PodesiMoreGamesWWW reads igre, moreGamesDataPath and bAzurirano. The object survives scene
 * loads, and the static flag stops a later Start from repeating the work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using System.IO;

public class UcitajSaServera : MonoBehaviour
{
    public static bool bAzurirano = false;
    public static string test = string.Empty;
    /// <summary>
    /// Game entries keyed by Naziv; static, so they outlive this object and any scene.
    /// </summary>
    public static Dictionary<string, IgraPodaci> igre = new Dictionary<string, IgraPodaci>();
    private Dictionary<string, IgraPodaci> igreWeb = new Dictionary<string, IgraPodaci>();

    public string serverPath = string.Empty;
    public string xmlName = "banner.xml";
    /// <summary>
    /// Ends in a slash; image and XML names are appended directly.
    /// </summary>
    public static string moreGamesDataPath;
    private bool bPostojiLokalniXML = true;
    private bool bDopuniListuSlika;
    private bool bGreskaWeb;


    private XmlDocument xmlDocWeb;
    private XmlDocument xmlDocLoc;
    public TextMesh info;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Debug.Log(serverPath);
        // Under the project data folder by default, and under persistentDataPath on Android.
        moreGamesDataPath = Application.dataPath + "/MoreGamesData/";
        if (Application.platform == RuntimePlatform.Android)
        {
            moreGamesDataPath = Application.persistentDataPath + "/MoreGamesData/";
            Debug.Log("Android");
        }
        Debug.Log("****More games folder: " + moreGamesDataPath);
        if (!bAzurirano)
        {
            // The local list fills igre at once, so it is there even if the download fails.
            PreuzmiLokalnuListu();
            StartCoroutine(PreuzmiWebListu());
        }
    }

    void PreuzmiLokalnuListu()
    {

        //Proveri da li postoji lokalni direktorijum
        if (Directory.Exists(moreGamesDataPath))
        {
            try
            {
                StreamReader sr = new StreamReader(moreGamesDataPath + xmlName);
                xmlDocLoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while parsing.
                xmlDocLoc.XmlResolver = null;
                string sadrzaj = sr.ReadToEnd();
                sr.Close();
                xmlDocLoc.LoadXml(sadrzaj);
                // Reads each Igra under the root draleTec; a missing or malformed file lands in
                // the catch.
                ParseGameInfoLocal(xmlDocLoc.SelectNodes("draleTec/Igra"));
                Debug.Log("LOC" + igre.Count);
            }
            catch
            {
                //ako ne postoji lokalni XML
                bPostojiLokalniXML = false;
                test = "\nNE POSTOJI LOKALNI XML";
            }
        }
        else
        {
            try
            {
                bPostojiLokalniXML = false;
                // A fresh folder has no images yet.
                bDopuniListuSlika = true;
                Directory.CreateDirectory(moreGamesDataPath);
            }
            catch
            {
                //ako ne moze da se napravi lokalni directorijum
                test = "\nNE POSTOJI LOKALNI DIR";
            }
        }

    }

    IEnumerator PreuzmiWebListu()
    {
        WWW www = new WWW(serverPath + xmlName);
        Debug.Log(serverPath);
        // Resumes when the download finishes or fails.
        yield return www;
        if (www.error == null)
        {
            try
            {
                xmlDocWeb = new XmlDocument();
                xmlDocWeb.XmlResolver = null;
                xmlDocWeb.LoadXml(www.text);
                Debug.Log(www.text);
                ParseGameInfoWeb(xmlDocWeb.SelectNodes("draleTec/Igra"));

                bGreskaWeb = false;
                Debug.Log("WEB" + igreWeb.Count);
                // Order matters: igre is replaced and saved before images are fetched, and only a
                // fully parsed list gets this far.
                ZameniXML();
                StartCoroutine(AzurirajSlike());
            }
            catch
            {
                // On a bad response igre keeps the local list and bAzurirano stays false.
                bGreskaWeb = true;
            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
            bGreskaWeb = true;

        }
    }

    void ZameniXML()
    {
        try
        {
            // This swaps in the reference itself, so igre and igreWeb then point to the same
            // dictionary. It comes first, so a failed write below still leaves the downloaded list
            // in use.
            igre = igreWeb;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // File.Delete does not throw for a missing file, so a first run goes straight to
            // writing.
            File.Delete(moreGamesDataPath + xmlName);
            XmlWriter xw = XmlWriter.Create(moreGamesDataPath + xmlName, settings);
            xmlDocWeb.Save(xw);
            xw.Close();
            Debug.Log("ZAMENA LOKALNOG XML FAJLA");
            test = "\nZAMENA XML";
        }
        catch
        {
            Debug.Log("ERROR");
        }
    }

    IEnumerator AzurirajSlike()
    {
        Debug.Log("AzurirajSlike ");
        foreach (KeyValuePair<string, IgraPodaci> item in igreWeb)
        {
            // Skips names that resolve outside the data folder, e.g. ones containing "..".
            if (!JeUnutarFoldera(moreGamesDataPath, moreGamesDataPath + item.Value.Slika))
            {
                Debug.Log("GRESKA putanja slike: " + item.Value.Slika);
                continue;
            }
            // Images already on disk are kept and not fetched again, even if the server copy
            // changed.
            if (!File.Exists(moreGamesDataPath + item.Value.Slika))
            {
                Debug.Log("UCITAVANJE****" + moreGamesDataPath + item.Value.Slika);
                StartCoroutine(LoadDraleTecImg(serverPath + item.Value.Slika, moreGamesDataPath + item.Value.Slika));
            }
        }
        // Set as soon as downloads are started, before any finishes, so a banner built at once may
        // find its file absent.
        bAzurirano = true;
        yield return null;
    }

    private static bool JeUnutarFoldera(string baza, string putanja)
    {
        // Same folder check as in PodesiMoreGamesWWW, but any path error counts as outside.
        try
        {
            string punaBaza = Path.GetFullPath(baza);
            if (!punaBaza.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                punaBaza += Path.DirectorySeparatorChar;
            }
            string puna = Path.GetFullPath(putanja);
            return puna.StartsWith(punaBaza, StringComparison.Ordinal);
        }
        catch
        {
            return false;
        }
    }

    void ParseGameInfoWeb(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            // Each Igra needs Slika, Naziv and Adresa children; a missing one gives a null node
            // and throws, and a repeated Naziv throws on Add, ending the parse.
            string slika = node.SelectSingleNode("Slika").InnerText;
            string naziv = node.SelectSingleNode("Naziv").InnerText;
            string link = node.SelectSingleNode("Adresa").InnerText;
            igreWeb.Add(naziv, new IgraPodaci(naziv, slika, link));
        }
    }
    void ParseGameInfoLocal(XmlNodeList nodes)
    {
        foreach (XmlNode node in nodes)
        {
            string slika = node.SelectSingleNode("Slika").InnerText;
            string naziv = node.SelectSingleNode("Naziv").InnerText;
            string link = node.SelectSingleNode("Adresa").InnerText;
            // Entries added before a throw stay in igre.
            igre.Add(naziv, new IgraPodaci(naziv, slika, link));
        }
    }

    IEnumerator LoadDraleTecImg(string url, string putanjaSnimanje)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            // LoadImageIntoTexture resizes the texture, which is then re-encoded as PNG whatever
            // the file name's extension.
            www.LoadImageIntoTexture(texture);
            SaveTextureToFile(texture, putanjaSnimanje);
        }
        else
        {
            // The file stays absent, so a later run tries the download again.
            Debug.Log(www.url);
            Debug.Log("ERROR: " + www.error);
        }
    }
    void SaveTextureToFile(Texture2D texture, string putanjaSnimanje)
    {
        // Encode texture into PNG
        try
        {
            Debug.Log("snimanje: " + putanjaSnimanje);
            // Write failures, such as a missing folder, are only logged.
            File.WriteAllBytes(putanjaSnimanje, texture.EncodeToPNG());
        }
        catch
        {
            Debug.Log("GRESKA snimanje: " + putanjaSnimanje);

        }
    }
}
