/*
 * Drives the pop-up panels of this screen: the DuihuanObj code panel, the mail list and mail
 * detail, help, about and KefuPanel. Each panel opens by scaling from zero with a bounce and
 * closes by shrinking, then deactivating in a tween callback. The shared BG image is shown with
 * each panel and hidden when it closes. Codes and the mail list are fetched with blocking FHttp
 * calls and parsed with MiniJSON. Mail lands in GameBean.player_emailList, from which RefreshEmail
 * rebuilds pooled list items. Closing a mail detail schedules RefreshEmail again, and isEmaliOpen
 * tells it to skip the opening animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using System;
using DG.Tweening;

public class About : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started; if several instances
    /// start, the last one wins.
    /// </summary>
    public static About s_about;

    public Image BG;
    public Image DuihuanObj;
    public Image EmailListObj;
    public Image EmailShowObj;
    public GameObject EmailItemPrefab;
    public GameObject EmailItemParent;
    public Image HelpPanel;
    public Image AboutPanel;
    public Image KefuPanel;

    /// <summary>
    /// Its text is sent to FHttp.getCDKey by Duihuan and also checked there for emptiness and
    /// length.
    /// </summary>
    public InputField huihuanCode;
    private EmailListItem emailItem;
    /// <summary>
    /// Components of the pooled list items currently shown. RefreshEmail and CloseEmailListPanel1
    /// despawn and empty it.
    /// </summary>
    public List<EmailListItem> emailItemList;
    /// <summary>
    /// Set once a list has been processed and cleared by CloseEmailListPanel1. While it is true,
    /// OpenEmailListPanel skips the server request.
    /// </summary>
    private bool emailPanelIsOpen;
    /// <summary>
    /// Index 0 is applied to every item, then index 1 to items whose id is in GameBean.alreadyRead,
    /// so both arrays need at least two entries.
    /// </summary>
    public Sprite[] emailState;
    public Sprite[] emailBack;

    /// <summary>
    /// True only between CloseEmailDescription1 and the next RefreshEmail, which then snaps the
    /// list to full scale instead of bouncing it in again.
    /// </summary>
    private bool isEmaliOpen = false;
    public Text t_infor;
    public GameObject b_moreGame;

    public About()
    {

    }

    /// <summary>
    /// Hides every panel so the screen starts with none open. It also creates the empty item list
    /// used by RefreshEmail and fills the placeholders in the info text.
    /// </summary>
    void Start()
    {
        s_about = this;
        BG.gameObject.SetActive(false);
        DuihuanObj.gameObject.SetActive(false);
        EmailListObj.gameObject.SetActive(false);
        EmailShowObj.gameObject.SetActive(false);
        HelpPanel.gameObject.SetActive(false);
        AboutPanel.gameObject.SetActive(false);
        KefuPanel.gameObject.SetActive(false);
        emailItemList = new List<EmailListItem>();

        if (SDKControl.isMoreGame)
        {
           b_moreGame.SetActive(true);
        }
        else
        {
          b_moreGame.SetActive(false);
        }

        // The "xx" and "zz" placeholders in the designer-set text become the SDK version and game
        // name, e.g. "ver xx" with ver "1.2" becomes "ver 1.2".
        t_infor.text = t_infor.text.Replace("xx",SDKControl.ver);
        t_infor.text = t_infor.text.Replace("zz",SDKControl.gameName);
        // With the more-game flag set, the font is shrunk to 14 and an extra studio and disclaimer
        // paragraph is appended, so the longer text still fits.
        if (SDKControl.isMoreGame)
        {
          t_infor.fontSize = 14;
          t_infor.lineSpacing = 1;
          t_infor.text += "\r公司名称：示例工作室\r 免责声明：本游戏的版权归游戏开发者所有，游戏中的文字、图片等内容均为游戏版权所有者个人的态度和立场。炫彩公司（中国电信）不对此承担任何法律责任。";
        }
        
    }

    public void OpenSettingSoundPanel()
    {
        BearMainController.s_bearMainController.AudioControllerMemory.OpenSettingPanel();
    }

    /// <summary>
    /// Scale is reset to zero before the 0.5 s OutBounce tween, so the panel always grows from
    /// nothing, even if it was left at another scale.
    /// </summary>
    public void OpenDuihuan()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        BG.gameObject.SetActive(true);
        DuihuanObj.gameObject.SetActive(true);
        DuihuanObj.rectTransform.localScale = Vector3.zero;
        DuihuanObj.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    /// <summary>
    /// Deactivation is deferred to CloseDuihuan1 through OnComplete, so the panel and BG stay
    /// visible while the 0.3 s InBack shrink plays.
    /// </summary>
    public void CloseDuihuan()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        DuihuanObj.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseDuihuan1);
    }


    private void CloseDuihuan1()
    {
        BG.gameObject.SetActive(false);
        DuihuanObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty code is rejected locally. Otherwise the server reply's "code" decides the outcome:
    /// 1 means failure. Any other code shows the reward from "object", unless the entered text is
    /// over 20 characters, in which case a limit prompt is shown instead. Any exception in the
    /// request or parsing, including a missing key, shows the network-failure prompt.
    /// </summary>
    public void Duihuan()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (huihuanCode.text.Length <= 0)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("兑换码不能为空！");
            return;
        }
        try
        {
           

          // A synchronous request, so the frame waits until the server answers or the call throws.
          string str= FHttp.getCDKey(GameSystemController.Instance.gameUid,huihuanCode.text,SDKControl.uid);

           Debug.Log(str);
        
           IDictionary data = (IDictionary)MiniJSON.Json.Deserialize(str);
           int code = int.Parse(data["code"].ToString());
           if (code == 1)
           {
               BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("兑换失败！");
           }
           else
           {
               if (huihuanCode.text.Length > 20 )
               {
                   BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("兑换码超出限制！");
               }
               else
               {
                   string buffer = data["object"].ToString();
                   GameDataController.s_gameDataController.showReward(buffer);
               }

           }
        }
        catch (Exception)
        {
           
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("联网失败，请检查网络！");
        }
        
    }
    /// <summary>
    /// Fetches the list only when emailPanelIsOpen is false. The reply is parsed as a list of
    /// dictionaries, each read for type, id, context, fromName, createDate and title.
    /// player_emailList is cleared before it is refilled, so reopening never duplicates entries. On
    /// success RefreshEmail builds the visible items.
    /// </summary>
    public void OpenEmailListPanel() 
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        try
        {
            string str = string.Empty;
            if (!emailPanelIsOpen)
            {
                 str = GetEmailLsit();
            }
                 Debug.Log("服务器取回来的邮件列表" + str);
                IList data = (IList)MiniJSON.Json.Deserialize(str);
                if (data.Contains("error"))
                {
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("获取邮件失败，请检查网络！");
                }
                else
                {
                    GameBean.player_emailList.Clear();
                    for (int i = 0; i < data.Count; i++)
                    {
                        IDictionary dicEach = (IDictionary)data[i];
                        Email email = new Email();
                        email.Type = int.Parse(dicEach["type"].ToString());

                        if (email.Type == 1)
                        {
                            // Only type 1 carries an accessory string of "type,num" pairs joined
                            // by ';'. For example "3,100;5,2" gives two Fujie: ID 0 with type 3
                            // and count 100, and ID 1 with type 5 and count 2.
                            string[] fujies = dicEach["accessory"].ToString().Split(';');
                            for (int j = 0; j < fujies.Length; j++)
                            {
                                Fujie fujie = new Fujie();
                                string[] typeAndNum = fujies[j].Split(',');
                                // The Fujie ID is its position within the accessory string, not a
                                // server id.
                                fujie.ID = j;
                                fujie.Type = int.Parse(typeAndNum[0]);
                                fujie.Num = int.Parse(typeAndNum[1]);
                                email.FujieList.Add(fujie);
                            }


                        }
                        email.ID = int.Parse(dicEach["id"].ToString());
                        email.Description = dicEach["context"].ToString();
                        email.Sender = dicEach["fromName"].ToString();
                        email.SendTime = dicEach["createDate"].ToString();
                        email.Title = dicEach["title"].ToString();
                        GameBean.player_emailList.Add(email);
                    }
                    RefreshEmail();
                }
                // The flag is set inside the try, so if parsing throws it stays false and the next
                // open requests the list again.
                emailPanelIsOpen = true;
            
        }
        catch (Exception e)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("网络连接失败，请检查联网状态！");
            Debug.Log("{\"error\":\"connectToServer\",\"error_description\":\"" + e.Message + "\"}");
        }
    }

    /// <summary>
    /// Shows BG and the list, then rebuilds items from scratch: every pooled item is despawned and
    /// one item is spawned per entry of player_emailList. All items get the index-0 sprites and
    /// colours first. Those whose ids appear in GameBean.alreadyRead are then restyled with index
    /// 1.
    /// </summary>
    private void RefreshEmail()
    {
        BG.gameObject.SetActive(true);
        EmailListObj.gameObject.SetActive(true);
        if (!isEmaliOpen)
        {
            EmailListObj.rectTransform.localScale = Vector3.zero;
            EmailListObj.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }
        else
        {
            // A zero-duration tween snaps the scale to one, for the refresh after a detail closes.
            EmailListObj.rectTransform.DOScale(Vector3.one, 0f);
        }
        isEmaliOpen = false;
        // Items go back to the pool before the list is cleared, so repeated refreshes reuse
        // objects instead of piling them up.
        for (int i = 0; i < emailItemList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(emailItemList[i].gameObject);
            emailItemList[i] = null;
        }
        emailItemList.Clear();
        // Styling reaches each item through EmailItemParent.GetChild(i), so the i-th child must be
        // the item just added. Children 0 to 3 of each item must be an Image and three Texts.
        for (int i = 0; i < GameBean.player_emailList.Count; i++)
        {
            Debug.Log("初始化邮件列表");
            GameObject newObject = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("emailItem");
            emailItemList.Add(newObject.GetComponent<EmailListItem>());
            newObject.SetActive(true);
            // Assigning transform.parent keeps the world transform, so local scale and position
            // are reset afterwards to lay the item out in the parent.
            newObject.transform.parent  = EmailItemParent.transform;
            newObject.transform.localScale = Vector3.one;
            newObject.transform.localPosition = Vector3.zero;
            emailItem = newObject.GetComponent<EmailListItem>();
            emailItem.m_email = GameBean.player_emailList[i];
            Debug.Log("isRead" + emailItem.m_email.isRead);
                EmailItemParent.transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = emailState[0];
                EmailItemParent.transform.GetChild(i).GetComponent<Image>().sprite = emailBack[0];

                Color textColor = new Color(0.48235294f, 0.14117648f, 0.08235294f);
                Color timeColor = new Color(0.77254903f, 0.30980393f, 0.21176471f);
                EmailItemParent.transform.GetChild(i).GetChild(1).GetComponent<Text>().color = textColor;
                EmailItemParent.transform.GetChild(i).GetChild(2).GetComponent<Text>().color = textColor;
                EmailItemParent.transform.GetChild(i).GetChild(3).GetComponent<Text>().color = timeColor;
            emailItem.Init();
            newObject = null;
        }
        // Ids not found in the current list return -1 and are skipped.
        for (int i = 0; i < GameBean.alreadyRead.Count; i++)
        {
            int index = getEmailItemIndexByEmailId(GameBean.alreadyRead[i]);
            if (index >= 0)
            {
                EmailItemParent.transform.GetChild(index).GetChild(0).GetComponent<Image>().sprite = emailState[1];
                EmailItemParent.transform.GetChild(index).GetComponent<Image>().sprite = emailBack[1];

                Color textColor = new Color(0.60784316f, 0.48235294f, 0.25882354f);
                Color timeColor = new Color(0.61960787f, 0.46666667f, 0.2f);
                EmailItemParent.transform.GetChild(index).GetChild(1).GetComponent<Text>().color = textColor;
                EmailItemParent.transform.GetChild(index).GetChild(2).GetComponent<Text>().color = textColor;
                EmailItemParent.transform.GetChild(index).GetChild(3).GetComponent<Text>().color = timeColor;
            }
        }
    }

    /// <summary>
    /// Linear search that returns the list position of the first email whose ID matches, or -1 if
    /// none does.
    /// </summary>
    private int getEmailItemIndexByEmailId(int id)
    {
        for (int i = 0;i<GameBean.player_emailList.Count ;i++)
        {
            Email email = GameBean.player_emailList[i];
            if (id == email.ID)
            {
                Debug.Log(string.Format("根据邮件id获取到的index 为:{0}",i));
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// Loads the comma-separated ids stored under "alreadyEmail" into
    /// GameBean.alreadyRewardEmailList and sends them as JSON with the request. For example, "4,7"
    /// becomes the list [4, 7]. Any exception, including an id that int.Parse rejects, is caught
    /// and returned as an error JSON string instead of being thrown.
    /// </summary>
    public string GetEmailLsit()
    {
        string mailListStr = string.Empty;
        try
        {
            GameBean.alreadyRewardEmailList.Clear();
            if (PlayerPrefs.HasKey("alreadyEmail"))
            {
                string[] emailIds = PlayerPrefs.GetString("alreadyEmail").Split(',');
                for (int i = 0; i < emailIds.Length; i++)
                {
                    GameBean.alreadyRewardEmailList.Add(int.Parse(emailIds[i]));
                }
            }

            string alreadyJson = GameBean.s_gameBean.alreadyRewardEmailListToJson();
            Debug.Log(alreadyJson);
            // The base URL is set just before the request is made.
            Contant.setURL(Contant.serverUrl);
            mailListStr = FHttp.mailList(GameSystemController.Instance.gameUid,SDKControl.uid,alreadyJson);
                   
        }
        catch (Exception e)
        {
            return "{\"error\":\"connectToServer\",\"error_description\":\"" + e.Message + "\"}";
        }
        return mailListStr;
    }

    public void CloseEmailListPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        EmailListObj.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseEmailListPanel1);
    }

    /// <summary>
    /// Despawns the pooled items and resets emailPanelIsOpen, so the next open fetches a fresh
    /// list.
    /// </summary>
    private void CloseEmailListPanel1()
    {
        for (int i = 0; i < emailItemList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(emailItemList[i].gameObject);
            emailItemList[i] = null;
        }
        emailItemList.Clear();
        BG.gameObject.SetActive(false);
        EmailListObj.gameObject.SetActive(false);
        emailPanelIsOpen = false;
    }

    /// <summary>
    /// id is used as a position in player_emailList, not as Email.ID. The zero-duration DOScale
    /// snaps the panel to zero before the bounce starts.
    /// </summary>
    public void OpenEmailDescription(int id) 
    {

          Debug.Log("向服务器请求邮件内容");

        Debug.Log("请求成功，显示");
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        EmailShowObj.gameObject.SetActive(true);
        EmailShowObj.rectTransform.DOScale(Vector3.zero, 0f);
        EmailShowObj.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);

        EmailShowPanel emailShow = EmailShowObj.GetComponent<EmailShowPanel>();
        emailShow.m_email = GameBean.player_emailList[id];
        emailShow.Init();
    }

    public void CloseEmailDescription()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        EmailShowObj.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseEmailDescription1);
    }

    /// <summary>
    /// Sets isEmaliOpen so the list refresh skips the bounce. Invoke finds RefreshEmail by name, so
    /// renaming that method breaks this call. The 0.2 s delay runs the refresh after the detail
    /// panel is gone.
    /// </summary>
    private void CloseEmailDescription1()
    {
        EmailShowObj.gameObject.SetActive(false);
        isEmaliOpen = true;
        Invoke("RefreshEmail", 0.2f);
    }

    /// <summary>
    /// Uses the same open and close pattern as the DuihuanObj panel, including deactivation
    /// deferred to a tween callback.
    /// </summary>
    public void OpenHelpPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        BG.gameObject.SetActive(true);
        HelpPanel.gameObject.SetActive(true);
        HelpPanel.rectTransform.localScale = Vector3.zero;
        HelpPanel.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    public void CloseHelpPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        HelpPanel.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseHelpPanel1);
    }

    private void CloseHelpPanel1()
    {
        BG.gameObject.SetActive(false);
        HelpPanel.gameObject.SetActive(false);
    }

    public void OpenAboutPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        BG.gameObject.SetActive(true);
        AboutPanel.gameObject.SetActive(true);
        AboutPanel.rectTransform.localScale = Vector3.zero;
        AboutPanel.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    public void CloseAboutPanel()
    {
         AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        AboutPanel.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseAboutPanel1);
    }

    private void CloseAboutPanel1()
    {

        BG.gameObject.SetActive(false);
        AboutPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// On the first call, creates the CG controller from Resources, parents it under this transform
    /// and stores it on BearMainController so later calls reuse it. Every call ends with
    /// PlayCG(Begin).
    /// </summary>
    public void LookCG()
    {
        if (BearMainController.s_bearMainController.m_cgController == null)
        {
            BearMainController.s_bearMainController.m_CGPanel = (GameObject)Instantiate(Resources.Load("Prefabs/CG/CGController", typeof(GameObject)));
            BearMainController.s_bearMainController.m_CGPanel.transform.parent = transform;
            BearMainController.s_bearMainController.m_cgController = BearMainController.s_bearMainController.m_CGPanel.GetComponent<CGController>();
            BearMainController.s_bearMainController.m_cgController.Initlization(BearMainController.s_bearMainController);
            BearMainController.s_bearMainController.m_cgController.PlayCG(CGController.CGName.Begin);
            BearMainController.s_bearMainController.m_cgController.m_clickAnywhere.gameObject.SetActive(true);
        }
        BearMainController.s_bearMainController.m_cgController.PlayCG(CGController.CGName.Begin);
    }

    /// <summary>
    /// Same pattern as the other panels, but this pair plays no click sound.
    /// </summary>
    public void openKefu()
    {
       BG.gameObject.SetActive(true);
       KefuPanel.gameObject.SetActive(true);
       KefuPanel.rectTransform.localScale = Vector3.zero;
       KefuPanel.rectTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    public void closeKefu()
    {
       KefuPanel.rectTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeKefu2);
    }

    private void closeKefu2()
    {
       BG.gameObject.SetActive(false);
       KefuPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing off Android. On Android it gets the current activity through UnityPlayer and
    /// calls its Java "moreGame" method on the UI thread via runOnUiThread.
    /// </summary>
    public void moreGame()
    { 
       if (Application.platform == RuntimePlatform.Android)
       {
         AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { 
            curActivity.Call("moreGame"); 
        })); 
       }
    }
}
