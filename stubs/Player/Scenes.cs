// Stand-in for the Unity editor's scenes and prefabs: builds the boot object and each prefab/scene the lobby loads (the components each carries and the children the scripts reach).
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene and prefab builders. Each public field a component leaves null is filled by the
/// engine's blank-scene rule with a child named after the field; the builders below only add the
/// project components, the children reached through GetChild / Find / parent.parent, and the
/// toggle wiring a scene would hold.
/// </summary>
public static class Scenes
{
    public const string BootScene = "BearMain";

    /// <summary>Registers every prefab and scene builder with the engine.</summary>
    public static void Register()
    {
        Application.RegisterScene(BootScene, delegate () { Boot(); });
        Resources.Register("Prefabs/Module", BuildModule);
        Resources.Register("Prefabs/Lobby/LobbyUI", BuildLobbyUI);
        Resources.Register("Prefabs/Lobby/MenuMap", BuildMenuMap);
        Resources.Register("Prefabs/Lobby/SelectLevelUI", BuildSelectLevelUI);
        Application.RegisterScene("SelectLevelUI", delegate () { BuildSelectLevelUI(); });
        Resources.Register("Prefabs/CG/CGController", BuildCG);
        Resources.Register("Prefabs/Pool/emailItem", BuildEmailItem);
        Resources.Register("Prefabs/Pool/itemrenwu", BuildItemRenwu);
        Resources.Register("Prefabs/Pool/itemchengjiu", BuildItemChengjiu);
    }

    /// <summary>The boot scene: BearMain with BearMainController and the loading screen.</summary>
    public static GameObject Boot()
    {
        GameObject go = new GameObject("BearMain");
        BearMainController main = go.AddComponent<BearMainController>();
        LoadingUiController loading = go.AddComponent<LoadingUiController>();
        main.loadingUiController = loading;
        Transform screen = loading.LoadinGameObject.transform;
        Under(screen, loading.loadingTipsImage, loading.m_loadSlider, loading.m_LoadText, loading.dengdaiDes);
        Under(screen, loading.nextButton.transform, loading.duquzhong.transform);
        loading.dengdaiDes.text = "正在加载...";
        loading.m_LoadText.text = "0%";
        loading.nextButton.SetActive(false);
        return go;
    }

    // ---------------------------------------------------------------- Prefabs/Module

    static GameObject BuildModule()
    {
        GameObject go = new GameObject("Module");
        go.AddComponent<PromptOptionInfomationController>();
        Shop shop = go.AddComponent<Shop>();
        MarketingController market = go.AddComponent<MarketingController>();
        go.AddComponent<SDKControl>();
        go.AddComponent<GameSystemController>();
        go.AddComponent<GuideController>();
        go.AddComponent<UIActivity>();
        go.AddComponent<MyEffect>();
        go.AddComponent<RwardTypeSpritControl>();

        // Purchase panels: 2 buy button (Image), 3 price line, 4 guiding finger.
        Children(market.goldPanel, "bg", "title", "b_buy", "rmbTips", "finger", "b_close");
        Image(market.goldPanel, 2);
        Under(market.goldPanel.transform, market.gold2_Price, market.gold2_Price_mm, market.gold2_Price_mohu, market.gold2_Price_qingxi);
        Children(market.diamondPanel, "bg", "title", "b_buy", "rmbTips", "finger", "b_close");
        Image(market.diamondPanel, 2);
        Under(market.diamondPanel.transform, market.diamond2_Price, market.diamond2_Price_mm, market.diamond2_Price_mohu, market.diamond2_Price_qingxi);
        // Bear panel: 3 buy button (Image), 4 price line, 5 finger.
        Children(market.bearPanel, "bg", "title", "b_close", "b_buy", "rmbTips", "finger");
        Image(market.bearPanel, 3);
        Under(market.bearPanel.transform, market.bearImage, market.t_priceBear, market.t_priceBear_MM, market.t_priceBear_mohu, market.t_priceBear_qingxi);
        // Pet panel: 5 finger, and the price Text as its last child.
        Children(market.petPanel, "bg", "title", "b_close", "b_buy", "rmbTips", "finger", "petPrice");
        market.petPanel.transform.GetChild(6).gameObject.AddComponent<Text>();
        // Prop pack: 1 buy button (Image), 3 finger.
        Children(shop.propPanel, "bg", "b_buy", "rmbTips", "finger");
        Image(shop.propPanel, 1);
        Under(shop.propPanel.transform, market.propRmbDesc, market.propRmbDesc_MM, market.propRmbDesc_mohu, market.propRmbDesc_qingxi);
        // Power shop: a buy button a tier, its name ending in the tier buyPower reads.
        Children(shop.powerShop, "b_power_0", "b_power_1", "b_power_2");
        return go;
    }

