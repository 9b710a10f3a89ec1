/* Tests of the building blocks a mission prefab would hold (none of the 24 does yet), built into a
   running Mission4 and driven by the player's lines: bag items, operations, locks, panels and pops. */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prefabs;

/// <summary>
/// Every test here calls Start first, so bag contents, recorded operations and mission objects from
/// an earlier test never carry into the next one.
/// </summary>
public class BlocksTests
{
    /// <summary>
    /// The property is expression-bodied, so Play.Window is asked again on each use; after
    /// Play.Fresh the tests see the new game's bag window, not one kept from before.
    /// </summary>
    static Window_Bag Bag => Play.Window<Window_Bag>(WindowName.Window_Bag);
    /// <summary>
    /// This is the mission that Start began. Put parents every copy under its transform, and Marker
    /// hangs its hidden objects there too.
    /// </summary>
    static MissionBase Mission => MissionManager.Instance.m_MissionNow;

    // Fresh data, Mission4 under way after its intro card, a bag without combinations.
    static void Start()
    {
        Play.Fresh();
        GameManager.Instance.StartMission(MissionName.m3);
        Play.Do("wait 4");
        // Both arrays are replaced by one shared empty array, so only combinations or splits that
        // a test assigns itself can change the items it gives.
        Bag.m_CombiInfos = Bag.m_SplitInfos = new CSInfo[0];
    }

    // The prefab's copy in the mission, named as the prefab, its fields filled as Unity loads them.
    static T Put<T>(T prefab, bool active = true) where T : Component
    {
        // The flag is set on the prefab before copying, so the copy starts shown or hidden as
        // asked. Put(prefab, false) gives the hidden lock, panel or pop that a later Btn_Open or
        // bag touch is expected to show.
        prefab.gameObject.SetActive(active);
        T c = Object.Instantiate(prefab, Mission.transform);
        // Unity names an instantiated copy with a "(Clone)" suffix. Restoring the prefab's name
        // lets player lines such as "click Door" or "call Box Btn_Close" find the copy.
        c.name = prefab.name;
        // One frame passes so the copy's own start-up code has run before the test drives it.
        Host.Frame();
        return c;
    }

    /// <summary>
    /// Builds a prefab under the given name with a T on it and returns that T.
    /// </summary>
    static T New<T>(string name) where T : Component => Build.Prefab(name, typeof(T)).GetComponent<T>();

    // A touchable 100 x 100 object with operation T, at (x, 0).
    static T Op<T>(string name, float x) where T : OperationBase
    {
        // The Image is added before T. It gives the object something to click, and the Lamp test
        // puts this same Image in its raycast-off list.
        var c = Build.Prefab(name, typeof(Image), typeof(T)).GetComponent<T>();
        c.transform.localPosition = new Vector3(x, 0);
        return c;
    }

    // A lock (named Lock) over its touchable board, with n trigger buttons in a row.
    static T Lock<T>(int n) where T : LockBase
    {
        var l = New<T>("Lock");
        // The 500 x 600 board sits at the lock's centre, behind the triggers.
        Img("Board", l.transform, 0, 0, 500, 600, true);
        // Trigger i sits at x = -100 + 100i, so two triggers are at -100 and 0, and three are at
        // -100, 0 and 100. Each is 90 wide, which leaves 10 units between neighbours.
        l.m_Triggers = Arr(n, i => Btn("Trigger" + i, l.transform, -100 + 100 * i, 0, 90, 90));
        return l;
    }

    // A hidden object of the mission, for a wired event to show.
    static GameObject Marker() { var go = Build.Node("Marker", Mission.transform); go.SetActive(false); return go; }

    /// <summary>
    /// Unlike the one-argument GetItem in the first test, which watches the icon fly in, this
    /// passes false. Tests that use Give touch item #0 straight away, with no wait.
    /// </summary>
    static void Give(params string[] names) { foreach (string n in names) Bag.GetItem(GameDataManager.GetItemInfo(n), false); }

