/*
 * Checks the more-games list. On start the game fetches banner.xml from a server folder, fills
 * UcitajSaServera.igre, and copies the list and its images into MoreGamesData under the game's
 * data folder. The MoreGames screen then builds one banner per entry from that cache. List parses
 * an XML list into name, image and link triples, and Igre reads the same triples from the loaded
 * list, so the two can be compared directly. Folder writes a banner.xml and returns the folder's
 * file URI, so any folder can act as the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class MoreGamesTests
{
    /// <summary>
    /// Each Igra element becomes [Naziv, Slika, Adresa]. A missing element gives null through the
    /// string cast.
    /// </summary>
    static string[][] List(string xml) => XDocument.Parse(xml).Root.Elements("Igra")
        .Select(i => new[] { (string)i.Element("Naziv"), (string)i.Element("Slika"), (string)i.Element("Adresa") }).ToArray();

    /// <summary>
    /// Entries come in igre.Values order, which the tests compare against the document order of the
    /// XML.
    /// </summary>
    static string[][] Igre() => UcitajSaServera.igre.Values.Select(g => new[] { g.Naziv, g.Slika, g.Adresa }).ToArray();

    /// <summary>
    /// Builds one entry whose link ends in its name, so two entries with the same name also share a
    /// link.
    /// </summary>
    static string Igra(string naziv, string slika) => $"<Igra><Slika>{slika}</Slika><Naziv>{naziv}</Naziv><Adresa>https://example.com/{naziv}</Adresa></Igra>";

    static string Folder(string path, string xml)
    {
        Directory.CreateDirectory(path);
        File.WriteAllText(Path.Combine(path, "banner.xml"), xml);
        // The trailing slash makes the URI name the folder, so relative names like banner.xml
        // resolve inside it.
        return new Uri(path + "/").AbsoluteUri;
    }

    static string Temp() => Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    static Texture2D Image(string file)
    {
        var t = new Texture2D(1, 1);
        // LoadImage replaces the 1x1 size, and a failed load fails the test with the file name.
        Assert.True(t.LoadImage(File.ReadAllBytes(file)), file);
        return t;
    }

    [Fact]
    public void StartDownloadsTheListAndItsImagesIntoTheCache()
    {
        using var game = new Game();
        game.Player.Start();
        game.Do("wait 0.5");
        string cache = Path.Combine(game.Data, "MoreGamesData"), server = Path.Combine(Game.Root, "stubs", "moregames");
        var list = List(File.ReadAllText(Path.Combine(server, "banner.xml")));
        Assert.True(UcitajSaServera.bAzurirano);
        Assert.Equal(list, Igre());
        Assert.Equal(list, List(File.ReadAllText(Path.Combine(cache, "banner.xml"))));
        // Each cached image must decode to the same width as its server copy.
        foreach (var g in list)
            Assert.Equal(Image(Path.Combine(server, g[1])).width, Image(Path.Combine(cache, g[1])).width);
    }

    [Fact]
    public void ImagesAlreadyInTheCacheAreNotDownloadedAgain()
    {
        using var game = new Game();
        string cache = Path.Combine(game.Data, "MoreGamesData");
        Directory.CreateDirectory(cache);
        // A cached game1.png holding text must survive start unchanged, while the missing
        // game2.png is fetched.
        File.WriteAllText(Path.Combine(cache, "game1.png"), "old");
        game.Player.Start();
        game.Do("wait 0.5");
        Assert.Equal("old", File.ReadAllText(Path.Combine(cache, "game1.png")));
        Assert.True(File.Exists(Path.Combine(cache, "game2.png")));
    }

    [Fact] // broken, duplicate and unreachable lists are web errors
    public void AWebErrorKeepsTheCachedList()
    {
        string root = Temp();
        // Three servers: a truncated document, a list naming one game twice, and a folder that
        // does not exist.
        string[] servers =
        {
            Folder(Path.Combine(root, "broken"), "<draleTec><Igra><Slika>a.png</Slika>"),
            Folder(Path.Combine(root, "dup"), "<draleTec>" + Igra("Dup", "a.png") + Igra("Dup", "b.png") + "</draleTec>"),
            new Uri(Path.Combine(root, "missing") + "/").AbsoluteUri,
        };
        string cached = "<draleTec>" + Igra("Cached", "c.png") + "</draleTec>";
        foreach (string server in servers)
        {
            using var game = new Game(server);
            // The cache already holds a valid one-entry list. Each failure must leave both the
            // loaded list and the cached file unchanged, with bAzurirano false.
            Folder(Path.Combine(game.Data, "MoreGamesData"), cached);
            game.Player.Start();
            game.Do("wait 0.5");
            Assert.False(UcitajSaServera.bAzurirano, server);
            Assert.Equal(List(cached), Igre());
            Assert.Equal(cached, File.ReadAllText(Path.Combine(game.Data, "MoreGamesData", "banner.xml")));
        }
        Directory.Delete(root, true);
    }

    [Fact]
    public void AnImagePathOutsideTheCacheIsNeitherDownloadedNorShown()
    {
        string dir = Temp(), server = Path.Combine(dir, "srv"), good = Path.Combine(Game.Root, "stubs", "moregames", "game1.png");
        // The first entry's image path climbs one level above the server folder, where a real
        // evil.png exists, so following the path would find a file.
        string url = Folder(server, "<draleTec>" + Igra("Evil", "../evil.png") + Igra("Good", "good.png") + "</draleTec>");
        File.Copy(good, Path.Combine(server, "good.png"));
        File.Copy(good, Path.Combine(dir, "evil.png"));
        using var game = new Game(url);
        game.ToMenu();
        string outside = Path.Combine(game.Data, "evil.png");
        // Nothing is written one level above the cache.
        Assert.False(File.Exists(outside));
        Assert.True(File.Exists(Path.Combine(game.Data, "MoreGamesData", "good.png")));
        File.Copy(good, outside); // now there is a file where ../evil.png points
        game.Do("tap btnMoreGames", "wait 0.2");
        // Banners are the container's children that carry IgraPodaci, keyed here by name.
        var banners = game.Obj("MoreGames/MG_Container").transform.Cast<Transform>().Where(t => t.GetComponent<IgraPodaci>() != null)
            .ToDictionary(t => t.GetComponent<IgraPodaci>().Naziv, t => t.Find("slika").GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(banners["Good"]);
        // The entry whose path leaves the cache gets no sprite, even though a file now exists
        // there.
        Assert.Null(banners["Evil"]);
        game.Do("tap 5"); // the banner after the one without a picture has a name of its own
        Assert.Equal(new[] { "https://example.com/Good" }, game.Opened);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void MoreGamesShowsABannerPerGameAndOpensItsLink()
    {
        using var game = new Game();
        game.ToMenu().Do("tap btnMoreGames", "wait 0.2");
        Assert.Equal(7f, Camera.main.orthographicSize); // aspect 0.5625 < 0.57
        var igre = UcitajSaServera.igre.Values.ToList();
        for (int i = 0; i < igre.Count; i++)
        {
            // Banner objects are named by index starting at 4, so entry i is object 4 + i, and
            // tapping 5 opens the second entry.
            var b = game.Obj("MoreGames/MG_Container/" + (4 + i));
            Assert.Equal(igre[i].Adresa, b.GetComponent<IgraPodaci>().Adresa);
            var sprite = b.transform.Find("slika").GetComponent<SpriteRenderer>().sprite;
            Assert.Equal(Image(Path.Combine(UcitajSaServera.moreGamesDataPath, igre[i].Slika)).width, sprite.texture.width);
        }
        // The collider height of the container depends on the number of entries. For example, two
        // games give (4 + 2 + 2) * 4 - 7 = 25.
        Assert.Equal((4 + igre.Count + 2) * 4f - 7, game.Get<BoxCollider2D>("MoreGames/MG_Container").size.y);
        // test1 is a fixed banner that opens its store page and reports its tap under its own
        // name.
        game.Do("tap 5", "tap test1");
        Assert.Equal(new[] { igre[1].Adresa, "https://play.google.com/store/apps/details?id=com.dorsara.mermaidsalondressupgames" }, game.Opened);
        Assert.Contains("callFlurry(\"More games***achristmasstorygame\")", game.Android);
        game.Do("tap DugmeBack");
        Assert.False(game.Active("MoreGames"));
    }

    [Fact]
    public void DraggingABannerScrollsWithoutOpeningItAndTheSliderMovesTheList()
    {
        using var game = new Game();
        // A 200-pixel upward drag that starts on banner 4 scrolls the list without opening
        // anything. A plain tap afterwards does open it.
        game.ToMenu().Do("tap btnMoreGames", "wait 0.2", "drag 4 0 200");
        var list = game.Obj("MoreGames/MG_Container").transform;
        Assert.True(list.localPosition.y > 2, list.localPosition.ToString());
        Assert.Empty(game.Opened);
        game.Do("tap 4");
        Assert.Equal(new[] { game.Get<IgraPodaci>("4").Adresa }, game.Opened);
        // Dragging the slider object named 1 downward moves it more than 2 units below MaxPosY,
        // and the list follows.
        game.Do("drag 1 0 -400");
        var s = game.Get<MGSlider>("MoreGames/1");
        float y = s.transform.localPosition.y;
        Assert.True(y < s.MaxPosY - 2, y.ToString());
        // The list height is pomRangeY times the share of the range the slider has moved down from
        // MaxPosY, halved, plus 1.5. For example, a share of 0.5 with pomRangeY at 10 gives 10 *
        // 0.5 / 2 + 1.5 = 4.
        Assert.Equal(PodesiMoreGamesWWW.pomRangeY * (s.MaxPosY - y) / (s.MaxPosY - s.MinPosY) / 2 + 1.5f, list.localPosition.y, 3);
    }

    /// <summary>
    /// Expected sizes by aspect: 768/1024 = 0.75 gives 7.2, 720/1080 ≈ 0.667 gives 8.1 and 600/1000
    /// = 0.6 gives 6. The default 0.5625 gives 7 above.
    /// </summary>
    [Theory]
    [InlineData(768, 1024, 7.2f)]
    [InlineData(720, 1080, 8.1f)]
    [InlineData(600, 1000, 6f)]
    public void MoreGamesCameraSizeFollowsTheAspect(int width, int height, float size)
    {
        using var game = new Game(width: width, height: height);
        // Loads the menu scene directly and only activates MoreGames, so the camera size comes
        // from that activation alone.
        Engine.LoadScene("ScenaMain");
        game.Obj("MoreGames").SetActive(true);
        Assert.Equal(size, Camera.main.orthographicSize);
    }
}
