/*
 * Runs the lobby's chapter and level map. It keeps a camera over one chapter map at a time, fades
 * the other chapter backgrounds to transparent, and fills a level detail panel from
 * GameData.DATA_Zhang and the saved progress in GameBean. SelectLevelItem writes
 * GameBean.zhangIndex and guanIndex before opening that panel, and EnterLevel, EntryLevelTrue and
 * CloseLevelInfoPanel read those same indices. Entering a level takes power and ends the lobby
 * process through EntryLevelTrue. It also shows promotion buttons by MarketingController switches,
 * plays a two-stage Spine clip for a newly unlocked pet, and runs a gold duel: it charges 200
 * gold, picks a random AI bear and then enters the level with no power cost.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;
using LitJson;

	public class SelectLevelController : MonoBehaviour
	{
	    /// <summary>
	    /// Set in Initliazition rather than Awake, so it stays null until that method has run.
	    /// </summary>
	    public static SelectLevelController instince;
	    protected LobbyUIController m_lobbyUIController;
	    protected LevelStruct m_currentLevelInfo;
	    /// <summary>
	    /// Static id of a pet waiting to be shown by IsPlayUnlockPetSpine; -1 means none, and that
	    /// method puts it back to -1 after showing the pet.
	    /// </summary>
	    public static int petIndex =-1;
	    public GameObject m_selectLevelUIRoot;
	    public Text m_needPower;
	    public Text m_awardGold;
	    public Text m_TitleInfoText;

	    public Text m_passLevelTime;
	    public Image m_passClock;
	    public Text m_passLevelName;


	    //新入口
	    public Text m_needPower2;
	    public Text m_awardGold2;
	    public Text m_TitleInfoText2;
	    public Text m_passLevelTime2;
	    public Image m_passClock2;
	    public Text m_passLevelName2;

	    private int passLevelTime;
	    public Image m_awardType;
	    /// <summary>
	    /// Challenge rows of the plain detail layout; challengTargets2 holds the rows of the second
	    /// layout and both are filled from the same data.
	    /// </summary>
	    public GameObject[] challengTargets;
	    public GameObject[] challengTargets2;
	    public GameObject m_levelInfoPanel;
	    public GameObject m_resPlane;
	    /// <summary>
	    /// Two detail layouts: index 0 is the plain one and index 1 the one with a recommendation,
	    /// chosen in OpenLevelInfoPanel.
	    /// </summary>
	    public GameObject[] leveInfoPan;
		/// <summary>
		/// Chapter shown on the map. IniFunc starts it from GameBean.zhangIndex, and swipes change
		/// it through selectMap without touching GameBean.zhangIndex, which changes only when a
		/// level is picked.
		/// </summary>
		public int tempZhangIndex;
		/// <summary>
		/// Parts of the last clicked button name split on '_': index 1 is the chapter and index 2
		/// the level.
		/// </summary>
		string[] selectLevel;
		public Image lvback;
		public Image infoBack;
		public Image enterGameBtn;
		public Transform lvInfoPanel;
	    public bool isOpenLevelInfoPanel = false;
	    /// <summary>
	    /// Shared by EnterLevel and EntryLevelTrue so the cost that was checked is the one charged.
	    /// </summary>
	    int needPower = 0;
	    /// <summary>
	    /// Color.white times this gives (1,1,1,0), a fully transparent white, used for backgrounds
	    /// of chapters not in view.
	    /// </summary>
	    private Vector4 colorTemp = new Vector4(1, 1, 1, 0);
		/// <summary>
		/// True while the moveCam tween runs; selectMap ignores input until moveDone clears it.
		/// </summary>
		private bool isMoveDone = false;
	    /// <summary>
	    /// One background per chapter, indexed the same way as camLookAtMapList.
	    /// </summary>
	    public MeshRenderer[] backgrouds;
	    public Transform backgroud;
		public Transform camera;
		/// <summary>
		/// One camera viewpoint per chapter; each viewpoint's first child is the far point used by
		/// openSelectLevel(float) and closeSelectLevel.
		/// </summary>
		public Transform[] camLookAtMapList;
		public RectTransform guanPoint;
		public RectTransform guanName;
		private Vector2 downFingerPoint;
		private Vector2 upFingerPoint;

	    //宠物部分
		public GameObject UnlockPetPanel;
		public SkeletonAnimation UnlockSkeleto;

		private int unlockPetId;
		/// <summary>
		/// Becomes true 2 seconds after the unlock clip starts, so CloseUnlockPet ignores earlier
		/// taps.
		/// </summary>
		private bool isCanClosePet = false;
		System.Random rand = new System.Random();

		//推广按钮
		public GameObject b_zhengbasai;
		public GameObject b_NewZhengbasai;
		public GameObject b_qq;
		public GameObject b_yueka;

		//金币擂台
		public GameObject jinbileitaiPanel;
		public GameObject jinbileitaiPanelXiong;
		public GameObject pipeiPanel;
		public Sprite[] xiongIcon;
		public Image hero1;
		public Image hero2;
		public Image wenhao;
		public Image pipeijindu;

	    // Use this for initialization
	    public void Start ()
	    {
	        LobbyUIController.s_lobbyUIController.InitSelectLevelIe(gameObject);
			// All three promotion buttons are hidden first, and only those whose
			// MarketingController switch equals 1 are shown again.
			b_zhengbasai.SetActive(false);
			b_NewZhengbasai.SetActive(false);
			b_qq.SetActive(false);


			if(MarketingController.Instance.isOn[(int)MarketingController.ONOFF.yuekaButton_37]==1){
				b_NewZhengbasai.SetActive(true);
			}


			Debug.Log("MarketingController.Instance.isOn[(int)MarketingController.ONOFF.huodong_33]=="+MarketingController.Instance.isOn[(int)MarketingController.ONOFF.huodong_33]+
				"  MarketingController.Instance.isOn[(int)MarketingController.ONOFF.qqhuodong_34]= "+MarketingController.Instance.isOn[(int)MarketingController.ONOFF.qqhuodong_34]);
			
			// The event button wins: the QQ button is shown only when the event switch is not 1.
			if(MarketingController.Instance.isOn[(int)MarketingController.ONOFF.huodong_33]==1){
				b_zhengbasai.SetActive(true);
			}else if(MarketingController.Instance.isOn[(int)MarketingController.ONOFF.qqhuodong_34]==1){
				b_qq.SetActive(true);				
			}


	    }

	    internal LobbyUIController m_lobbyUIControllerMemory
	    {
	        get { return m_lobbyUIController; }
	        set { m_lobbyUIController = value; }
	    }


	    internal LevelStruct CurrentLevelInfoMemory
	    {
	        get { return m_currentLevelInfo; }
	        set { m_currentLevelInfo = value; }
	    }

	    /// <summary>
	    /// 初始化处理
	    /// </summary>
	    public void Initliazition(LobbyUIController lobbyUIController)
	    {
	        m_lobbyUIControllerMemory = lobbyUIController;
	        //关闭相关处理界面
	        IniFunc();
	        instince = this;
			UnlockPetPanel.SetActive(false);
	    }

	    /// <summary>
	    /// 初始化方法
	    /// </summary>
	    private void IniFunc()
	    {
	        m_levelInfoPanel.SetActive(false);
			OpenSelectLevelUI(false);
			tempZhangIndex = GameBean.zhangIndex;
			// Snaps the camera, with no tween, to the saved chapter's viewpoint;
			// GameBean.zhangIndex must be a valid index into camLookAtMapList.
			camera.localPosition = camLookAtMapList[GameBean.zhangIndex].localPosition;
			camera.localRotation = camLookAtMapList[GameBean.zhangIndex].localRotation;
			// Only the saved chapter's background keeps full alpha; all the others get alpha 0.
			for (int i = 0; i < backgrouds.Length; i++)
			{
				if(GameBean.zhangIndex == i)
				{
					backgrouds[i].material.color = Color.white;
				}
				else
				{
					backgrouds[i].material.color = Color.white*colorTemp;
				}
			}
			
			BearMainController.s_bearMainController.loadingUiController.NextStep();
	        GetComponent<GuideHightLightObjectController>().Init();
	            b_yueka.SetActive(false);
	    }
    /// <summary>
    /// 选择关卡界面的开启与关闭
    /// </summary>
    /// <param name="isOpen"></param>
    public void OpenSelectLevelUI(bool isOpen)
    {
        m_selectLevelUIRoot.SetActive(isOpen);
        //打开状态，更新数据
        if (isOpen)
        {
            // Star counts are refreshed for the chapter on view, which can differ from the chapter
            // of the last picked level.
            m_lobbyUIControllerMemory.m_dataBeanSelectUI.setLevelStarNum(tempZhangIndex);
        }
    }

    /// <summary>
    /// 选择关卡列表每一项的点击响应
    /// </summary>
    /// <param name="buttonName">点击按钮的名字</param>
    public void SelectLevelItem(string buttonName, int curId)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);

        // Expects a name such as "a_2_5": chapter 2, level 5, both zero-based (the panel later
        // shows 6). A name with fewer than three parts, or parts that are not numbers, throws here
        // or on the parse.
        selectLevel = buttonName.Split(new char[] { '_' });
        Debug.Log("选择了第 " + selectLevel[1] + "章，第" + selectLevel[2] + "关");

        BeanGuan guan = GameBean.beanZhang[int.Parse(selectLevel[1])].guan[int.Parse(selectLevel[2])];

        // State -1 marks a locked level; the click is ignored and the GameBean indices stay as
        // they were.
        if (guan.state == -1)
        {
            Debug.Log("关卡未开启!");
            return;
        }

		// These global indices drive every later read of level data in this class, so they are set
		// before the panel opens.
		GameBean.zhangIndex = int.Parse(selectLevel[1]);
        GameBean.guanIndex = int.Parse(selectLevel[2]);

        BearMainController.s_bearMainController.AudioControllerMemory.PlayUITouchSound();
        DataBeanSelectUI.s_dataBeanSelectUI.ColseAllAnimtor(curId);

        //填写关卡详细信息
        OpenLevelInfoPanel();
    }
    /// <summary>
    /// Fills both copies of the detail widgets from the level at GameBean.zhangIndex and guanIndex,
    /// then picks which of the two layouts to pop in.
    /// </summary>
    public void OpenLevelInfoPanel()
    {
        isOpenLevelInfoPanel = true;
        ProcessController.curUiState = ProcessController.UiState.LevelInfo;
        m_levelInfoPanel.SetActive(true);
        // The resource bar is moved under the detail panel while it is open; CloseLevelInfoPanel
        // and closeLevelUI move it back under the select-level root.
        m_resPlane.transform.SetParent(m_levelInfoPanel.transform);
        // One-based display: guanIndex 0 shows "1".
        m_TitleInfoText.text=(GameBean.guanIndex+1)+"";
        m_TitleInfoText2.text=(GameBean.guanIndex+1)+"";

        // 通关所需体力

        m_needPower.text = "x" + GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].needPower;
        m_needPower2.text = "x" + GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].needPower;

        //获得通关奖励
        m_awardGold.text = "x" + GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].awardNum[0];
        m_awardGold2.text = "x" + GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].awardNum[0];
        passLevelTime = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].passLevelTime;

        //通关时间显示标志
        m_passLevelTime.gameObject.SetActive(false);
        m_passLevelTime2.gameObject.SetActive(false);
        m_passClock.gameObject.SetActive(false);
        m_passClock2.gameObject.SetActive(false);
        m_passLevelName.gameObject.SetActive(false);
        m_passLevelName2.gameObject.SetActive(false);
        if (passLevelTime > 0)
        {
            m_passLevelTime.gameObject.SetActive(true);
            m_passLevelTime2.gameObject.SetActive(true);
            m_passLevelTime.text = "" + MyTools.ConvertSecondToTime(passLevelTime);
            m_passLevelTime2.text = "" + MyTools.ConvertSecondToTime(passLevelTime);
            m_passClock.gameObject.SetActive(true);
            m_passClock2.gameObject.SetActive(true);
            m_passLevelName.gameObject.SetActive(true);
            m_passLevelName2.gameObject.SetActive(true);
        }


        // 奖励信息
        int awardType = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].awardType[0]);

        m_awardType.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[awardType];


        //关卡挑战项目
        TiaoZhanInfoItem challengeItemInfo = null;

        // Row i reads entry i of the tz arrays and of tiaozhanProgress, so each needs at least
        // challengTargets.Length entries.
        for (int i = 0; i < challengTargets.Length; i++)
        {
            challengeItemInfo = challengTargets[i].GetComponent<TiaoZhanInfoItem>();

            //挑战的数量
            int targetNum = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetNum[i]);

            //挑战的对象ID
            int targetType = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetID[i]);

            //替换实际挑战要求的动态字符串
            string challengeContent = GameData.DATA_TiaoZhan[targetType].infor.Replace("X", targetNum.ToString());

            //获得的目标奖励的图片
            int awardSpriteType = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardType[i]);
            //获得的目标奖励的数量
            int awardNum = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardNum[i]);

            //该关卡中单个挑战目标的状态
            int targetChallengeState = GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i];

            challengeItemInfo.SetValue(targetNum, targetChallengeState, challengeContent, awardSpriteType, awardNum);
        }

		for (int i = 0; i < challengTargets2.Length; i++)
		{
			challengeItemInfo = challengTargets2[i].GetComponent<TiaoZhanInfoItem>();
			
			//挑战的数量
			int targetNum = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetNum[i]);
			
			//挑战的对象ID
			int targetType = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetID[i]);
			
			//替换实际挑战要求的动态字符串
			string challengeContent = GameData.DATA_TiaoZhan[targetType].infor.Replace("X", targetNum.ToString());
			
			//获得的目标奖励的图片
			int awardSpriteType = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardType[i]);
			//获得的目标奖励的数量
			int awardNum = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardNum[i]);
			
			//该关卡中单个挑战目标的状态
			int targetChallengeState = GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i];
			
			challengeItemInfo.SetValue(targetNum, targetChallengeState, challengeContent, awardSpriteType, awardNum);
		}

        //用完即释放
        challengeItemInfo = null;
		// The recommendation layout is used only when the first tuijian value is 0 or more and the
		// tuijian_2 switch is 1. CloseLevelInfoPanel repeats this test to choose which panel to
		// shrink, so both tests must stay the same.
		if(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tuijian[0] > -1 && MarketingController.Instance.isOn[(int)MarketingController.ONOFF.tuijian_2] == 1)
		{
			Debug.Log("打开推荐,设置位置");
			leveInfoPan[0].SetActive (false);
			leveInfoPan[1].SetActive (true);
			// A zero-length scale to zero, then a 0.5 s OutBounce back to one, makes the panel pop
			// in.
			leveInfoPan[1].GetComponent<RectTransform> ().DOScale (Vector3.zero, 0);
			leveInfoPan[1].GetComponent<RectTransform> ().DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBounce);
			TuiJieController.Instance.Init (true);
		}
		else
		{
			Debug.Log("关闭推荐位置设置");
			//进入游戏
			enterGameBtn.transform.rectTransform ().anchoredPosition = new Vector2 (6,80);
			enterGameBtn.transform.rectTransform ().sizeDelta = new Vector2 (160,69);
			//非推荐
			lvInfoPanel.transform.rectTransform ().anchoredPosition = new Vector2 (0,-53);
			lvInfoPanel.transform.rectTransform ().sizeDelta = new Vector2 (296,334);
			lvback.rectTransform.anchoredPosition = new Vector2 (0,-15);
			lvback.rectTransform.sizeDelta = new Vector2 (364,316);
			infoBack.transform.rectTransform ().anchoredPosition = new Vector2 (12,24);
			infoBack.transform.rectTransform ().sizeDelta = new Vector2 (326,203);
			TuiJieController.Instance.TuijianPanel.SetActive(false);
			TuiJieController.Instance.Init (false);
			leveInfoPan[0].SetActive (true);
			leveInfoPan[1].SetActive (false);
			
			leveInfoPan[0].GetComponent<RectTransform> ().DOScale (Vector3.zero, 0);
			leveInfoPan[0].GetComponent<RectTransform> ().DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBounce);
		
		}


	}

    /// <summary>
    /// 进入选择的关卡处理
    /// </summary>
    public void EnterLevel()
    {
        // Clears the duel flag so this entry counts as a normal level; closePipei sets it back to
        // true for a duel.
        UIActivity.isPlayLeiTaiSai = false;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);

        needPower = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].needPower;

        // Entry is allowed when power exactly equals the cost: 5 power with a cost of 5 leaves 0.
        if (GameBean.player_power - needPower >= 0)
        {
        	//第6，12关特殊处理
        	if(GameBean.guanIndex == 5 || GameBean.guanIndex == 11){
				MarketingController.Instance.OpenLevelInfo();
				m_levelInfoPanel.SetActive(false);
        	}else{
				EntryLevelTrue();
        	}
        }
        else
        {
			Shop.Instance.OpenPowerShop();
        	BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("体力不足！");
		}
        // Saved on every call, including when entry was refused.
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
    }

    /// <summary>
    /// 有工具的处理
    /// </summary>
    public void EntryLevelTrue()
    {
    	
		// Takes the power cost saved by EnterLevel; the coin duel, staked in gold, sets it to 0.
		GameBean.player_power -= needPower;
        GameBean.setUsePowerTimer();
		// The lobby's reference to this controller is cleared before its process ends.
		m_lobbyUIController.m_selectLevelControllerMemory = null;
		m_lobbyUIController.m_lobbyProcessMemory.EndProcess();
       
    }

    /// <summary>
    /// 关闭关卡详情界面
    /// </summary>
    public void CloseLevelInfoPanel()
    {
    	menuMapController.isFirstInGame = 0;
        ProcessController.curUiState = ProcessController.UiState.LevelMap;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);

			// Uses the same test as OpenLevelInfoPanel so the panel that was shown is the one
			// animated closed.
			if(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tuijian[0] > -1 && MarketingController.Instance.isOn[(int)MarketingController.ONOFF.tuijian_2] == 1)
			{

				// Shrinks over 0.3 s with InBack; only when the tween completes does
				// CloseLevelInfoPanel1 hide the whole detail panel.
				leveInfoPan[1].GetComponent<RectTransform> ().DOScale (Vector3.zero, 0.3f).SetEase (Ease.InBack).OnComplete (CloseLevelInfoPanel1);
			}
			else
			{
				leveInfoPan[0].GetComponent<RectTransform> ().DOScale (Vector3.zero, 0.3f).SetEase (Ease.InBack).OnComplete (CloseLevelInfoPanel1);
			}





        // The resource bar and the open flag are reset at once, before the closing tween ends.
        m_resPlane.transform.SetParent(m_selectLevelUIRoot.transform);
        isOpenLevelInfoPanel = false;
    }

    void CloseLevelInfoPanel1() {
        m_levelInfoPanel.SetActive(false);
    }


    /// <summary>
    /// 关闭关卡相关的UI
    /// </summary>
    public void closeLevelUI()
    {
		// Closes the detail panel with no animation, hides the select-level root and re-enables
		// the menu UI and menu map.
		m_levelInfoPanel.SetActive (false);
		    	
        m_resPlane.transform.SetParent(m_selectLevelUIRoot.transform);
        OpenSelectLevelUI(false);
        m_lobbyUIControllerMemory.menuUI.SetActive(true);
        m_lobbyUIController.m_lobbyProcessMemory.m_menuMapControllerMemory.gameObject.SetActive(true);
			
    }
	
	/// <summary>
	/// dir -1 goes one chapter back and 1 one forward; any other value moves nothing but still
	/// plays the click and refreshes names and stars.
	/// </summary>
	public void selectMap(int dir)
	{
		if(isMoveDone == true)
		{
			return;				
		}
		if(ProcessController.curUiState != ProcessController.UiState.LevelMap)
		{
			return;
		}
		
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		if(dir == -1)
		{
			if(tempZhangIndex > 0)
			{
				tempZhangIndex += dir;
				moveCam();
			}
		}
		else if(dir == 1)
		{
			// Forward moves stop at chapter index 3: from 3, 3+1 >= 4 shows the "not yet open"
			// prompt instead of moving, however many viewpoints exist.
			if(tempZhangIndex+dir >= 4)
			{
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("关卡暂未开启，敬请期待！");
			}else if(tempZhangIndex < camLookAtMapList.Length-1)
			{
				tempZhangIndex += dir;
				moveCam();
			}
		}
		
		// Runs even when nothing moved, for example at chapter 0 with dir -1.
		setZhangName();
		m_lobbyUIControllerMemory.m_dataBeanSelectUI.setLevelStarNum(tempZhangIndex);
	}
	
	public void setZhangName()
	{
		// Child order under guanPoint and guanName must follow chapter order, since the chapter
		// index picks the Toggle.
		guanPoint.GetChild(tempZhangIndex).GetComponent<Toggle>().isOn = true;
		guanName.GetChild(tempZhangIndex).GetComponent<Toggle>().isOn = true;
	}
	
	public void FingerMoveBegin()
	{
		downFingerPoint =Input.mousePosition;
	}
	
	
	public void FingerMoveEnd()
	{
		upFingerPoint = Input.mousePosition;
		// Threshold is 5 pixels: a drag from x 300 to x 290 (difference 10) goes one chapter
		// forward, a drag the other way goes back, and 5 or less does nothing.
		if(downFingerPoint.x - upFingerPoint.x > 5)
		{
			selectMap(1);
		}
		
		if(downFingerPoint.x - upFingerPoint.x < -5)
		{
			selectMap(-1);
		}
	}
	
	
	public void Update()
	{
		
		// Each frame the background sits 5700 units along local forward; the rotation set last,
		// local Euler(-90,0,0), is the one that holds.
		backgroud.localPosition = Vector3.forward*5700;
		backgroud.LookAt(camera);
		backgroud.localRotation = Quaternion.Euler(-90, 0, 0);
		

	}
	
	void moveCam()
	{
		// Camera and backgrounds tween together over 1 second: the chosen chapter's background
		// goes to opaque white, the rest to alpha 0. Only the rotate tween's completion calls
		// moveDone, which unlocks selectMap.
		isMoveDone = true;
		Transform directTrans = camLookAtMapList[tempZhangIndex];
		camera.DOLocalMove(directTrans.localPosition, 1, false);
		camera.DOLocalRotate(directTrans.localRotation.eulerAngles, 1).OnComplete(moveDone);
		for (int i = 0; i < backgrouds.Length; i++)
		{
			if(tempZhangIndex == i)
			{
				backgrouds[i].material.DOColor(Color.white, 1);
			}
			else
			{
				backgrouds[i].material.DOColor(Color.white*colorTemp, 1);
			}
		}
        m_lobbyUIController.m_dataBeanSelectUI.setChestsProcess();
        m_lobbyUIController.CollectUIControllerMemory.InitFunc();
		
	}
	
	void moveDone()
	{
		isMoveDone = false;
		// Map data is refreshed only after the camera has arrived.
		DataBeanSelectUI.s_dataBeanSelectUI.setMapData();
	}

    public void openSelectLevel(float moveTime)
    {
        // Starts the camera at the viewpoint's first child and tweens it to the viewpoint over
        // moveTime; closeSelectLevel moves it back toward that child.
        Transform directTrans = camLookAtMapList[tempZhangIndex];
        camera.position = directTrans.GetChild(0).position;
        camera.DOLocalMove(directTrans.localPosition, moveTime, false);
        camera.DOLocalRotate(directTrans.localRotation.eulerAngles, moveTime);
    }
    public void openSelectLevel()
    {
        
        // Uses GameBean.zhangIndex, not tempZhangIndex, so it opens on the chapter of the last
        // picked level.
        Transform directTrans = camLookAtMapList[GameBean.zhangIndex];
        camera.localPosition = directTrans.localPosition;
        camera.localRotation = directTrans.localRotation;
        OpenSelectLevelUI(true);
    }

    public void closeSelectLevel(float moveTime)
    {
        Transform directTrans = camLookAtMapList[tempZhangIndex];
        // Moves in world space toward the first child, while the opening tween works in local
        // space.
        camera.DOMove(directTrans.GetChild(0).position, moveTime, false);
    }

	public void OpenPower()
	{
		Shop.Instance.OpenPowerShop();
	}
	public void OpenGold()
	{
		MarketingController.Instance.OpenGoldShop();
	}
	public void OpenDiamond()
	{
		MarketingController.Instance.OpenDiamondShop();
	}

	public void CLoseSelectLevelForLobby()
	{
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		LobbyUIController.s_lobbyUIController.closeSelectLevel();
	}
#region 新商店打开方式
	public void OpenPropPanel(){
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		MarketingController.Instance.ShowBuy (MarketingController.MarketId.prop);
		// Clicks on 3D objects are turned off while the prop shop is open.
		GuideController.Instance.isCanClick3DObj=false;
	}
	public void OpenBear3Panel()
	{
		MarketingController.Instance.OpenBearPanel(1);
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		GuideController.Instance.isCanClick3DObj=false;
	}
#endregion

    // === 宠物解锁剧情部分

    /// <summary>
    /// 判断是否当前通关解锁宠物
    /// </summary>
    /// <returns></returns>
    public bool IsPlayUnlockPetSpine()
    {
		
		// With no pending pet it returns false and shows nothing. Otherwise it shows the panel,
		// starts the clip, sets that pet's level to 0 and clears petIndex, so each unlock plays
		// once.
		if(petIndex == -1)
		{
			return false;
		}

		UnlockPetPanel.SetActive(false);

		unlockPetId = petIndex;

		if(unlockPetId == -1)
		{
			return false;
		}
		UnlockPetPanel.SetActive(true);
		PlayUnlockPetSpine();
		GameBean.player_petLv[unlockPetId] = 0;
		petIndex = -1;
        return true;
    }


    /// <summary>
    /// 开始播放解锁宠物的Spine剧情
    /// </summary>
    private void PlayUnlockPetSpine()
    {
        Debug.Log("播放宠物解锁特效"); 
        isCanClosePet = false;
        // Ids 1 to 3 select the intro clips pet2_0 to pet4_0; id 0 keeps the skeleton's current
        // animation.
        switch (unlockPetId)
        {
            case 0:
                break;
            case 1:
                UnlockSkeleto.AnimationName = "pet2_0";
                break;
            case 2:
                UnlockSkeleto.AnimationName = "pet3_0";
                break;
            case 3:
                UnlockSkeleto.AnimationName = "pet4_0";
                break;
        }
        UnlockSkeleto.loop = false;
        UnlockSkeleto.Reset();
        // After 0.8 s Playing swaps to the looping clip, and after 2 s the panel may close. Both
        // timers call methods by name, so renaming them stops the timers.
        Invoke("Playing", 0.8f);
        Invoke("isCanClosePetSkel", 2f);
    }

    void Playing()
    {
        // Same id-to-pet mapping as the intro, now with the _1 clips set to loop.
        switch (unlockPetId)
        {
            case 0:
            break;
            case 1:
            	UnlockSkeleto.AnimationName = "pet2_1";
            break;
            case 2:
            	UnlockSkeleto.AnimationName = "pet3_1";
            break;
            case 3:
            	UnlockSkeleto.AnimationName = "pet4_1";
            break;
        }
        UnlockSkeleto.loop = true;
        UnlockSkeleto.Reset();
    }

    void isCanClosePetSkel()
    {
        isCanClosePet = true;
    }

    /// <summary>
    /// 关闭解锁界面
    /// </summary>
    public void CloseUnlockPet()
    {
        // Taps before the 2-second delay do nothing.
        if(isCanClosePet == false)
        {
            return;
        }
		UnlockSkeleto.gameObject.SetActive(false);
        UnlockPetPanel.SetActive(false);
		LobbyUIController.s_lobbyUIController.OpenBackSelectLevelTuijie();
    }

    int getPetId()
    {
        return petIndex;
    }

    // === 宠物解锁剧情部分
    ///------------正牌赛--------
    public void openZhengbasai()
    {
		// Marks the old ranking mode before opening the ranking view and requesting the player's
		// and world rankings.
		MySeverData.isPlay_NewZBS = false;
		UIActivity.Instance.openPaihang ();
		MySeverData.Instance().http_getMyTop();
		MySeverData.Instance().http_getWorldTop();
    }
	///------------新正牌赛--------
	public void openNewZhengbasai()
	{
		MySeverData.isPlay_NewZBS = true;
		// New ranking mode needs the monthly pack: without it (payYuekalibao not 1) the pack panel
		// opens; with it but baoyueLingqu 0 the reward panel opens; only otherwise are rankings
		// opened and requested.
		if(GameBean.payYuekalibao==1){
			if(GameBean.baoyueLingqu==0) {
				Shop.Instance.openBaoyuejiangliPanel();
			}else{
				UIActivity.Instance.openPaihang();
				MySeverData.Instance().http_getMyTop_NewZBS();
				MySeverData.Instance().http_getWorldTop_NewZBS();
			}		
		}else{
			openYueLibao();
		}
	}

    ///------------Q币专区--------
    public void openQQ()
    {
        MySeverData.Instance().http_getQB();
    }
    public void openYueLibao()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        Shop.Instance.openYuekaPlane();
    }

    public void openWobiLibao(){
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		// Unlike the other shop openers here, this one turns clicks on 3D objects on.
		GuideController.Instance.isCanClick3DObj = true;
		Shop.Instance.openWobiPlane();
	}
		
		///---------------***金币擂台***---------------------
		public void openJinbileitai(){
				jinbileitaiPanel.SetActive(true);
			
		}
		public void closeJinbileitai(){
			jinbileitaiPanel.SetActive(false);
		}
		public void nextJinbileitai(){
			
			// Starts a server ping, then needs at least 200 gold to start matching, or opens the
			// gold shop. The gold itself is taken later, in nextPipei.
			StartCoroutine(HttpTools.PingServers());
			if(GameBean.player_gold>=200){
				openPipei();
			}else{
				OpenGold();
			}
		}
		void openPipei(){
			jinbileitaiPanelXiong.SetActive(false);
			pipeiPanel.SetActive(true);
			// GameBean.player_selectPlayerID indexes xiongIcon, so it must be inside that array.
			// The bar fills to 0.5 over 3 seconds, and only then does pipeichenggong check the
			// ping.
			hero1.sprite = xiongIcon[GameBean.player_selectPlayerID];
			hero1.SetNativeSize ();
			wenhao.gameObject.SetActive(true);
			hero2.gameObject.SetActive(false);
			pipeijindu.fillAmount = 0;
			pipeijindu.DOFillAmount(0.5f, 3).OnComplete(pipeichenggong);
		}
		//匹配成功
		void pipeichenggong(){
			// On a good ping the opponent id is 0 to 4 (Next's upper bound is excluded) and its
			// level 0 to 9, both stored in GameData; the same id picks the icon, so xiongIcon
			// needs at least 5 sprites.
			if(HttpTools.isPing()){
				wenhao.gameObject.SetActive(false);
				hero2.gameObject.SetActive(true);
				int aiId = rand.Next(0, 5);
				GameData.LTS_AI_ID =aiId;
				GameData.LTS_AI_Lv = rand.Next(10);
				hero2.sprite = xiongIcon[aiId];
				hero2.SetNativeSize ();
				Invoke("closePipei",1);
			}else{
				// A failed ping returns to the duel panel, and no gold is taken.
				pipeiPanel.SetActive(false);
				jinbileitaiPanelXiong.SetActive(true);
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("匹配失败！");
			}
			
		}
		//关闭匹配
		void closePipei(){
			// After 1 s the panels close, 200 gold is taken and saved, the duel flag is set, and
			// the level at the current GameBean indices is entered at zero power cost.
			pipeiPanel.SetActive(false);
			jinbileitaiPanelXiong.SetActive(true);
			closeJinbileitai();
			
			nextPipei();
			UIActivity.isPlayLeiTaiSai = true;
			AudioController.Instance.PlayUiClickSound (AudioController.Instance.m_ui_clickClip);
			needPower = 0;
			EntryLevelTrue();
		}
		//不会取消，继续比赛
		public void nextPipei(){
			// Takes the 200-gold stake and saves at once; the balance was checked in
			// nextJinbileitai before matching began.
			GameBean.player_gold-=200;
			BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
		}
}
