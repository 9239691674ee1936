/*
 * Exercises the credit feature's UI scripts against the stub engine. Each test builds its groups
 * or panels through the Scene helpers and fills the save data held by DataClassHandler. It then
 * drives them by sending CreditEventID events through the EventSystem singleton, invoking button
 * and toggle handlers directly, and advancing coroutines with Engine.Tick. Results are read back
 * from the text Scene.Dump returns for a subtree, from named children found with Scene.Find, from
 * panels counted under the UI root by clone name, and from the wheel's private m_RwdId read by
 * reflection. The singletons, the CreditServer fields and the engine clock are static and shared,
 * so the assembly turns off parallel runs and the constructor resets the singletons and
 * CreditServer before each test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job through the scripts as the start joins them, then the rules the jobs rest on.
/// </summary>
public class CreditTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test gets its own UI root
    /// and host panel.
    /// </summary>
    private readonly UIMgr m_UI = Scene.UI();
    private readonly AbstractPanel m_Panel = Scene.Panel();
    private readonly CreditLocalData m_Local;
    private readonly CreditJackpotData m_Jackpot;

    public CreditTests()
    {
        // Each test starts with no event handlers and fresh save data.
        foreach (var type in new[] { typeof(EventSystem), typeof(CreditLocalData), typeof(CreditJackpotData) })
        {
            // Each closed generic TSingleton<T> has its own static s_Instance, so the field is
            // cleared once per type through MakeGenericType.
            typeof(TSingleton<>).MakeGenericType(type).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        // These static fields would otherwise carry the balance and the online flag over from the
        // previous test.
        CreditServer.online = true;
        CreditServer.pt = 0;
        // These are read after the reset above, so they refer to this test's data.
        m_Local = DataClassHandler<CreditLocalData>.data;
        m_Jackpot = DataClassHandler<CreditJackpotData>.data;
    }

    [Fact]
    public void AchievementListShowsARowPerRecorderRedrawnOnTaskEvents()
    {
        // Recorders are put straight into the save data's map, and InitItems builds one row per
        // recorder from it.
        var map = m_Local.achievementData.GetAchieveMap();
        map["login"] = new CreditAchieveRecorder { des = "登录", curNum = 1, targetNum = 7 };
        map["draw"] = new CreditAchieveRecorder { des = "抽奖", curNum = 0, targetNum = 50 };
        var group = Scene.TaskGroup<CreditAchievementGroup, CreditAchieveItemBase>();
        group.InitItems(m_Panel);
        Assert.Equal("登录 | 1/7 | 抽奖 | 0/50", Scene.Dump(Scene.Find<ScrollRect>(group, "Scroll").content.gameObject));
        // Each count is changed after the rows are drawn, and only the event that follows makes
        // the rows show it.
        map["login"].curNum = 2;
        Send(CreditEventID.OnCreditTaskChecked);
        map["draw"].curNum = 1;
        Send(CreditEventID.OnCreditTaskRewardVerified);
        Assert.Equal("登录 | 2/7 | 抽奖 | 1/50", Scene.Dump(group.gameObject));
        group.ClearItems();
        // After ClearItems the group has no visible text left.
        Assert.Equal("", Scene.Dump(group.gameObject));
    }

    [Fact]
    public void DailyTaskListShowsARowPerDailyRecorder()
    {
        m_Local.taskData.GetDailyMap()["play"] = new CreditDailyTaskRecorder { des = "完成3局", curNum = 1, targetNum = 3 };
        var group = Scene.TaskGroup<CreditDailyTaskGroup, CreditTaskItemBase>();
        group.InitItems(m_Panel);
        m_Local.taskData.GetDailyMap()["play"].curNum = 2;
        Send(CreditEventID.OnCreditTaskChecked);
        Assert.Equal("完成3局 | 2/3", Scene.Dump(group.gameObject));
    }

    [Fact]
    public void WheelDrawStopsTheCoverOnTheDrawnCellAndCallsBackOnce()
    {
        var wheel = Scene.DrawGroup();
        wheel.Init(m_Panel);
        Assert.Equal("icon_coin", Scene.Find<Image>(Cell(wheel, 0), "Icon").sprite.name);
        Assert.Equal("少量金币", Scene.Find<Text>(Cell(wheel, 0), "m_TxtDes").text);
        var cover = Scene.Find<Image>(wheel, "Cover");
        int calls = 0;
        wheel.StartDraw(() => calls++);
        // Steps of 0.05 s let the spin's coroutines advance; 100 steps give it up to 5 simulated
        // seconds before the assert below fails.
        for (int i = 0; i < 100 && !wheel.IsDrawStop(); i++)
        {
            Engine.Tick(0.05f);
        }
        Assert.True(wheel.IsDrawStop());
        // The cover ends on the drawn cell's world position, which in this stub is the sum of
        // local positions.
        Assert.Equal(Cell(wheel, DrawnId(wheel)).transform.position, cover.transform.position);
        Assert.False(cover.gameObject.activeSelf);
        // The callback must run exactly once even though the spin took many ticks.
        Assert.Equal(1, calls);
        Assert.Equal(1, Opened(CreditUI.CreditJackpotPopPanel));
    }

    [Fact]
    public void TestModeWheelEndsAtOnceAndShowsHitAndSavedCounts()
    {
        var wheel = Scene.DrawGroup();
        // The second argument puts the wheel in test mode, where StartDraw finishes at once, as
        // the assert in the loop checks.
        wheel.Init(m_Panel, true);
        // Ids run from 0 to 7, one per cell; hits[id] counts how often each cell was drawn in 30
        // draws.
        var hits = new int[8];
        for (int i = 0; i < 30; i++)
        {
            wheel.StartDraw(null);
            Assert.True(wheel.IsDrawStop());
            hits[DrawnId(wheel)]++;
        }
        for (int id = 0; id < 8; id++)
        {
            Assert.Equal($"当前抽到次数:{hits[id]}", Scene.Find<Text>(Cell(wheel, id), "m_TextCurTime").text);
        }
        // Cell 2's saved-count label shows the same number as its hit count.
        Assert.Equal($"存档数量:{hits[2]}", Scene.Find<Text>(Cell(wheel, 2), "m_TextSaveTime").text);
        // Once its panel is closed, the cells no longer count draws.
        m_UI.ClosePanel(m_Panel);
        // The trailing 0 goes into the event's arguments.
        Send(CreditEventID.CreditRefreshDrawTestDatas, 0);
        Assert.Equal($"当前抽到次数:{hits[0]}", Scene.Find<Text>(Cell(wheel, 0), "m_TextCurTime").text);
    }

    [Fact]
    public void MyPrizesShowsAPrizeARowAndOpensTheAddressScreen()
    {
        var prizes = Scene.MyPrizeGroup();
        prizes.Init();
        // One text per prize in table order, so the dump equals the table's names joined with " |
        // ".
        Assert.Equal(string.Join(" | ", TDCreditPrizeTable.dataList.Select(p => p.name)), Scene.Dump(prizes.gameObject));
        prizes.m_BtnAddress.onClick.Invoke();
        Assert.Equal(1, Opened(CreditUI.CreditPrizeAddressPanel));
    }

    [Fact]
    public void BonusCoinCreditsItsRewardOnceAndHides()
    {
        CreditServer.pt = 100;
        var coin = Scene.PopCoin();
        coin.Show(8);
        Engine.Tick(0.5f);
        // Half a second lets the show animation finish at full scale with the label "+8".
        Assert.Equal("+8", Scene.Dump(coin.gameObject));
        Assert.Equal(Vector3.one, coin.transform.localScale);
        var button = Scene.Find<Button>(coin, "m_BtnCoin");
        // The second click must not credit again: 100 + 8 = 108, both in CreditServer.pt and as
        // the saved string.
        button.onClick.Invoke();
        button.onClick.Invoke();
        Engine.Tick(0.1f);
        Assert.Equal((108, "108"), (CreditServer.pt, m_Local.strPt));
        // The tick lets the hide finish, leaving the coin at zero scale.
        Assert.Equal(Vector3.zero, coin.transform.localScale);
    }

    [Theory]
    [InlineData(0, "游客7", "rank1", "用户7 | 99")]
    [InlineData(2, null, "rank3", "虚位以待 | 0")]
    [InlineData(3, "小明", "rank_bg", "4 | 小明 | 99")]
    public void RankRowShowsAMedalOrItsNumberAndAPlaceholderWhenEmpty(int id, string name, string icon, string shown)
    {
        var row = Scene.RankItem();
        // With no data, row 2 shows the rank3 medal and the placeholder with 0. Row 3 has no medal
        // and shows its number, id + 1 = 4. Row 0 shows the name "游客7" as "用户7".
        row.SetItem(m_Panel, id, name == null ? null : new CreditRankPanel.RankData { name = name, value = "99" });
        Assert.Equal(icon, Scene.Find<Image>(row, "Icon").sprite.name);
        Assert.Equal(shown, Scene.Dump(row.gameObject));
    }

    [Fact]
    public void WithdrawScreenShowsBalanceOpenOptionsAndNeedAndBackClosesIt()
    {
        foreach (float cash in new[] { 0.3f, 5, 1 })
        {
            // Three options of 0.3, 5 and 1; only the 5 is marked closed, so it is missing from
            // the dump.
            m_Local.withdrawData.lstItems.Add(new CreditWithdrawItemData { cash = cash, close = cash == 5 });
        }
        m_Local.wechatId = "wx";
        m_Local.nickname = "小明";
        int backs = 0;
        TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditSettingBack, (key, args) => backs++);
        // A balance of "250" is shown as 2.5, and the first open option, 0.3, sets the amount
        // needed.
        var panel = OpenWithdraw(10, "250");
        Assert.StartsWith("2.5 | 所需金额 0.3 | 小明 | 0.3元 | 1元 | 第1天", Scene.Dump(panel.gameObject));
        // Turning this toggle on fires onValueChanged, and the need label switches to 1.
        Scene.Find<Toggle>(panel, "Option2").isOn = true;
        Assert.Equal("所需金额 1", Scene.Find<Text>(panel, "m_TxtNeed").text);
        // Kept before the panel closes, so the check at the end reads the old label.
        var tokens = Scene.Find<Text>(panel, "m_TxtTokens");
        // The back key is consumed and blocked; it raises OnCreditSettingBack once and leaves no
        // withdraw panel open.
        Assert.Equal(BackKeyCodeResult.PROCESS_AND_BLOCK, panel.OnBackKeyDown());
        Assert.Equal((1, 0), (backs, Opened(CreditUI.CreditWithdrawPanel)));
        // A closed panel no longer answers its events.
        m_Local.strPt = "900";
        Send(CreditEventID.OnCreditPtUpdate);
        Assert.Equal("2.5", tokens.text);
    }

    [Fact]
    public void WithdrawScreenWithoutWeChatShowsTheBindButtonInsteadOfTheNickname()
    {
        // No wechatId is set, so the bind button shows. The nickname text is hidden, and hidden
        // objects are skipped by GetComponentsInChildren.
        var panel = OpenWithdraw(10, "0", 1);
        Assert.Contains(panel.GetComponentsInChildren<Button>(), p => p.name == "m_BtnBind");
        Assert.DoesNotContain(panel.GetComponentsInChildren<Text>(), p => p.name == "m_TxtWechat");
    }

    [Fact]
    public void SignInRowMarksTheSignedDaysAndRedrawsOnSignInAndClockTick()
    {
        var sign = Scene.Find<CreditWithdrawSignGroup>(OpenWithdraw(3, "0", 1), "SignGroup");
        // With signId 3, the first three days are marked signed.
        Assert.StartsWith("第1天 | 已签到 | 第2天 | 已签到 | 第3天 | 已签到 | 第4天 | 第5天", Scene.Dump(sign.gameObject));
        // signId is changed directly, then each event must redraw the row: 4 marks after the sign
        // event and 5 after the clock tick.
        m_Local.withdrawSignData.signId = 4;
        Send(CreditEventID.OnCreditDoWithdrawSign);
        Assert.Equal(4, sign.GetComponentsInChildren<Text>().Count(p => p.text == "已签到"));
        m_Local.withdrawSignData.signId = 5;
        Send(CreditEventID.OnCreditTimeTick);
        Assert.Equal(5, sign.GetComponentsInChildren<Text>().Count(p => p.text == "已签到"));
    }

    [Theory]
    [InlineData(9, "500", 3, "请您先完成提现签到要求")]
    [InlineData(10, "50", 3, "还不够提现金额哦")]
    [InlineData(10, "500", 3, "CreditWithdrawCommitPanel(Clone)")]
    [InlineData(10, "500", 2, "CreditWithdrawConfirmPanel(Clone)")]
    public void WithdrawIsGatedOnSignInThenBalanceThenInvites(int signDays, string strPt, int validInvites, string shown)
    {
        // Three invites are needed; the cases with 3 valid reach the commit panel, and the one
        // with 2 reaches the confirm panel.
        CreditServer.inviteTotal = 3;
        CreditServer.inviteValid = validInvites;
        // Ten sign days are required, and a balance of "50" (0.5) is below the single option of 1
        // while "500" (5) covers it. Each case therefore yields one float message or one new
        // panel.
        Scene.Find<Button>(OpenWithdraw(signDays, strPt, 1), "m_BtnWithdraw").onClick.Invoke();
        var messages = m_UI.GetComponentsInChildren<Text>().Where(p => p.name == "FloatMessage").Select(p => p.text);
        // Skip(1) leaves out the first panel found under the UI root.
        var screens = m_UI.GetComponentsInChildren<AbstractPanel>().Skip(1).Select(p => p.name);
        Assert.Equal(shown, string.Join(",", messages.Concat(screens)));
    }

    [Theory]
    [InlineData(2, 167)]
    [InlineData(4, 0)]
    [InlineData(5, -167)]
    public void SignInBlockMovesUpForFewOptionsAndDownForMany(int options, float shift)
    {
        // Options are 2, 4 or 5, and each of the three blocks moves by +167, 0 or -167 in local y.
        var panel = OpenWithdraw(10, "0", Enumerable.Repeat(1f, options).ToArray());
        foreach (var name in new[] { "SignTitle", "SignGroup", "Desc" })
        {
            Assert.Equal(shift, Scene.Find<Transform>(panel, name).localPosition.y);
        }
    }

    [Fact]
    public void EachRewardTypeGrantsItsShareAndOpensThePopUp()
    {
        var wheel = Scene.DrawGroup();
        wheel.Init(m_Panel, true);
        var types = new HashSet<PropertyType>();
        // Draws repeat, up to 500, until all six reward types have come up.
        for (int i = 0; i < 500 && types.Count < 6; i++)
        {
            // Snapshot of the chips and points before the draw, to compare each with its value
            // after.
            var before = (m_Jackpot.m_TotalCoinsChip, m_Jackpot.m_PhoneChip, m_Jackpot.m_SuperPhoneChip, CreditServer.pt);
            var hits = m_Jackpot.GetDrawItemData().ToDictionary(p => p.Key, p => p.Value.m_DrawNum);
            wheel.StartDraw(null);
            var conf = TDCreditJackpotItemTable.GetData(DrawnId(wheel));
            var type = conf.type.GetStringEnum<PropertyType>();
            types.Add(type);
            // Gives the cell's amount only to the counters its type feeds; an IphonePiece of
            // amount 2 adds 2 to m_PhoneChip and 0 to the other two.
            float Share(params PropertyType[] of) => of.Contains(type) ? conf.amount : 0;
            Assert.Equal(before.m_TotalCoinsChip + Share(PropertyType.CoinBagPiece), m_Jackpot.m_TotalCoinsChip);
            Assert.Equal(before.m_PhoneChip + Share(PropertyType.IphonePiece, PropertyType.TvPiece), m_Jackpot.m_PhoneChip);
            Assert.Equal(before.m_SuperPhoneChip + Share(PropertyType.IphoneSuperPiece, PropertyType.TvSuperPiece), m_Jackpot.m_SuperPhoneChip);
            // The per-id draw count grows by one only for types from IphonePiece on in enum order;
            // an id with no record counts as 0.
            Assert.Equal(hits.GetValueOrDefault(conf.id) + (type >= PropertyType.IphonePiece ? 1 : 0), m_Jackpot.GetSingleDrawItemData(conf.id)?.m_DrawNum ?? 0);
            // Points rise only on a Coin draw, and the saved string always mirrors them.
            Assert.Equal(type == PropertyType.Coin, CreditServer.pt > before.pt);
            Assert.Equal(CreditServer.pt.ToString(), m_Local.strPt);
            // Every draw opens one more pop-up, so after draw i there are i + 1.
            Assert.Equal(i + 1, Opened(CreditUI.CreditJackpotPopPanel));
        }
        Assert.Equal(6, types.Count);
    }

    [Fact]
    public void ServerTimeoutOnACoinDrawFreesTheWheel()
    {
        // Offline, the server never answers the coin credit.
        CreditServer.online = false;
        var wheel = Scene.DrawGroup();
        wheel.Init(m_Panel, true);
        var cover = Scene.Find<Image>(wheel, "Cover");
        int calls = 0;
        for (int i = 0; i < 500 && m_Jackpot.m_DrawnCount == 0; i++)
        {
            // calls is reset before each draw, so after the loop it holds only the last draw's
            // callbacks.
            calls = 0;
            wheel.StartDraw(() => calls++);
        }
        Assert.Equal(PropertyType.Coin, TDCreditJackpotItemTable.GetData(DrawnId(wheel)).type.GetStringEnum<PropertyType>());
        // The wheel is freed after the timeout: the callback ran once, one draw was counted, and
        // the current draw is reset to -1.
        Assert.Equal((1, 1, -1), (calls, m_Jackpot.m_DrawnCount, m_Jackpot.m_CurrentDrawCount));
        Assert.False(cover.gameObject.activeSelf);
    }

    [Fact]
    public void JackpotDoneIsIgnoredForAnIdWithNoJackpotRow()
    {
        var wheel = Scene.DrawGroup();
        wheel.Init(m_Panel);
        var cover = Scene.Find<Image>(wheel, "Cover");
        // "daily_popcoin" has no jackpot row, so the cover stays up and no pop-up opens, while the
        // jackpot id that follows hides the cover and opens one.
        Send(CreditEventID.OnJackPotActDone, "daily_popcoin", 5);
        Assert.Equal((true, 0), (cover.gameObject.activeSelf, Opened(CreditUI.CreditJackpotPopPanel)));
        Send(CreditEventID.OnJackPotActDone, "jackpot_coin_small", 5);
        Assert.Equal((false, 1), (cover.gameObject.activeSelf, Opened(CreditUI.CreditJackpotPopPanel)));
    }

    private static void Send(CreditEventID id, params object[] args)
    {
        TSingleton<EventSystem>.S.Send(id, args);
    }

    private static CreditDrawItemBase Cell(CreditDrawGroup wheel, int id)
    {
        return Scene.Find<CreditDrawItemBase>(wheel, "Cell" + id);
    }

    private static int DrawnId(CreditDrawGroup wheel)
    {
        // Reads the private field by name, so renaming m_RwdId breaks these tests.
        return (int)typeof(CreditDrawGroup).GetField("m_RwdId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wheel);
    }

    private int Opened(CreditUI ui)
    {
        // Panels are matched by the "(Clone)" name Instantiate gives them. A closed panel is
        // detached or inactive, so it is not counted.
        return m_UI.GetComponentsInChildren<AbstractPanel>().Count(p => p.name == ui + "(Clone)");
    }

    private CreditWithdrawPanel OpenWithdraw(int signDays, string strPt, params float[] cash)
    {
        m_Local.withdrawSignData.signId = signDays;
        m_Local.strPt = strPt;
        // Options are appended, so any added earlier in the test come first.
        m_Local.withdrawData.lstItems.AddRange(cash.Select(p => new CreditWithdrawItemData { cash = p }));
        m_UI.OpenPanel(CreditUI.CreditWithdrawPanel);
        // Returns the first withdraw panel found under the UI root.
        return m_UI.GetComponentsInChildren<CreditWithdrawPanel>()[0];
    }
}
