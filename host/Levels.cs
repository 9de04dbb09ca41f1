// The game's two levels, built in code from the game's own components with their inspector fields
// set, as a scene file would hold them. Art is blank: textures, meshes, sounds and animation clips
// have a name and a length, with animation events where the game's timing needs them.
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Holds a builder function for each level and small helpers that create blank-art objects and
    /// set their inspector fields. Register hands the builders to Engine.AddLevel by name. The
    /// builders create objects and assign fields directly; when they run is left to Engine.
    /// </summary>
    public static class Levels
    {
        public static void Register()
        {
            // The registration order matches the level numbers in the section headings below: the
            // loading page is level 0 and the store is level 1.
            Engine.AddLevel("__loadpage", LoadPage);
            Engine.AddLevel("store", Store);
        }

        // ---- blank art and building helpers ----

        static Material Mat(float alpha = 1) => new Material((Shader)null) { color = new Color(1, 1, 1, alpha) };
        /// <summary>
        /// A 1 by 1 texture that carries only a name, so a cursor or button image can be told apart
        /// by name alone.
        /// </summary>
        static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
        /// <summary>
        /// A clip that carries only a name and a length in seconds. Code that waits on a sound's
        /// length gets that number, for example 4 seconds for each intro dialog line.
        /// </summary>
        static AudioClip Sound(string name, float length) => new AudioClip(name, length);

        /// <summary>
        /// Events are added in argument order. Each event is built by Key, so it carries a time in
        /// seconds, a function name and one integer.
        /// </summary>
        static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
        {
            var clip = new AnimationClip { name = name, length = length };
            // With no events passed, the clip has only its name and length.
            foreach (var e in events) clip.AddEvent(e);
            return clip;
        }

        /// <summary>
        /// The integer defaults to 0, so an event such as Key(39, "Phase2") still carries an
        /// intParameter of 0.
        /// </summary>
        static AnimationEvent Key(float time, string function, int value = 0) =>
            new AnimationEvent { time = time, functionName = function, intParameter = value };

        /// <summary>
        /// Automatic play is switched off, so none of these clips starts until a component asks for
        /// it. Each clip is registered under its own name, so asking for the string given to Clip
        /// finds it.
        /// </summary>
        static Animation Anim(GameObject go, params AnimationClip[] clips)
        {
            var animation = go.AddComponent<Animation>();
            animation.playAutomatically = false;
            // When several clips are given, they are all added to the one Animation component in
            // the order given.
            foreach (var clip in clips) animation.AddClip(clip, clip.name);
            return animation;
        }

        /// <summary>
        /// The parent is set before the position, and transform.position is a world position. The
        /// object therefore lands exactly at the given point whatever its parent's position is.
        /// </summary>
        static GameObject Obj(string name, Vector3 position, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent) go.transform.parent = parent.transform;
            go.transform.position = position;
            return go;
        }

        /// <summary>A visible box: a mesh of the given size, a renderer and, unless left out, a collider.</summary>
        static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent = null, bool collider = true)
        {
            // The mesh has no vertices. Its bounds are centred on the object with the full given
            // size, and the BoxCollider below gets that same size.
            var go = Obj(name, position, parent);
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) };
            // Mat() is called once per box, so each box owns its material. A later change to its
            // colour affects that object only.
            go.AddComponent<MeshRenderer>().sharedMaterial = Mat();
            // Boxes used as backgrounds, art children, path points and the cursor pass false. They
            // get a renderer but nothing for a ray or trigger to hit.
            if (collider) go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        static TextMesh Text(GameObject go, string text)
        {
            // A Box already has a renderer, so labelling it reuses the box's material. A bare Obj
            // gets its own opaque material here.
            if (!go.renderer) go.AddComponent<MeshRenderer>().sharedMaterial = Mat();
            var mesh = go.AddComponent<TextMesh>();
            mesh.text = text;
            return mesh;
        }

        /// <summary>A GUI element that slides on and off screen; its material is clear, so the game
        /// turns its renderer off while it is off screen.</summary>
        static GUIObject Slide(GameObject go, GUIState state)
        {
            // This needs a renderer to already exist; every caller first runs Box, Button or Text
            // on the object. Only the alpha is cleared, so the white colour stays for callers that
            // restore visibility. The nav arrow is set back to opaque white, and the title black
            // is set to clear black.
            go.renderer.sharedMaterial.color = new Color(1, 1, 1, 0);
            var gui = go.AddComponent<GUIObject>();
            // Each sliding element gets its own half-second clip with the same name, "slide".
            gui.positionClip = Clip("slide", 0.5f);
            gui.defaultState = state;
            return gui;
        }

        /// <summary>
        /// GUI cameras keep the default far plane of 50. The player, offset and intro cameras pass
        /// 1000.
        /// </summary>
        static Camera Cam(string name, Vector3 position, float depth, float far = 50)
        {
            var cam = Obj(name, position).AddComponent<Camera>();
            // Depth sets the draw order. A higher depth draws later, so the title camera at 50 is
            // drawn over the inventory camera at 20.
            cam.depth = depth;
            cam.farClipPlane = far;
            return cam;
        }

        /// <summary>A point 10 units in front of a GUI camera at the given screen position.</summary>
        static Vector3 At(Camera cam, float x, float y) => cam.ScreenToWorldPoint(new Vector3(x, y, 10));

        static GameObject Button(string name, string label, Camera cam, float x, float y, GameObject parent = null)
        {
            // Every button is a 1.2 by 0.5 by 0.1 box with a collider, placed 10 units in front of
            // the given camera. A null label skips the text, but every call here passes one.
            var go = Box(name, At(cam, x, y), new Vector3(1.2f, 0.5f, 0.1f), parent);
            if (label != null) Text(go, label);
            return go;
        }

        /// <summary>
        /// A shorthand for AddComponent, so a component can be added and configured in a single
        /// expression.
        /// </summary>
        static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        static GUIControllerButton Calls(GameObject go, string message)
        {
            // Only the message name is set here. The names used in this file are LeftArrowClicked,
            // RightArrowClicked, NextDialog, CloseDialog, CloseInspection, QuitYes, QuitNo,
            // CloseHelp, StartGame and SkipIntro.
            var button = Add<GUIControllerButton>(go);
            button.buttonMessage = message;
            return button;
        }

        /// <summary>
        /// A half-unit box at the parent's position with no collider. These hold a button's
        /// alternative art, such as hover, check and open states.
        /// </summary>
        static GameObject Child(string name, GameObject parent) => Box(name, parent.transform.position, Vector3.one * 0.5f, parent, false);

        // ---- level 0: the loading page ----

        static void LoadPage()
        {
            // Every position on this page is taken from this camera. The screen points used in the
            // file stay within 1024 by 768, and 512, 384 is that area's centre.
            var cam = Cam("Main Camera", Vector3.zero, 0);
            cam.tag = "MainCamera";
            var loader = Add<LoadingBar>(Obj("Loader", Vector3.zero));
            // The frame and the bar share a centre. The bar is 6 by 0.4 against the frame's 6 by
            // 0.5, so it fits inside the frame's height. Neither has a collider.
            loader.loadingBarFrame = Box("Loading Bar Frame", At(cam, 512, 384), new Vector3(6, 0.5f, 0.1f), null, false);
            loader.loadingBarParent = Box("Loading Bar", At(cam, 512, 384), new Vector3(6, 0.4f, 0.1f), null, false);
            // The ten # characters are the bar's only visible content.
            Text(loader.loadingBarParent, "##########");
            // The loading text sits at screen y 450, above the bar's 384.
            loader.loadingText = Obj("Loading Text", At(cam, 512, 450));
            Text(loader.loadingText, "Loading...");
            loader.clickToContinueText = Button("Click to continue", "Click to continue", cam, 512, 300);
            // The click-to-continue button starts inactive, so it can't be seen or clicked when
            // the page opens.
            loader.clickToContinueText.active = false;
            // LoadNextLevel sits on the click-to-continue button itself. The only fields it is
            // given are the black screen below.
            var next = Add<LoadNextLevel>(loader.clickToContinueText);
            next.guiBlackScreen = Box("Black Screen", At(cam, 512, 384), new Vector3(20, 15, 0.1f), null, false);
            // A full-screen 20 by 15 box. Adding Vector3.forward moves it from distance 10 to 11
            // from the camera, so it lies behind the page's other items.
            next.guiBlackScreen.transform.position += Vector3.forward;
            // The fade clip lasts one second and, like every clip from Anim, waits to be played.
            Anim(next.guiBlackScreen, Clip("LoadPage_BlackScreenFade", 1));
        }

        // ---- level 1: the store ----

        static CharacterDialog Say(GameObject character, OverallStage stage, IntroStage intro, CharacterStage charStage, FinalStage final,
            DialogState state, string speech, string reminder = "", string quest = "", GameObject wanted = null, float cash = 0, CharacterStage questStage = CharacterStage.Free)
        {
            // Each call adds another CharacterDialog to the same character. A character ends up
            // holding one component per line of dialogue, each with its own condition.
            var d = Add<CharacterDialog>(character);
            // All four stages are always filled in. The Intro, Free and Final wrappers below
            // supply fixed values for the stages that don't apply to them.
            d.dialogCondition = new GameCondition { overallStage = stage, introStage = intro, characterStage = charStage, finalStage = final };
            d.dialogState = state;
            d.speech = speech;
            d.reminderSpeech = reminder;
            d.questDescription = quest;
            d.wantedItem = wanted;
            d.cashReward = cash;
            // Only the two quest-giving lines pass a stage here: Cook for the cook and Boss for
            // uncle Gwan. Every other line keeps Free.
            d.characterQuest = questStage;
            return d;
        }

        /// <summary>
        /// Sets the overall stage to Intro and pins the character and final stages to Free and
        /// BuyChocolates. Reminders are empty and the cash reward is 0.
        /// </summary>
        static CharacterDialog Intro(GameObject c, IntroStage s, DialogState state, string speech, string quest = "", GameObject wanted = null) =>
            Say(c, OverallStage.Intro, s, CharacterStage.Free, FinalStage.BuyChocolates, state, speech, "", quest, wanted);

        /// <summary>
        /// Sets the overall stage to Character, with the intro and final stages pinned to
        /// FatherIntro and BuyChocolates.
        /// </summary>
        static CharacterDialog Free(GameObject c, DialogState state, string speech, string reminder = "", string quest = "", GameObject wanted = null, float cash = 0, CharacterStage questStage = CharacterStage.Free) =>
            Say(c, OverallStage.Character, IntroStage.FatherIntro, CharacterStage.Free, FinalStage.BuyChocolates, state, speech, reminder, quest, wanted, cash, questStage);

        /// <summary>
        /// Final lines always use the Default dialog state and carry no reminder, quest text or
        /// cash.
        /// </summary>
        static CharacterDialog Final(GameObject c, FinalStage s, string speech, GameObject wanted = null) =>
            Say(c, OverallStage.Final, IntroStage.FatherIntro, CharacterStage.Free, s, DialogState.Default, speech, "", "", wanted);

        static GameObject Character(string name, Vector3 position)
        {
            // A 0.6 by 1.8 by 0.4 box centred at y 0.9, so its feet are at y 0 and its top is at y
            // 1.8. It has a collider and is labelled with its name.
            var go = Box(name, position, new Vector3(0.6f, 1.8f, 0.4f));
            Text(go, name);
            Add<HighlightObject>(go);
            Add<CharacterScript>(go);
            return go;
        }

        static InventoryItem Item(string name, Vector3 position, string description)
        {
            // Items are 0.4-unit cubes with colliders. The description is the text given to each
            // call.
            var item = Add<InventoryItem>(Box(name, position, Vector3.one * 0.4f));
            Text(item.gameObject, name);
            item.itemDescription = description;
            return item;
        }

        static NodeController Node(string name, Vector3 position)
        {
            // A 2-unit trigger box. Layer 2 is the built-in Ignore Raycast layer, so rays pass
            // through nodes to what lies behind them. The player camera is also put on this layer.
            var node = Box(name, position, Vector3.one * 2);
            node.layer = 2;
            node.collider.isTrigger = true;
            return Add<NodeController>(node);
        }

        static FollowPath Path(string name, params Vector3[] points)
        {
            // The path's object sits at its first point, so a call with no points throws
            // IndexOutOfRangeException. Every call here passes exactly two points.
            var go = Obj(name, points[0]);
            var path = Add<FollowPath>(go);
            // Each point becomes a 0.1-unit child box without a collider, named after the path and
            // its index. For example, "Path Start" gets "Path Start point 0" and "Path Start point
            // 1".
            path.path = points.Select((p, i) => Box(name + " point " + i, p, Vector3.one * 0.1f, go, false).transform).ToArray();
            // pathSet is marked true here because the path array has just been filled.
            path.pathSet = true;
            path.animationLength = 3;
            var look = Add<FollowPathMouseLookModifier>(go);
            // Mouse look while following the path is set to 60 horizontally and 30 vertically,
            // with a responsiveness of 5.
            look.howMuch = new Vector2(60, 30);
            look.howResponsive = 5;
            return path;
        }

        static NodeButton Arrow(string name, string description, FollowPath path, Direction direction, Vector3 position)
        {
            // The arrow is a 0.5 by 0.2 by 0.5 box with a collider, parented to the path's object.
            // The path it belongs to is the arrow's parent.
            var button = Add<NodeButton>(Box(name, position, new Vector3(0.5f, 0.2f, 0.5f), path.gameObject));
            Text(button.gameObject, description);
            button.nodeDescription = description;
            // Forward arrows go from the counter out along a path, and Reverse arrows come back
            // along the same path.
            button.direction = direction;
            return button;
        }

        static void Store()
        {
            // Cameras: the player's camera with its offset child, the intro/cutscene camera and the
            // GUI cameras, each GUI camera looking at its own region below y = -10.
            var main = Cam("Main Camera", new Vector3(0, 1.6f, -1), 0, 1000);
            // The MainCamera tag is set only on the player's camera. The GUI and intro cameras are
            // left untagged.
            main.tag = "MainCamera";
            Add<AudioListener>(main.gameObject);
            Add<Player>(main.gameObject);
            // The player camera joins layer 2 like the nodes, so rays ignore it. Its 0.3-radius
            // sphere collider is what the node and cafe triggers can detect.
            main.gameObject.layer = 2;
            Add<SphereCollider>(main.gameObject).radius = 0.3f;
            // Depth 1 draws over the main camera. It starts at the main camera's position and is
            // parented to it, so it follows every move.
            var offset = Cam("OffsetCamera", main.transform.position, 1, 1000);
            offset.transform.parent = main.transform;
            // Depth -10 and disabled at the start. It is handed to CameraController as
            // cutsceneCamera and to GameController as introCamera.
            var introCamera = Cam("Intro Camera", new Vector3(0, 6, -12), -10, 1000);
            introCamera.enabled = false;
            // The three clips last 60, 22 and 12 seconds, and none plays automatically.
            Anim(introCamera.gameObject, Clip("Camera Intro 2 Animation", 60), Clip("Camera Train Arrival Animation", 22), Clip("Camera Train Departure Animation", 12));
            var meta = Cam("Meta GUI Camera", new Vector3(0, -200, 0), 10);
            var inventoryCam = Cam("Inventory Camera", new Vector3(0, -100, 0), 20);
            var journalCam = Cam("Journal Camera", new Vector3(0, -300, 0), 30);
            var artifactsCam = Cam("Artifacts Camera", new Vector3(0, -350, 0), 31);
            var viewer = Cam("Object Viewer", new Vector3(0, -400, 0), 40);
            // The object viewer renders only layer 9, so inspected objects must be on that layer
            // to show. Inventory is given this camera as objectViewer.
            viewer.cullingMask = 1 << 9;
            var titleCam = Cam("Title Camera", new Vector3(0, -500, 0), 50);

            // GUI elements first, so that they are awake before the views that move them.
            var actionLabel = Obj("Action Label", At(meta, 512, 110));
            Text(actionLabel, "");
            // The action label's slider and its DialogBox share one object. The slider goes to
            // GUIController as actionTextGUIObject, and the DialogBox, wrapping at 40, goes as
            // actionLabel.
            var actionText = Slide(actionLabel, GUIState.offscreen);
            var label = Add<DialogBox>(actionLabel);
            label.lineLength = 40;
            // Pushed 5 units further back, to distance 15, so the 30 by 20 background lies behind
            // the meta GUI text at distance 10.
            var guiBG = Slide(Box("GUI Background", At(meta, 512, 384) + Vector3.forward * 5, new Vector3(30, 20, 0.1f), null, false), GUIState.offscreen);
            var questText = Obj("Quest Text", At(meta, 512, 650));
            var questTextMesh = Text(questText, "");
            var questGUI = Slide(questText, GUIState.offscreen);
            var artifactText = Obj("Message", At(meta, 512, 580));
            var artifactTextMesh = Text(artifactText, "");
            var artifactGUI = Slide(artifactText, GUIState.offscreen);
            var currentQuest = Obj("Current Quest", At(meta, 850, 700));
            var currentQuestMesh = Text(currentQuest, "");
            var currentQuestGUI = Slide(currentQuest, GUIState.offscreen);
            // The skip button slides rather than toggling. Its slider is given to MetaGUIView as
            // skipButton.
            var pathSkip = Button("Skip Path", "Skip", meta, 960, 120);
            Add<SkipButton>(pathSkip);
            var pathSkipGUI = Slide(pathSkip, GUIState.offscreen);
            // Both arrows only send messages and have no slider, so they stay in place at the
            // screen's lower left.
            Calls(Button("Left Arrow", "<", meta, 60, 40), "LeftArrowClicked");
            Calls(Button("Right Arrow", ">", meta, 140, 40), "RightArrowClicked");
            var nav = Button("Nav Arrow", "^", meta, 220, 40);
            var navButton = Add<NavButton>(nav);
            navButton.onScreenGUIObject = Slide(nav, GUIState.ignore);
            // Slide cleared the nav arrow's alpha. This sets its own material back to opaque
            // white, so with GUIState.ignore it starts visible.
            nav.renderer.sharedMaterial.color = Color.white;

            var cursor = Box("Cursor", At(meta, 512, 384), Vector3.one * 0.2f, null, false);
            var mouse = Add<MouseScript>(cursor);
            // The cursor moves its own transform and converts positions with the meta camera.
            mouse.mouseObject = cursor.transform;
            mouse.cam = meta;
            // Eight named cursor textures: normal, artifact, open hand, closed hand, look, button,
            // talk and spin.
            mouse.normalCursor = Tex("cursor normal"); mouse.artifact = Tex("cursor artifact"); mouse.collectableOpen = Tex("cursor open hand");
            mouse.collectableClose = Tex("cursor closed hand"); mouse.look = Tex("cursor look"); mouse.button = Tex("cursor button");
            mouse.talk = Tex("cursor talk"); mouse.spin = Tex("cursor spin");

            var tutorial = Obj("Tutorial", At(meta, 512, 200));
            Text(tutorial, "");
            // As with the action label, the tutorial's slider and its DialogBox, wrapping at 50,
            // share one object and are given to TutorialView together.
            var tutorialBG = Slide(tutorial, GUIState.offscreen);
            var tutorialText = Add<DialogBox>(tutorial);
            tutorialText.lineLength = 50;

            // Pushed 2 units back, so the 12 by 3 background sits behind the dialog text. The text
            // is at screen y 170, 10 above the background's 160.
            var dialogBG = Slide(Box("Dialog Background", At(meta, 512, 160) + Vector3.forward * 2, new Vector3(12, 3, 0.1f), null, false), GUIState.offscreen);
            var dialogText = Obj("Dialog", At(meta, 512, 170));
            Text(dialogText, "");
            var dialogBox = Add<DialogBox>(dialogText);
            dialogBox.lineLength = 60;
            // Next and Close share screen point 760, 120 and are both children of the dialog
            // background. DialogView receives both.
            var next = Button("Next", "Next", meta, 760, 120, dialogBG.gameObject);
            Calls(next, "NextDialog");
            var close = Button("Close", "Close", meta, 760, 120, dialogBG.gameObject);
            Calls(close, "CloseDialog");

            // The menu button with its art, and the other buttons along the top.
            var menu = Button("Menu", "Menu", meta, 60, 720);
            var openMenu = Add<OpenMenu>(menu);
            openMenu.openAlert = Child("Menu Alert", menu);
            // A one-second alert clip on the menu's alert child, which waits to be played.
            Anim(openMenu.openAlert, Clip("menu alert", 1));
            openMenu.openNormal = Child("Menu Open", menu);
            openMenu.openHover = Child("Menu Open Hover", menu);
            openMenu.closeNormal = Child("Menu Close", menu);
            openMenu.closeHover = Child("Menu Close Hover", menu);
            // The menu button starts on screen. This slider is the one JournalView gets as
            // hideMenuState.
            var hideMenuState = Slide(menu, GUIState.onscreen);
            // The top row runs from x 60 to 690 in steps of 90 at screen y 720. Help, Quit and
            // Mute each get hover art as a child box.
            var help = Button("Help", "Help", meta, 150, 720);
            Add<HelpButton>(help).hoverObject = Child("Help Hover", help);
            var quit = Button("Quit", "Quit", meta, 240, 720);
            Add<QuitButton>(quit).hoverObject = Child("Quit Hover", quit);
            var mute = Button("Mute", "Mute", meta, 330, 720);
            var muteButton = Add<MuteButton>(mute);
            muteButton.checkBox = Child("Mute Check", mute);
            muteButton.hoverObject = Child("Mute Hover", mute);
            // Three full-screen buttons of different types share the row at x 420, 510 and 600,
            // each configured in its own way.
            Add<FullScreenButton>(Button("Full screen 1", "Full screen", meta, 420, 720));
            var full2 = Add<FullScreenButton2>(Button("Full screen 2", "Full screen", meta, 510, 720));
            full2.fullScreenOff = Tex("full screen off");
            full2.fullScreenOn = Tex("full screen on");
            // This variant has on and off textures and scales on hover. The third variant uses
            // check and hover child boxes instead.
            full2.scaleOnHover = true;
            var full3 = Button("Full screen 3", "Full screen", meta, 600, 720);
            var fullscreen = Add<FullscreenButton>(full3);
            fullscreen.checkBox = Child("Full screen Check", full3);
            fullscreen.hoverObject = Child("Full screen Hover", full3);
            // An Exit button whose only component is Quit, set apart from the Quit button, which
            // uses QuitButton.
            Add<Quit>(Button("Exit", "Exit", meta, 690, 720));

            // Inventory, inspection, cash, quit prompt and help screen.
            var anchor = Box("Inventory Anchor", At(inventoryCam, 512, 60), Vector3.one * 0.2f, null, false);
            var cash = Obj("Cash", At(inventoryCam, 960, 60));
            var cashText = Text(cash, "");
            // Its 30 by 20 background is pushed to distance 15, behind the inspection text and its
            // Close button.
            var inspectionBG = Slide(Box("Inspection Background", At(inventoryCam, 512, 384) + Vector3.forward * 5, new Vector3(30, 20, 0.1f), null, false), GUIState.offscreen);
            var closeItem = Button("Close Inspection", "Close", inventoryCam, 850, 600);
            Calls(closeItem, "CloseInspection");
            // The slider returned here is not kept, but it stays on the button. Inventory receives
            // the button object itself as closeItemButton.
            Slide(closeItem, GUIState.offscreen);
            var description = Obj("Item Description", At(inventoryCam, 250, 400));
            var descriptionText = Text(description, "");
            Slide(description, GUIState.offscreen);
            var quitBox = Box("Quit Box", At(inventoryCam, 512, 200), new Vector3(5, 1.5f, 0.1f), null, false);
            Text(quitBox, "Do you want to quit? Yes / No");
            var quitGUI = Slide(quitBox, GUIState.offscreen);
            // Yes and No are unlabelled boxes with colliders, parented to the quit box so that
            // they move with it. They send QuitYes and QuitNo.
            Calls(Box("Yes", At(inventoryCam, 440, 170), new Vector3(0.8f, 0.4f, 0.1f), quitBox), "QuitYes");
            Calls(Box("No", At(inventoryCam, 580, 170), new Vector3(0.8f, 0.4f, 0.1f), quitBox), "QuitNo");
            var helpScreen = Box("Help Screen", At(inventoryCam, 512, 400), new Vector3(8, 5, 0.1f), null, false);
            Text(helpScreen, "Click to talk and pick up, drag items to people, hold the right button to look around. Close");
            // The help screen's slider uses GUIState.ignore. The object is made inactive after the
            // slider is added, so it starts hidden.
            var helpGUI = Slide(helpScreen, GUIState.ignore);
            Calls(Box("Close Help", At(inventoryCam, 700, 300), new Vector3(0.8f, 0.4f, 0.1f), helpScreen), "CloseHelp");
            helpScreen.active = false;

            // The journal: its page slides on with its tabs, artifacts, quest text and checklist.
            var journal = Box("Journal", At(journalCam, 250, 400) + Vector3.forward * 2, new Vector3(6, 8, 0.1f), null, false);
            Text(journal, "Artifacts | Quests");
            // The journal page starts off screen. Its slider is the one JournalView gets as
            // openMenuState.
            var openMenuState = Slide(journal, GUIState.offscreen);
            Add<ArtifactButton>(Box("Artifacts Tab", At(journalCam, 120, 650), new Vector3(1.2f, 0.4f, 0.1f), journal));
            Add<QuestButton>(Box("Quests Tab", At(journalCam, 300, 650), new Vector3(1.2f, 0.4f, 0.1f), journal));
            // This journal copy of the photo is separate from the photo artifact placed in the
            // store further down, though both have the same name. Only this copy is listed in
            // JournalView.artifacts.
            var journalPhoto = Add<Artifact>(Box("photo of grandfather", At(journalCam, 150, 500), Vector3.one * 0.6f, journal));
            Text(journalPhoto.gameObject, "photo of grandfather");
            journalPhoto.itemDescription = "Your grandfather came across the sea to build the railroad.";
            var characterDesc = Obj("Quest Description", At(journalCam, 250, 300), journal);
            var characterDescText = Text(characterDesc, "");
            var artifactHover = Obj("Artifact Hover", At(journalCam, 250, 560), journal);
            var artifactHoverText = Text(artifactHover, "");
            Slide(artifactHover, GUIState.offscreen);
            var inventoryHover = Obj("Inventory Hover", At(journalCam, 250, 230), journal);
            var inventoryHoverText = Text(inventoryHover, "");
            Slide(inventoryHover, GUIState.offscreen);
            // A 1-unit box with no collider. JournalView receives only its transform, as
            // artifactsPlaceholder.
            var placeholder = Box("Artifacts Placeholder", At(journalCam, 250, 500), Vector3.one, journal, false);

            var checklistObject = Obj("Checklist", At(journalCam, 350, 450), journal);
            var checklist = Add<CharacterChecklist>(checklistObject);
            // The names are given in order, so Cook takes index 0 and uncle Gwan takes index 1.
            checklist.chars = new[] { "Cook", "uncle Gwan" }.Select((name, i) =>
            {
                var entry = new Char { name = name };
                // Rows go down the page by 60: Cook at y 480 and uncle Gwan at y 420.
                float y = 480 - i * 60;
                entry.charOff = Button(name + " unknown", name + ": not met", journalCam, 380, y, checklistObject);
                // The not-met and met buttons share the same screen point at x 380. The checkmark
                // is at x 460 and the coin at x 330 on the same row.
                entry.charOn = Button(name + " met", name + ": met", journalCam, 380, y, checklistObject);
                Add<MouseOverText>(entry.charOff).description = "Someone you have not met yet.";
                // Any name other than "Cook" gets the uncle's description, so a new name added to
                // the list would need its own case here.
                Add<MouseOverText>(entry.charOn).description = name == "Cook" ? "The cook runs the cafe." : "Your uncle is leaving on the train.";
                entry.charCheckmark = Button(name + " done", name + ": quest done", journalCam, 460, y, checklistObject);
                var coin = Box(name + " coin", At(journalCam, 330, y), Vector3.one * 0.3f, checklistObject, false);
                Text(coin, "(coin)");
                entry.spinningCoin = Add<UVAnim>(coin);
                // Four frames, each a quarter of the texture's width, with left edges at 0, 0.25,
                // 0.5 and 0.75.
                entry.spinningCoin.frames = new[] { new Rect(0, 0, 0.25f, 1), new Rect(0.25f, 0, 0.25f, 1), new Rect(0.5f, 0, 0.25f, 1), new Rect(0.75f, 0, 0.25f, 1) };
                entry.spinningCoin.frameRate = 8;
                return entry;
            }).ToArray();

            // The title screen.
            var titleBlack = Slide(Box("Title Black", At(titleCam, 512, 384) + Vector3.forward * 5, new Vector3(30, 20, 0.1f), null, false), GUIState.offscreen);
            // Replaces Slide's clear white with clear black. The title black starts fully
            // transparent.
            titleBlack.renderer.sharedMaterial.color = new Color(0, 0, 0, 0);
            var start = Button("Start", "Start", titleCam, 512, 384);
            var title = Slide(start, GUIState.offscreen);
            // The start button slides and also sends StartGame. Its slider becomes
            // TitleView.title.
            Calls(start, "StartGame");
            var skip = Button("Skip", "Skip intro", titleCam, 960, 40);
            var skipGUI = Slide(skip, GUIState.offscreen);
            Calls(skip, "SkipIntro");
            var introText = Obj("Intro Text", At(titleCam, 512, 150));
            Text(introText, "");
            var introBox = Add<DialogBox>(introText);
            introBox.lineLength = 60;

            // The views and the controllers.
            var titleView = Add<TitleView>(titleCam.gameObject);
            Add<AudioSource>(titleCam.gameObject);
            // The integer arguments run from 0 to 4, one per entry of introDialogText below.
            // Indexes 0 to 2 fall in the 45-second start sequence and 3 and 4 in the 8-second end
            // sequence. Phase2 fires at second 39 of the start sequence.
            Anim(titleCam.gameObject,
                Clip("StartGameSequence", 45, Key(5, "DisplayIntroDialog", 0), Key(15, "DisplayIntroDialog", 1), Key(25, "DisplayIntroDialog", 2), Key(39, "Phase2")),
                Clip("EndGameSequence", 8, Key(1, "DisplayIntroDialog", 3), Key(5, "DisplayIntroDialog", 4)));
            titleView.titleBlack = titleBlack;
            titleView.title = title;
            titleView.skipButton = skipGUI;
            titleView.introText = introBox;
            titleView.introDialogText = new[] {
                "Long ago, a family crossed the ocean to a new land.",
                "They opened a small store beside the railroad.",
                "Today you help your father in the store.",
                "Your uncle carried the family's savings home.",
                "THE END" };
            // One 4-second clip per intro line. The Select keeps the two arrays the same length,
            // so five lines give five clips.
            titleView.introDialogAudio = titleView.introDialogText.Select((t, i) => Sound("intro dialog " + i, 4)).ToArray();
            titleView.creditsTexture = Tex("credits");

            var metaView = Add<MetaGUIView>(meta.gameObject);
            metaView.GUIBG = guiBG;
            metaView.questText = questTextMesh;
            metaView.questTextGUIObject = questGUI;
            metaView.artifactText = artifactTextMesh;
            metaView.artifactMessageGUIObject = artifactGUI;
            metaView.currentQuestGUIObject = currentQuestGUI;
            metaView.currentQuestText = currentQuestMesh;
            metaView.skipButton = pathSkipGUI;
            metaView.questCompleteSound = Sound("quest complete", 1);
            // The two sounds are one second each. The field name questRecievedSound is used
            // exactly as GameController's MetaGUIView declares it.
            metaView.questRecievedSound = Sound("quest received", 1);

            var inventoryView = Add<InventoryView>(inventoryCam.gameObject);
            inventoryView.inventoryAnchor = anchor.transform;
            inventoryView.closeItemButton = closeItem;
            inventoryView.inspectionBG = inspectionBG;
            inventoryView.quitConfirmation = quitGUI;
            inventoryView.helpScreen = helpGUI;
            inventoryView.cashText = cashText;
            inventoryView.itemDescription = descriptionText;
            // Item descriptions wrap at 30, narrower than the 40, 50 and 60 used by the
            // DialogBoxes.
            inventoryView.descriptionLineLength = 30;
            inventoryView.charChecklist = checklist;
            // This is the layer-9-only camera set up above.
            inventoryView.objectViewer = viewer;

            var dialogView = Add<DialogView>(Obj("Dialog View", Vector3.zero));
            dialogView.dialogBox = dialogBox;
            dialogView.dialogBG = dialogBG;
            dialogView.nextButton = next;
            dialogView.closeButton = close;

            var journalView = Add<JournalView>(journal);
            journalView.noQuestDescription = "No quest at the moment.";
            journalView.artifactsCamera = artifactsCam;
            journalView.artifactsPlaceholder = placeholder.transform;
            journalView.menuButton = openMenu;
            journalView.openMenuState = openMenuState;
            journalView.hideMenuState = hideMenuState;
            journalView.characterDesc = characterDescText;
            journalView.artifactMouseOverMessage = artifactHoverText;
            journalView.inventoryMouseOverMessage = inventoryHoverText;
            // A separate black material that is not shared with any object built here.
            journalView.blackArtifactsMaterial = new Material((Shader)null) { color = Color.black };
            journalView.artifacts = new[] { journalPhoto.gameObject };

            var tutorialView = Add<TutorialView>(Obj("Tutorials", Vector3.zero));
            tutorialView.tutText = tutorialText;
            tutorialView.tutBG = tutorialBG;

            // GUIController is built after every view and the cursor, and holds a reference to
            // each of them together with the action label's two components.
            var gui = Add<GUIController>(Obj("GUIController", Vector3.zero));
            gui.inventoryView = inventoryView;
            gui.dialogView = dialogView;
            gui.metaGUIView = metaView;
            gui.journalView = journalView;
            gui.tutorialView = tutorialView;
            gui.titleScreenView = titleView;
            gui.mouseCursor = mouse;
            gui.actionLabel = label;
            gui.actionTextGUIObject = actionText;

            // The store: three nodes joined by paths, with the people, items and artifacts.
            var counter = Node("signpost store counter", new Vector3(0, 1.6f, 0));
            var shelves = Node("signpost store shelves", new Vector3(0, 1.6f, 8));
            var cafe = Node("signpost cafe", new Vector3(0, 1.6f, -8));
            // The start path runs from the player camera's starting point (0, 1.6, -1) to the
            // counter node at the origin. CameraController gets it as defaultPath.
            var startPath = Path("Path Start", new Vector3(0, 1.6f, -1), new Vector3(0, 1.6f, 0));
            // Both paths start at the counter. The shelves lie 8 units ahead along z and the cafe
            // 8 units behind.
            var shelvesPath = Path("Path Counter-Shelves", new Vector3(0, 1.6f, 0), new Vector3(0, 1.6f, 8));
            var cafePath = Path("Path Counter-Cafe", new Vector3(0, 1.6f, 0), new Vector3(0, 1.6f, -8));
            var toShelves = Arrow("arrow to shelves", "Go to the store shelves", shelvesPath, Direction.Forward, new Vector3(1, 0.4f, 5));
            var fromShelves = Arrow("arrow from shelves", "Back to the counter", shelvesPath, Direction.Reverse, new Vector3(0, 0.8f, 10.5f));
            var toCafe = Arrow("arrow to cafe", "Go to the cafe", cafePath, Direction.Forward, new Vector3(-1, 0.4f, 5));
            var fromCafe = Arrow("arrow from cafe", "Back to the counter", cafePath, Direction.Reverse, new Vector3(0.5f, 0.8f, -5.5f));
            // The way to the cafe starts blocked. BlockPaths lists it as its step 5 button.
            toCafe.blocked = true;
            // The counter offers two arrows and each far node offers one, the way back along the
            // path it sits at the end of.
            counter.nodeButtons = new[] { toShelves, toCafe };
            shelves.nodeButtons = new[] { fromShelves };
            cafe.nodeButtons = new[] { fromCafe };
            var blockPaths = Add<BlockPaths>(Obj("BlockPaths", Vector3.zero));
            blockPaths.step1Buttons = new[] { toShelves };
            blockPaths.step2Buttons = new[] { fromShelves };
            // Steps 3 and 4 share one empty array, so those steps involve no buttons.
            blockPaths.step3Buttons = blockPaths.step4Buttons = new NodeButton[0];
            blockPaths.step5Buttons = new[] { toCafe };

            // Item templates, kept like prefabs in an inactive folder: what the characters want, and the train.
            var prefabs = Obj("Prefabs", new Vector3(0, -1000, 0));
            // The folder is inactive and parked at y -1000. Every template is its child, so none
            // of them is active in the scene.
            prefabs.active = false;
            // A local function that creates a template at the folder's position, under the folder.
            GameObject Template(string name) => Obj(name, prefabs.transform.position, prefabs);
            var train = Template("train");
            // Two 10-second train clips and an AudioSource. GameController gets the object as
            // trainPrefab.
            Anim(train, Clip("train arrival", 10), Clip("train departure", 10));
            Add<AudioSource>(train);

            var father = Character("Father", new Vector3(1.2f, 0.9f, 3.5f));
            var mother = Character("Mother", new Vector3(-1.2f, 0.9f, 3.5f));
            var cook = Character("Cook", new Vector3(-0.8f, 0.9f, -4.5f));
            var gwan = Character("uncle Gwan", new Vector3(0.8f, 0.9f, -4.5f));
            // The first father line is kept in a variable and given to GameController as
            // fatherIntro.
            var fatherIntro = Intro(father, IntroStage.FatherIntro, DialogState.Default, "Welcome home! The store is busy today.&Grandfather left you something special.");
            Intro(father, IntroStage.FatherRice, DialogState.HasQuest, "He worked hard for this family.&Now please hand me that bag of rice from the shelves.", "Bring the Sack of Rice to your father");
            // The wanted item is a new template named "Sack of Rice". It is a different object
            // from the Sack of Rice item placed on the shelves further down.
            Intro(father, IntroStage.FatherIntro, DialogState.HasQuest, "Thank you for the rice!&Your mother is in the kitchen through the back door.", "Find your mother in the kitchen", Template("Sack of Rice"));
            Intro(father, IntroStage.FatherToMother, DialogState.Default, "Your mother is waiting for you.");
            Free(father, DialogState.Default, "The people in town need help. Earn some money!");
            Final(father, FinalStage.BuyChocolates, "The chocolates cost thirty cents. Bring them to me.");
            // The father's two chocolate lines differ only in wanting a Chocolates template. The
            // first one names the price.
            Final(father, FinalStage.BuyChocolates, "Thank you, my daughter... Here is the package for your uncle.", Template("Chocolates"));
            Intro(mother, IntroStage.FatherIntro, DialogState.Default, "Go and greet your father.");
            Intro(mother, IntroStage.FatherRice, DialogState.Default, "Help your father first.");
            Intro(mother, IntroStage.FatherToMother, DialogState.HasQuest, "I need ginseng for the soup.&You will find it beside the garden door.", "Bring ginseng to your mother");
            Intro(mother, IntroStage.MotherGinsing, DialogState.Default, "Wonderful ginseng! The town could use your help now.", "", Template("Ginseng"));
            Free(mother, DialogState.Default, "Your uncle leaves on the train soon.");
            // The cook's quest carries CharacterStage.Cook with no cash. The reward is on the
            // separate line that wants the Letter.
            Free(cook, DialogState.HasQuest, "The post brought a letter for me.&Could you bring it to me?", "Did you find my letter?", "Bring the cook his letter", null, 0, CharacterStage.Cook);
            Free(cook, DialogState.PostQuest, "Thank you again for the letter.");
            Free(cook, DialogState.Default, "Welcome to the cafe! The soup is hot today.");
            // The letter pays 10 and the firewood pays 20. Together they make the thirty cents the
            // father asks for the chocolates.
            Free(cook, DialogState.Default, "My letter! Here are ten cents.", "", "", Template("Letter"), 10);
            // Uncle Gwan's quest carries CharacterStage.Boss.
            Free(gwan, DialogState.HasQuest, "The stove is cold.&Please bring me some firewood.", "Where is the firewood?", "Bring firewood to uncle Gwan", null, 0, CharacterStage.Boss);
            Free(gwan, DialogState.Default, "I will take the train home soon.");
            Free(gwan, DialogState.Default, "Firewood! Here are twenty cents.", "", "", Template("Firewood"), 20);
            Final(gwan, FinalStage.PackageToUncle, "Do you have the package for the family?");
            // The package line wants a remittance package template, which is separate from the
            // package item placed at z -30.
            Final(gwan, FinalStage.PackageToUncle, "The package! I will carry it home on the train.", Template("remittance package"));

            // This store photo is placed near the father at (0, 1.9, 3.2) and is given no
            // description here.
            var photo = Add<Artifact>(Box("photo of grandfather", new Vector3(0, 1.9f, 3.2f), new Vector3(0.4f, 0.5f, 0.05f)));
            Text(photo.gameObject, "photo of grandfather");
            Item("Sack of Rice", new Vector3(-0.6f, 1.0f, 11), "A heavy sack of rice.");
            Item("Ginseng", new Vector3(0.8f, 1.0f, 11), "Roots of ginseng for the soup.");
            Item("Letter", new Vector3(-0.3f, 0.3f, -5.5f), "A letter for the cook.");
            Item("Firewood", new Vector3(0.3f, 0.3f, -5.5f), "Dry wood for the stove.");
            var chocolates = Item("Chocolates", new Vector3(0.4f, 1.3f, 2.6f), "A fine box of chocolates.");
            // Placed at z -30, well beyond the cafe node at z -8.
            Item("remittance package", new Vector3(0, 1, -30), "The family's savings, to send home.");
            // The fake box has the same position and size as the real chocolates and the same
            // label, "Chocolates". Its FatherChocolatesAlert holds the real chocolates object.
            var fake = Box("Fake Chocolates", new Vector3(0.4f, 1.3f, 2.6f), Vector3.one * 0.4f);
            Text(fake, "Chocolates");
            Add<FatherChocolatesAlert>(fake).realChocolates = chocolates.gameObject;

            var song = Add<AudioSource>(Obj("Ambient - general store song", Vector3.zero));
            // A 120-second store song that loops.
            song.clip = Sound("general store song", 120);
            song.loop = true;
            // The box is built without a collider. The BoxCollider added next is therefore its
            // only collider, a 3-unit trigger centred on the cafe node, which is itself 2 units.
            var cafeTrigger = Box("Trigger - Cafe", new Vector3(0, 1.6f, -8), Vector3.one * 3, null, false);
            cafeTrigger.AddComponent<BoxCollider>().size = Vector3.one * 3;
            cafeTrigger.collider.isTrigger = true;
            var chatter = Add<AudioSource>(cafeTrigger);
            chatter.clip = Sound("cafe chatter", 60);
            chatter.loop = true;
            // The cafe chatter loops at volume 0.8, and its SoundTrigger lists only this source.
            chatter.volume = 0.8f;
            Add<SoundTrigger>(cafeTrigger).audioSources = new[] { chatter };

            var cameraController = Add<CameraController>(Obj("CameraController", Vector3.zero));
            cameraController.defaultPath = startPath;
            cameraController.primaryGameCamera = main;
            cameraController.cutsceneCamera = introCamera;

            var questController = Add<QuestController>(Obj("QuestController", Vector3.zero));
            Add<DatabaseInfo>(Obj("DatabaseInfo", Vector3.zero));
            Add<MessageController>(Obj("MessageController", Vector3.zero));
            // An ease-in-out curve from 0 to 1 over a time of 0 to 1.
            Add<CSUtil>(Obj("CSUtil", Vector3.zero)).defaultCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

            var gameObject = Obj("GameController", Vector3.zero);
            // The GameController object gets its own AudioSource, added before GameController
            // itself.
            Add<AudioSource>(gameObject);
            var game = Add<GameController>(gameObject);
            // Interaction is allowed out to 6 units. The counter and the people at z 3.5 are
            // within that distance.
            game.maxInteractionDistance = 6;
            game.questController = questController;
            game.fatherIntro = fatherIntro;
            game.introCamera = introCamera.gameObject;
            game.introMusic = Sound("intro music", 60);
            game.trainPrefab = train;
            game.trainArriveSound = Sound("train arrives", 8);
            game.trainDepartSound = Sound("train departs", 8);
            game.endSequenceMusic = Sound("end music", 30);
            // Short half-second sounds for cancelling an item and picking one up.
            game.cancelItem = Sound("cancel", 0.5f);
            game.objectPickup = Sound("pickup", 0.5f);
        }
    }
}
