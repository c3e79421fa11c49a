/*
 * Draws the shrinking safe zone on the minimap and drives the warnings tied to it.
 * OnRpcProtectedAreaSync sets the current and target circles, then tweens the current radius and
 * center toward the target after a delay, while a once-a-second Countdown shows the seconds left.
 * LateUpdate places the player marker, tests the player against the current circle to toggle the
 * out-of-area warning and looping sound, then UpdateMiniMap pushes circle changes into the minimap
 * meshes, red circle, preview and in-scene area mesh. Start reads the scene radius and area mesh,
 * so InGameScene and InGameSceneMP instances must exist by then.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InGameBattleRoyaleMiniMap : GameNetBehaviour {

    public Transform m_Player;
    public InGameAreaMesh m_AreaRed;
    public InGameAreaMesh m_AreaBlue;
    public Transform m_ProtectedAreaPreview;
    public Transform m_RedCircle;
    public Text m_WarnTips;
    public GameObject m_WarnIcon;
    public TweenAlpha m_ProtectedTips;
    public AudioItem m_ShrinkAreaAudio;
    public AudioItem m_OutOfAreaAudio;
    public GameObject m_SkillBallNotice;

    private RectTransform rectTransform;
    private Vector2 m_MiniMapSize;
    private float m_SceneDiameter;
    /// <summary>
    /// Whole seconds left before the shrink starts; while above zero, the countdown text owns
    /// m_WarnTips.
    /// </summary>
    private int m_DelayCount;
    private InGameAreaMesh m_ProtectedAreaInScene;
    private Vector2 m_CurCenter;
    private float m_CurRadius;
    private float m_LastRadius;
    private Vector2 m_TargetCenter;
    private float m_TargetRadius;
    private float m_LastTargetRadius;
    /// <summary>
    /// Minimap units per world unit: half the map width over the scene radius, e.g. 200 wide and
    /// radius 500 gives 0.2.
    /// </summary>
    private float m_LocalFactor;
    private bool m_PlayingOutOfAreaAudio;

    private Vector3 m_Scale = Vector3.one;
    public static InGameBattleRoyaleMiniMap Inst;

	void Awake(){
        base.Awake();

		// The last instance to wake becomes Inst.
		Inst = this;
		rectTransform = GetComponent<RectTransform>();
		m_WarnTips.gameObject.SetActive(false);
		m_RedCircle.gameObject.SetActive (false);
		m_WarnIcon.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		m_MiniMapSize = rectTransform.sizeDelta;
		float size = m_MiniMapSize.x * 0.5f;
	    m_LocalFactor = size / InGameScene.Inst.Radius;

		m_SceneDiameter = InGameScene.Inst.Radius * 2f;
	    m_ProtectedAreaInScene = InGameSceneMP.Inst.AreaMesh;
	    if (m_ProtectedAreaInScene != null) {
	        float radius = InGameScene.Inst.Radius;
	        m_ProtectedAreaInScene.InitMesh(radius, radius, new Vector2(radius, radius));
	    }

		m_AreaRed.InitMesh(size, size, Vector2.one * size);
		m_AreaBlue.InitMesh(size, 0f, Vector2.one * size);
	}

    void OnDisable() {
        // Cancels every pending Countdown and HideSkillBallNotice call.
        this.CancelInvoke();
    }

	// Update is called once per frame
	void LateUpdate () {
		if(PlayerController.Inst != null && InGameSceneMP.Inst != null){
            Transform player = PlayerController.Inst.SlitherBody.m_Head;
			m_Player.localPosition = InGameMiniMap.GetMiniMapPosition (player.position, rectTransform);
			m_Player.eulerAngles = player.eulerAngles;
            if (m_ProtectedAreaInScene != null) {
                // The 2D center converts to a Vector3 with z 0 for this distance test.
                bool losingLife = Vector3.Distance(m_CurCenter, player.position) > m_CurRadius;
                LosingLifeWarning(losingLife);
                if (losingLife && !m_PlayingOutOfAreaAudio) {
                    m_PlayingOutOfAreaAudio = true;
                    SoundManager.PlayLoop(m_OutOfAreaAudio, fadeTime: 0.3f);
                } else if (!losingLife && m_PlayingOutOfAreaAudio) {
                    m_PlayingOutOfAreaAudio = false;
                    SoundManager.StopLoop(m_OutOfAreaAudio, fadeTime: 0.3f);
                }
            }

            UpdateMiniMap();
        }

        // The loop is stopped on game over even when no player controller is left.
        if (m_PlayingOutOfAreaAudio && InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver) {
            m_PlayingOutOfAreaAudio = false;
            SoundManager.StopLoop(m_OutOfAreaAudio, fadeTime: 0.3f);
        }
	}

    void UpdateMiniMap() {
        // Mesh updates run only on frames where the tweened radius has changed.
        if (m_LastRadius != m_CurRadius) {
            m_LastRadius = m_CurRadius;

            float internalRedAreaRadius = m_CurRadius * m_LocalFactor;
            float internalBlueAreaRadius = m_TargetRadius * m_LocalFactor;
            Vector2 curCenter = GetMiniMapPositionForMesh(m_CurCenter, rectTransform);
            Vector2 targetCenter = GetMiniMapPositionForMesh(m_TargetCenter, rectTransform);

            m_AreaRed.InnerCenter = curCenter;
            m_AreaRed.InnerRadius = internalRedAreaRadius;

            m_AreaBlue.InnerCenter = targetCenter;
            m_AreaBlue.InnerRadius = internalBlueAreaRadius;

            // The blue mesh's border follows the current circle while its inner circle marks the
            // target, so it shows the band that will be lost.
            m_AreaBlue.BorderCenter = curCenter;
            m_AreaBlue.BorderRadius = internalRedAreaRadius;
            m_AreaBlue.gameObject.SetActive(true);

            if (m_RedCircle.gameObject.activeSelf) {
                // Scale is the current radius as a fraction of the scene radius, e.g. 250 of 500
                // gives 0.5.
                float radiusScale = m_CurRadius / InGameScene.Inst.Radius;
                m_Scale.x = m_Scale.y = m_Scale.z = radiusScale;
                m_RedCircle.localPosition = InGameMiniMap.GetMiniMapPosition(m_CurCenter, rectTransform);
                m_RedCircle.localScale = m_Scale;
            }

            if (m_ProtectedAreaInScene != null) {
                m_ProtectedAreaInScene.InnerCenter = m_CurCenter;
                m_ProtectedAreaInScene.InnerRadius = m_CurRadius;
            }
        }

        // The preview and tips move only when a new target radius arrives.
        if (m_LastTargetRadius != m_TargetRadius) {
            m_LastTargetRadius = m_TargetRadius;

            float scale = m_TargetRadius /InGameScene.Inst.Radius;
            m_Scale.x = m_Scale.y = m_Scale.z = scale;

            Transform tipsTransform = m_ProtectedTips.transform;
            Vector3 position = InGameMiniMap.GetMiniMapPosition(m_TargetCenter, rectTransform);
            m_ProtectedAreaPreview.localPosition = position;
            tipsTransform.localPosition = position;
            m_ProtectedAreaPreview.localScale = m_Scale;
        }
    }

    public override void OnRpcSysInfoWords(GameMessages.RpcSysInfoWords msg) {
        if (msg.wordID == 70013) {
            ShowSkillBallNotice();
        }
    }

	public override void OnRpcProtectedAreaSync(GameMessages.RpcProtectedAreaSync msg){
        if (Debugger.IsNormalLevel) {
            Debugger.Log(SimpleJson.SimpleJson.SerializeObject(msg) + " , " + Time.time);
        }
        // A message with no delay but a positive duration is ignored.
        if (msg.delay == 0 && msg.duration > 0) return;
        if (InGameSceneMP.Inst == null || InGameSceneMP.Inst.IsGameOver) {
            return;
        }

        float delay = msg.delay;
        // The tween runs one second shorter than announced when the duration is at least one
        // second: 10 becomes 9, while 0.5 stays 0.5.
        float duration = msg.duration >= 1f ? msg.duration - 1f : msg.duration;

	    // Both circles snap to the start state first, so a message with no delay or duration
	    // leaves the zone fixed at radiusFrom.
	    m_TargetCenter = m_CurCenter = msg.centerFrom;
        m_TargetRadius = m_CurRadius = msg.radiusFrom;
	    m_RedCircle.gameObject.SetActive(msg.radiusFrom != msg.radiusTo);
        if (delay > 0f || duration > 0f) {
            m_TargetCenter = msg.centerTo;
            m_TargetRadius = msg.radiusTo;

            // Forces UpdateMiniMap to redraw on the next frame even if the radius has not moved
            // yet.
            m_LastRadius = 0;
            // Radius and center tweens share the same delay, duration and linear ease, so they
            // move in step.
            DOTween.To(() => m_CurRadius, r => m_CurRadius = r, m_TargetRadius, duration).SetDelay(delay).SetEase(Ease.Linear).OnComplete(() => {
                InGameSysInfo.Inst.DoLocalSysInfoWords(70003);
                Vector3 size = m_ProtectedAreaPreview.localScale;
                float a = size.x;
                // The protected-area tips are enabled only once the target preview is at most half
                // the scene radius.
                if (!m_ProtectedTips.enabled && a <= 0.5f) {
                    m_ProtectedTips.enabled = true;
                }
            });
            DOTween.ToArray(() => MathUtility.ExpandZ(m_CurCenter, 0f), c => m_CurCenter = c, new Vector3[] { MathUtility.ExpandZ(m_TargetCenter, 0f) }, new float[] { duration }).SetDelay(delay).SetEase(Ease.Linear);

            // The delay is truncated to whole seconds: 3.7 becomes 3, giving ticks that show 2,
            // then 1, then the shrink at the third second.
            m_DelayCount = (int)delay;
            CancelInvoke("Countdown");
            if (m_DelayCount >= 1) {
                InvokeRepeating("Countdown", 1, 1);
            } else {
                m_WarnTips.gameObject.SetActive(false);
            }

            if (m_DelayCount > 0) {
                InGameSysInfo.Inst.DoLocalSysInfoWords(70001, paramList: new [] { m_DelayCount.ToString() });
            }
        }
    }

	void Countdown(){
        // Invoked by name, so this guards against running after the scene or the game has ended.
        if (this == null || InGameScene.Inst == null || InGameScene.Inst.IsGameOver || m_WarnTips == null) {
            return;
        }
		m_DelayCount -= 1;
		if (m_DelayCount <= 0) {
			CancelInvoke ("Countdown");
			m_WarnTips.gameObject.SetActive(false);
		    if (InGameSysInfo.Inst != null) {
		        InGameSysInfo.Inst.DoLocalSysInfoWords(70002);
		    }
		    SoundManager.PlayOnce(m_ShrinkAreaAudio);

			// The music speeds up as the target zone shrinks: target radius 100 of 500 gives scale
			// 0.2, which falls in the 0.25 band and sets pitch 1.2.
			float scale = m_TargetRadius / InGameScene.Inst.Radius;
			if (BGMCtrl.Inst != null)
			    BGMCtrl.Inst.AudioSource.pitch = scale <= 0.125f ? 1.3f : 
													scale <= 0.25f? 1.2f :
													scale <= 0.5f ? 1.1f : 1f;
		} else {
			m_WarnTips.gameObject.SetActive(true);
		    string tips = string.Format(Localization.ShrinkAreaTipsFormat, m_DelayCount);
		    m_WarnTips.text = tips;
		}
	}

	public void LosingLifeWarning(bool show){
        m_WarnIcon.SetActive(show);
		if(InGameBattleRoyaleWarningUI.Inst != null) 
			InGameBattleRoyaleWarningUI.Inst.Show (show);
		// Leaves m_WarnTips to Countdown while a countdown is running.
		if (m_DelayCount <= 0) {
			m_WarnTips.gameObject.SetActive(show);
			if (show){
				m_WarnTips.text = LocalResources.BulletScreenTable.Get(70005).ContentOther;
			}
		}
    }

    private void ShowSkillBallNotice() {
        // The notice shows only while the current circle still covers the whole scene, and hides
        // again after eight seconds.
        if (m_CurRadius >= InGameScene.Inst.Radius) {
            m_SkillBallNotice.SetActive(true);
            Invoke("HideSkillBallNotice", 8);
        }
    }

    void HideSkillBallNotice() {
        m_SkillBallNotice.SetActive(false);
    }

    Vector2 GetMiniMapPositionForMesh(Vector3 worldPos, RectTransform map) {
        // Maps world space to mesh space by the scene diameter, e.g. diameter 1000 and map 200 by
        // 200 turn (250, -100) into (50, -20).
        Vector3 pos = worldPos / m_SceneDiameter;
        Vector3 newPos = worldPos;
        newPos.x = pos.x * map.sizeDelta.x;
        newPos.y = pos.y * map.sizeDelta.y;
        newPos.x = Mathf.Clamp(newPos.x, float.MinValue, float.MaxValue);
        newPos.y = Mathf.Clamp(newPos.y, float.MinValue, float.MaxValue);
        return newPos;
    }
}
