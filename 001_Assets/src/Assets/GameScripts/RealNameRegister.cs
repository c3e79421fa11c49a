/*
 * A real-name registration panel. In Awake it requests the reward list from the server and builds
 * one item view for each reward from the hidden template. Register checks the name and ID fields
 * locally and sends them. On success it marks the player registered, closes the panel and shows a
 * rewards popup with the onSuccess callback stored by ShowConfirmInfo. m_IsSubmit blocks repeat
 * submissions until the success or failure callback clears it. ID numbers are checked by length:
 * 18 characters get digit, region, birth-date and check-digit tests; 15 characters get digit,
 * region and date tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RealNameRegister : MonoBehaviour
{
    public CommonRewardPopupUI m_RewardPopup;
    public DropItemUI m_Item;
    public RectTransform m_Content;
    public Text m_PromptTxt;
    public Text m_NameTxt;
    public Text m_ID_Txt;
    public GameObject m_CloseBtn;
    private Delegates.VoidCallback m_OnSuccess;
    private Delegates.VoidCallback m_OnCancel;
    private GameMessages.HttpRequestRealNameAward awards;
    /// <summary>
    /// True from sending the request until either request callback runs.
    /// </summary>
    private bool m_IsSubmit;
    private void Awake()
    {
        // The template stays hidden; only its clones are activated.
        m_Item.gameObject.SetActive(false);
        GameHttpManager.Inst.Send(new GameMessages.HttpRequestRealNameInit(), (GameMessages.HttpRequestRealNameAward response) => {
            awards = response;
            foreach(var item in awards.awards)
            {
                var dropItemUIClone = Instantiate(m_Item);
                dropItemUIClone.gameObject.GetComponent<RectTransform>().SetParent(m_Content, false);
                dropItemUIClone.gameObject.SetActive(true);

                dropItemUIClone.SetInfo(item.itemID, item.itemCount);
            }
        },null);
    }

    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onCancel = null)
    {
        // Stored for later use: onSuccess goes to the rewards popup after registration, and
        // onCancel is run by Cancel.
        m_OnSuccess = onSuccess;
        m_OnCancel = onCancel;
        if(m_CloseBtn != null)
        {
            // The close button appears only when settings allow hiding the panel.
            m_CloseBtn.SetActive(LocalPlayerDatabase.Settings.isCanHideRealNamePanel);
        }
    }

    public void Register()
    {
        if (m_IsSubmit)
            return;
        // Input made only of whitespace counts as empty.
        if(m_NameTxt.text.Trim() == string.Empty || m_ID_Txt.text.Trim() == string.Empty)
        {
            UILobby.Current.ShowTips(Localization.RealNameRegisterNone);
            return;
        }
        if(!CheckIDCard(m_ID_Txt.text))
        {
            UILobby.Current.ShowTips(Localization.RealNameRegisterVerificationError);
            return;
        }
        m_IsSubmit = true;
        GameMessages.HttpRequestRealNameRegister request = new GameMessages.HttpRequestRealNameRegister();
        request.playerRealName = m_NameTxt.text.Trim();
        request.playerRealID = m_ID_Txt.text.Trim();
        // The first lambda runs the success path and the second only re-enables submission. The
        // reward list is the one received in Awake.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, null, ()=> {
            m_IsSubmit = false;
            UILobby.Current.ShowTips(Localization.RealNameRegisterSuccess);
            UILobby.Current.GoBack();
            LocalPlayerDatabase.PlayerInfo.isRealName = true;
            CommonRewardPopupUI ui = CommonRewardPopupUI.Show(m_RewardPopup, m_OnSuccess);
            foreach (var item in awards.awards)
            {
                DropItem d = LocalResources.DropItemTable.Get(item.itemID);
                ui.AddItem(d, item.itemCount);
            }
        }, ()=> {
            m_IsSubmit = false;
        });
    }

    public void Cancel()
    {
        UILobby.Current.GoBack();
        if (m_OnCancel != null)
            m_OnCancel.Invoke();
    }

    /// <summary>
    /// Shows the prompt text whenever the current ID text fails CheckIDCard.
    /// </summary>
    public void Verification()
    {
        if(CheckIDCard(m_ID_Txt.text))
        {
            m_PromptTxt.gameObject.SetActive(false);
        }
        else
        {
            m_PromptTxt.gameObject.SetActive(true);
        }
    }

    public static bool CheckIDCard(string Id)
    {
        // Any length other than 18 or 15 is rejected.
        if (Id.Length == 18)
        {
            bool check = CheckIDCard18(Id);
            return check;
        }
        else if (Id.Length == 15)
        {
            bool check = CheckIDCard15(Id);
            return check;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 18位身份证号码验证
    /// </summary>
    public static bool CheckIDCard18(string Id)
    {
        long n = 0;
        // The first 17 characters must parse as a number of at least 10^16, so the first digit
        // cannot be 0. The whole string, with x or X turned into 0, must also parse, so the last
        // character may be a digit or x.
        if (long.TryParse(Id.Remove(17), out n) == false
            || n < Math.Pow(10, 16)
            || long.TryParse(Id.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            return false;//数字验证
        }
        // Two-digit codes separated by 'x'. Because the tested prefix is already numeric, it can
        // only match a listed code and never span a separator.
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            return false;//省份验证
        }
        // The eight birth characters yyyyMMdd become yyyy-MM-dd. Inserting at 6 before 4 keeps the
        // earlier index valid; for example, 19900101 becomes 1990-01-01.
        string birth = Id.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;//生日验证
        }
        // Each of the first 17 digits is multiplied by its weight and summed. The sum mod 11 picks
        // the expected last character; a remainder of 2 expects 'x', which is compared in
        // lowercase.
        string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
        string[] Wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
        char[] Ai = Id.Remove(17).ToCharArray();
        int sum = 0;
        for (int i = 0; i < 17; i++)
        {
            sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
        }
        int y = -1;
        Math.DivRem(sum, 11, out y);
        if (arrVarifyCode[y] != Id.Substring(17, 1).ToLower())
        {
            return false;//校验码验证
        }
        return true;//符合GB11643-1999标准
    }
    /// <summary>
    /// 除法函数
    /// </summary>
    public static int DivRem(int a, int b, out int result)
    {
        result = a % b;
        return a / b;
    }

    /// <summary>
    /// 15位身份证验证
    /// </summary>
    public static bool CheckIDCard15(string Id)
    {
        long n = 0;
        // The whole 15-character string must be numeric and at least 10^14.
        if (long.TryParse(Id, out n) == false || n < Math.Pow(10, 14))
        {
            return false;//数字验证
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(Id.Remove(2)) == -1)
        {
            return false;//省份验证
        }
        // The six birth characters yyMMdd become yy-MM-dd; for example, 900101 becomes 90-01-01.
        // The century comes from DateTime's two-digit-year handling.
        string birth = Id.Substring(6, 6).Insert(4, "-").Insert(2, "-");
        DateTime time = new DateTime();
        if (DateTime.TryParse(birth, out time) == false)
        {
            return false;//生日验证
        }
        return true;//符合15位身份证标准
    }
}
