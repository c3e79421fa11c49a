/*
 * Runs a diamond shooting activity page. On enable it requests shoot info, which calls RefreshUI;
 * it also starts a one-second countdown and reward record polling through m_rewardPageUI. A shoot
 * click passes its checks and sends the request. The response is kept in m_ShootResponse, input is
 * blocked and polling pauses, and a crosshair tween lands on the awardLevel slot. ShootAnimEnd
 * then opens a reward popup. Closing the popup unblocks input, resumes polling and fetches shoot
 * info and assets again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DiamondShootActivityUI : MonoBehaviour {
    public Text m_Text_Total_Award;
    public Text m_Text_Time;
    public Text m_Text_Cost;
    public Text m_Text_Max_Award;
    public Text m_Text_Residue_Times;
    public Sprite[] m_White_Num;
    public Sprite[] m_Purple_Num;

    public Transform[] m_Pos;
    public Transform m_Pos_Center;
    public GameObject m_CrossHair;
    public GameObject m_BulletHole;
    
    public GameObject[] m_Award_Nums;

    public GameObject m_btn_shoot;
    public GameObject m_btn_shoot_end;

    public CommonRewardPopupUI m_Common_Reward;

    public GameObject m_BlockBtn;
    
    /// <summary>
    /// Latest shoot result, shared by PlayShootAnim and ShootAnimEnd; its awardLevel is 1-based
    /// into both m_Pos and awardArray.
    /// </summary>
    private GameMessages.HttpResponseDiamondShootAward m_ShootResponse;

    void OnEnable()
    {
        m_rewardPageUI.OnEnterUI(0);
        
        LocalPlayerDatabase.GetDiamondShootInfo(RefreshUI, null);
        LocalPlayerDatabase.TryRefreshDiamondShootRedPoint();

        // Invoked by name every second from the first frame, so renaming RefreshTimeUI stops the
        // countdown without a compile error; OnDisable cancels it by the same name.
        InvokeRepeating("RefreshTimeUI", 0f, 1f);

        m_rewardPageUI.StartRequestRewards();
        SetBlockBtn(false);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshTimeUI");
        
        m_rewardPageUI.OnExitUI();
    }

    void RefreshUI()
    {
        // Clears the crosshair, bullet hole and input block left by a shot, and shows exactly one
        // of the shoot and shoot-ended buttons depending on residue times.
        SetBlockBtn(false);
        m_CrossHair.SetActive(false);
        m_BulletHole.SetActive(false);

        m_btn_shoot.SetActive(LocalPlayerDatabase.MyDiamondShootInfo.residueTimes > 0 ? true : false);
        m_btn_shoot_end.SetActive(LocalPlayerDatabase.MyDiamondShootInfo.residueTimes <= 0 ? true : false);

        m_Text_Total_Award.text = LocalPlayerDatabase.MyDiamondShootInfo.totalAward.ToString();
        m_Text_Cost.text = LocalPlayerDatabase.MyDiamondShootInfo.oncePrice.ToString();
        int max_award = 0;
        for (int i = 0; i < LocalPlayerDatabase.MyDiamondShootInfo.awardArray.Length; i++)
        {
            if (LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i] > max_award)
            {
                max_award = LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i];
            }
        }

        m_Text_Max_Award.text = max_award.ToString();
        m_Text_Residue_Times.text = string.Format(Localization.ResidueShootTimes, LocalPlayerDatabase.MyDiamondShootInfo.residueTimes.ToString());
        
        // Each slot draws awardArray[i] with four digit sprites, purple on odd slots and white on
        // even, with leading zeros hidden: 250 gives digits 0,2,5,0 and displays 250. Values of
        // 10000 or more show only their low four digits.
        for (int i = 0; i < m_Award_Nums.Length; i++)
        {
            Image num_1000 = m_Award_Nums[i].transform.Find("1000").GetComponent<Image>();
            Image num_100 = m_Award_Nums[i].transform.Find("100").GetComponent<Image>();
            Image num_10 = m_Award_Nums[i].transform.Find("10").GetComponent<Image>();
            Image num_1 = m_Award_Nums[i].transform.Find("1").GetComponent<Image>();
            int n_1000 = (LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i] / 1000) % 10;
            int n_100 = (LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i] / 100) % 10;
            int n_10 = (LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i] / 10) % 10;
            int n_1 = LocalPlayerDatabase.MyDiamondShootInfo.awardArray[i] % 10;
            num_1000.sprite = i % 2 == 1 ? m_Purple_Num[n_1000] : m_White_Num[n_1000];
            num_100.sprite = i % 2 == 1 ? m_Purple_Num[n_100] : m_White_Num[n_100];
            num_10.sprite = i % 2 == 1 ? m_Purple_Num[n_10] : m_White_Num[n_10];
            num_1.sprite = i % 2 == 1 ? m_Purple_Num[n_1] : m_White_Num[n_1];
            num_1000.gameObject.SetActive(n_1000 <= 0 ? false : true);
            num_100.gameObject.SetActive(n_1000 > 0 || n_100 > 0);
            num_10.gameObject.SetActive(n_1000 > 0 || n_100 > 0 || n_10 > 0);
            num_1.gameObject.SetActive(true);
        }
    }

    void RefreshTimeUI()
    {
        if (LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.diamondShootTime != null && m_Text_Time != null)
        {
            // Seconds left until endDate, clamped at 0 so an ended activity shows zero instead of
            // a negative time.
            int time = Mathf.Max(LocalPlayerDatabase.Settings.diamondShootTime.endDate - UtcTimeStamp.Now, 0);
            string time_str = UITimeText.GetFormatTime(time);
            m_Text_Time.text = time_str;
        }
    }

    public RewardPageUI m_rewardPageUI;

    private void OnShootResponse(GameMessages.HttpResponseDiamondShootAward res)
    {
        if (res == null)
        {
            return;
        }

        // Polling stays paused and input stays blocked from here until OnRewardShowComplete.
        m_rewardPageUI.StopRequestRewards();
        SetBlockBtn(true);
        m_ShootResponse = res;
        PlayShootAnim();
    }

    void PlayShootAnim()
    {
        // Integer Random.Range excludes its maximum, so the start lies within -150..149 of the
        // center on each axis and the end within -70..69 by -20..19 of the hit slot.
        int RandomValue = Random.Range(-150, 150);
        int RandomValue2 = Random.Range(-150, 150);
        Vector3 _StartPos = m_Pos_Center.localPosition + new Vector3((float)RandomValue, (float)RandomValue2, 0);

        int RandomValue3 = Random.Range(-70, 70);
        int RandomValue4 = Random.Range(-20, 20);
        Vector3 _endPos = m_Pos[m_ShootResponse.awardLevel - 1].localPosition + new Vector3((float)RandomValue3, (float)RandomValue4, 0);

        m_CrossHair.transform.localPosition = _StartPos;
        m_CrossHair.SetActive(true);

        // The crosshair follows four random slot points and then the end point as a 3-second
        // Catmull-Rom curve. On arrival the bullet hole appears, the crosshair kicks 40 up and
        // settles back over 0.3 seconds, then hides, and ShootAnimEnd runs 0.7 seconds later.
        Vector3[] movePath = GetPath(5, _endPos);
        m_CrossHair.transform.DOLocalPath(movePath, 3f, PathType.CatmullRom, PathMode.Full3D, 10, null).OnComplete(delegate(){
            m_BulletHole.transform.localPosition = _endPos;
            m_BulletHole.SetActive(true);

            Tweener tween = m_CrossHair.transform.DOLocalMove(_endPos + Vector3.up * 40, 0.1f, false);
            tween.OnComplete(delegate()
            {
                Tweener tween2 = m_CrossHair.transform.DOLocalMove(_endPos, 0.2f, false);
                tween2.OnComplete(delegate()
                {
                    m_CrossHair.SetActive(false);
                    Invoke("ShootAnimEnd", 0.7f);
                });
            });
        });
    }

    void ShootAnimEnd()
    {
        // The popup opens even for a zero award so its close callback still restores the page; the
        // award is added only when positive.
        int item_num = LocalPlayerDatabase.MyDiamondShootInfo.awardArray[m_ShootResponse.awardLevel - 1];
        var dlg = CommonRewardPopupUI.Show(m_Common_Reward, OnRewardShowComplete);
        if (item_num > 0)
        {
            dlg.AddDropItem(2, item_num);
        }
    }

    Vector3[] GetPath(int count, Vector3 lastPoint)
    {
        if (count < 0)
        {
            return null;
        }

        Vector3[] _array = new Vector3[count];
        int lastRandom = -1;
        // Redraws until the slot index differs from the previous one, so consecutive points never
        // share a slot; indices 0 to 5 need at least six m_Pos entries.
        for (int i = 0; i < count - 1; i++)
        {
            int RandomValue = Random.Range(0, 6);
            while (RandomValue == lastRandom)
            {
                RandomValue = Random.Range(0, 6);
            }
            lastRandom = RandomValue;
            _array[i] = GetRandomPoint(m_Pos[RandomValue].localPosition);
        }

        _array[count - 1] = lastPoint;

        return _array;
    }

    Vector3 GetRandomPoint(Vector3 center)
    {
        int RandomValue = Random.Range(-70, 70);
        int RandomValue2 = Random.Range(-20, 20);
        Vector3 _vector = center + new Vector3((float)RandomValue, (float)RandomValue2, 0);

        return _vector;
    }

    void OnRewardShowComplete()
    {
        SetBlockBtn(false);
        m_rewardPageUI.StartRequestRewards();
        LocalPlayerDatabase.GetDiamondShootInfo(RefreshUI, null);
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
    }

	public void OnClickShoot()
	{
	    // A click does nothing once residue times run out or the end date has passed, and the
	    // request goes out only if IsDiamondEnough accepts the balance and single-shot price.
	    if (LocalPlayerDatabase.MyDiamondShootInfo.residueTimes <= 0
	        || LocalPlayerDatabase.Settings.diamondShootTime.endDate <= UtcTimeStamp.Now)
	    {
	        return;
	    }

	    if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds,
	        LocalPlayerDatabase.MyDiamondShootInfo.oncePrice))
	    {
			LocalPlayerDatabase.ShootDiamond(OnShootResponse, null);
	    }
	}

    private void SetBlockBtn(bool p)
    {
        m_BlockBtn.SetActive(p);
    }
}
