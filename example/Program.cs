/*
 * Runs each credit screen once in a console. It first fills the shared save data from
 * DataClassHandler<CreditLocalData> and the in-memory CreditServer account, then builds each
 * screen with Scene. It drives each screen through its public calls or button clicks and prints
 * the screen's texts with Scene.Dump. Time moves only when Engine.Tick is called, so the wheel
 * loop and the coin popup advance by calling it.
 */
using System;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

// The game's part: sample save data and server state, the scene, then each job set going once.
var local = DataClassHandler<CreditLocalData>.data;
local.achievementData.GetAchieveMap()["login7"] = new CreditAchieveRecorder { des = "累计登录7天", curNum = 3, targetNum = 7 };
local.achievementData.GetAchieveMap()["draw50"] = new CreditAchieveRecorder { des = "累计抽奖50次", curNum = 12, targetNum = 50 };
local.taskData.GetDailyMap()["play3"] = new CreditDailyTaskRecorder { des = "完成3局游戏", curNum = 1, targetNum = 3 };
foreach (float cash in new[] { 0.3f, 1, 5, 20, 50 })
{
    // Five options from 0.3 to 50, and only the 20 option has close set.
    local.withdrawData.lstItems.Add(new CreditWithdrawItemData { cash = cash, close = cash == 20 });
}
local.withdrawSignData.signId = 10;
local.wechatId = "wx_0001";
local.nickname = "小明";
CreditServer.pt = 250;
// strPt counts hundredths, so 250 reads as 2.5 through CreditLocalData.GetPts. It is copied from
// the server's pt because CreditServerMgr.MissionSubmit later overwrites strPt with the server's
// balance.
local.strPt = CreditServer.pt.ToString();
CreditServer.inviteTotal = 3;
CreditServer.inviteValid = 2;
// Nothing unregisters this handler, so it stays for the whole run.
TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditSettingBack, (key, args) => Console.WriteLine("setting back"));

var ui = Scene.UI();
var panel = Scene.Panel();

Console.WriteLine("== achievements and daily tasks");
var achievements = Scene.TaskGroup<CreditAchievementGroup, CreditAchieveItemBase>();
achievements.InitItems(panel);
Scene.Dump(achievements.gameObject);
var daily = Scene.TaskGroup<CreditDailyTaskGroup, CreditTaskItemBase>();
daily.InitItems(panel);
// Task rows keep a reference to this same recorder object. A redraw after the event reads curNum 2
// and shows 2/3.
local.taskData.GetDailyMap()["play3"].curNum = 2;
TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskChecked);
Scene.Dump(daily.gameObject);

Console.WriteLine("== prize wheel");
var jackpot = DataClassHandler<CreditJackpotData>.data;
var wheelPanel = Scene.Panel();
var wheel = Scene.DrawGroup();
wheel.Init(wheelPanel);
wheel.StartDraw(() => Console.WriteLine("draw done"));
// Steps time in 0.05 s frames until the wheel reports that it has stopped.
while (!wheel.IsDrawStop())
{
    Engine.Tick(0.05f);
}
// ClosePanel runs the panel's Close, which unregisters its events, and then destroys the panel
// object.
ui.ClosePanel(wheelPanel);
Console.WriteLine($"balance {local.strPt}, coin bag {jackpot.m_TotalCoinsChip}, phone {jackpot.m_PhoneChip}, super {jackpot.m_SuperPhoneChip}");

Console.WriteLine("== prize wheel, test mode");
var testWheel = Scene.DrawGroup();
testWheel.Init(Scene.Panel(), true);
for (int i = 0; i < 5; i++)
{
    // Five draws with no completion callback, all started without ticking time between them.
    testWheel.StartDraw(null);
}
Scene.Dump(testWheel.gameObject);

Console.WriteLine("== my prizes");
var prizes = Scene.MyPrizeGroup();
prizes.Init();
Scene.Dump(prizes.gameObject);
prizes.m_BtnAddress.onClick.Invoke();

Console.WriteLine("== bonus coin");
var coin = Scene.PopCoin();
coin.Show(8);
Engine.Tick(0.5f);
Scene.Dump(coin.gameObject);
// First throws if no Button named m_BtnCoin is under the coin.
Scene.Find<Button>(coin, "m_BtnCoin").onClick.Invoke();
Console.WriteLine($"balance {local.strPt}");

Console.WriteLine("== rank rows");
var rank = Scene.RankItem();
rank.SetItem(panel, 0, new CreditRankPanel.RankData { name = "游客1024", value = "980" });
Scene.Dump(rank.gameObject);
// Index 4 with null data, dumped so the row's texts for that case can be seen.
rank.SetItem(panel, 4, null);
Scene.Dump(rank.gameObject);

Console.WriteLine("== withdraw");
ui.OpenPanel(CreditUI.CreditWithdrawPanel);
// OpenPanel parents the clone under ui, while the prefabs were built without a parent. The first
// match is therefore the opened clone.
var withdraw = ui.GetComponentsInChildren<CreditWithdrawPanel>()[0];
foreach (var option in new[] { "Option1", "Option2" })
{
    // Option1 and then Option2 are switched on in turn, and the withdraw button is clicked after
    // each.
    Scene.Find<Toggle>(withdraw, option).isOn = true;
    Scene.Find<Button>(withdraw, "m_BtnWithdraw").onClick.Invoke();
}
Scene.Dump(withdraw.gameObject);
// FloatMessage.ShowMsg puts a Text on an object named FloatMessage under TMonoSingleton<UIMgr>.S.
// Find throws if none is there.
Console.WriteLine(Scene.Find<Text>(ui, "FloatMessage").text);
withdraw.OnBackKeyDown();
