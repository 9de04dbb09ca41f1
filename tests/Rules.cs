/*
 * Exercises the game's rule code one branch at a time: condition matching, the order in which a
 * character picks a dialog, refused trades, quest completion, tutorial triggers, text wrapping and
 * rounding, inventory layout, hover labels, message listeners and one-shot sprite clips. Several
 * tests call Store() first and then change the static GameController.gameCondition or single
 * dialog fields in place, so each assertion isolates one rule instead of replaying a whole job.
 * The last two tests build their own small objects inside Scene and advance frames one at a time
 * with Engine.Step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class Rules : GameTest
{
    /// <summary>
    /// Re-read on every access, so a test always gets the controller current at that moment rather
    /// than one captured earlier.
    /// </summary>
    static GUIController Gui => GUIController.Controller;

    /// <summary>
    /// Omitted sub-stages keep the zero value of their enum, which the asserts below compare like
    /// any other value.
    /// </summary>
    static GameCondition Condition(OverallStage stage, IntroStage intro = 0, CharacterStage character = 0, FinalStage final = 0) =>
        new GameCondition { overallStage = stage, introStage = intro, characterStage = character, finalStage = final };

    [Fact]
    public void GameConditionMatchesTheSubStageOfTheSharedOverallStage()
    {
        // Both conditions are Intro with FatherRice, so the receiver's extra CharacterStage.Cook
        // plays no part in the result.
        Assert.True(Condition(OverallStage.Intro, IntroStage.FatherRice, CharacterStage.Cook).Matches(Condition(OverallStage.Intro, IntroStage.FatherRice)));
        Assert.False(Condition(OverallStage.Intro, IntroStage.FatherRice).Matches(Condition(OverallStage.Intro, IntroStage.FatherIntro)));
        // Under Character only characterStage counts, so the receiver's leftover
        // IntroStage.FatherRice against the argument's 0 still matches.
        Assert.True(Condition(OverallStage.Character, IntroStage.FatherRice, CharacterStage.Cook).Matches(Condition(OverallStage.Character, 0, CharacterStage.Cook)));
        Assert.False(Condition(OverallStage.Character, 0, CharacterStage.Cook).Matches(Condition(OverallStage.Character, 0, CharacterStage.Boss)));
        // Under Final only finalStage counts; the receiver's CharacterStage.Boss is ignored.
        Assert.True(Condition(OverallStage.Final, 0, CharacterStage.Boss, FinalStage.PackageToUncle).Matches(Condition(OverallStage.Final, 0, 0, FinalStage.PackageToUncle)));
        // A zero finalStage is not a wildcard: it fails against PackageToUncle.
        Assert.False(Condition(OverallStage.Final).Matches(Condition(OverallStage.Final, 0, 0, FinalStage.PackageToUncle)));
        // Different overall stages fail even though every sub-stage is zero on both sides.
        Assert.False(Condition(OverallStage.Intro).Matches(Condition(OverallStage.Character)));
        // MatchOverallChar looks at the overall and character stages only, so the differing
        // introStage does not matter.
        Assert.True(Condition(OverallStage.Character, 0, CharacterStage.Cook).MatchOverallChar(Condition(OverallStage.Character, IntroStage.BeHelpful, CharacterStage.Cook)));
        // It fails on the overall stage even when the character stages agree.
        Assert.False(Condition(OverallStage.Intro, 0, CharacterStage.Cook).MatchOverallChar(Condition(OverallStage.Character, 0, CharacterStage.Cook)));
    }

    [Fact]
    public void GetDialogFollowsTheIntroCharacterAndFinalRules()
    {
        Store();
        var father = Find<CharacterScript>("Father");
        var mother = Find<CharacterScript>("Mother");
        var cook = Find<CharacterScript>("Cook");
        var gwan = Find<CharacterScript>("uncle Gwan");
        // game refers to the live condition, so setting its fields below moves every later
        // GetDialog call to that stage, and each section builds on the one before.
        var game = GameController.gameCondition;

        // Intro: the first dialog that matches, in component order.
        Assert.Same(father.dialogs[0], father.GetDialog());
        game.introStage = IntroStage.FatherToMother;
        // Index 3 is the first dialog in order whose condition fits FatherToMother; the earlier
        // ones are passed over.
        Assert.Same(father.dialogs[3], father.GetDialog());

        // Character, Free: an unfinished quest, then a post-quest dialog, then a default, else none.
        game.overallStage = OverallStage.Character;
        Assert.Same(cook.dialogs[0], cook.GetDialog());
        // A finished quest is skipped, so the search falls through to the post-quest dialog at
        // index 1.
        cook.dialogs[0].questFinished = true;
        Assert.Same(cook.dialogs[1], cook.GetDialog());
        cook.dialogs[1].dialogState = DialogState.CompleteQuest;
        // Once index 1 is CompleteQuest it no longer counts as post-quest, and the default at
        // index 2 is returned.
        Assert.Same(cook.dialogs[2], cook.GetDialog());
        cook.dialogs[2].dialogState = cook.dialogs[3].dialogState = DialogState.CompleteQuest;
        // With both defaults complete nothing is left, and GetDialog returns null rather than
        // throwing.
        Assert.Null(cook.GetDialog());

        // Character, on a quest: a matching dialog, then the quest for that stage, then the first default.
        game.characterStage = CharacterStage.Boss;
        Assert.Same(gwan.dialogs[0], gwan.GetDialog());
        Assert.Same(mother.dialogs[0], mother.GetDialog());
        // Giving index 4 an exact Character/Boss condition makes it win over index 0, so a dialog
        // whose condition matches outranks whatever the quest or default rules chose.
        gwan.dialogs[4].dialogCondition = Condition(OverallStage.Character, 0, CharacterStage.Boss);
        Assert.Same(gwan.dialogs[4], gwan.GetDialog());

        // Final: a matching dialog, then the chocolates, then a post-quest dialog, then a Free default.
        game.overallStage = OverallStage.Final;
        game.finalStage = FinalStage.PackageToUncle;
        Assert.Same(gwan.dialogs[3], gwan.GetDialog());
        Assert.Same(father.dialogs[5], father.GetDialog());
        Assert.Same(mother.dialogs[4], mother.GetDialog());
        // Turning Mother's index 2 into a post-quest dialog puts it ahead of the index 4 default
        // she returned a line earlier.
        mother.dialogs[2].dialogState = DialogState.PostQuest;
        Assert.Same(mother.dialogs[2], mother.GetDialog());
    }

    /// <summary>
    /// The slot an inventory item belongs at; the refused-trade checks below compare each dropped
    /// item's local position against it.
    /// </summary>
    static Vector3 Slot(string name) =>
        Inventory(name).GetComponent<InventoryItem>().GetInventoryPos();

    [Fact]
    public void TradesThatAreRefusedReturnTheItem()
    {
        Play("The cook's paid quest");
        Do("click arrow to cafe", "wait 4", "click Cook", "wait 1", "click Next", "click Close", "wait 5",
           "click Letter", "wait 1.5", "click Firewood", "wait 1.5");
        var game = GameController.Controller;
        var firewood = Inventory("Firewood").transform;
        var letter = Inventory("Letter").transform;
        // The cook does not want the firewood: the refusal is logged, the item goes back to its
        // slot and the cancel clip plays.
        Do("drag \"Firewood\" \"Cook\"", "wait 0.1");
        Assert.True(Logged("item not wanted"));
        Assert.Equal(Slot("Firewood"), firewood.localPosition);
        Assert.True(game.audio.clip == game.cancelItem && game.audio.isPlaying);

        Do("hover Letter");
        // The letter is dragged by hand: the button is pressed over it and one frame is stepped
        // before the mouse moves, so the press is taken at the letter's position.
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        // Released at a screen point with no object under it.
        Engine.SetMouse(new Vector3(512, 700, 0));
        Do("wait 0.2");
        Engine.SetKey(KeyCode.Mouse0, false);
        Do("wait 0.1");
        // A drop on nothing logs that no object was hit and returns the letter to its slot.
        Assert.True(Logged("no object hit"));
        Assert.Equal(Slot("Letter"), letter.localPosition);

        // The same firewood is accepted by the uncle, which shows that the earlier refusal came
        // from the cook and not from the item.
        Do("drag \"Firewood\" \"uncle Gwan\"", "wait 1");
        Assert.Contains("Dialog: Firewood! Here are twenty cents.", Look());
        Do("click Close", "wait 6", "click arrow from cafe", "wait 4", "drag \"Letter\" \"Father\"");
        // Back at the store, the father refuses the letter because it belongs to another quest,
        // and it returns to its slot again.
        Assert.True(Logged("this item belongs to a different quest"));
        Assert.Equal(Slot("Letter"), letter.localPosition);
    }

    [Fact]
    public void QuestCompleteFollowsTheDialogsStage()
    {
        Store();
        Do("click Next", "click Close", "wait 2");
        var quests = GameController.Controller.questController;
        var fromCafe = Find<NodeButton>("arrow from cafe");
        // The cafe exit is the only step-4 button, so fromCafe.blocked below shows that
        // QuestComplete blocked the buttons in that list.
        GameController.Controller.blockPaths.step4Buttons = new[] { fromCafe };
        // QuestComplete is a coroutine, so it has to be started on a MonoBehaviour and runs over
        // the following frames; the wait lets it reach the quest text.
        quests.StartCoroutine(quests.QuestComplete(Find<CharacterScript>("Father").dialogs[3]));
        Do("wait 1");
        Assert.Contains("Quest Text: Quest Received! Find your mother in the kitchen", Look());
        Assert.True(fromCafe.blocked);
        // Completing the father's FatherToMother dialog hands out the next quest but adds nothing
        // to questsComplete.
        Assert.Equal(0, DatabaseInfo.Info.questsComplete);
    }

    [Fact]
    public void TutorialsFollowTheirTriggers()
    {
        Store();
        var tutorials = Gui.tutorialView;
        var blockPaths = GameController.Controller.blockPaths;
        // The counter keyword is not the first step's trigger, so no tutorial appears.
        Gui.CheckTutorial("signpost store counter");
        Assert.DoesNotContain("Tutorial:", Look());
        Gui.CheckTutorial("signpost store shelves");
        Assert.Contains("Tutorial: Click on the rice to pick it up.", Look());
        // The item-added keyword advances the tutorial; after it, both signposts show the
        // inventory hint, and the shelves keyword no longer brings back the earlier text.
        Gui.CheckTutorial("added: Sack of Rice");
        Gui.CheckTutorial("signpost store counter");
        Assert.Contains("Tutorial: Now click on the rice in your inventory", Look());
        Gui.CheckTutorial("signpost store shelves");
        Assert.Contains("Tutorial: Now click on the rice in your inventory", Look());

        // The first step-5 button is unblocked by hand; the garden-door keyword has to block it
        // again.
        blockPaths.step5Buttons[0].SetBlocked(false);
        Gui.CheckTutorial("behind the garden door");
        Assert.True(blockPaths.step5Buttons[0].blocked);

        // The photo keyword sets FatherRice after a moment; once the test has moved the stage to
        // FatherIntro, the same keyword does not set it back.
        Gui.CheckTutorial("photo of grandfather");
        Do("wait 1");
        Assert.Equal(IntroStage.FatherRice, GameController.gameCondition.introStage);
        GameController.gameCondition.introStage = IntroStage.FatherIntro;
        Gui.CheckTutorial("photo of grandfather");
        Do("wait 1");
        Assert.Equal(IntroStage.FatherIntro, GameController.gameCondition.introStage);

        Assert.True(tutorials.GetTutActive());
        // The kitchen keyword closes the tutorial that was active.
        Gui.CheckTutorial("she is in the kitchen through there");
        Assert.False(tutorials.GetTutActive());
    }

    [Fact]
    public void WrapBreaksAtSpacesOrCutsAndRoundToSnaps()
    {
        // Text that fits comes back unchanged with no trailing newline, while wrapped text ends
        // every line with a newline, the last one included.
        Assert.Equal("short", CSUtil.Wrap("short", 5));
        // The break falls at the last space that fits: "one two" is exactly 7 characters, and
        // "three" goes on its own line.
        Assert.Equal("one two\nthree\n", CSUtil.Wrap("one two three", 7));
        // With no space, the word is cut every 4 characters: abcd, efgh, ij.
        Assert.Equal("abcd\nefgh\nij\n", CSUtil.Wrap("abcdefghij", 4));
        // A width of 0 still gives one character per line, followed by an extra empty line.
        Assert.Equal("a\nb\n\n", CSUtil.Wrap("ab", 0));
        // RoundTo snaps to the nearest multiple of the step: 7.3 lies between 7.0 and 7.5 and is
        // nearer 7.5.
        Assert.Equal(7.5f, CSUtil.RoundTo(7.3f, 0.5f));
        // Negatives snap the same way: -1.3 is 0.05 from -1.25 but 0.2 from -1.5.
        Assert.Equal(-1.25f, CSUtil.RoundTo(-1.3f, 0.25f));
        // A step of 0 gives NaN rather than throwing.
        Assert.True(float.IsNaN(CSUtil.RoundTo(1, 0)));
    }

    [Fact]
    public void TheInventoryRowStaysCentredOnItsAnchor()
    {
        Store();
        var view = Gui.inventoryView;
        foreach (var name in new[] { "Sack of Rice", "Ginseng", "Letter" })
            view.AddItem(Find<InventoryItem>(name));
        // The items, read in the order they were added.
        var items = view.inventory.Cast<GameObject>().ToArray();
        float anchor = view.inventoryAnchor.position.x;
        // Locally the items sit 1.5 apart starting at 0, and the row is shifted by half its span:
        // three items span 0 to 3, the centre is 1.5, so the world x values are anchor-1.5, anchor
        // and anchor+1.5.
        Assert.Equal(new[] { 0f, 1.5f, 3f }, items.Select(i => i.transform.localPosition.x));
        Assert.Equal(new[] { anchor - 1.5f, anchor, anchor + 1.5f }, items.Select(i => i.transform.position.x));
        // GetInventoryPos reports the slot's local position, the value that refused items return
        // to.
        Assert.Equal(items[2].transform.localPosition, items[2].GetComponent<InventoryItem>().GetInventoryPos());
        // Removing the middle item closes the gap and recentres the row: two items 1.5 apart sit
        // 0.75 either side of the anchor.
        view.RemoveItem(items[1]);
        Assert.Equal(new[] { anchor - 0.75f, anchor + 0.75f }, view.inventory.Cast<GameObject>().Select(i => i.transform.position.x));
    }

    [Fact]
    public void HoverLabelsWaitForTheDialogTheInspectionAndTheJournal()
    {
        Store();
        var cursor = Gui.mouseCursor;
        // The opening dialog is still up until Next and Close below, so neither a character nor an
        // arrow gets a label, although the cursor over the arrow already shows the button state.
        Do("wait 0.5", "hover Father");
        Assert.DoesNotContain("Action Label:", Look());
        Do("hover arrow to shelves");
        Assert.DoesNotContain("Action Label:", Look());
        Assert.Equal(CursorState.Button, cursor.cursorState);
        Do("click Next", "click Close", "wait 2");
        // While the journal menu is moving, hovers give no label.
        Gui.journalView.menuMoving = true;
        Do("hover Father");
        Assert.DoesNotContain("Action Label:", Look());
        Gui.journalView.menuMoving = false;
        // Moving to Mother and back gives Father a fresh hover once the menu has stopped.
        Do("hover Mother", "hover Father");
        Assert.Contains("Action Label: Talk to Father", Look());
        // While the photo is being inspected, hovering another character shows no label.
        Do("click photo of grandfather", "wait 3", "hover Mother");
        Assert.DoesNotContain("Talk to Mother", Look());
    }

    /// <summary>
    /// Counts the OnPathEnd calls that reach its GameObject; it is the receiving side of the
    /// listener test.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public int received;
        public void OnPathEnd() => received++;
    }

    [Fact]
    public void MessageListenersStartEmptyAndPassEachEventOnce()
    {
        MessageController hub = null;
        MessageListener listener = null;
        Receiver receiver = null;
        Scene(() =>
        {
            hub = new GameObject("Hub").AddComponent<MessageController>();
            var go = new GameObject("Listener");
            listener = go.AddComponent<MessageListener>();
            receiver = go.AddComponent<Receiver>();
        });
        // One frame runs so the new components are set up before the first send.
        Engine.Step();
        hub.Send(EventListener.OnPathEnd);
        // A listener with no entries passes nothing on.
        Assert.Equal(0, receiver.received);
        listener.AddListener(EventListener.OnPathEnd);
        // The same event is added twice, yet each send is delivered only once.
        listener.AddListener(EventListener.OnPathEnd);
        hub.Send(EventListener.OnPathEnd);
        Assert.Equal(1, receiver.received);
        // Removing index 0 leaves the duplicate behind, so the event still arrives and the count
        // goes from 1 to 2.
        listener.RemoveListener(0);
        hub.Send(EventListener.OnPathEnd);
        Assert.Equal(2, receiver.received);
    }

    [Fact]
    public void SpriteClipsThatPlayOnceStayOnTheLastFrame()
    {
        spriteEngine sprite = null;
        // Four 1x1 textures named by their index, so the frame shown on each step can be read back
        // as text.
        var frames = new[] { "0", "1", "2", "3" }.Select(n => new Texture2D(1, 1) { name = n }).ToArray();
        Scene(() =>
        {
            var go = new GameObject("Sprite");
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
            sprite = go.AddComponent<spriteEngine>();
            // One clip of the four frames with its loop type set to none.
            sprite.lib = new[] { new timeline("walk", frames, 10) { eLoopType = loopType.none } };
            sprite.defaultVal = 1;
        });
        // Stepping 0.1 s at a time, frames 0 to 3 show on the first four steps and frame 3 holds
        // for the other six: a clip that plays once stays on its last frame instead of wrapping to
        // 0.
        Engine.frameTime = 0.1f;
        string shown = "";
        for (int i = 0; i < 10; i++)
        {
            Engine.Step();
            shown += sprite.renderer.sharedMaterial.mainTexture.name;
        }
        Assert.Equal("0123333333", shown);
    }
}