    // ---------------------------------------------------------------- Prefabs/Lobby/LobbyUI

    static GameObject BuildLobbyUI()
    {
        GameObject go = new GameObject("LobbyUI");
        LobbyUIController lobby = go.AddComponent<LobbyUIController>();
        DataBeanMenuUI menu = go.AddComponent<DataBeanMenuUI>();
        go.AddComponent<DayMissionController>();
        go.AddComponent<LoginControl>();
        About about = go.AddComponent<About>();
        go.AddComponent<AddPowerByTime>();

        // The menu sits two levels down: the level map is parented to menuUI's grandparent.
        Transform canvas = Child(go.transform, "Canvas").transform;
        lobby.menuUI.transform.SetParent(canvas);

        // The cover: the enter button and the agreement row (yiyuedu's grandparent, hidden once
        // the player is in the menu); the "read" mark starts off.
        Transform enterGame = lobby.enterGame.transform;
        Under(enterGame, lobby.enterGameButton, lobby.img_leftButton, lobby.img_rightButton, lobby.logo_skAnim, lobby.beginGame_skAnim);
        Transform xieyiRow = Child(enterGame, "xieyiRow").transform;
        Transform xieyiCheck = Child(xieyiRow, "xieyiCheck").transform;
        lobby.yiyuedu.transform.SetParent(xieyiCheck);
        lobby.yiyuedu.SetActive(false);
        lobby.xieyi.SetActive(false);
        lobby.uiMask.SetActive(false);
        lobby.cloudBack.gameObject.SetActive(false);

        // Missions and achievements: the prop counts under chengjiuUI/item/item1..3/num.
        Transform item = Child(lobby.chengjiuUI.transform, "item").transform;
        for (int i = 1; i <= 3; i++)
        {
            Child(Child(item, "item" + i).transform, "num").AddComponent<Text>();
        }

        // Bear and pet tabs: a toggle a bear / pet in one group each, and the two label toggles.
        ToggleGroup playerGroup = lobby.labelPlayer.gameObject.AddComponent<ToggleGroup>();
        ToggleGroup petGroup = lobby.labelPet.gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < 5; i++)
        {
            int index = i;
            Toggle player = NewToggle(lobby.labelPlayer, "togglePlayer" + i, playerGroup, i == GameBean.player_selectPlayerID);
            player.onValueChanged.AddListener(delegate (bool on) { lobby.togglePlayer(index); });
            Toggle pet = NewToggle(lobby.labelPet, "togglePet" + i, petGroup, i == GameBean.player_selectPetID);
            pet.onValueChanged.AddListener(delegate (bool on) { lobby.togglePet(index); });
            Child(lobby.playerNameList, "playerName" + i);
            Child(lobby.petNameList, "petName" + i);
        }
        lobby.petNameList.gameObject.SetActive(false);
        ToggleGroup labelGroup = lobby.labelChoose.AddComponent<ToggleGroup>();
        Toggle labelPlayer = NewToggle(lobby.labelChoose.transform, "labelChoosePlayer", labelGroup, true);
        Toggle labelPet = NewToggle(lobby.labelChoose.transform, "labelChoosePet", labelGroup, false);
        labelPlayer.onValueChanged.AddListener(lobby.selectLabelPlayer);
        labelPet.onValueChanged.AddListener(lobby.selectLabelPet);

        // Upgrade (0) and pet upgrade (1) buttons of the unlocked plane.
        Children(menu.unlockPlane, "b_upgradePlayer", "b_upgradePet");