    // The player touches the k-th bag item / the i-th lock trigger (wired buttons).
    static string Touch(int k) => "call Items/BagItem#" + k + " Btn_ItemClick";
    /// <summary>
    /// Touch(0) is the first item given. Move(i) passes the index i to Btn_TriggerClick on the
    /// LockBase in the mission.
    /// </summary>
    static string Move(int i) => "call LockBase Btn_TriggerClick " + i;

    // The lock, put in the mission and opened, stays shut after the wrong moves, then opens (closing) once solved.
    static T AssertOpens<T>(T prefab, string[] wrong, params string[] moves) where T : LockBase
    {
        // The lock is put hidden and then shown through its own Btn_Open, as the game would show
        // it. The frame after that lets its opening setup run before the first move.
        T l = Put(prefab, false);
        l.Btn_Open();
        Host.Frame();
        Play.Do(wrong);
        Assert.True(l.gameObject.activeSelf && !l.m_LockOpend);
        Play.Do(moves);
        // Opening must both set m_LockOpend and hide the lock's object; the two together are what
        // "closing" means here.
        Assert.True(l.m_LockOpend && !l.gameObject.activeSelf);
        return l;
    }

    // Two triggers of two states keyed (0, 1): a wrong turn of the first, back, then the second.
    static T Solve<T>(T l) where T : LockBase => AssertOpens(l.Set("m_Key", new[] { 0, 1 }), new[] { Move(0) }, Move(0), Move(1));

    [Fact]
    public void GetItem_FloatsTheTableItemsIconIntoTheBag()
    {
        Start();
        Bag.GetItem(GameDataManager.GetItemInfo("Key"));
        // The second wait adds 0.6 s to the first, so the looks come 0.1 s and 0.7 s after
        // GetItem. That catches the icon first in flight and then settled in its slot.
        string flying = Play.Do("wait 0.1", "look Window_Bag"), landed = Play.Do("wait 0.6", "look Window_Bag");
        // The table must mark Note as a tip item, because TipItem_OpensItsBigIconUntilClosed
        // depends on that.
        Assert.Equal(ItemType.Tip, GameDataManager.GetItemInfo("Note").m_ItemType);
        Assert.Contains("Floating <Key>", flying);
        Assert.DoesNotContain("Icon <Key>", flying);
        Assert.Contains("Icon <Key>", landed);
        Assert.DoesNotContain("Floating", landed);
    }

    [Fact]
    public void BagItem_ATouchSelectsItAndASecondUnselects()
    {
        Start();
        Give("Key");
        Play.Do(Touch(0));
        BagItem item = Bag.m_SelectedItem;
        // A selected item shows an outline on its icon and a scale of 1.25. The second touch of
        // the same item must bring the scale back to 1.
        Assert.True(Bag.IsSelect("Key") && item.m_Icon.GetComponent<Outline>().enabled);
        Assert.Equal(1.25f, item.m_IconTrans.localScale.x);
        Play.Do(Touch(0));
        Assert.Null(Bag.m_SelectedItem);
        Assert.Equal(1f, item.m_IconTrans.localScale.x);
    }

    [Fact]
    public void CombiItems_CombineAndSetTheStep_NotWithOneThatDoesNotFit()
    {
        Start();
        // m_Part1Name and m_Part2Name are the two inputs, and m_CombiName holds the result. m_Step
        // 2 is the step the combination completes.
        Bag.m_CombiInfos = new[] { new CSInfo { m_Part1Name = "Stick", m_Part2Name = "String", m_CombiName = new[] { "Rod" }, m_Step = 2 } };
        Mission.m_StepMax = 2;
        // Three entries are enough for an index as high as m_StepMax = 2.
        Mission.m_StepComplete = new bool[3];
        Give("Key", "Stick", "String");
        // Key (item 0) and Stick (item 1) do not combine, so the second touch only moves the
        // selection to Stick and Key stays in the bag.
        Play.Do(Touch(0), Touch(1));
        Assert.True(Bag.IsSelect("Stick") && Bag.ConatinsItem("Key"));
        // With Stick selected, touching String (item 2) makes Rod. Both parts leave the bag and
        // the mission's step becomes 2.
        Assert.Contains("Icon <Rod>", Play.Do(Touch(2), "look Items"));
        Assert.False(Bag.ConatinsItem("Stick") || Bag.ConatinsItem("String"));
        Assert.Equal(2, Mission.m_StepNow);
    }

