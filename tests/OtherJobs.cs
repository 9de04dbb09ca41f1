/*
 * Tests for the game's parts outside the store level, one per job. Each test builds a small level
 * through GameTest.Scene, or adds objects to the loaded store, then drives frames with Engine.Step
 * and Engine.Run and input with SetMouse, SetKey and SetAxis. It checks either the objects' state
 * or the lines the game wrote to the log, which Recorder fills with the messages it receives.
 * Screen size, frame time and other statics outlive a test, so a test that changes one the
 * GameTest constructor does not reset must put it back itself.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the parts that the host's store level does not hold, each run on a
/// small level of its own (or added to the store where the part needs the game's GUI).</summary>
public class OtherJobs : GameTest
{
    /// <summary>A receiver of the game's messages; it logs each one as "NAME got MESSAGE".</summary>
    public class Recorder : MonoBehaviour
    {
        /// <summary>
        /// print goes through Debug.Log to Application.Log, whose callback from the GameTest
        /// constructor adds the line to the test's log; tests pick these lines out by the text "
        /// got ".
        /// </summary>
        void Got(string message) => print(name + " got " + message);
        public void Blank() => Got("Blank");
        public void OnPathEnd() => Got("OnPathEnd");
        public void OnQuestStart() => Got("OnQuestStart");
        /// <summary>
        /// The sending dialog's name goes into the line, so J17 can check that the trade came from
        /// Mother.
        /// </summary>
        public void OnTradeItem(CharacterDialog dialog) => Got("OnTradeItem from " + dialog.name);
        public void testEvent() => Got("testEvent");
        public void MouseDown() => Got("MouseDown");
        public void MouseUp() => Got("MouseUp");
    }

    /// <summary>
    /// Depth defaults to 0; where cameras overlap, the one with the higher depth is drawn last,
    /// which J20's fade swaps.
    /// </summary>
    static Camera Cam(string name, Vector3 position, Vector3 angles, float depth = 0)
    {
        var cam = new GameObject(name).AddComponent<Camera>();
        cam.transform.position = position;
        cam.transform.eulerAngles = angles;
        cam.depth = depth;
        return cam;
    }

    /// <summary>A visible object: a renderer with its own material, and a collider when asked.</summary>
    static GameObject Shown(string name, Vector3 position, bool collider = false)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        // Each object gets a material of its own, so a texture or offset that J21 sets on one
        // object leaves the others unchanged.
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        if (collider) go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// A 1×1 texture that matters only for its name: J21 reads the shown frame from the name's
    /// digit.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// The clip is added under its own name, so the state can be looked up by that name, and
    /// because AddClip fills Animation.clip when it is empty, a parameterless Play plays this clip.
    /// </summary>
    static void Anim(GameObject go, string clip, float length) =>
        go.AddComponent<Animation>().AddClip(new AnimationClip { name = clip, length = length }, clip);

    /// <summary>
    /// The screen point of the object's origin, used to put the mouse over an object or a piece of
    /// GUI text.
    /// </summary>
    static Vector3 On(Camera cam, GameObject go) => cam.WorldToScreenPoint(go.transform.position);

    [Fact]
    public void J17_EventHubs()
    {
        // The scene builder sets these; J19 reads its object right after Scene returns with no
        // frame in between, so the builder has run by the time Scene returns.
        MessageListener listener = null;
        CharacterDialog dialog = null;
        Scene(() =>
        {
            var hub = new GameObject("Hub");
            hub.AddComponent<MessageController>();
            hub.AddComponent<MessageControllerTest>();
            var shopkeeper = new GameObject("Shopkeeper");
            listener = shopkeeper.AddComponent<MessageListener>();
            // Index 1 of this list is OnPathEnd; the expected log shows that RemoveListener(1)
            // removes it.
            listener.listeners = new[] { EventListener.Blank, EventListener.OnPathEnd, EventListener.OnTradeItem };
            shopkeeper.AddComponent<MessageListenerTest>().listeners = new[] { "testEvent" };
            shopkeeper.AddComponent<Recorder>();
            dialog = new GameObject("Mother").AddComponent<CharacterDialog>();
            dialog.dialogState = DialogState.CompleteQuest;
        });
        Engine.Step();
        var events = MessageController.Controller;
        // Blank is in the listener list, yet the expected log has no line for it; OnQuestStart is
        // sent twice but heard only once, after AddListener.
        events.Send(EventListener.Blank);
        events.Send(EventListener.OnQuestStart);
        listener.AddListener(EventListener.OnQuestStart);
        events.Send(EventListener.OnQuestStart);
        events.Send(EventListener.OnPathEnd);
        listener.RemoveListener(1);
        // OnPathEnd has been removed from the list by now, so this send is expected to add no
        // line.
        events.Send(EventListener.OnPathEnd);
        // DoTrade on a dialog in the CompleteQuest state is expected to send OnTradeItem carrying
        // the dialog and to move the dialog to PostQuest.
        dialog.DoTrade();
        MessageControllerTest.Controller.Send("testEvent");
        // No component listens for tut2, so the log keeps the four expected lines, in the order
        // they were sent.
        MessageControllerTest.Controller.Send("tut2");
        Assert.Equal(new[] { "Shopkeeper got OnQuestStart", "Shopkeeper got OnPathEnd", "Shopkeeper got OnTradeItem from Mother", "Shopkeeper got testEvent" },
            log.Where(l => l.text.Contains(" got ")).Select(l => l.text));
        Assert.Equal(DialogState.PostQuest, dialog.dialogState);
    }

    [Fact]
    public void J18_LoadingPage()
    {
        // With the level only half streamed, the loading bar's x scale is expected to equal the
        // progress, and the click prompt appears only once the progress reaches 1.
        Engine.LoadLevel(0);
        Engine.streamProgress = 0.5f;
        Engine.Step();
        Assert.Equal(0.5f, GameObject.Find("Loading Bar").transform.localScale.x);
        Assert.Null(GameObject.Find("Click to continue"));
        Engine.streamProgress = 1;
        Engine.Step();
        var prompt = GameObject.Find("Click to continue");
        Assert.Equal("Click to continue", prompt.GetComponent<TextMesh>().text);
        Engine.SetMouse(On(Camera.main, prompt));
        // Holding Mouse0 for a single Step makes one press: the Input stub reports GetKeyDown only
        // in the frame whose key set gains the key.
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, false);
        var fade = GameObject.Find("Black Screen").animation["LoadPage_BlackScreenFade"];
        Assert.True(fade.enabled && fade.speed < 0);
        // At the default 0.05 s frames the level is still 0 after 2.9 s and 1 after 3.1 s, so the
        // level changes between those two times.
        Engine.Run(2.9f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J19_Quality()
    {
        SystemRequirements requirements = null;
        Scene(() =>
        {
            var machine = new GameObject("Machine");
            requirements = machine.AddComponent<SystemRequirements>();
            // SystemInfo in this player reports 0 for graphics memory and shader level, so those
            // minimums are 0, while the machine's real memory in MB and its processor count meet
            // minimums of 1.
            requirements.minGraphicsMemory = requirements.mingraphicsShaderLevel = 0;
            requirements.minSystemMemory = requirements.minProcessorCount = 1;
            machine.AddComponent<LimitFramerate>();
        });
        Assert.True(requirements.getCheck());
        Engine.frameTime = 0.02f;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // The sleeps add up to 1 + 2 + … + 20 = 210 ms, so a wall-clock total of at least 200 ms
        // leaves a margin.
        for (int i = 0; i < 20; i++) Engine.Step();
        // 50 FPS is over the goal of 30, so the limiter sleeps 1, 2, ... 20 ms.
        Assert.True(clock.ElapsedMilliseconds >= 200);

        // The store supplies the GUI controller whose mouse cursor the last check reads; the
        // terrain and quality objects are added to the loaded store.
        Store();
        var terrain = new GameObject("Terrain").AddComponent<Terrain>();
        var quality = new GameObject("Quality");
        quality.AddComponent<TerrainScaling>();
        quality.AddComponent<ScaleQualitySettings>();
        // The first sample counts one frame; six samples at 50 FPS follow.
        Engine.Run(6.5f);
        Assert.Equal(0.4f, terrain.detailObjectDensity, 3);
        // At 5 FPS each six samples lower the detail once: net 0, then -1 (the custom cursor stays),
        // then -2 (the system cursor).
        Engine.frameTime = 0.2f;
        Engine.Run(7);
        // Over these seven seconds at 5 FPS the density is expected to halve, from 0.4 to 0.2.
        Assert.Equal(0.2f, terrain.detailObjectDensity, 3);
        Engine.Run(6);
        Assert.False(Screen.showCursor);
        Engine.Run(6);
        Assert.True(Screen.showCursor && !GUIController.Controller.mouseCursor.renderer.enabled);
    }

    [Fact]
    public void J20_CameraRigs()
    {
        SmoothLookAt look = null;
        Camera focusCam = null;
        CameraFade fade = null;
        Scene(() =>
        {
            var table = new GameObject("Table").AddComponent<BoxCollider>();
            table.size = new Vector3(10, 0.1f, 10);
            // Layer 2 is Unity's Ignore Raycast layer. A box of size 2 centred on the origin has
            // its faces at ±1, which is why the look target stops at x = 1.
            var range = new GameObject("Camera Range") { layer = 2 }.AddComponent<BoxCollider>();
            range.size = new Vector3(2, 2, 2);
            // Depth 1 puts the table camera above the focus camera (depth 0) until the fade swaps
            // them.
            look = Cam("Table Camera", new Vector3(0, 6, -6), new Vector3(45, 0, 0), 1).gameObject.AddComponent<SmoothLookAt>();
            look.target = new GameObject("Look Target").transform;
            look.dofTarget = new GameObject("Table Focus").transform;
            look.map = table;
            look.camRange = range;
            focusCam = Cam("Focus Camera", new Vector3(0, 50, 0), Vector3.zero);
            focusCam.gameObject.AddComponent<DepthOfField>();
            var dof = focusCam.gameObject.AddComponent<DOF_Raycast>();
            dof.thisCamera = focusCam;
            dof.dofTarget = new GameObject("Wall Focus").transform;
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();
            // The wall's near face is at z = 100.5 − 0.5 = 100, straight ahead of the focus camera
            // at (0, 50, 0), so the focus ray meets it 100 units away.
            wall.transform.position = new Vector3(0, 50, 100.5f);
            wall.size = new Vector3(10, 10, 1);
            var fader = new GameObject("Fader");
            fade = fader.AddComponent<CameraFade>();
            var example = fader.AddComponent<CameraFadeExample>();
            example.c1 = look.camera;
            example.c2 = focusCam;
        });
        // The mouse points past the camera range's edge at x = 1, so the look target stops there.
        Engine.SetMouse(look.camera.WorldToScreenPoint(new Vector3(4, 0, 0)));
        Engine.Run(2);
        var target = look.target.position;
        Assert.Equal(1, target.x, 3);
        Assert.True(Vector3.Distance(target, look.dofTarget.position) < 0.2f);
        Assert.True(Vector3.Dot(look.transform.forward, (target - look.transform.position).normalized) > 0.9999f);
        Assert.Equal(0.13f, focusCam.GetComponent<DepthOfField>().focalSize, 4);
        // Facing empty space keeps the last focus.
        focusCam.transform.eulerAngles = new Vector3(0, 180, 0);
        Engine.Step();
        Assert.Equal(0.13f, focusCam.GetComponent<DepthOfField>().focalSize, 4);
        // One Space press starts the fade; a second later its alpha is expected to be about
        // midway, between 0.3 and 0.7.
        Engine.SetKey(KeyCode.Space, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Space, false);
        Engine.Run(1);
        Assert.InRange(fade.alpha, 0.3f, 0.7f);
        // A key pressed during the fade starts no second one.
        Engine.SetKey(KeyCode.Space, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Space, false);
        Engine.Run(2.5f);
        // After the fade the depths have swapped, so the focus camera is drawn on top, and the
        // fade example logs "yo done".
        Assert.True(look.camera.depth == 0 && focusCam.depth == 1 && Logged("yo done"));

        Camera cam = null;
        GameObject globe = null;
        Scene(() =>
        {
            globe = new GameObject("Globe");
            cam = Cam("Orbit Camera", new Vector3(0, 0, -5), Vector3.zero);
            var orbit = cam.gameObject.AddComponent<CameraOrbit>();
            orbit.orbitTarget = globe;
            orbit.distance = 5;
            cam.gameObject.AddComponent<CameraZoom>();
        });
        Engine.SetMouse(new Vector3(500, 400, 0));
        // This frame moves the mouse to (500, 400) before the button is pressed, so the jump from
        // the mouse's last position is not read as a drag.
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        // 100 pixels of drag at an input speed of 3 turn the orbit by 30 degrees.
        Engine.SetMouse(new Vector3(600, 400, 0));
        // Only the frame in which the mouse moves has a Mouse X value: (600 − 500) × 0.1 = 10 in
        // the Input stub, so that single frame gives the whole 30 degrees.
        Engine.Run(3);
        Assert.InRange(cam.transform.eulerAngles.y, 29.5f, 30.5f);
        Engine.SetKey(KeyCode.Mouse0, false);
        // After release the orbit is expected to keep turning past 35 degrees, and half a unit of
        // scroll brings the camera from 5 to 2.5 away from the globe with a field of view of 55.
        Engine.SetAxis("Mouse ScrollWheel", 0.5f);
        Engine.Run(4);
        Assert.True(cam.transform.eulerAngles.y > 35);
        Assert.Equal(2.5f, Vector3.Distance(cam.transform.position, globe.transform.position), 2);
        Assert.Equal(55, cam.fieldOfView, 2);
    }

    [Fact]
    public void J21_TextureAnimation()
    {
        Camera cam = null;
        spriteEngine sprite = null;
        UVAnim atlas = null, repeated = null;
        GameObject slides = null, water = null;
        Transform sun = null;
        Scene(() =>
        {
            cam = Cam("Camera", new Vector3(0, 0, -5), Vector3.zero);
            sprite = Shown("Sprite", Vector3.zero, true).AddComponent<spriteEngine>();
            sprite.addClip(new UnityScript.Lang.Array(Tex("a1"), Tex("a2"), Tex("a3")), "walk", 20);
            sprite.addClip(new UnityScript.Lang.Array(Tex("b1"), Tex("b2"), Tex("b3")), "wave", 20);
            sprite.lib[0].eLoopType = loopType.looping;
            sprite.lib[1].eLoopType = loopType.yoyo;
            sprite.defaultVal = 1;
            sprite.mouseEnterVal = 2;
            var strip = Enumerable.Range(0, 4).Select(i => new Rect(i * 0.25f, 0, 0.25f, 1)).ToArray();
            atlas = Shown("Atlas", new Vector3(0, 10, 0)).AddComponent<UVAnim>();
            atlas.frames = strip;
            atlas.frameRate = 20;
            atlas.playAutomatically = atlas.loop = true;
            repeated = Shown("Repeated", new Vector3(0, 20, 0)).AddComponent<UVAnim>();
            repeated.frames = strip;
            repeated.frameRate = 20;
            repeated.gameObject.AddComponent<UVPlayer>();
            slides = Shown("Slides", new Vector3(0, 30, 0));
            var loop = slides.AddComponent<loopTextures>();
            loop.textures = new[] { Tex("c1"), Tex("c2"), Tex("c3") };
            loop.delay = 0.5f;
            water = Shown("Water", new Vector3(0, 40, 0));
            water.AddComponent<UVScroller_water>();
            sun = new GameObject("Sun").transform;
            sun.rotation = Quaternion.Euler(50, 0, 0);
            water.AddComponent<WaterShaderHelper>().lightDir = sun;
        });
        // Frame drops the texture name's letter, so a2 reads 2. Cell maps the offset to a strip
        // cell: an x offset of 0.5 × 4 gives cell 2.
        string Frame(Component c) => c.renderer.sharedMaterial.mainTexture.name.Substring(1);
        string Cell(UVAnim a) => ((int)(a.renderer.sharedMaterial.mainTextureOffset.x * 4)).ToString();
        string walk = "", cells = "", repeats = "";
        // The bottom-left screen corner is away from the sprite, which the camera at z = −5 sees
        // at the centre of the screen, so the sprite plays its default clip and not its hover
        // clip.
        Engine.SetMouse(Vector3.zero);
        Engine.Step();
        // The slide show is timed from this moment, after the first frame.
        float start = Time.time;
        for (int i = 0; i < 6; i++)
        {
            walk += Frame(sprite);
            cells += Cell(atlas);
            repeats += Cell(repeated);
            Engine.Step();
        }
        // The default clip plays from Start and goes on past its last frame; both atlases repeat.
        Assert.Equal("123123", walk);
        // At 20 frames a second and 0.05 s frames, each Step moves one cell, so four cells read 0,
        // 1, 2, 3 and wrap to 0, 1. Walk loops the same way over three frames, as 123123.
        Assert.Equal("012301", cells);
        Assert.Equal("012301", repeats);
        atlas.Stop();
        Engine.Run(0.1f);
        // After Stop the atlas is expected to show cell 0 again.
        Assert.Equal("0", Cell(atlas));

        // Hovering picks the yoyo clip.
        Engine.SetMouse(On(cam, sprite.gameObject));
        string wave = "";
        for (int i = 0; i < 5; i++)
        {
            Engine.Step();
            wave += Frame(sprite);
        }
        // The yoyo clip runs 1, 2, 3 and then back down, as 12321, where the looping walk clip
        // would start over at 1.
        Assert.Equal("12321", wave);
        sprite.loadFrames("walk");
        sprite.StartCoroutine(sprite.playClip());
        // The first texture is expected right after StartCoroutine, before any frame runs, so
        // playClip shows frame a1 before it first yields.
        Assert.Equal("a1", sprite.renderer.sharedMaterial.mainTexture.name);

        // Three delays of 0.5 s step through the three textures and back to the first.
        Engine.Run(start + 1.6f - Time.time);
        Assert.Equal("c1", slides.renderer.material.mainTexture.name);
        var material = water.renderer.material;
        float offset = Time.time * 0.1f;
        // The scroll is expected at time × 0.1 on y and half of that on x, and the water's light
        // direction is expected to follow the sun's forward axis.
        Assert.True(material.GetTextureOffset("_MainTex") == new Vector2(offset * 0.5f, offset));
        Assert.Equal(sun.forward.y, material.GetVector("_WorldLightDir").y, 4);
    }

    [Fact]
    public void J22_PropsAndGUI()
    {
        Camera cam = null;
        AudioSource crickets = null, music = null;
        GameObject player = null, door = null, zone = null, jar = null, bell = null, father = null, panel = null;
        GUIScaler icon = null;
        // Clip lengths matter here: the door's creak is checked while it plays, and the panel's
        // 0.3 s slides play while the 0.5 s position clip runs.
        AudioClip creak = new AudioClip("creak", 1), slideIn = new AudioClip("slide in", 0.3f), slideOut = new AudioClip("slide out", 0.3f);
        timer clock = null;
        TouchInterface touch = null;
        Scene(() =>
        {
            cam = Cam("Main Camera", new Vector3(0, 0, -10), Vector3.zero);
            cam.tag = "MainCamera";
            crickets = new GameObject("Crickets").AddComponent<AudioSource>();
            crickets.clip = new AudioClip("crickets", 10);
            var ambient = crickets.gameObject.AddComponent<RandomSoundInterval>();
            ambient.minInterval = 1;
            // The first play starts between 1 and 2 s and ends by 12 s. The next starts between 12
            // and 14 s and lasts to 22–24 s, so at about 14.5 s it is playing.
            ambient.maxInterval = 2;
            player = new GameObject("Player");
            player.AddComponent<BoxCollider>();
            // The player starts 10 units from the door and 20 from the store zone, so the
            // default-size boxes overlap neither trigger until the player is moved onto one.
            player.transform.position = new Vector3(100, 0, 0);
            door = new GameObject("Door");
            door.transform.position = new Vector3(100, 0, 10);
            door.AddComponent<BoxCollider>().isTrigger = true;
            Anim(door, "open", 1);
            door.AddComponent<OpenDoor>().openDoorSound = creak;
            music = new GameObject("Store Music").AddComponent<AudioSource>();
            music.volume = 0.8f;
            zone = new GameObject("Store Zone");
            zone.transform.position = new Vector3(100, 0, 20);
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<SoundTrigger>().audioSources = new[] { music };
            jar = Shown("Jar", new Vector3(0, -2, 0), true);
            jar.AddComponent<ScaleOnHover>();
            bell = Shown("Bell", new Vector3(3, -2, 0), true);
            bell.AddComponent<Recorder>();
            new GameObject("Till").AddComponent<Recorder>();
            father = Shown("Father", new Vector3(-3, 0, 0));
            father.AddComponent<HighlightObject>();
            father.AddComponent<CharacterScript>();
            icon = Shown("Help Icon", new Vector3(0, 0, 10)).AddComponent<GUIScaler>();
            icon.anchorPoint = AnchorPoint.topRight;
            icon.xPos = icon.yPos = 5;
            icon.guiCamera = cam;
            panel = Shown("Help Panel", new Vector3(0, 3, 10));
            panel.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
            var slide = panel.AddComponent<GUIObject>();
            slide.positionClip = new AnimationClip { name = "slide", length = 0.5f };
            slide.onScreenSound = slideIn;
            slide.offScreenSound = slideOut;
            new GameObject("timer").AddComponent<TextMesh>();
            clock = new GameObject("Clock").AddComponent<timer>();
            touch = new GameObject("Touch").AddComponent<TouchInterface>();
            touch.cameras = new[] { cam };
        });
        var corner = new Vector3(5, 5, 0);
        Engine.SetMouse(corner);
        Engine.Step();
        Assert.False(crickets.isPlaying);
        Engine.Run(2.1f);
        Assert.True(crickets.isPlaying);
        // The first play ends by 12 s; the next starts 1 to 2 s later and lasts 10 s.
        Engine.Run(12.4f);
        Assert.True(crickets.isPlaying);

        var toCamera = cam.transform.position - father.transform.position;
        // The father is expected to be turned so that his local right axis points straight away
        // from the camera.
        Assert.True(Vector3.Dot(father.transform.rotation * Vector3.right, toCamera.normalized) < -0.999f);

        player.transform.position = door.transform.position;
        Engine.Step();
        Assert.True(door.animation.isPlaying && door.audio.isPlaying && door.audio.clip == creak);
        player.transform.position = zone.transform.position;
        Engine.Step();
        // Inside the store zone the music is expected at its set volume of 0.8, and it falls to 0
        // once the player leaves.
        Assert.Equal(0.8f, music.volume);
        player.transform.position = new Vector3(100, 0, 0);
        Engine.Step();
        Assert.Equal(0, music.volume);

        // A new screen size places the icon again, 5 % of the screen in from the top right corner.
        int width = Screen.width, height = Screen.height;
        // Screen.width and Screen.height are static and the GameTest constructor does not reset
        // them, so the test must restore them for the tests that follow.
        try
        {
            Screen.width = 1280;
            Screen.height = 720;
            Engine.Step();
            var placed = cam.WorldToScreenPoint(icon.transform.position);
            // 5 % of 1280 is 64 and 5 % of 720 is 36; the icon's own size is taken off as well, so
            // the whole icon stays inside the corner.
            Assert.Equal(1280 - 64 - icon.objSize.x, placed.x, 1);
            Assert.Equal(720 - 36 - icon.objSize.y, placed.y, 1);
        }
        finally
        {
            Screen.width = width;
            Screen.height = height;
        }

        Engine.SetMouse(On(cam, jar));
        // Hovering is expected to grow the jar past a scale of 1.04 within 0.2 s and shrink it
        // below 1.01 within 0.3 s after the mouse leaves.
        Engine.Run(0.2f);
        Assert.True(jar.transform.localScale.x > 1.04f);
        Engine.SetMouse(corner);
        Engine.Run(0.3f);
        Assert.True(jar.transform.localScale.x < 1.01f);

        // The till is registered for mouse-up and is expected to get MouseUp on a release that
        // happens over the bell, not over the till.
        touch.RegisterForMouseUp(GameObject.Find("Till"));
        Engine.SetMouse(On(cam, bell));
        // This frame moves the mouse onto the bell first, so the press in the next frame lands on
        // it.
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Assert.True(Logged("Bell got MouseDown") && !Logged("Bell got MouseUp"));
        Engine.SetKey(KeyCode.Mouse0, false);
        Engine.Step();
        Assert.True(Logged("Bell got MouseUp") && Logged("Till got MouseUp"));

        // The panel starts hidden. OnScreen is expected to show it and start the slide-in sound at
        // once; OffScreen starts the slide-out sound and hides the panel by the time the 0.5 s
        // clip has run.
        Assert.False(panel.renderer.enabled);
        panel.GetComponent<GUIObject>().StartCoroutine("OnScreen");
        Assert.True(panel.renderer.enabled && panel.audio.isPlaying && panel.audio.clip == slideIn);
        Engine.Run(0.6f);
        panel.GetComponent<GUIObject>().StartCoroutine("OffScreen");
        Assert.True(panel.audio.isPlaying && panel.audio.clip == slideOut);
        Engine.Run(0.6f);
        Assert.False(panel.renderer.enabled);

        clock.startTimer();
        // 65.5 s shows as minutes and whole seconds, 01:05, in the text of the object named
        // "timer".
        Engine.Run(65.5f);
        Assert.Equal("TIMER: 01:05", GameObject.Find("timer").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void J23_Utilities()
    {
        // A new folder under the temp path, not created before Serialize; the finally block
        // deletes it only if it exists.
        string folder = Path.Combine(Path.GetTempPath(), "store-game-" + Guid.NewGuid());
        try
        {
            string path = Path.Combine(folder, "save.xml");
            CSUtil.Serialize(path, new GameCondition { overallStage = OverallStage.Final, characterStage = CharacterStage.Cook });
            var loaded = (GameCondition)CSUtil.Deserialize(path, typeof(GameCondition));
            Assert.True(loaded.overallStage == OverallStage.Final && loaded.characterStage == CharacterStage.Cook);
        }
        finally
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
        var near = new LightmapData();
        LightmapSettings.lightmaps = new[] { new LightmapData() };
        // Adding at index 3 to a one-entry lightmap array is expected to grow it to four entries,
        // with the new one at index 3.
        ResizeArray.Add(3, near);
        Assert.True(LightmapSettings.lightmaps.Length == 4 && LightmapSettings.lightmaps[3] == near);

        Store();
        var crate = new GameObject("Crate");
        crate.AddComponent<BoxCollider>().size = new Vector3(1, 3, 2);
        crate.collider.enabled = false;
        var lid = new GameObject("Lid");
        lid.transform.parent = crate.transform;
        // The child lid is expected to move to layer 5 along with the crate.
        CSUtil.MoveToLayer(crate.transform, 5);
        Assert.Equal(5, lid.layer);
        // The crate's box is 1 × 3 × 2; the test expects 3, its largest side, and expects the
        // disabled collider to stay disabled after the call.
        Assert.Equal(3, CSUtil.ScaleToViewport(crate));
        Assert.False(crate.collider.enabled);
        var links = crate.AddComponent<SceneController>();
        links.RegisterLink(7);
        links.RegisterLink(9);
        // RegisterLink appends to tempLink in call order, and ToBuiltin copies it into an object
        // array for the comparison.
        Assert.Equal(new object[] { 7, 9 }, links.tempLink.ToBuiltin(typeof(object)));

        // Placed at y = 1000, away from the store's objects, with depth 100, above the store's
        // cameras.
        var cam = Cam("Question Camera", new Vector3(0, 1000, -5), Vector3.zero, 100);
        var question = new GameObject("Question");
        question.transform.position = new Vector3(0, 1000, 0);
        question.AddComponent<TextMesh>();
        // The question is the text before the &; after the click the log is expected to hold it
        // broken into lines, each ending in a newline.
        question.AddComponent<QuestionBox>().ShowQuestion("Will you help me carry the rice?&Thank you!");
        Engine.SetMouse(On(cam, question));
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Assert.Contains(log, l => l.text == "Will you help me\ncarry the rice?\n");
    }
}
