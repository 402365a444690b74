using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Components, samples, the test page and the Android host's messages. Components that no scene holds run
/// here in process: each test does Unity's part (the objects, the inspector values, the events) and no more.
/// </summary>
public class ComponentTests : InProcessGame
{
    /// <summary>
    /// Casts the new object's transform to RectTransform. SetParent with false keeps the local
    /// values, so a child sits at its parent's origin instead of holding a world position.
    /// </summary>
    static RectTransform UiObject(string name, Transform parent = null)
    {
        var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        if (parent != null) rt.SetParent(parent, false);
        return rt;
    }

    /// <summary>Runs <paramref name="run"/> and gives back what Debug.Log printed meanwhile.</summary>
    static string Logged(Action run)
    {
        // Debug.Log output reaches Console here, so swapping Console.Out catches it. The finally
        // puts the old writer back even when run throws; otherwise every later test would print
        // into this StringWriter.
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(before); }
        return log.ToString();
    }

    [Fact]
    public void CircleImageDrawsASectorWithUVsInsideItsSprite()
    {
        var circle = UiObject("circle").gameObject.AddComponent<CircleImage>();
        // With 8 segments and showPercent 0.5, only four sectors are drawn. A centre vertex plus
        // five rim points gives 6 vertices, and 4 triangles give 12 indices.
        circle.segements = 8;
        circle.showPercent = 0.5f;
        // The sprite is the upper right quarter of its texture: outer UV (0.5, 0.5, 1, 1).
        circle.sprite = new Sprite { texture = new Texture2D(200, 200), rect = new Rect(100, 100, 100, 100) };
        // Vertex 0 is the centre, in the middle of the sprite's UV box. Vertex 1 is the first rim
        // point, on the right at half height, so its UV is (1, 0.75) and its position lies 50
        // along x.
        VertexHelper mesh = circle.LastMesh;
        Assert.Equal(6, mesh.currentVertCount);
        Assert.Equal(4 * 3, mesh.currentIndexCount);
        Assert.Equal(new Vector2(0.75f, 0.75f), mesh.Vertices[0].uv0);
        Assert.Equal(new Vector2(1f, 0.75f), mesh.Vertices[1].uv0);
        Assert.Equal(new Vector3(50, 0, 0), mesh.Vertices[1].position);
    }

    [Fact]
    public void MeshComponentsBuildTheirVerticesAndClickAreas()
    {
        var outlined = UiObject("outlined").gameObject;
        outlined.AddComponent<Image>();
        outlined.AddComponent<CircleOutline>();
        // Two rings of 4 and 6 copies under the quad's 6 stream vertices.
        Assert.Equal(6 * 11, outlined.GetComponent<Image>().LastMesh.currentVertCount);

        var spriteMesh = UiObject("spriteMesh").gameObject.AddComponent<SpriteMeshImage>();
        // The sprite keeps its default 100-pixel rect at 100 pixels per unit, which is one unit
        // across. Its vertices therefore scale by the 200 x 100 rect: (-0.5, -0.5) becomes (-100,
        // -50) and (0, 0.5) becomes (0, 50).
        spriteMesh.rectTransform.sizeDelta = new Vector2(200, 100);
        spriteMesh.sprite = new Sprite { vertices = new[] { new Vector2(-0.5f, -0.5f), new Vector2(0, 0.5f), new Vector2(0.5f, -0.5f) },
            uv = new[] { Vector2.zero, new Vector2(0.5f, 1), Vector2.right }, triangles = new ushort[] { 0, 1, 2 } };
        Assert.Equal(new[] { new Vector3(-100, -50), new Vector3(0, 50), new Vector3(100, -50) }, spriteMesh.LastMesh.Vertices.Select(v => v.position));

        // It has no vertices, yet it is still a raycast target and any point counts as a hit.
        var transparent = UiObject("transparent").gameObject.AddComponent<TransparencyImage>();
        Assert.Equal(0, transparent.LastMesh.currentVertCount);
        Assert.True(transparent.raycastTarget && transparent.IsRaycastLocationValid(Vector2.zero, null));

        var precise = UiObject("precise").gameObject;
        // Hit tests use the triangle (0,0), (50,0), (0,50). The point (10, 10) lies inside because
        // 10 + 10 < 50; the point (40, 40) lies outside because 80 > 50.
        precise.AddComponent<PolygonCollider2D>().points = new[] { Vector2.zero, new Vector2(50, 0), new Vector2(0, 50) };
        var preciseImage = precise.AddComponent<PreciseImage>();
        Assert.True(preciseImage.IsRaycastLocationValid(new Vector2(10, 10), null));
        Assert.False(preciseImage.IsRaycastLocationValid(new Vector2(40, 40), null));

        var merged = new GameObject("merged");
        // Makes two one-triangle parts, the second shifted 10 along x.
        for (int i = 0; i < 2; i++)
        {
            var part = new GameObject("part" + i);
            part.transform.SetParent(merged.transform, false);
            part.transform.localPosition = new Vector3(10 * i, 0, 0);
            part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
        }
        merged.AddComponent<ChinarMergeMesh>();
        // The merge happens during this step, not when the component is added.
        EngineLoop.Step();
        Mesh whole = merged.GetComponent<MeshFilter>().sharedMesh;
        // Merged vertices keep the parts' offsets, so part 1's (1, 0, 0) becomes vertex 5 at (11,
        // 0, 0). Part 1's indices are shifted by the 3 vertices that come before it.
        Assert.Equal(new Vector3(11, 0, 0), whole.vertices[5]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, whole.triangles);
    }

    [Fact]
    public void JoystickKnobStaysInItsRadiusAndReturnsWhenTheTouchEnds()
    {
        RectTransform stick = UiObject("stick", UiObject("pad"));
        stick.sizeDelta = new Vector2(200, 200);
        var circle = stick.gameObject.AddComponent<ScrollCircle>();
        circle.content = UiObject("knob", stick);
        var reported = new List<Vector2>();
        circle.ContentPostionCanage += v => reported.Add(v);
        var area = UiObject("area").gameObject.AddComponent<ScrollPos>();
        area.scrollCircle = circle;
        // A first step lets the components start before any pointer event reaches them.
        EngineLoop.Step();

        var e = new PointerEventData(null) { position = Vector2.zero };
        area.OnPointerDown(e);
        area.OnBeginDrag(e);
        // The drag to (300, 0) is clamped to (100, 0), half of the stick's 200-unit width.
        e.position = new Vector2(300, 0);
        area.OnDrag(e);
        Assert.Equal(new Vector2(100, 0), circle.content.anchoredPosition);
        Assert.Equal(new Vector2(100, 0), reported.Last());

        // An ended touch during the open drag makes the stick report zero, and the step must log
        // no error.
        Input.SetTouches(new Touch { phase = TouchPhase.Ended });
        Assert.DoesNotContain("Error:", Logged(EngineLoop.Step));
        // Clears the touches so Input holds none for later steps or tests.
        Input.SetTouches();
        Assert.Equal(Vector2.zero, reported.Last());
        // Once the drag ends, the knob goes back, and one second brings it within 0.01 of the
        // centre.
        area.OnEndDrag(e);
        EngineLoop.Run(1f);
        Assert.True(circle.content.anchoredPosition.magnitude < 0.01f);
    }

    [Fact]
    public void PagedScrollEndsOnTheNearestPageAndAPanelFollowsItsDrag()
    {
        RectTransform view = UiObject("shop");
        RectTransform content = UiObject("content", view);
        content.sizeDelta = new Vector2(300, 100);
        content.pivot = new Vector2(0, 0.5f);
        content.anchoredPosition = new Vector2(-50, 0);
        var scroll = view.gameObject.AddComponent<ScrollRect>();
        scroll.content = content;
        var shop = view.gameObject.AddComponent<ShopScrollRect>();
        shop.scrollRect = scroll;
        // Three pages sit at normalized positions 0, 0.5 and 1, each with its own toggle.
        shop.pageArray = new[] { 0f, 0.5f, 1f };
        shop.toggleArray = new[] { "t0", "t1", "t2" }.Select(n => new GameObject(n).AddComponent<Toggle>()).ToArray();
        EngineLoop.Step();

        var e = new PointerEventData(null) { position = Vector2.zero };
        // Every handler on the view gets each event, so ScrollRect and ShopScrollRect both see the
        // same drag.
        foreach (var h in view.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        e.position = new Vector2(-90, 0);
        foreach (var h in view.GetComponents<IDragHandler>()) h.OnDrag(e);
        foreach (var h in view.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
        // After release, the content settles on the nearest page, 0.5, and that page's toggle is
        // switched on.
        EngineLoop.Run(2f);
        Assert.Equal(1, shop.currPage);
        Assert.True(shop.toggleArray[1].isOn);
        Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 2);

        RectTransform panel = UiObject("panel");
        panel.position = new Vector3(10, 10, 0);
        var drag = panel.gameObject.AddComponent<UGUIDrag>();
        // The pointer starts 5 and 2 away from the panel at (10, 10). The panel keeps that offset,
        // so the pointer at (45, 52) leaves it at (40, 50).
        var d = new PointerEventData(null) { position = new Vector2(15, 12) };
        drag.OnBeginDrag(d);
        d.position = new Vector2(45, 52);
        drag.OnDrag(d);
        drag.OnEndDrag(d);
        Assert.Equal(new Vector3(40, 50, 0), panel.position);
    }

    [Fact]
    public void PoolAndRxSamplesLogWhatTheyLog()
    {
        // These are set inside the logged run and checked after it.
        SpawnPool audio = null, particles = null;
        string log = Logged(() =>
        {
            new GameObject("watcher").AddComponent<OnCreatedDelegateExample>();
            var shapes = new GameObject("Shapes").AddComponent<SpawnPool>();
            var cube = new GameObject("Cube").AddComponent<OnSpawnedExample>();
            cube.gameObject.SetActive(false);
            // One spawn and despawn of the inactive cube runs its OnSpawned and OnDespawned, which
            // log it as Cube001.
            shapes.Despawn(shapes.Spawn(cube.transform));

            audio = new GameObject("Audio").AddComponent<SpawnPool>();
            var audioSpawner = audio.gameObject.AddComponent<ReallySimpleAudioSpawner>();
            audioSpawner.prefab = new GameObject("sound").AddComponent<AudioSource>();
            audioSpawner.musicPrefab = new GameObject("music").AddComponent<AudioSource>();
            particles = new GameObject("Particles").AddComponent<SpawnPool>();
            var particleSpawner = new GameObject("spawner").AddComponent<ReallySimpleParticleSpawner>();
            particleSpawner.poolName = "Particles";
            particleSpawner.prefab = new GameObject("boom").AddComponent<ParticleSystem>();
            var waitTest = new GameObject("wait").AddComponent<ParticleWaitTest>();
            waitTest.particlesPoolName = "Particles";
            waitTest.particleSystemPrefab = particleSpawner.prefab;
            new GameObject("rx").AddComponent<RxTest1>().t = new GameObject("t").AddComponent<Button>();
            var recreate = new GameObject("recreate").AddComponent<DeleteAndCreateInSameFrame>();
            // This sample destroys and recreates a pool in one frame; the pool it makes is
            // registered as Temp.
            recreate.poolPrefab = Resources.Load<SpawnPool>("TempPool");
            EngineLoop.Run(1.5f);
            // Left and right button down in one frame.
            Input.SetMouse(Vector3.zero, true, 0);
            Input.SetMouse(Vector3.zero, true, 1);
            EngineLoop.Step();
        });
        Assert.Contains("OnCreatedDelegateExample RunMe ran for pool Shapes", log);
        Assert.Contains("OnSpawned running for 'Cube001' in pool 'Shapes'", log);
        Assert.Contains("OnDespawned unning for 'Cube001' in pool 'Shapes'", log);
        Assert.Equal(2, log.Split('\n').Count(l => l == "调用age"));
        Assert.Equal(1, log.Split('\n').Count(l => l == "调用"));
        Assert.DoesNotContain("Error:", log);
        Assert.Equal(2, audio.transform.childCount);
        Assert.True(particles.transform.childCount >= 3);
        // Keeps the Temp pool now registered. After another second it has been destroyed, and a
        // different pool stands under the same name.
        SpawnPool first = PoolManager.Pools["Temp"];

        Assert.DoesNotContain("Error:", Logged(() => EngineLoop.Run(1f)));
        // A destroyed UnityEngine.Object compares equal to null.
        Assert.True(first == null);
        Assert.True(PoolManager.Pools["Temp"] != null);
        // PoolManager.Pools is static, so destroying all pools keeps them out of later tests.
        PoolManager.Pools.DestroyAll();
    }

    [Fact]
    public void BulletTextCloudsValueTextAndTwoPanelsShowWhatTheyAreGiven()
    {
        // The tables load once per process (InitInfo may not run twice).
        if (CSingleton<StaticData>.Instance.globalDic.Count == 0) CSingleton<StaticData>.Instance.InitInfo();
        DanMuScript danMu = MonoSingleton<DanMuScript>.Instance;
        danMu.speed = 8;
        RectTransform lane = UiObject("lane");
        // The item starts on this lane's y of 300, at half the screen width.
        lane.anchoredPosition = new Vector2(0, 300);
        danMu.posList = new List<RectTransform> { lane };
        EngineLoop.Step();
        danMu.SendDanMu(DMType.Buy, new FoodData("1", 1, false));
        var item = (RectTransform)danMu.transform.Find("DanMuItem");
        Assert.Equal("A guest bought Carrot soup", item.GetComponent<Text>().text);
        Assert.Equal(new Vector2(Screen.width / 2, 300), item.anchoredPosition);
        // The wait is the screen width over 720, times the speed of 8, plus 0.1 s. By its end the
        // item has been switched off but still exists.
        EngineLoop.Run(Screen.width / 720f * 8 + 0.1f);
        Assert.False(item.gameObject.activeSelf);

        var cloud = UiObject("cloud").gameObject.AddComponent<CloudMove>();
        cloud.startX = -500;
        cloud.endX = 500;
        cloud.startMoveTime = 10;
        // The cloud starts at local x 0 and, with startMoveTime 10, heads for endX, so 5 s puts it
        // at 250, halfway there.
        EngineLoop.Run(5f);
        Assert.Equal(250, cloud.transform.localPosition.x, 0);
        // Past the 10-second mark it has been put back at startX and has moved at most 50 from
        // there.
        EngineLoop.Run(5.1f);
        Assert.InRange(cloud.transform.localPosition.x, -500, -450);

        var valueText = UiObject("value").gameObject;
        valueText.AddComponent<Text>();
        var language = valueText.AddComponent<ValueTextLanguage>();
        language.m_ChineseTxt = "金币：{0}个";
        language.SetValue("5");
        // SetValue fills the {0} of m_ChineseTxt, and the text shows the result after a step.
        EngineLoop.Step();
        Assert.Equal("金币：5个", valueText.GetComponent<Text>().text);

        // With LastDayPigMoney at 3.456, the panel shows 3.46 with the collect button and red dot
        // on; DayUpdate then turns both off.
        PlayerPrefs.SetFloat("LastDayPigMoney", 3.456f);
        var pig = UnityEngine.Object.Instantiate(Resources.Load<PigMoneyUI>("PigMoneyUI"));
        pig.Show();
        Assert.True(pig.btnGet.gameObject.activeSelf && pig.GetRed());
        Assert.Equal("3.46<size=30>%进度值</size>", pig.txtIcon.text);
        PigMoneyData.instance.DayUpdate();
        pig.Show();
        Assert.False(pig.btnGet.gameObject.activeSelf || pig.GetRed());

        var miss = UnityEngine.Object.Instantiate(Resources.Load<MissWithdrawUI>("MissWithdrawUI"));
        miss.Show();
        EngineLoop.Step();
        int sure = 0;
        // OnShow sets the amount and the callback. Closing runs the callback once and hides the
        // panel.
        miss.OnShow(5, () => sure++);
        Assert.Equal("+5", miss.txtComfort.text);
        miss.btnClose.onClick.Invoke();
        Assert.Equal(1, sure);
        Assert.False(miss.gameObject.activeSelf);
    }

    [Fact]
    public void TestPageButtonsChangeTheCountersStockTaskEcpmAndDailyData()
    {
        using var session = HostSession.BehindTutorial();
        // The script waits 2 s, opens the test page, and clicks seven of its buttons. It dumps
        // MainPage and OffLineEarnings before refreshBtn, so the printed counters are what those
        // clicks left.
        string output = session.Run("wait 2\nclick UIRoot/MainPage/eventTestBtn\n" + string.Join("\n",
            new[] { "btn2", "btn6", "btn7", "btn13", "btn16", "changeBt", "btn14" }.Select(b => "click UIRoot/EventTest/" + b))
            + "\nwait 1\ntree UIRoot/MainPage\ntree UIRoot/OffLineEarnings\nclick UIRoot/EventTest/refreshBtn\nwait 1");
        HostSession.AssertNoErrors(output);
        Assert.All(new[] { "  goldTF: 90.0M\n", "  desTF: Sell to 3 guests\n", "  ecpm: 100\n", "  totalMoneyText: ×5.2K\n" }, s => Assert.Contains(s, output));
        // Save reads the files as they stand after the whole script, refreshBtn included; by then
        // every daily task's progress is 0.
        JObject play = session.Save("MainPlay.dat");
        Assert.Equal(38, (int)play["starNum"]);
        Assert.Equal(16, (float)play["vegDic"]["1"]["vegNum"]);
        Assert.Equal(2, (int)session.Save("TaskData.dat")["taskNum"]);
        Assert.Equal(0.8f, (float)session.Save("CenterData.dat")["redRate"]);
        Assert.All(session.Save("DayTaskAchiData.dat")["dayTaskDict"].Values(), d => Assert.Equal(0, (int)d["dayTaskProgress"]));
    }

    [Fact]
    public void AndroidHostMessagesChangeWhatTheySay()
    {
        using var session = HostSession.BehindTutorial();
        // OpenLog 0 turns off the ecpm log, so GetEcpm 120 prints nothing. After OpenLog 1,
        // GetEcpm 30 prints and also sets the main page's ecpm to 30.
        string output = session.Run("wait 2\nsend AndroidHelper OpenLog 0\nsend AndroidHelper GetEcpm 120\nsend AndroidHelper OpenLog 1\n"
            + "send AndroidHelper GetEcpm 30\nsend AndroidHelper GetAverEcpm 150\nsend AndroidHelper GetDyn 2.5\n"
            + "send AndroidHelper CallBackExtraParams 5#3#tx_half\nsend AndroidHelper ShowTipForAD no-ad\n"
            + "send AndroidHelper AndroidToUnityBack showRwAd_complete\ntree UIRoot/MainPage/ecpm\ntree UIRoot/TipScript\nsend AndroidHelper ShowAwake\n"
            + "send AndroidHelper GetAverEcpm\nsend AndroidHelper GetDyn");
        HostSession.AssertNoErrors(output);
        Assert.DoesNotContain("单词广告ecpm120", output);
        // The three #-separated parts sent with CallBackExtraParams come back in one log line as
        // tx_half, 5 and 3.
        Assert.All(new[] { "单词广告ecpm30", "tx_half5=========3", "ecpm: 30\n", "text: no-ad\n", "showRwAd_complete________RUN", "ShowRedPage" },
            s => Assert.Contains(s, output));
        JObject center = session.Save("CenterData.dat");
        // Sent with no argument, the average ecpm and the red rate take their own fallbacks.
        Assert.Equal(80f, (float)center["ecpm"]);
        Assert.Equal(1f, (float)center["redRate"]);
        Assert.Equal(150f, (float)center["addLtv"]);
    }
}