    [Fact]
    public void SplitItem_ItsBigIconSplitsIntoItsParts()
    {
        Start();
        // For a split, the one item named in m_Part1Name breaks into every name in m_CombiName.
        Bag.m_SplitInfos = new[] { new CSInfo { m_Part1Name = "Kit", m_CombiName = new[] { "Stick", "String" } } };
        Give("Kit");
        Assert.Contains("Btn_BigIconClick <Kit>", Play.Do(Touch(0), "look Window_Bag"));
        // Pressing the big icon does the split and closes the big icon, so the look no longer
        // lists it.
        Assert.DoesNotContain("Btn_BigIconClick", Play.Do("call Window_Bag Btn_BigIconClick", "look Window_Bag"));
        Assert.True(Bag.ConatinsItem("Stick") && Bag.ConatinsItem("String") && !Bag.ConatinsItem("Kit"));
    }

    [Fact]
    public void TipItem_OpensItsBigIconUntilClosed()
    {
        Start();
        Give("Note");
        // Unlike the split item, pressing a tip's big icon leaves it open and keeps Note in the
        // bag. Only Btn_CloseBig closes it, and that also clears the selection.
        Assert.Contains("Btn_BigIconClick <Note>", Play.Do(Touch(0), "call Window_Bag Btn_BigIconClick", "look Window_Bag"));
        Assert.True(Bag.ConatinsItem("Note"));
        Assert.DoesNotContain("Btn_BigIconClick", Play.Do("call Window_Bag Btn_CloseBig", "look Window_Bag"));
        Assert.Null(Bag.m_SelectedItem);
    }

    [Fact]
    public void BagPopItem_OpensItsPopAndClosingThePopUnselectsIt()
    {
        Start();
        // The pop is named like the item given next and starts hidden; touching that item is
        // expected to show it.
        PopBase pop = Put(New<PopBase>("Box"), false);
        Give("Box");
        Play.Do(Touch(0));
        Assert.True(pop.gameObject.activeSelf && Bag.IsSelect("Box"));
        Play.Do("call Box Btn_Close");
        Assert.False(pop.gameObject.activeSelf);
        Assert.Null(Bag.m_SelectedItem);
    }

    [Fact]
    public void Bag_DeletesFindsAndClearsItems()
    {
        Start();
        Give("Key", "Rod");
        Bag.DeleteItem("Key");
        Assert.True(!Bag.ConatinsItem("Key") && Bag.ConatinsItem("Rod"));
        Bag.Clear();
        Assert.False(Bag.ConatinsItem("Rod"));
        // After Clear, the "look Items" output must list no icon at all, not merely lack Rod.
        Assert.DoesNotContain("Icon", Play.Do("look Items"));
    }

    [Fact]
    public void OperationClick_IsDoneWithTheNeededItemSelectedElseShowsAToast()
    {
        Start();
        // Text id 104 is the toast expected when the door is clicked without Key selected.
        var door = Op<OperationClick>("Door", 0).Set("m_NeedSelectItemName", "Key").Set("m_CantDoTopText", "104");
        // The shown image starts at alpha 0, so a completed door is told apart by its alpha
        // reaching 1.
        door.m_ShowImages = new[] { Img("Open", door.transform, 0, 0, 100, 100, false, 0f) };
        // Put returns a copy whose m_ShowImages points at the copy's own image, so the image is
        // read from there and not from the prefab.
        Image open = Put(door).m_ShowImages[0];
        Give("Key");
        // Key is in the bag but not selected, so this click must fail, show toast 104 and leave
        // the image transparent.
        Play.Do("click Door");
        Assert.Equal(LanguageManager.Instance.GetText("104"), UIRoot.Instance.m_TopText.text);
        Assert.Equal(0f, open.color.a);
        // First Key is selected, then the door is clicked, then 1 s passes for the shown image to
        // fade in.
        Play.Do(Touch(0), "click Door", "wait 1");
        Assert.Equal(1f, open.color.a);
    }

