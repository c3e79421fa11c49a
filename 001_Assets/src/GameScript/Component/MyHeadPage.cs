/*
 * Keeps a photo-picker page in sync with the server's photo list. Entering the UI subscribes to
 * player-info and image-picker events and marks the page dirty, and the next Update sends one
 * photo-list request whose response rebuilds the items. Inspector-assigned default items get type
 * 0 and their list index as ID, while uploaded photos get cloned items of type 1 with server IDs.
 * A picked image is cropped and rescaled, then sent through a four-step async upload whose last
 * step marks the page dirty again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyHeadPage : UIEventListener
{
    public List<MyHeadPageItem> m_DefaultList;
    public MyHeadPageItem m_SelfItem;
    public RectTransform m_Content;
    public int UploadPhotoLimitSize;
    /// <summary>
    /// Photo cap checked in OnAddPhotoClicked: with 20, adding is refused once the list holds 20 or
    /// more IDs.
    /// </summary>
    public int m_PhotoReachedNum = 20;

    List<MyHeadPageItem> m_SelfList;
    GameMessages.HttpResponsePhotoList m_PhotoList;
    GameMessages.HttpResponseStartUploadPhoto m_UploadPhotoInfo;
    /// <summary>
    /// Lets several change events in one frame collapse into a single list request on the next
    /// Update.
    /// </summary>
    bool m_Dirty;

    void Awake()
    {
        m_SelfList = new List<MyHeadPageItem>();
        m_SelfItem.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_Dirty)
        {
            RequestPhotoList();
            m_Dirty = false;
        }
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void RequestPhotoList()
    {
        GameMessages.HttpRequestPhotoList request = new GameMessages.HttpRequestPhotoList();
        GameHttpManager.Inst.Send<GameMessages.HttpResponsePhotoList>(
           request,
           OnHttpPhotoList, null, null, true);
    }

    void OnHttpPhotoList(GameMessages.HttpResponsePhotoList msg)
    {
        m_PhotoList = msg;
        UpdateContent();
    }

    void UpdateContent()
    {
        if (m_PhotoList == null)
            return;
        // Clones must exist before the loop below indexes m_SelfList by photo position.
        ResizeItems(m_PhotoList.iconURL.Length);

        for (int i = 0; i < m_DefaultList.Count; i++)
        {
            MyHeadPageItem item = m_DefaultList[i];
            item.SetState(2);
            item.SetPhotoList(m_PhotoList);
            item.SetID(i);
            item.SetType(0);
        }

        var headIcon = LocalPlayerDatabase.PlayerInfo.publicInfo.icon;
        for (int i = 0; i < m_PhotoList.iconURL.Length; i++)
        {
            var url = m_PhotoList.iconURL[i];
            // The photo matching the current icon gets state 3 in place of its server review
            // state.
            var state = (headIcon == url) ? 3 : m_PhotoList.reviewState[i];
            m_SelfList[i].SetState(state);
            m_SelfList[i].SetUrl(url);
            m_SelfList[i].SetPhotoList(m_PhotoList);
            m_SelfList[i].SetType(1);
            m_SelfList[i].SetID(m_PhotoList.id[i]);
        }
        // An icon without "http" is read as a default-item index, e.g. "4" sets m_DefaultList[4]
        // to state 3; this runs after the default loop so it overrides state 2 there.
        if (headIcon.ToLower().IndexOf("http") == -1)
        {
            var idx = System.Convert.ToInt32(LocalPlayerDatabase.PlayerInfo.publicInfo.icon);
            m_DefaultList[idx].SetState(3);
        }
    }

    #region override
    public override void OnEnterUI(int param = 0)
    {
        LocalPlayerDatabase.OnLoginInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;

        AndroidImagePicker.OnImageLoad += OnImageLoad;
        IOSImagePicker.OnImageLoad += OnImageLoad;

        MarkDirty();
    }

    /// <summary>
    /// Must remove every handler added in OnEnterUI, otherwise events keep reaching this page after
    /// it exits.
    /// </summary>
    public override void OnExitUI()
    {
        LocalPlayerDatabase.OnLoginInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;

        AndroidImagePicker.OnImageLoad -= OnImageLoad;
        IOSImagePicker.OnImageLoad -= OnImageLoad;
    }
    #endregion

    /// <summary>
    /// Grows by cloning the inactive template under m_Content and shrinks by destroying from the
    /// end, so the first items are kept and reused.
    /// </summary>
    void ResizeItems(int count)
    {
        while (m_SelfList.Count < count)
        {
            MyHeadPageItem tpl = Instantiate(m_SelfItem);
            tpl.gameObject.SetActive(true);
            tpl.transform.SetParent(m_Content, false);
            m_SelfList.Add(tpl);
        }

        while (m_SelfList.Count > count)
        {
            int idx = m_SelfList.Count - 1;
            Destroy(m_SelfList[idx].gameObject);
            m_SelfList.RemoveAt(idx);
        }
    }

    void OnImageLoad(string imgPath, Texture2D tex)
    {
        Texture2D cropped = TextureUtility.CropTexture(tex, 1f);
        // compressed is the uploaded full image; iconSprite is a further-reduced preview copy of
        // it.
        Texture2D compressed = TextureUtility.RescaleAndKeepAspect(cropped, GameSettings.Inst.m_PhotoMaxResolution);
        Texture2D iconSprite = TextureUtility.RescaleAndKeepAspect(compressed, GameSettings.Inst.m_PhotoPreviewResolution);
        int maxSize = UnityEngine.Mathf.Max(tex.width, tex.height);
        // Only images whose longer side exceeds UploadPhotoLimitSize are uploaded, e.g. limit 256
        // with a 300x200 image gives 300 and uploads; smaller ones show a warning whose Yes button
        // reruns OnAddPhotoClicked.
        if ((tex != null) && (maxSize > UploadPhotoLimitSize))
        {
            UploadPhoto(iconSprite, compressed,
                () =>
                {
                    UILobby.Current.ShowTips(Localization.TipsPhotoUploaded);
                });
        }
        else
        {
            string str = string.Format(Localization.UploadPhotoSizeWarning, UploadPhotoLimitSize, UploadPhotoLimitSize);
            UILobby.Current.ShowMessageBoxYesNo(str, Localization.ReUpLoadPhoto, Localization.MsgBoxCancel,
            Localization.MsgBoxTitle, OnAddPhotoClicked, null, true);
        }
    }

    /// <summary>
    /// The steps run in order because steps two to four read m_UploadPhotoInfo, which is written
    /// only by the first step's response callback; both uploads reuse the same sign.
    /// </summary>
    GameMessages.GameAsyncCallback UploadPhoto(
        Texture2D icon,
        Texture2D full,
        Delegates.VoidCallback onSuccess = null,
        Delegates.VoidCallback onFailure = null)
    {
        GameMessages.GameAsyncSequence seq = new GameMessages.GameAsyncSequence();

        seq.Add(() =>
        {
            return GameHttpManager.Inst.Send<GameMessages.HttpResponseStartUploadPhoto>(new GameMessages.HttpRequestStartUploadPhoto(),
                (GameMessages.HttpResponseStartUploadPhoto response) =>
                {
                    m_UploadPhotoInfo = response;
                }, null, null, true);
        });

        seq.Add(() =>
        {
            return GameUploadManager.Inst.Upload(m_UploadPhotoInfo.uploadIconURL, m_UploadPhotoInfo.sign, icon.EncodeToJPG(GameSettings.Inst.m_PhotoQuality));
        });

        seq.Add(() =>
        {
            return GameUploadManager.Inst.Upload(m_UploadPhotoInfo.uploadFullURL, m_UploadPhotoInfo.sign, full.EncodeToJPG(GameSettings.Inst.m_PhotoQuality));
        });

        seq.Add(() =>
        {
            GameMessages.HttpRequestEndUploadPhoto req = new GameMessages.HttpRequestEndUploadPhoto();
            req.id = m_UploadPhotoInfo.id;
            return GameHttpManager.Inst.Send<GameMessages.HttpResponseEndUploadPhoto>(req,
                (GameMessages.HttpResponseEndUploadPhoto repsonse) =>
                {
                    // Refreshing through MarkDirty makes the new photo appear on the next Update.
                    MarkDirty();
                }, null, null, true);
        });

        return seq.Run(onSuccess, onFailure);
    }

    /// <summary>
    /// Counts entries of reviewState equal to 0; returns 0 when no list has arrived yet.
    /// </summary>
    uint GetPhotoInReviewNum()
    {
        uint num = 0;
        if (m_PhotoList == null)
            return 0;
        int[] states = m_PhotoList.reviewState;
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] == 0)
                num++;
        }
        return num;
    }

    #region onclick
    public void OnAddPhotoClicked()
    {
        if (m_PhotoList.id.Length > m_PhotoReachedNum - 1)
        {
            UILobby.Current.ShowTips(Localization.TipsPhotoReachedNum);
            return;
        }

        // A fourth photo is refused while three or more entries are in state 0.
        if (GetPhotoInReviewNum() >= 3)
        {
            UILobby.Current.ShowTips(Localization.PhotoReviewNumExceed);
            return;
        }

        AndroidImagePicker.BrowseImage();
    }
    #endregion
}
