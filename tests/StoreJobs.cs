/*
 * Plays the store level's jobs end to end the way a player would, then reads back the screen text,
 * the log, the audio sources and the static game state. Welcomed gives the tests that need it a
 * common start with the father's welcome already closed. Later calls to Play name the stage
 * reached by the earlier call as their second argument, so one test walks through several stages
 * in order. The statistics test points the game's HTTP traffic at a local listener through
 * http_proxy and reads the posted numbers with Field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Host;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the store level (the host's level 1), played as a player would.</summary>
public class StoreJobs : GameTest
{
    /// <summary>
    /// Re-read on every access, so it follows the controller of the scene that is loaded at that
    /// moment.
    /// </summary>
    static GUIController Gui => GUIController.Controller;

    /// <summary>Father's welcome closed; the photo is the next step.</summary>
    static void Welcomed()
    {
        Store();
        Do("click Next", "click Close", "wait 2");
    }

    [Fact]
    public void J1_TitleAndStart()
    {
        Store(intro: true);
        var game = GameController.Controller;
        // With the intro on, the intro music is already playing and looping on the controller's
        // audio source.
        Assert.True(game.audio.isPlaying && game.audio.loop && game.audio.clip == game.introMusic);
        Do("wait 1.5");
        // The Start button is not shown after 1.5 s; it is clicked once 2.5 s have passed.
        Assert.DoesNotContain("Start: Start", Look());
        Do("wait 1", "click Start", "wait 9");
        Assert.Contains("Intro Text: Long ago, a family crossed the ocean to a new land.", Look());
        Assert.DoesNotContain("Close: Close", Look());
        // During the intro text there is no Close button, and the command reports that instead of
        // clicking something else.
        Assert.Equal("Close is not on screen", Program.Command("click Close"));
        Do("wait 25");
        // The music holds full volume 34 s after Start and has dropped below half 7 s later,
        // before the welcome dialog appears at about 47 s.
        Assert.Equal(1, game.audio.volume);
        Do("wait 7");
        Assert.True(game.audio.volume < 0.5f);
        Do("wait 6");
        Assert.Contains("Dialog: Welcome home! The store is busy today.", Look());
        Assert.True(GameObject.Find("Ambient - general store song").audio.isPlaying);
        // By the time the store is reached, exactly two info sends have been logged.
        Assert.Equal(2, log.Count(l => l.text == "sending info"));
    }

    [Fact]
    public void J2_SkipIntro()
    {
        Store(intro: true);
        var title = Gui.titleScreenView;
        Do("wait 3", "click Start", "wait 6", "click Skip");
        // Skip jumps the title animation to 35.5 s, checked to one decimal place, no matter how
        // much had played.
        Assert.Equal(35.5f, title.animState.time, 1);
        Do("wait 0.5");
        // The title music then fades and has stopped within 1.5 s.
        Assert.True(title.audio.volume < 1);
        Do("wait 1");
        Assert.False(title.audio.isPlaying);
        Do("wait 8");
        Assert.Contains("Dialog: Welcome home! The store is busy today.", Look());

        // Loading without the intro goes straight to the welcome dialog and the store's ambient
        // song.
        Store();
        Assert.Contains("Dialog: Welcome home! The store is busy today.", Look());
        Assert.True(GameObject.Find("Ambient - general store song").audio.isPlaying);
    }

    [Fact]
    public void J3_TalkToACharacter()
    {
        Play("The cook's paid quest");
        Do("click arrow to cafe", "wait 4", "click uncle Gwan", "wait 1");
        Assert.Contains("Dialog: The stove is cold.", Look());
        // The first talk marks the uncle as met.
        Assert.True(GameObject.Find("uncle Gwan met").active);
        Do("click Next");
        Assert.Contains("Dialog: Please bring me some firewood.", Look());
        Do("click Close", "wait 2");
        Assert.Contains("Quest Text: Quest Received! Bring firewood to uncle Gwan", Look());
        Assert.Equal("Bring firewood to uncle Gwan", Gui.journalView.activeQuest);
        // Accepting his quest turns on his coin object and makes it the journal's active quest.
        Assert.True(GameObject.Find("uncle Gwan coin").active);
        Do("wait 4", "click Cook", "wait 1");
        Assert.Contains("Dialog: Welcome to the cafe! The soup is hot today.", Look());
        Do("click Close", "wait 2", "click uncle Gwan", "wait 1");
        // Before the firewood is brought, the uncle gives the reminder instead of the quest text.
        Assert.Contains("Dialog: Where is the firewood?", Look());
    }

    [Fact]
    public void J4_PickUpAnItem()
    {
        Play("The rice from the shelves");
        Do("click Sack of Rice", "wait 1");
        // The rice cannot be taken from the starting position: clicking it adds nothing to the
        // inventory.
        Assert.Empty(Gui.inventoryView.inventory);
        Do("click arrow to shelves", "wait 4", "click Sack of Rice", "wait 0.5");
        var copy = Inventory("Sack of Rice");
        // The inventory holds a copy, placed below y = -10 rather than at the shelf.
        Assert.True(copy.transform.position.y < -10);
        Assert.Contains("Message: Sack of Rice added to Inventory!", Look());
        Assert.Contains("Tutorial: Good job!", Look());
        var game = GameController.Controller;
        Assert.True(game.audio.clip == game.objectPickup && game.audio.isPlaying);
    }

    [Fact]
    public void J5_InspectAnItem()
    {
        Play("The rice from the shelves");
        // A second click on the collected rice inspects it.
        Do("click arrow to shelves", "wait 4", "click Sack of Rice", "wait 2", "click Sack of Rice", "wait 1");
        var view = Gui.inventoryView;
        var item = view.inspectedItem;
        Assert.Equal("Sack of Rice", item.name);
        Assert.Contains("Item Description: A heavy sack of rice.", Look());
        Assert.Contains("Close Inspection: Close", Look());
        Assert.Equal(Gui.mouseCursor.spin, Gui.mouseCursor.renderer.material.mainTexture);
        float yaw = item.transform.eulerAngles.y;
        Engine.SetMouse(Input.mousePosition + new Vector3(200, 0, 0));
        Do("wait 0.5");
        // Moving the mouse 200 px to the right spins the item about y; the check only needs the
        // yaw to differ once rounded to one decimal.
        Assert.NotEqual(yaw, item.transform.eulerAngles.y, 1);
        Do("click Close Inspection", "wait 1");
        Assert.Null(view.inspectedItem);
        // Closing the inspection puts the item back at its slot.
        Assert.Equal(item.GetInventoryPos(), item.transform.localPosition);
        Assert.DoesNotContain("Item Description", Look());
    }

    [Fact]
    public void J6_Trade()
    {
        Play("The cook's paid quest");
        Do("click arrow to cafe", "wait 4", "click Cook", "wait 1", "click Next", "click Close", "wait 5",
           "click Letter", "wait 2", "drag \"Letter\" \"Cook\"", "wait 1");
        Assert.Contains("Dialog: My letter! Here are ten cents.", Look());
        Assert.Null(Inventory("Letter"));
        Do("click Close", "wait 2");
        // The cash only changes once the dialog is closed; the quest text then gives 10 collected
        // and 20 to go, a 30-cent goal.
        Assert.Equal(10, GameController.cashCount);
        Assert.Contains("Cash: 10", Look());
        Assert.True(GameObject.Find("Cook done").active);
        Assert.Contains("Quest Text: Quest Complete! 10 cents collected so far! Only 20 more cents to go!", Look());
    }

    [Fact]
    public void J7_TheIntroChain()
    {
        Play("The rice from the shelves");
        var father = Find<CharacterScript>("Father");
        var mother = Find<CharacterScript>("Mother");
        Assert.Equal(IntroStage.FatherRice, GameController.gameCondition.introStage);
        Assert.Contains("Tutorial: Explore the store", Look());
        Assert.Contains("arrow to shelves: Go to the store shelves", Look());
        // After the rice, the father's rice dialog is post-quest, Mother holds the next quest, and
        // the cafe arrow stays hidden.
        Play("Mother's ginseng", "The rice from the shelves");
        Assert.Equal(DialogState.PostQuest, father.dialogs[1].dialogState);
        Assert.Equal(DialogState.HasQuest, mother.dialogs[1].dialogState);
        Assert.Equal(IntroStage.FatherToMother, GameController.gameCondition.introStage);
        Assert.Equal("Find your mother in the kitchen", Gui.journalView.activeQuest);
        Assert.DoesNotContain("arrow to cafe", Look());
        Play("The cook's paid quest", "Mother's ginseng");
        // The ginseng ends the intro: the overall stage becomes Character, the sub-stage is Free,
        // and the cafe opens.
        Assert.Equal(OverallStage.Character, GameController.gameCondition.overallStage);
        Assert.Equal(CharacterStage.Free, GameController.gameCondition.characterStage);
        Assert.Contains("arrow to cafe: Go to the cafe", Look());
    }

    [Fact]
    public void J8_TheEnding()
    {
        Play("Buying the chocolates");
        // The train is an instantiated copy, hence the "(Clone)" suffix Unity adds to its name.
        Assert.NotNull(GameObject.Find("train(Clone)"));
        Assert.NotNull(GameObject.Find("Chocolates"));
        Assert.Null(GameObject.Find("Fake Chocolates"));
        Assert.Equal(OverallStage.Final, GameController.gameCondition.overallStage);
        Assert.Equal("Purchase chocolates from your father.", Gui.journalView.activeQuest);
        Play("The package goes", "Buying the chocolates");
        Assert.NotNull(Inventory("remittance package"));
        // Once the package is in hand, the cash is back to 0 and the final stage is
        // PackageToUncle.
        Assert.Equal(0, GameController.cashCount);
        Assert.Equal(FinalStage.PackageToUncle, GameController.gameCondition.finalStage);
        Play(null, "The package goes");
        Assert.Contains("Intro Text: THE END", Look());
        var black = Gui.titleScreenView.titleBlack;
        // The ending puts the credits texture on the black title overlay and turns its renderer
        // on.
        Assert.True(black.renderer.enabled);
        Assert.Equal("credits", black.renderer.material.mainTexture.name);
    }

    [Fact]
    public void J9_Artifacts()
    {
        Welcomed();
        // Set to 34 so that the photo brings the count to 35, the total the message reports.
        GameController.artifactCount = 34;
        Do("hover photo of grandfather");
        Assert.Contains("Action Label: Unknown Artifact", Look());
        Do("click photo of grandfather", "wait 0.5");
        Assert.Contains("Message: New artifact found! 35 of 35 artifacts discovered!", Look());
        var journalCopy = Gui.journalView.artifacts[0];
        Assert.True(journalCopy.active);
        Do("wait 2");
        // What gets inspected 2 s later is the journal's copy of the artifact, not the object in
        // the room.
        Assert.Same(journalCopy, Gui.inventoryView.inspectedItem.gameObject);
        Do("click Close Inspection", "wait 1");
        // Closing the last artifact's inspection shows the congratulations message.
        Assert.Contains("Message: Congratulations! You've found all the artifacts!", Look());
        Do("wait 4", "click Next", "click Close", "wait 5", "click photo of grandfather", "wait 1");
        // Clicking the photo again does not count it twice: the total stays at 35 and the same
        // journal copy is inspected.
        Assert.Equal(35, GameController.artifactCount);
        Assert.Same(journalCopy, Gui.inventoryView.inspectedItem.gameObject);
        Do("click Close Inspection", "wait 1", "click Menu", "wait 1", "click Journal/photo of grandfather", "wait 1");
        // Opening the artifact from the journal inspects that same copy.
        Assert.Same(journalCopy, Gui.inventoryView.inspectedItem.gameObject);
    }

    [Fact]
    public void J10_TheJournal()
    {
        Welcomed();
        var journal = Gui.journalView;
        var camera = Camera.main.transform;
        Do("click Menu", "wait 1");
        Assert.Equal(UIState.Menu, Gui.GetUIState());
        Assert.Contains("Journal: Artifacts | Quests", Look());
        Assert.Contains("Quest Description: Look at Grandfather's Photograph", Look());
        Assert.True(Gui.metaGUIView.GUIBG.renderer.enabled);
        float yaw = camera.eulerAngles.y;
        Do("turn 200 0", "wait 0.5");
        // While the menu is open, mouse turning is ignored: the yaw changes by less than a degree.
        Assert.InRange(Turned(yaw, camera.eulerAngles.y), -1, 1);
        Do("hover Father");
        Assert.DoesNotContain("Talk to Father", Look());
        Do("hover Journal/photo of grandfather");
        Assert.Contains("Artifact Hover: Examine photo of grandfather", Look());
        Do("hover Cook unknown", "wait 0.5");
        // Hovering a character not yet met shows the placeholder description.
        Assert.Contains("Quest Description: Someone you have not met yet.", Look());
        Do("click Artifacts Tab");
        Assert.False(journal.characterDesc.gameObject.active || journal.artifactsCamera.gameObject.active);
        Do("click Quests Tab", "wait 0.5");
        Assert.Contains("Quest Description: Look at Grandfather's Photograph", Look());
        Do("click Menu", "wait 1");
        Assert.False(journal.menuState);
        Assert.DoesNotContain("Journal:", Look());
        Do("click photo of grandfather", "wait 3", "click Close Inspection", "wait 0.5");
        // Inspecting a new artifact while the menu is closed starts the alert animation on the
        // menu button.
        Assert.True(journal.menuButton.openAlert.animation.isPlaying);
    }

    /// <summary>
    /// Keeps the button passed with OnNavButtonDown, so the test can check which button sent the
    /// message.
    /// </summary>
    public class NavReceiver : MonoBehaviour
    {
        public MonoBehaviour sender;
        public void OnNavButtonDown(MonoBehaviour button) => sender = button;
    }

    [Fact]
    public void J11_MovingBetweenNodes()
    {
        Play("The rice from the shelves");
        var camera = Camera.main.transform;
        Assert.DoesNotContain("arrow to cafe", Look());
        // Leaving a node within a third of a second of entering it leaves its arrows hidden.
        var counter = camera.position;
        // Away, back for a single frame, then away again: the stay far falls short of a third of a
        // second.
        camera.position = counter + Vector3.forward * 3;
        Engine.Step();
        camera.position = counter;
        Engine.Step();
        camera.position = counter + Vector3.forward * 3;
        Do("wait 0.5");
        Assert.DoesNotContain("arrow to shelves", Look());
        // Staying half a second lets the arrows come back, so the shelves arrow can be clicked.
        camera.position = counter;
        Do("wait 0.5");
        Do("click arrow to shelves", "wait 1");
        // One second into the path, the camera is between the nodes, with z between 0.5 and 7.5.
        Assert.InRange(camera.position.z, 0.5f, 7.5f);
        Do("click Skip Path", "wait 1.2");
        // Skip Path lands at the end at z = 8, and arriving logs the shelves signpost keyword.
        Assert.Equal(8, camera.position.z, 1);
        Assert.True(Logged("keyword: signpost store shelves"));
        Do("wait 0.5");
        // The way back is not offered until the rice has been taken.
        Assert.DoesNotContain("arrow from shelves", Look());
        Do("click Sack of Rice", "wait 1", "click arrow from shelves", "wait 4");
        Assert.Contains("arrow to shelves: Go to the store shelves", Look());
        Do("drag \"Sack of Rice\" \"Father\"", "wait 1", "click Next", "click Close", "wait 5");
        Play("The cook's paid quest", "Mother's ginseng");
        // From the Character stage on, the side arrows step the label through the destinations.
        Do("click Right Arrow");
        Assert.Contains("Action Label: Go to the cafe", Look());
        Do("click Left Arrow");
        Assert.Contains("Action Label: Go to the store shelves", Look());
        var listener = new GameObject("Nav Listener");
        // A listener created at run time, set to forward only OnNavButtonDown; clicking the nav
        // arrow must reach it with that button as the sender.
        listener.AddComponent<MessageListener>().listeners = new[] { EventListener.OnNavButtonDown };
        var receiver = listener.AddComponent<NavReceiver>();
        Do("click Nav Arrow");
        Assert.Equal("Nav Arrow", receiver.sender.name);
    }

    /// <summary>
    /// Signed yaw change folded into [-180, 180): from 350 to 10 gives (10-350+540)%360-180 = 20.
    /// For angles in [0, 360) the +540 keeps the left side positive, which matters because C# %
    /// keeps the sign of the dividend.
    /// </summary>
    static float Turned(float from, float to) => (to - from + 540) % 360 - 180;

    [Fact]
    public void J12_MouseLook()
    {
        Play("The rice from the shelves");
        var camera = Camera.main.transform;
        float yaw = camera.eulerAngles.y;
        Do("turn 100 0", "wait 1");
        // 100 px of mouse movement turns the camera 20 to 40 degrees.
        Assert.InRange(Turned(yaw, camera.eulerAngles.y), 20, 40);
        Do("turn 0 1000", "wait 1");
        // A huge vertical move is clamped: |forward.y| under 0.6 keeps the pitch within about 37
        // degrees.
        Assert.InRange(camera.forward.y, -0.6f, 0.6f);
        Do("click Father", "wait 1.5");
        var father = GameObject.Find("Father").transform.position;
        // Clicking a character turns the camera to face him: a cosine above 0.95 means within
        // about 18 degrees.
        Assert.True(Vector3.Dot(camera.forward, (father - camera.position).normalized) > 0.95f);
        yaw = camera.eulerAngles.y;
        Do("turn 100 0", "wait 0.5");
        // After that click, mouse turning is ignored.
        Assert.InRange(Turned(yaw, camera.eulerAngles.y), -1, 1);
    }

    [Fact]
    public void J13_HoverLabelsAndCursor()
    {
        Play("The rice from the shelves");
        var cursor = Gui.mouseCursor;
        Do("hover Father");
        Assert.Contains("Action Label: Talk to Father", Look());
        Assert.Equal(CursorState.Character, cursor.cursorState);
        Do("hover arrow to shelves");
        Assert.Contains("Action Label: Go to the store shelves", Look());
        Assert.Equal(CursorState.Button, cursor.cursorState);
        Do("hover photo of grandfather");
        Assert.Contains("Action Label: Examine photo of grandfather", Look());
        Engine.SetMouse(new Vector3(512, 700, 0));
        Engine.SetKey(KeyCode.Mouse0, true);
        Do("wait 0.1");
        // Holding the button at a point with no object under it switches the cursor to its look
        // texture.
        Assert.Equal(cursor.look, cursor.renderer.material.mainTexture);
        Engine.SetKey(KeyCode.Mouse0, false);
        Do("wait 0.1", "click arrow to shelves", "wait 4", "hover Sack of Rice");
        Assert.Contains("Action Label: Pick up Sack of Rice", Look());
        // Before it is collected the rice offers Pick up with the CollectableOpen cursor, and
        // afterwards it offers Examine.
        Assert.Equal(CursorState.CollectableOpen, cursor.cursorState);
        Do("click Sack of Rice", "wait 1", "hover Sack of Rice");
        Assert.Contains("Action Label: Examine Sack of Rice", Look());
        Do("click arrow from shelves", "wait 4");
        // The Father's screen point is the drop target; the rice is pressed in the inventory, and
        // the mouse moves halfway and then onto him, one frame apart.
        Program.ScreenPoint("Father", out var father, out _);
        Do("hover Sack of Rice");
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetMouse(Vector3.Lerp(Input.mousePosition, father, 0.5f));
        Engine.Step();
        Engine.SetMouse(father);
        Do("wait 0.1");
        // While an item is dragged over a character, the label offers to give it.
        Assert.Contains("Action Label: Give to Father", Look());
        Engine.SetKey(KeyCode.Mouse0, false);
    }

    [Fact]
    public void J14_Buttons()
    {
        Welcomed();
        Do("hover Help");
        Assert.True(GameObject.Find("Help Hover").active);
        Assert.Equal(CursorState.Button, Gui.mouseCursor.cursorState);
        Do("click Help", "wait 1");
        Assert.Contains("Help Screen: Click to talk", Look());
        Do("click Close Help", "wait 1");
        Assert.False(Gui.inventoryView.helpScreen.gameObject.active);
        Do("click Quit", "wait 1");
        Assert.Contains("Quit Box: Do you want to quit? Yes / No", Look());
        Do("click No", "wait 1");
        Assert.DoesNotContain("Quit Box", Look());
        Do("click Mute");
        // Mute sets the static flag, pauses the AudioListener and shows its check mark.
        Assert.True(GameController.muted && AudioListener.pause && GameObject.Find("Mute Check").active);
        // The three full-screen buttons are clicked in turn: the first turns full screen on, the
        // second turns it off and shows the off texture, and the third turns it on with its check
        // mark.
        Do("click Full screen 1", "wait 0.5");
        Assert.True(Screen.fullScreen);
        Do("click Full screen 2", "wait 0.5");
        Assert.False(Screen.fullScreen);
        Assert.Equal("full screen off", GameObject.Find("Full screen 2").renderer.material.mainTexture.name);
        Do("click Full screen 3");
        Assert.True(Screen.fullScreen && GameObject.Find("Full screen Check").active);
        GameController.cashCount = 12;
        GameController.artifactCount = 3;
        Do("click Quit", "wait 1", "click Yes", "wait 3");
        // Quitting to the title resets both cash and artifacts to 0.
        Assert.Equal(0, GameController.cashCount + GameController.artifactCount);
        Assert.Contains("Start: Start", Look());
        Do("click Exit");
        // Exit asks the engine to quit, which the engine records in quitRequested.
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void J15_TheFakeChocolates()
    {
        Welcomed();
        Do("click Fake Chocolates", "wait 1");
        Assert.Contains("Dialog: Hey, those are expensive!  Leave them alone!", Look());
    }

    /// <summary>
    /// Reads an integer form field. The name must follow ?, &amp; or the newline that joins the
    /// request line to the body, so "startTime" cannot match inside a longer name. For a body
    /// "a=1&amp;trainArriveTime=95", it gives 95.
    /// </summary>
    static int Field(string post, string name) => int.Parse(Regex.Match(post, "[?&\n]" + name + "=([0-9]+)").Groups[1].Value);

    [Fact]
    public void J16_PlayStatistics()
    {
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        // Port 0 lets the system pick a free port. With the game's web requests sent through this
        // proxy, each request line carries the full URL, which is why the prefix check below sees
        // POST followed by the absolute address.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        // A thread-safe queue between the listener task and the test; TryTake below waits on it
        // with a timeout.
        var posts = new BlockingCollection<string>();
        try
        {
            // A listener that answers every post and keeps its request line and form.
            Task.Run(() =>
            {
                // Serves one connection at a time until proxy.Stop ends the loop by making
                // AcceptTcpClient throw.
                while (true)
                {
                    using var client = proxy.AcceptTcpClient();
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string request = reader.ReadLine(), header;
                    int length = 0;
                    // The headers are read up to the blank line, and only Content-Length is kept;
                    // int.Parse accepts the space after the colon.
                    while ((header = reader.ReadLine()) != "")
                        if (header.StartsWith("Content-Length:")) length = int.Parse(header.Substring(15));
                    var body = new char[length];
                    // ReadBlock waits for all of the body's characters instead of returning what
                    // has arrived so far.
                    reader.ReadBlock(body, 0, length);
                    // A fixed 200 reply with Connection: close, so the client does not keep the
                    // connection open; using closes it at the end of each pass.
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(reply, 0, reply.Length);
                    // The request line and body are joined by a newline, which Field uses to find
                    // the first body field.
                    posts.Add(request + "\n" + new string(body));
                }
            });
            // Real-time stamps at the level's load, after the welcome and after the train, which
            // bound the reported times below.
            float loaded = Time.realtimeSinceStartup;
            Play("Father's welcome");
            float started = Time.realtimeSinceStartup;
            Play("The package goes", "Father's welcome");
            float arrived = Time.realtimeSinceStartup;
            // Posts at the level's start, the game's start, the quests' start and the train's arrival.
            var sent = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                // Waits up to 10 s for each of the four posts.
                Assert.True(posts.TryTake(out var next, 10000));
                sent.Add(next);
            }
            Assert.All(sent, p => Assert.StartsWith("POST http://stats.example/", p));
            Assert.Contains(sent, p => Field(p, "startTime") == 0);
            // The intro alone lasts 45 s of game time; the train's arrival follows the quests.
            var post = sent.Single(p => Field(p, "trainArriveTime") > 0);
            // Each lower bound adds a minimum duration, 45 s after load for the start and 60 s
            // after that for the train, and each upper bound is the moment the matching Play
            // returned.
            Assert.InRange(Field(post, "startTime"), loaded + 45, started);
            Assert.InRange(Field(post, "trainArriveTime"), started + 60, arrived);
            Assert.Equal(1, Field(post, "artifactsFound"));
            // The game start is also passed out through ExternalEval; two fragments of the logged
            // call are checked.
            Assert.True(Logged("ExternalEval _gaq.push(['_trackEvent', ") && Logged("', 'GameStart', 'Start time since load', '"));
        }
        finally
        {
            // Clearing the variable and stopping the listener in finally keeps a failed assertion
            // from leaving the proxy in place for later tests.
            Environment.SetEnvironmentVariable("http_proxy", null);
            proxy.Stop();
        }
    }
}