    [Fact]
    public void OperationGetAndItem_GiveTakeAndRecord_AnUnmetConditionFails()
    {
        Start();
        // The shelf needs nothing. It gives Key and records the operation TakeKey.
        Put(Op<OperationGet>("Shelf", -150).Set("m_OperationName", "TakeKey").Set("m_GetItemNames", new[] { "Key" }));
        // The chest requires TakeKey to be recorded and Key to be selected. It removes Key, gives
        // Rod and records OpenChest.
        Put(Op<OperationItem>("Chest", 0).Set("m_Condition", "TakeKey").Set("m_OperationName", "OpenChest").Set("m_NeedSelectItemName", "Key")
            .Set("m_DeleteItemNames", new[] { "Key" }).Set("m_GetItemNames", new[] { "Rod" }));
        // Nothing in this test records OpenTrapDoor, so the trap's condition stays unmet.
        Put(Op<OperationItem>("Trap", 150).Set("m_Condition", "OpenTrapDoor").Set("m_OperationName", "PassTrap").Set("m_GetItemNames", new[] { "Note" }));
        // The 0.6 s waits let the item from each click arrive before the next touch.
        Play.Do("click Shelf", "wait 0.6", Touch(0), "click Chest", "wait 0.6");
        Assert.True(GameDataManager.GetOperation("TakeKey") && GameDataManager.GetOperation("OpenChest"));
        Assert.True(!Bag.ConatinsItem("Key") && Bag.ConatinsItem("Rod"));
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
        // The failed trap click leaves the loading background catching touches, records no
        // PassTrap and gives no Note.
        Play.Do("click Trap", "wait 0.6");
        Assert.True(UIRoot.Instance.m_LoadingBg.raycastTarget);
        Assert.False(GameDataManager.GetOperation("PassTrap") || Bag.ConatinsItem("Note"));
    }

    [Fact]
    public void OperationAnimaion_PlaysItsSequenceThenItsCallbacks()
    {
        Start();
        var op = Op<OperationAnimaion>("Drawer", 0);
        Image box = Img("Box", op.transform, 0, 0, 80, 80);
        Vector3[] to = { new Vector3(100, 0), new Vector3(0, 0, 30), new Vector3(0, 0, 90), new Vector3(100, 0), Vector3.zero };
        // Entry i waits i × 0.5 s, so 0, 0.5, 1.0, 1.5 and 2.0 s, and each entry runs for 0.5 s.
        // Every entry drives the same box.
        op.m_AnimInfos = Arr(5, i => new AnimationInfo { m_AnimType = (AnimType)i, m_Trans = box.rectTransform, m_Image = box, m_Value = to[i], m_Delay = i * 0.5f, m_Time = 0.5f });
        // Entry 0 now waits 0.8 s, so it ends at 1.3 s, after entry 1, which ends at 1.0 s.
        op.m_AnimInfos[0].m_Delay = 0.8f; // the move ends after the punch
        op.m_GetItemNames = new[] { "Rod" };
        GameObject moved = Marker(), done = Marker();
        (op.m_AnimInfos[0].m_CallBack = new EventTrigger()).AddPersistentListener(moved, "SetActive", true);
        (op.m_EventTriggerCompleteTween = new EventTrigger()).AddPersistentListener(done, "SetActive", true);
        // As with the door, the box is read back from the copy, not from the prefab.
        box = Put(op).m_AnimInfos[4].m_Image;
        string s = Play.Do("click Drawer");
        // The loop polls in 0.05 s steps until the first animation logs its start, so the
        // following waits are measured from that start rather than from the click.
        while (!s.Contains("PunchRotate On"))
            s += Play.Do("wait 0.05");
        Assert.False(moved.activeSelf);
        s += Play.Do("wait 0.5");
        // Entry 0's own callback has shown moved, but the sequence's completion event is held back
        // until every entry has finished.
        Assert.True(moved.activeSelf && !done.activeSelf);
        // "(?s)" lets "." cross the newlines between log lines, so the five starts must appear in
        // this order.
        Assert.Matches("(?s)PunchRotate On.*Move On.*Rotate On.*Jump On.*Fade On", s + Play.Do("wait 1.6"));
        // The last argument 1 compares to one decimal place, which allows for rounding in the
        // Euler angle.
        Assert.Equal(90f, box.rectTransform.localEulerAngles.z, 1);
        Assert.True(box.rectTransform.anchoredPosition.x == 100f && box.color.a == 0f && done.activeSelf);
        // The item came once, with the touch.
        Bag.DeleteItem("Rod");
        Assert.False(Bag.ConatinsItem("Rod"));
    }