        // About: the about text's placeholders, and the mail detail panel.
        about.t_infor.text = "版本号：xx\n游戏名称：zz";
        about.EmailShowObj.gameObject.AddComponent<EmailShowPanel>();
        return go;
    }

    // ---------------------------------------------------------------- Prefabs/Lobby/MenuMap

    static GameObject BuildMenuMap()
    {
        GameObject go = new GameObject("MenuMap");
        menuMapController map = go.AddComponent<menuMapController>();
        for (int i = 0; i < 5; i++)
        {
            Child(map.playerList.transform, "bear" + i);
            Child(map.petList.transform, "pet" + i);
        }
        return go;
    }

    // ---------------------------------------------------------------- SelectLevelUI (scene and prefab)

    static GameObject BuildSelectLevelUI()
    {
        GameObject go = new GameObject("SelectLevelUI");
        SelectLevelController select = go.AddComponent<SelectLevelController>();
        DataBeanSelectUI data = go.AddComponent<DataBeanSelectUI>();
        go.AddComponent<CollectUIController>();
        go.AddComponent<GuideHightLightObjectController>();
        go.AddComponent<TuiJieController>();

        // Chapter dots and names: a toggle a chapter in one group each.
        ToggleGroup pointGroup = select.guanPoint.gameObject.AddComponent<ToggleGroup>();
        ToggleGroup nameGroup = select.guanName.gameObject.AddComponent<ToggleGroup>();
        for (int z = 0; z < 4; z++)
        {
            NewToggle(select.guanPoint, "guanPoint" + z, pointGroup, z == 0);
            NewToggle(select.guanName, "guanName" + z, nameGroup, z == 0);
        }
        // Each camera stop has the point the camera flies in from as its child.
        for (int z = 0; z < select.camLookAtMapList.Length; z++)
        {
            Child(select.camLookAtMapList[z], "camStart" + z);
        }
        // The challenge rows: as many as a level has challenges.
        int challenges = GameData.DATA_Zhang != null ? GameData.DATA_Zhang[0][0].tzTargetID.Length : 3;
        select.challengTargets = ChallengeRows(select.challengTargets, challenges);
        select.challengTargets2 = ChallengeRows(select.challengTargets2, challenges);
        // The level details: the plain layout (0) and the one with the recommended bear (1).
        Transform info = select.m_levelInfoPanel.transform;
        Under(info, select.leveInfoPan[0].transform, select.leveInfoPan[1].transform);
        Under(select.leveInfoPan[0].transform, Array.ConvertAll(select.challengTargets, row => row.transform));
        Under(select.leveInfoPan[1].transform, Array.ConvertAll(select.challengTargets2, row => row.transform));
        Under(select.leveInfoPan[1].transform, go.GetComponent<TuiJieController>().TuijianPanel.transform);
        // The coin arena and its matching panel open only when asked.
        select.jinbileitaiPanel.SetActive(false);
        select.pipeiPanel.SetActive(false);

        // The chapter maps: a node a level (named guan_<chapter>_<level>), each with lock, three
        // stars and the select animation.
        int chapters = GameData.DATA_Zhang != null ? GameData.DATA_Zhang.Count : 4;
        for (int z = data.map.Length - 1; z >= chapters; z--)
        {
            UnityEngine.Object.Destroy(data.map[z].gameObject);
        }
        Array.Resize(ref data.map, Math.Min(chapters, data.map.Length));
        for (int z = 0; z < data.map.Length; z++)
        {
            int levels = GameData.DATA_Zhang != null ? GameData.DATA_Zhang[z].Count : 12;
            for (int g = 0; g < levels; g++)
            {
                Transform node = Child(data.map[z], "guan_" + z + "_" + g).transform;
                Child(node, "lock");
                Transform stars = Child(node, "stars").transform;
                for (int s = 0; s < 3; s++)
                {
                    Child(stars, "star" + s);
                }
                Child(node, "select");
            }
        }
        return go;
    }

    static GameObject[] ChallengeRows(GameObject[] rows, int count)
    {
        GameObject[] result = new GameObject[count];
        for (int i = 0; i < rows.Length; i++)
        {
            if (i < count)
            {
                result[i] = rows[i];
                rows[i].AddComponent<TiaoZhanInfoItem>();
            }
            else
            {
                UnityEngine.Object.Destroy(rows[i]);
            }
        }
        return result;
    }

    // ---------------------------------------------------------------- Prefabs/CG, Prefabs/Pool

    static GameObject BuildCG()
    {
        GameObject go = new GameObject("CGController");
        go.AddComponent<CGController>();
        return go;
    }

    static GameObject BuildEmailItem()
    {
        GameObject go = new GameObject("emailItem");
        go.AddComponent<Image>();
        Child(go.transform, "state").AddComponent<Image>();
        Child(go.transform, "title").AddComponent<Text>();
        Child(go.transform, "sender").AddComponent<Text>();
        Child(go.transform, "time").AddComponent<Text>();
        go.AddComponent<EmailListItem>();
        return go;
    }

    static GameObject BuildItemRenwu()
    {
        GameObject go = new GameObject("itemrenwu");
        go.AddComponent<ItemRenwuControl>();
        return go;
    }

    static GameObject BuildItemChengjiu()
    {
        GameObject go = new GameObject("itemchengjiu");
        go.AddComponent<ItemChengjiuControl>();
        return go;
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    /// <summary>A toggle set to its starting state before it joins its group.</summary>
    static Toggle NewToggle(Transform parent, string name, ToggleGroup group, bool isOn)
    {
        Toggle toggle = Child(parent, name).AddComponent<Toggle>();
        toggle.isOn = isOn;
        toggle.group = group;
        return toggle;
    }

    static void Children(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Child(parent.transform, name);
        }
    }

    static void Image(GameObject parent, int index)
    {
        parent.transform.GetChild(index).gameObject.AddComponent<Image>();
    }

    static void Under(Transform parent, params Component[] parts)
    {
        foreach (Component part in parts)
        {
            part.transform.SetParent(parent);
        }
    }
}
