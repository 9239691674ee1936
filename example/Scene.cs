/*
 * Builds the object trees that Program drives, in place of prefabs. Each builder makes GameObjects
 * through Node and Add, attaches components, and passes each child to Engine.Set under a private
 * serialized field name. Those strings must therefore match the field names in the component
 * classes. SetTexts names every Text object after its field, which is how Find and Dump locate
 * texts later by name and subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's part: each prefab built as GameObjects with their components and serialized fields.
/// </summary>
public static class Scene
{
    public static AbstractPanel Panel()
    {
        var panel = Add<AbstractPanel>(null, "Panel");
        // The rank sprites plus every reward icon of the jackpot table. Reading dataList here
        // loads that table if it is not loaded yet.
        var icons = new[] { "rank1", "rank2", "rank3", "rank_bg" }.Concat(TDCreditJackpotItemTable.dataList.Select(p => p.rwdIcon));
        // Distinct keeps one sprite per name, so FindSprite never has two candidates.
        Engine.Set(panel, "m_Sprites", icons.Distinct().Select(p => new Sprite { name = p }).ToArray());
        return panel;
    }

    public static TGroup TaskGroup<TGroup, TItem>() where TGroup : CreditTaskGroupBase where TItem : CreditTaskItemBase
    {
        var group = Add<TGroup>(null, typeof(TGroup).Name);
        var scroll = Add<ScrollRect>(group.transform, "Scroll");
        scroll.content = Node(scroll.transform, "Content");
        // The item template sits under the group itself, beside the scroll content rather than
        // inside it.
        var item = Add<TItem>(group.transform, "Item");
        SetTexts(item, "m_TxtDes", "m_TxtProgress");
        Engine.Set(group, "m_ItemBase", item);
        Engine.Set(group, "m_Scroll", scroll);
        return group;
    }

    public static CreditDrawGroup DrawGroup()
    {
        var group = Add<CreditDrawGroup>(null, "DrawGroup");
        Engine.Set(group, "m_CoverImg", Add<Image>(group.transform, "Cover"));
        var cells = new List<CreditDrawItemBase>();
        // Eight wheel cells set 100 apart on x, so Cell3 sits at x 300.
        for (int i = 0; i < 8; i++)
        {
            var cell = Add<CreditDrawItemBase>(group.transform, "Cell" + i);
            cell.transform.localPosition = new Vector3(i * 100, 0, 0);
            Engine.Set(cell, "m_ImgIcon", Add<Image>(cell.transform, "Icon"));
            SetTexts(cell, "m_TxtDes");
            var test = Node(cell.transform, "Test");
            Engine.Set(cell, "testRoot", test.gameObject);
            // The three test texts go under the Test child, which is stored as testRoot, while the
            // fields still belong to the cell.
            SetTexts(cell, test, "m_TextCount", "m_TextCurTime", "m_TextSaveTime");
            cells.Add(cell);
        }
        Engine.Set(group, "m_RwdItemList", cells);
        return group;
    }

    public static CreditMyPrizeGroup MyPrizeGroup()
    {
        var group = Add<CreditMyPrizeGroup>(null, "MyPrizeGroup");
        // One row named Prize for each row of the prize table.
        foreach (var prize in TDCreditPrizeTable.dataList)
        {
            SetTexts(Add<CreditActPrizeItemBase>(group.transform, "Prize"), "m_TxtName");
        }
        group.m_BtnAddress = Add<Button>(group.transform, "m_BtnAddress");
        return group;
    }

    public static CreditPopPrizeItemBase PopCoin()
    {
        var obj = new GameObject("PopCoin");
        // Inactive while its fields are set, as a prefab is loaded before OnEnable runs.
        obj.SetActive(false);
        var coin = obj.AddComponent<CreditPopPrizeItemBase>();
        Engine.Set(coin, "m_BtnCoin", Add<Button>(obj.transform, "m_BtnCoin"));
        SetTexts(coin, "m_TxtGas");
        obj.SetActive(true);
        return coin;
    }

    public static CreditRankItemBase RankItem()
    {
        var row = Add<CreditRankItemBase>(null, "RankItem");
        Engine.Set(row, "m_ImgIcon", Add<Image>(row.transform, "Icon"));
        SetTexts(row, "m_TxtRank", "m_TxtName", "m_TxtValue");
        return row;
    }

    public static UIMgr UI()
    {
        var ui = Add<UIMgr>(null, "UIMgr");
        // Every CreditUI name except the withdraw screen gets a bare AbstractPanel. The LINQ query
        // is lazy, so these objects are made only when ToList runs.
        var others = Enum.GetNames(typeof(CreditUI)).Where(p => p != "CreditWithdrawPanel").Select(p => Add<AbstractPanel>(null, p));
        // UIMgr finds prefabs by object name, so each name here equals its CreditUI member. The
        // withdraw panel is put first.
        Engine.Set(ui, "m_PanelPrefabs", others.Prepend(WithdrawPanel()).ToList());
        return ui;
    }

    private static AbstractPanel WithdrawPanel()
    {
        var panel = Add<CreditWithdrawPanel>(null, "CreditWithdrawPanel");
        SetTexts(panel, "m_TxtTokens", "m_TxtNeed", "m_TxtWechat");
        foreach (var field in new[] { "m_BtnReport", "m_BtnBind", "m_BtnBack", "m_BtnWithdraw" })
        {
            Engine.Set(panel, field, Add<Button>(panel.transform, field));
        }
        Engine.Set(panel, "m_Scroll", Add<ScrollRect>(panel.transform, "Scroll"));
        Engine.Set(panel, "m_Portrait", Add<NetImageView>(panel.transform, "Portrait"));
        var group = Add<ToggleGroup>(panel.transform, "Options");
        Engine.Set(panel, "m_ToggleGroup", group);
        // Six toggles, Option0 to Option5, share one ToggleGroup, and only Option0 starts on. Each
        // toggle object also carries the CreditWithdrawItemBase for its option.
        for (int i = 0; i < 6; i++)
        {
            var toggle = Add<Toggle>(group.transform, "Option" + i);
            toggle.group = group;
            toggle.isOn = i == 0;
            SetTexts(toggle.gameObject.AddComponent<CreditWithdrawItemBase>(), "m_TxtCash");
        }
        var sign = Add<CreditWithdrawSignGroup>(panel.transform, "SignGroup");
        // Ten sign-in days, each with a Signed text as m_ObjSigned. SetView shows that text when
        // index < signId, so with signId 10 days 0 to 9 all show it.
        for (int i = 0; i < 10; i++)
        {
            var day = Add<CreditWithdrawSignItemBase>(sign.transform, "Day" + i);
            SetTexts(day, "m_TxtDay");
            var signed = Add<Text>(day.transform, "Signed");
            signed.text = "已签到";
            Engine.Set(day, "m_ObjSigned", signed.gameObject);
        }
        Engine.Set(panel, "m_SignGroup", sign);
        Engine.Set(panel, "m_TransSignTitle", Node(panel.transform, "SignTitle"));
        Engine.Set(panel, "m_TransDesc", Node(panel.transform, "Desc"));
        return panel;
    }

    public static string Dump(GameObject root)
    {
        // Joins the texts of the whole subtree in search order with " | ", then prints the result
        // and returns it.
        string text = string.Join(" | ", root.GetComponentsInChildren<Text>().Select(p => p.text));
        Console.WriteLine(text);
        return text;
    }

    public static T Find<T>(Component root, string name) where T : Component
    {
        // First throws when no component of type T has this name. When names repeat, the first one
        // in search order is used.
        return root.GetComponentsInChildren<T>().First(p => p.name == name);
    }

    private static Transform Node(Transform parent, string name)
    {
        var node = new GameObject(name).transform;
        // A null parent leaves the node at the root.
        node.parent = parent;
        return node;
    }

    private static T Add<T>(Transform parent, string name) where T : Component
    {
        return Node(parent, name).gameObject.AddComponent<T>();
    }

    private static void SetTexts(Component target, params string[] fields)
    {
        SetTexts(target, target.transform, fields);
    }

    /// <summary>
    /// The parent may differ from target's own transform, as with the draw cells' Test node.
    /// </summary>
    private static void SetTexts(Component target, Transform parent, params string[] fields)
    {
        foreach (var field in fields)
        {
            Engine.Set(target, field, Add<Text>(parent, field));
        }
    }
}