    [Fact]
    public void OperationBase_CompleteShowsHidesSetsRaycastsAndFiresItsEvent()
    {
        Start();
        var op = Op<OperationClick>("Lamp", 0);
        op.m_HideImages = new[] { Img("Off", op.transform, 0, 0, 50, 50) };
        op.m_ShowImages = new[] { Img("On", op.transform, 0, 0, 50, 50, false, 0f) };
        op.m_RayCastTrueImages = new[] { Img("Switch", op.transform, 0, 0, 50, 50) };
        // The operation's own Image goes in the raycast-off list, so after completion the lamp
        // itself is expected to stop catching touches.
        op.m_RayCastFalseImages = new[] { op.GetComponent<Image>() };
        // "On" starts both inactive and at alpha 0, so completion has to activate it as well as
        // fade it in.
        op.m_ShowImages[0].gameObject.SetActive(false);
        GameObject done = Marker();
        (op.m_EventTriggerComplete = new EventTrigger()).AddPersistentListener(done, "SetActive", true);
        op = Put(op);
        Play.Do("click Lamp", "wait 1");
        Assert.True(op.m_HideImages[0].color.a == 0f && op.m_ShowImages[0].color.a == 1f && done.activeSelf);
        Assert.True(op.m_RayCastTrueImages[0].raycastTarget && !op.GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void LockSprite_OpensWhenEverySpriteMatches()
    {
        Start();
        // Starting at (0, 0), Move(0) gives (1, 0), which is wrong. A second Move(0) wraps back to
        // (0, 0), and Move(1) gives the key (0, 1). Sprite 1 of Moon and Sun is Sun.
        Assert.Equal("Sun", Solve(Lock<LockSpriteBase>(2).Set("m_Sprites", Sprs("Moon", "Sun"))).m_Triggers[1].sprite.name);
    }

    [Fact]
    public void LockRotate_OpensWhenEveryDialPointsRight()
    {
        Start();
        // With m_MaxKey 2 a dial has two positions, and trigger 1 on key 1 stands at 180 degrees.
        Assert.Equal(180f, Solve(Lock<LockRotateBase>(2).Set("m_MaxKey", 2)).m_Triggers[1].rectTransform.localEulerAngles.z, 1);
    }

    [Fact]
    public void LockFromABagItem_IsSetUpOnceHoweverOftenItOpens()
    {
        Start();
        var prefab = Lock<LockRotateBase>(2).Set("m_MaxKey", 4).Set("m_Key", new[] { 0, 0 }).Set("m_MyKey", new[] { 1, 0 });
        prefab.name = "Box";
        LockRotateBase l = Put(prefab, false);
        Give("Box");
        Play.Do(Touch(0), Touch(0), Touch(0));
        Assert.True(l.gameObject.activeSelf);
        // Trigger 0 starts on key 1 of 4 and must still read 270 degrees after three touches of
        // the Box item, so the setup from m_MyKey is not applied again each time the lock opens.
        Assert.Equal(270f, l.m_Triggers[0].rectTransform.localEulerAngles.z, 1);
    }

    [Fact]
    public void LockMove_OpensWhenEveryBarIsInPlace()
    {
        Start();
        var l = Lock<LockMoveBase>(2).Set("m_MaxKey", 2).Set("m_Distance", new Vector2(0, 60));
        l.m_MoveTrans = Arr(2, i => Rect("Bar" + i, l.transform, -100 + 100 * i, 150, 60, 20));
        // The bars start at y 150. Bar 1 on key 1 with m_Distance (0, 60) ends at 150 + 60 = 210.
        Assert.Equal(210f, Solve(l).m_MoveTrans[1].anchoredPosition.y);
    }

    [Fact]
    public void LockSliderText_OpensWhenEveryWheelShowsItsDigit()
    {
        Start();
        var l = Lock<LockSliderText>(2).Set("m_MaxKey", 2).Set("m_ItemSpace", 40);
        l.m_ContentTrans = Arr(2, i => Rect("Digits" + i, l.transform, -100 + 100 * i, 0, 60, 400));
        // Wheel 1 on key 1 with an item spacing of 40 ends at y 40.
        Assert.Equal(40f, Solve(l).m_ContentTrans[1].anchoredPosition.y);
    }

    [Fact]
    public void LockSwapSprite_OpensOnceNeighboursAreSwappedIntoOrder()
    {
        Start();
        // Two far triggers only move the choice; swapping the last two puts 0 2 1 in order.
        var l = Lock<LockSwapSprite>(3).Set("m_Sprites", Sprs("A", "B", "C")).Set("m_MyKey", new[] { 0, 2, 1 }).Set("m_Key", new[] { "012" });
        AssertOpens(l, new[] { Move(0), Move(2) }, Move(1));
        // Without a starting order, every trigger starts on the first sprite.
        var plain = Put(Lock<LockSwapSprite>(3).Set("m_Sprites", Sprs("A", "B")).Set("m_Key", new[] { "010" }), false);
        plain.Btn_Open();
        Host.Frame();
        Assert.Equal("AAA", string.Concat(System.Array.ConvertAll(plain.m_Triggers, t => t.sprite.name)));
    }

    [Fact]
    public void LockKlotski_OpensWhenTheBlockSlidesToItsTarget()
    {
        Start();
        // A 3 x 2 board: the car (across) reaches column 2 once the bus (up and down) leaves its row.
        var l = Lock<LockKlotskiBase>(2).Set("m_SizeX", 3).Set("m_SizeY", 2).Set("m_GridSize", 100).Set("m_TargetX", 2);
        // The car (item 0, moves across) and the bus (item 1, moves up and down) are both 1 x 1,
        // in columns 0 and 1 of the same row.
        var items = Arr(2, i => l.m_Triggers[i].gameObject.AddComponent<LockKlotskiDragItem>().Set("m_PosX", i).Set("m_SizeX", 1).Set("m_SizeY", 1).Set("m_MoveType", i));
        items[0].name = "Car";
        items[1].name = "Bus";
        l.m_TargetItem = items[0];
        // A drag of 200 across asks the car for two cells, from column 0 to the target column 2.
        // The bus in column 1 blocks it until the bus has moved one row away.
        AssertOpens(l, new[] { "drag Car 200 0" }, "drag Bus 0 -100", "drag Car 200 0");
    }

    [Fact]
    public void LockKlotski_ABlockHoldsAndFreesEveryCellItCovers()
    {
        Start();
        // A 4 x 3 board: the 2 x 2 box (across, at 0 0) reaches column 2 once the bus (up and down, at
        // 2 1) leaves its lower row; the posts at 1 2 and 0 2 go up only into cells the box leaves free.
        var l = Lock<LockKlotskiBase>(4).Set("m_SizeX", 4).Set("m_SizeY", 3).Set("m_GridSize", 100).Set("m_TargetX", 2);
        string[] names = { "Box", "Bus", "Post", "Pole" };
        int[,] at = { { 0, 0, 2 }, { 2, 1, 1 }, { 1, 2, 1 }, { 0, 2, 1 } };
        // SizeX and SizeY both take the third number, so the box is 2 x 2 and the other three
        // pieces are 1 x 1. Only the box moves across.
        var items = Arr(4, i => l.m_Triggers[i].gameObject.AddComponent<LockKlotskiDragItem>()
            .Set("m_PosX", at[i, 0]).Set("m_PosY", at[i, 1]).Set("m_SizeX", at[i, 2]).Set("m_SizeY", at[i, 2]).Set("m_MoveType", i == 0 ? 0 : 1));
        for (int i = 0; i < 4; i++) items[i].name = names[i];
        l.m_TargetItem = items[0];
        // The box, which covers columns 0–1 and rows 0–1, is blocked by the bus at (2, 1), and the
        // post cannot rise into row 1 under the box. Once the bus drops to row 2, the box moves to
        // columns 1–2. That frees (0, 1) for the pole, and the box then reaches columns 2–3.
        l = AssertOpens(l, new[] { "drag Box 200 0", "drag Post 0 100" }, "drag Bus 0 -100", "drag Box 100 0", "drag Pole 0 100", "drag Box 100 0");
        // The post, blocked earlier and not dragged again, stays in row 2, while the pole has
        // risen to row 1.
        Assert.True(l.m_Triggers[2].GetComponent<LockKlotskiDragItem>().m_PosY == 2 && l.m_Triggers[3].GetComponent<LockKlotskiDragItem>().m_PosY == 1);
    }

    [Fact]
    public void LockJigsaw_OpensWhenEveryPieceIsDroppedOnItsTarget()
    {
        Start();
        var l = Lock<LockJigsawBase>(0);
        // Targets 0 to 3 form a 2 x 2 grid at x -50 and 50 and y 150 and 50, filled row by row.
        l.m_TargetItems = Arr(4, i => Img("Target" + i, l.transform, i % 2 * 100 - 50, 150 - i / 2 * 100, 100, 100).gameObject.AddComponent<LockJigsawDragItem>());
        // The pieces start at x -180, -60, 60 and 180, at y -200. Piece0 moved by (130, 350) lands
        // at (-50, 150), which is target 0, and the others land the same way on targets 1, 2 and
        // 3. The wrong drag of Piece1 by (20, 340) ends at (-40, 140), on target 0, and the 0.4 s
        // wait lets it go back.
        l.m_DragItems = Arr(4, i => Img("Piece" + i, l.transform, i * 120 - 180, -200, 100, 100, true).gameObject.AddComponent<LockJigsawDragItem>());
        // A piece dropped away from every target, or on another piece's target, goes back.
        AssertOpens(l, new[] { "drag Piece0 0 100", "drag Piece1 20 340", "wait 0.4" }, "drag Piece0 130 350", "drag Piece1 110 350", "drag Piece2 -110 250", "drag Piece3 -130 250");
    }

    [Fact]
    public void ComponentSkip_ShowsTheBagsSkipWithItsPriceAndTheSkipOpensTheLock()
    {
        Start();
        // One trigger keyed to sprite 1, so the lock is solved only by the skip in this test.
        var l = Lock<LockSpriteBase>(1).Set("m_Sprites", Sprs("Moon", "Sun")).Set("m_Key", new[] { 1 });
        l.gameObject.AddComponent<ComponentSkip>().m_SkipID = "SkipLock";
        l = Put(l, false);
        // Gold is set before the lock opens, while the look is expected to show the price "X10".
        GameDataManager.Gold = 10;
        l.Btn_Open();
        // Btn_Skip asks for confirmation, and the Btn_CWYes press on the confirm window completes
        // the skip.
        Assert.Contains("SkipText \"X10\"", Play.Do("look Window_Bag", "call Window_Bag Btn_Skip", "call Window_CW Btn_CWYes"));
        Assert.True(l.m_LockOpend && !Bag.m_SkipGo.activeSelf);
        // The skip is recorded in PlayerPrefs under the component's m_SkipID.
        Assert.Equal(1, PlayerPrefs.GetInt("SkipLock"));
    }

    [Fact]
    public void PanelsAndPops_OpenAndCloseThroughMissionManager_ClearAllClosesThem()
    {
        Start();
        PanelBase panel = Put(New<PanelBase>("Drawer"), false);
        PopBase pop = Put(New<PopBase>("Letter"), false);
        panel.Btn_Open();   // as the buttons that open them would
        Assert.True(panel.gameObject.activeSelf);
        // The close goes through the mission's Btn_PanelClose, not a button on the panel.
        Play.Do("call Mission4 Btn_PanelClose");
        pop.Btn_Open();
        Assert.True(!panel.gameObject.activeSelf && pop.gameObject.activeSelf);
        Play.Do("call Letter Btn_Close");
        Assert.False(pop.gameObject.activeSelf);
        panel.Btn_Open();
        pop.Btn_Open();
        // ClearAll closes the panel and the pop together, even with both open at once.
        MissionManager.Instance.ClearAll();
        Assert.False(panel.gameObject.activeSelf || pop.gameObject.activeSelf);
    }
}
