/*
 * Renders and animates one slither body from point lists pushed in through SetHead and SetBody. On
 * each frame in view, Update resamples those raw points into an evenly spaced spline
 * (m_TargetPosList) and eases a displayed copy (m_PosList) toward it. It can also advance the head
 * locally from the current speed, then places the head, tail, tail pipe, wings, neck effect and
 * hang widget along the displayed points. The skin, cloth, wing, tail pipe, decoration and hang
 * widget setters swap child objects and sprites using lookup tables; wing placement reads the
 * current skin's density, so a skin should be set before wings. Mesh and material work is left to
 * subclasses through virtual hooks, and off-screen bodies skip simulation and only track the raw
 * head point.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlitherBody : MonoBehaviour
{
    public Transform m_Head;
    public Transform m_Tail;
    public Transform m_TailPipe;
    public Transform m_Wings;
    public Transform m_Neck;

    public GameObject m_DieEffectPrefab;
    public AudioItem m_RebornSound;
    public AudioItem m_DieSoundEffect;
    public GameObject m_ReSpawnEffectPrefab;
    public DynamicPrefab[] m_HangWidgetPrefabs;

    public float m_LinearInterpolationNormal = 1.5f;
    public float m_LinearInterpolationFast = 2f;
    public float m_AngularInterpolationNormal = 25;
    public float m_AngularInterpolationFast = 25;
    public float m_TailInterpolation = 2f;
    /// <summary>
    /// Compared against a squared distance in SetBody, so the default of 8 triggers a snap once the
    /// head is more than about 2.83 units off.
    /// </summary>
    public float m_MaxSnapDistnace = 8;
    /// <summary>
    /// Spline sample spacing as a fraction of body width; SetHeadSprite overwrites it from the
    /// skin, and values below 0.01 make SampleCurve use the raw points unchanged.
    /// </summary>
    public float m_DensityInterval = 0.25f;
    public float m_ShadowWidth = 0.5f;
    public float m_GlowWidth = 1f;
    public float m_ShadowOpacity = 1f;
    public float m_GlowOpacity = 0f;

    public float m_Opacity = 1;
    public float m_DieDestroyDelay = 1f;
    public Vector3 m_LightParams = new Vector3(1.0f, 0.2f, -1.68f);
    public Vector4 m_GlowParams = new Vector4(3, 0.5f, 0.5f, 0.5f);

    /// <summary>
    /// When true, LocalSimulate moves the head forward from m_Speed each frame instead of only
    /// easing toward the sampled target.
    /// </summary>
    public bool m_LocalSimulation = false;
    /// <summary>
    /// Fraction by which LocalSimulate bends m_Speed toward m_PredictSpeed each frame before the
    /// usual angular easing.
    /// </summary>
    public float m_PredictionFactor = 0f;

    protected SkinInfo m_SkinInfo;
    protected AccelarateFXInfo m_FXInfo;

    /// <summary>
    /// Holds the caller's list from SetBody as a reference, in this transform's local space; null
    /// until the first SetBody, which is what marks the first placement.
    /// </summary>
    private IList<Vector2> m_RawBodyPoints;
    /// <summary>
    /// Displayed points, eased each frame toward m_TargetPosList and read by UpdateTransform,
    /// UpdateBounds and subclasses through PosList.
    /// </summary>
    private List<Vector2> m_PosList = new List<Vector2>(100);
    /// <summary>
    /// Spline samples of the raw points, rebuilt only when m_CurveDirty is set.
    /// </summary>
    private List<Vector2> m_TargetPosList = new List<Vector2>(100);

    private Vector2 m_Speed;
    private Vector2 m_TargetSpeed;
    private Vector2 m_PredictSpeed;
    private float m_TargetWidth;
    private float m_Width;
    private float m_Length;
    private SpriteRenderer m_HeadSprite;
    private SpriteRenderer m_TailSprite;
    private Mesh m_Mesh;
    private Animator m_Animator;
    /// <summary>
    /// Set whenever new head or body data arrives, so SyncBody resamples at most once per frame
    /// however many updates came in.
    /// </summary>
    private bool m_CurveDirty;
    private bool m_LastInView;
    private bool m_Visible;
    private bool m_Dead;
    private bool m_Accelarating;
    /// <summary>
    /// Requests that the displayed points jump straight to the target on the next resample instead
    /// of easing, so far moves and cloth swaps don't streak.
    /// </summary>
    private bool m_SnapPosition;
    /// <summary>
    /// Starts true so the change-to-cloth effect only plays after a caller clears it through
    /// ChangedToCloth.
    /// </summary>
    private bool m_ChangedToCloth = true;

    private int m_SortingOrder;
    private int m_SkinID;
    /// <summary>
    /// Added to the spline's sample count: negative values drop tail samples, positive values
    /// extrapolate extra tail samples.
    /// </summary>
    private int m_PointCountOffset;
    private Bounds m_AABB;
    private Transform m_Transform;

    private HangRenderer m_HangInstance;
    private int m_DecorationID;
    private int m_HangWidgetID;
    private int m_TailPipeID;
    private int m_WingID;
    private GameObject m_WingsTemp;
    private UIStateItem m_WingsState;
    private GameObject m_TailPipeTemp;
    /// <summary>
    /// Index into the displayed points where the wings sit, kept between 1 and 10 by SetWings; zero
    /// leaves the wings unplaced.
    /// </summary>
    private int m_WingsOffset;
    private SlitherCloth m_ClothTemp;
    private GameObject m_NeckEffectTemp;
    private int m_NeckEffectBodyPoint;

    protected void Awake()
    {
        // Starts fully hidden; TryActivateSelf switches the object on only once a width and body
        // points have arrived, so Update never runs without data.
        m_Animator = GetComponent<Animator>();
        m_HeadSprite = m_Head.GetComponent<SpriteRenderer>();
        m_TailSprite = m_Tail.GetComponent<SpriteRenderer>();
        m_Transform = transform;
        m_Head.gameObject.SetActive(false);
        m_Tail.gameObject.SetActive(false);
        m_TailPipe.gameObject.SetActive(false);
        m_Wings.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (m_Animator != null)
            m_Animator.SetBool("Accelarate", m_Accelarating);

        // Width eases toward its target at a rate of 10 per second; e.g. width 1, target 2,
        // deltaTime 0.02 gives 1 + 1 × 0.2 = 1.2, and the floor of 0.01 keeps spacing and scales
        // above zero.
        if (InView())
        {
            m_Width += (m_TargetWidth - m_Width) * Time.deltaTime * 10f;
            m_Width = Mathf.Max(m_Width, 0.01f);
            // On the first frame back in view the body snaps to the raw shape, since the displayed
            // points are stale from before it left view.
            if (!m_LastInView) OnEnterView();
            else SyncBody();

            // After death the displayed points freeze in place, but meshes and bounds still update
            // so the dying body keeps drawing.
            if (!m_Dead)
            {
                UpdatePointCount();
                LocalSimulate();
                LinearInterpolation();
                UpdateTransform();
            }
            m_Visible = UpdateMeshes();
            
            UpdateBounds(true);
            m_LastInView = true;

            m_Head.gameObject.SetActive(true);
            m_Tail.gameObject.SetActive(true);
            m_Wings.gameObject.SetActive(true);
            // The activeSelf check skips SetActive when the tail pipe is already on, while head,
            // tail and wings are set every frame.
            if (!m_TailPipe.gameObject.activeSelf)
            {
                m_TailPipe.gameObject.SetActive(true);
            }
            if (m_WingsState != null && m_WingsState.m_Items.Count > 0)
            {
                m_WingsState.State = Accelarating ? 1 : 0;
            }
            
            if (m_ClothTemp != null)
            {
                var animType = Accelarating ? SlitherCloth.AnimationType.AccelarateLoop : SlitherCloth.AnimationType.IdleLoop;
                m_ClothTemp.SetLoopAnimation(animType);
            }
        }
        else
        {
            // Off screen, speed snaps to its target and the head follows the raw first point, so
            // re-entering view starts from current data without easing from an old pose.
            m_Speed = m_TargetSpeed;
            m_LastInView = false;
            m_Visible = false;
            m_Head.gameObject.SetActive(false);
            m_Tail.gameObject.SetActive(false);
            m_TailPipe.gameObject.SetActive(false);
            m_Wings.gameObject.SetActive(false);
            UpdateBounds(false);

            if (m_RawBodyPoints != null && m_RawBodyPoints.Count > 0)
            {
                m_Head.position = m_Transform.TransformPoint(m_RawBodyPoints[0]);
                m_Head.rotation = MathUtility.GetRotation(m_TargetSpeed);
            }
        }
    }

    private void LateUpdate()
    {
        // Opacity is pushed in LateUpdate so any change to m_Opacity made earlier in the frame
        // reaches the hang widget, cloth and sprites before rendering.
        if (m_HangInstance != null)
            m_HangInstance.Opacity = m_Opacity;
        if (m_ClothTemp != null)
            m_ClothTemp.Opacity = m_Opacity;
        MathUtility.SetOpacity(m_HeadSprite, m_Opacity);
        MathUtility.SetOpacity(m_TailSprite, m_Opacity);
    }

    bool IsGameOver()
    {
        if (InGameScene.Inst == null)
            return false;
        return InGameScene.Inst.IsGameOver;
    }

    /// <summary>
    /// Requires both a positive width (from SetHead) and body points (from SetBody); whichever call
    /// arrives second turns the object on.
    /// </summary>
    void TryActivateSelf()
    {
        if (!this.gameObject.activeSelf && m_Width > 0 && m_RawBodyPoints != null)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void OnDevoured(BeanManager.Bean bean)
    {

    }

    /// <summary>
    /// A speed longer than 4 (squared length over 16) counts as accelerating; the first call also
    /// copies speed and width outright so nothing eases in from zero.
    /// </summary>
    public void SetHead(Vector2 head, Vector2 speed, float length, float width)
    {
        if (m_RawBodyPoints == null)
        {
            m_Speed = speed;
        }
        if (m_Width == 0)
        {
            m_Width = width;
        }
        SetSpeed(speed);
        m_Accelarating = speed.sqrMagnitude > 16f;
        m_TargetWidth = width;

        TryActivateSelf();
        m_CurveDirty = true;
    }

    /// <summary>
    /// Convenience form that feeds speed and width through SetHead before the points, so the first
    /// SetBody already sees the target speed for the head rotation.
    /// </summary>
    public void SetBody(Vector2 speed, float width, IList<Vector2> points)
    {
        SetHead(Vector2.zero, speed, 0f, width);
        SetBody(points);
    }

    public void SetBody(IList<Vector2> points)
    {
        // First call only: places every attached part at the matching raw point and faces it along
        // the target speed, then plays the respawn effect when the last sampled length is under
        // 1.05 (still 0 before any sampling) and the reborn sound.
        if (m_RawBodyPoints == null)
        {
            m_Head.position = m_Transform.TransformPoint(points[0]);
            m_Head.rotation = MathUtility.GetRotation(m_TargetSpeed);

            m_Tail.position = m_Transform.TransformPoint(points[points.Count - 1]);
            m_Tail.rotation = m_Head.rotation;

            m_TailPipe.position = m_Transform.TransformPoint(points[points.Count - 1]);
            m_TailPipe.rotation = m_Head.rotation;

            if (m_WingsOffset < points.Count)
            {
                m_Wings.position = m_Transform.TransformPoint(points[m_WingsOffset]);
                m_Wings.rotation = m_Head.rotation;
            }

            if (m_Neck != null && m_NeckEffectTemp != null && m_NeckEffectBodyPoint < points.Count)
            {
                m_Neck.position = m_Transform.TransformPoint(points[m_NeckEffectBodyPoint]);
                m_Neck.rotation = m_Head.rotation;
            }

            //ReSpawn
            if (m_ReSpawnEffectPrefab != null && m_Length < 1.05f)
            {
                GameObject effect = PoolSpawner.Spawn(m_ReSpawnEffectPrefab);
                effect.transform.position = m_Head.position;
            }

            if (m_RebornSound != null)
            {
                SoundManager.PlayOnce(m_RebornSound);
            }
        }

        // The list is kept by reference, so the caller's later edits to it show up on the next
        // resample.
        m_RawBodyPoints = points;
        m_CurveDirty = true;

        TryActivateSelf();

        if (!m_Dead && !IsGameOver())
        {
            // A large jump between the new head point and the current head position is applied as
            // a snap on the next SyncBody rather than eased.
            if ((points[0] - (Vector2)m_Head.position).sqrMagnitude > m_MaxSnapDistnace)
            {
                m_SnapPosition = true;
            }
        }
    }

    void SetWings(int wingID)
    {
        if (m_WingsTemp != null)
        {
            Destroy(m_WingsTemp);
        }
        var info = LocalResources.m_WingsTable.Find(wingID);
        if (info == null)
        {
            if (Debugger.IsWarningLevel)
                Debugger.LogWarning("Cannot find Wing " + wingID);
            return;
        }
        // Converts the wing's distance along the body into a sample index, e.g. WingsOffset 1.0
        // with DensityInterval 0.25 gives 4; this reads m_SkinInfo, so a skin must be set first.
        int offset = Mathf.RoundToInt(info.WingsOffset / m_SkinInfo.DensityInterval);

        m_WingsOffset = Mathf.Clamp(offset, 1, 10);
        if (info != null && PrefabSource.Inst != null)
        {
            var wingPrefab = PrefabSource.Inst.FindPrefab(info.WingPrefabName);
            if (wingPrefab == null)
            {
                if (Debugger.IsWarningLevel)
                    Debugger.LogWarning("Cannot find Wing prefab " + info.WingPrefabName);
                return;
            }
            m_WingsTemp = Instantiate(wingPrefab);
            m_WingsTemp.transform.SetParent(m_Wings, false);
            m_WingsState = m_WingsTemp.GetComponent<UIStateItem>();

            // Every direct child of the new wing object gets the table's vertical offset, keeping
            // its other local coordinates.
            for (int i = 0; i < m_WingsTemp.transform.childCount; i++)
            {
                var tra = m_WingsTemp.transform.GetChild(i);
                var pos = tra.localPosition;
                pos.y = info.WingsYOffset;
                tra.localPosition = pos;
            }
        }

        // Runs even when the prefab lookup step was skipped, so any sprites already under the
        // wings anchor still get the body's sorting order.
        var sprites = m_Wings.GetComponentsInChildren<SpriteRenderer>(true);
        if (sprites != null)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].sortingOrder = m_SortingOrder;
            }
        }
    }

    private void SetTailPipe(int tailPipeID)
    {
        if(m_TailPipeTemp != null)
        {
            Destroy(m_TailPipeTemp);
        }
        TailPipeInfo info = LocalResources.m_TailPipeTable.Find(tailPipeID);
        if(info != null &&PrefabSource.Inst != null)
        {
            m_TailPipeTemp = Instantiate(PrefabSource.Inst.FindPrefab(info.PrefabName));
            m_TailPipeTemp.transform.SetParent(m_TailPipe, false);
        }
    }

    public void Die()
    {
        // Guarded so effects fire only on the first call; an inactive body is just marked dead
        // without animation, effect, sound or stopping the hang simulation.
        if(!m_Dead)
        {
            m_Dead = true;
            if (gameObject.activeSelf)
            {
                if(m_Animator != null)
                    m_Animator.SetTrigger("Die");
                if (m_DieEffectPrefab != null && PlayerCamera.Inst != null)
                {
                    if (PlayerCamera.Inst.ViewAABB.Contains(m_Head.position))
                    {
                        var die = PoolSpawner.Spawn(m_DieEffectPrefab);
                        die.transform.position = m_Head.position;
                        // Effect scale grows with width but is capped, e.g. width 1 gives 1.8 and
                        // width 2 gives 2.5.
                        die.transform.localScale = m_Head.localScale * Mathf.Min(m_Width + 0.8f, 2.5f);
                    }
                }
                if (m_DieSoundEffect != null)
                {
                    SoundManager.PlayOnce(m_DieSoundEffect);
                }

                if (m_HangInstance != null)
                {
                    m_HangInstance.Simulation.Stopped = true;
                } 
            }
        }
    }


    public void SetHangWidget(int hangWidgetID)
    {
        // Only a changed ID rebuilds the widget; the preview refresh at the end runs on every call
        // while an instance exists.
        if (m_HangWidgetID != hangWidgetID)
        {
            m_HangWidgetID = hangWidgetID;
            if (m_HangInstance != null)
            {
                Destroy(m_HangInstance.gameObject);
            }

            HangWidgetInfo hangWidgetInfo = LocalResources.HangWidgetTable.Find(hangWidgetID);
            if (hangWidgetInfo == null)
            {
                return;
            }

            // Quality picks a prefab by index, clamped to the array, e.g. quality 3 with two
            // prefabs uses index 1 and quality 0 uses index 0.
            DynamicPrefab widgetPrefab = m_HangWidgetPrefabs.Length == 0 ? null :
                m_HangWidgetPrefabs[Mathf.Clamp(hangWidgetInfo.Quality - 1, 0, m_HangWidgetPrefabs.Length - 1)];

            if (widgetPrefab == null)
            {
                return;
            }

            m_HangInstance = Instantiate(widgetPrefab.gameObject).GetComponent<HangRenderer>();
            m_HangInstance.transform.SetParent(m_Transform, false);
            m_HangInstance.Simulation.Anchor = m_Head;
            m_HangInstance.SortingOrder = m_SortingOrder;
            // Widget simulation scale follows body width with the same factor UpdateTransform
            // reapplies each frame.
            m_HangInstance.Simulation.Scale = m_Width * 2.93f;
            m_HangInstance.SetInfo(hangWidgetInfo);
        }

        if (m_HangInstance != null)
        {
            m_HangInstance.RefreshPreviewMode();
        }
    }

    public void SetSkinID(int skinID)
    {
        if (skinID != m_SkinID)
        {
            m_SkinID = skinID;
            SetHeadSprite(skinID);
        }
    }

    public void SetWingsID(int wingID)
    {
        // Cloth skins carry no separate wings, so the ID is forced to 0 and any existing wing
        // object is removed.
        if(ClothManager.IsCloth(m_SkinInfo))
        {
            wingID = 0;
        }
        if (wingID == 0)
        {
            if (m_WingsTemp != null)
            {
                Destroy(m_WingsTemp);
            }
        }
        else if (wingID != m_WingID)
        {
            SetWings(wingID);
        }
        m_WingID = wingID;
    }

    public void SetTailPipeID(int tailpipeID)
    {
        if (ClothManager.IsCloth(m_SkinInfo))
        {
            tailpipeID = 0;
        }
        if (tailpipeID == 0)
        {
            if (m_TailPipeTemp != null)
            {
                Destroy(m_TailPipeTemp);
            }
        }
        else if (tailpipeID != m_TailPipeID)
        {
            SetTailPipe(tailpipeID);
        }
        m_TailPipeID = tailpipeID;
    }

    /// <summary>
    /// Any change, including a cloth skin forcing 0, reapplies the head sprite, because the
    /// decoration replaces the skin's head sprite.
    /// </summary>
    public void SetDecorationID(int decorationID)
    {
        if (ClothManager.IsCloth(m_SkinInfo))
        {
            decorationID = 0;
        }
        if (decorationID != m_DecorationID)
        {
            m_DecorationID = decorationID;
            SetHeadSprite(m_SkinID);
        }
    }
    /// <summary>
    /// Attaches a pooled cloth under the head in place of the head sprite, moves any neck effect to
    /// its own anchor that follows a chosen body point, and matches layer, offset, scale, sorting
    /// and acceleration animation.
    /// </summary>
    void SetCloth(GameObject clothPrefab)
    {
        var poolObj = PoolSpawner.Spawn(clothPrefab);
        m_ClothTemp = poolObj.GetComponent<SlitherCloth>();
        m_ClothTemp.gameObject.SetActive(true);
        m_ClothTemp.transform.SetParent(m_Head, false);
        if (m_NeckEffectTemp != null)
        {
            Destroy(m_NeckEffectTemp);
        }
        if(m_ClothTemp.NeckEffectPrefab != null)
        {
            if (m_Neck == null)
            {
                m_Neck = new GameObject("Neck").transform;
                m_Neck.SetParent(transform, false);
            }
            m_NeckEffectBodyPoint = m_ClothTemp.NeckEffectBodyPoint;
            m_NeckEffectTemp = Instantiate(m_ClothTemp.NeckEffectPrefab);
            m_NeckEffectTemp.transform.SetParent(m_Neck, false);
            UnityUtilities.SetLayer(m_NeckEffectTemp, m_Head.gameObject.layer);
        }
        UnityUtilities.SetLayer(m_ClothTemp.gameObject, m_Head.gameObject.layer);
        m_HeadSprite.enabled = false;
        var localPos = m_ClothTemp.transform.localPosition; //衣服特殊offset
        localPos.y = m_SkinInfo.ClothHeadOffset;
        m_ClothTemp.transform.localPosition = localPos;
        m_ClothTemp.transform.localScale = Vector3.one * m_SkinInfo.ClothScale;
        m_ClothTemp.SortingOrder = m_HeadSprite.sortingOrder;
        var animType = Accelarating ? SlitherCloth.AnimationType.AccelarateLoop : SlitherCloth.AnimationType.IdleLoop;
        m_ClothTemp.SetAnimation(animType, true);
        if(!m_ChangedToCloth)
        {
            m_ClothTemp.PlayChangeToClothEffect();
            m_ChangedToCloth = true;
        }
        // The cloth and neck appear at once, so the body snaps on the next resample instead of
        // sliding in.
        m_SnapPosition = true;
    }

    private void SetHeadSprite(int skinID)
    {
        // Falls back to skin 10103 when the skin is unknown or is a cloth whose assets are not
        // loaded yet, and records that fallback as m_SkinID.
        m_SkinInfo = LocalResources.SkinTable.Find(skinID);
        if (m_SkinInfo == null ||           //找不到皮肤
            ClothManager.IsCloth(m_SkinInfo) && //或皮肤是cloth
            !ClothLoader.Inst.IsClothLoaded(m_SkinInfo.ClothHeadPath))   //而且cloth资源没下载好
        {
            skinID = 10103;
            m_SkinID = skinID;
            m_SkinInfo = LocalResources.SkinTable.Find(skinID);
        }
        if (m_SkinInfo == null)
        {
            Debugger.LogError("SkinInfo Cannot be null skinID = " + skinID);
        }
        bool isCloth = ClothManager.IsCloth(m_SkinInfo);
        m_HeadSprite.enabled = !isCloth;
        // Any earlier cloth returns to the pool and any neck effect is destroyed before the new
        // look is built, so only one cloth and one neck effect are ever attached.
        if (m_ClothTemp != null)
        {
            PoolSpawner.DeSpawn(m_ClothTemp.gameObject);
            m_ClothTemp = null;
        }
        if (m_NeckEffectTemp != null)
        {
            Destroy(m_NeckEffectTemp);
            m_NeckEffectTemp = null;
        }

        if (isCloth)
        {
            string clothPath = m_SkinInfo.ClothHeadPath;
            if (ClothLoader.Inst.IsClothLoaded(clothPath))
            {
                SetCloth(ClothLoader.Inst.GetClothPrefab(clothPath));
            }
        }
        else
        {
            if (m_HeadSprite != null && m_SkinInfo != null && !string.IsNullOrEmpty(m_SkinInfo.HeadSpritePath))
            {
                DecorationInfo decoInfo = LocalResources.DecorationTable.Find(m_DecorationID);
                // A decoration with a sprite path replaces the skin's head sprite; otherwise the
                // skin's own head sprite is used.
                if (m_DecorationID > 0 && decoInfo != null && !string.IsNullOrEmpty(decoInfo.DecorationSpritePath))
                {
                    m_HeadSprite.sprite = SpriteSource.Inst.FindSprite(decoInfo.DecorationSpritePath);
                }
                else
                {
                    m_HeadSprite.sprite = SpriteSource.Inst.FindSprite(m_SkinInfo.HeadSpritePath);
                }
            }
        }

        if (m_TailSprite != null && !string.IsNullOrEmpty(m_SkinInfo.TailSpritePath))
        {
            m_TailSprite.sprite = SpriteSource.Inst.FindSprite(m_SkinInfo.TailSpritePath);
            m_TailSprite.gameObject.SetActive(true);
        }
        else
        {
            m_TailSprite.sprite = null;
            m_TailSprite.gameObject.SetActive(false);
        }
        if (m_SkinInfo != null)
        {
            // The skin's spacing, tail count offset and acceleration effect feed SampleCurve and
            // subclasses, so a skin change reshapes the body from the next resample.
            m_DensityInterval = m_SkinInfo.DensityInterval;
            m_PointCountOffset = m_SkinInfo.PointCountOffset;
            m_FXInfo = LocalResources.AccelarateFXTable.Find(m_SkinInfo.AccelarateFXId);
        }

        UpdateMaterials();
    }
    

    /// <summary>
    /// Snaps both point lists to a fresh sample of the raw body and faces the head along the target
    /// speed; Update calls it only when raw data has at least two points, which InView checks.
    /// </summary>
    void OnEnterView()
    {
        m_Speed = m_TargetSpeed;
        m_Head.position = m_Transform.TransformPoint(m_RawBodyPoints[0]);
        m_Head.rotation = MathUtility.GetRotation(m_TargetSpeed);

        SampleCurve(m_TargetPosList, m_RawBodyPoints, m_Width, out m_Length);
        m_PosList.Clear();
        m_PosList.AddRange(m_TargetPosList);

        m_CurveDirty = false;
        m_SnapPosition = false;
    }

    /// <summary>
    /// Resamples only after new data; displayed points are then eased toward the new target unless
    /// a snap was requested.
    /// </summary>
    void SyncBody()
    {
        if (!m_CurveDirty)
            return;

        SampleCurve(m_TargetPosList, m_RawBodyPoints, m_Width, out m_Length);

        if (m_SnapPosition)
        {
            m_PosList.Clear();
            m_PosList.AddRange(m_TargetPosList);
        }

        m_CurveDirty = false;
        m_SnapPosition = false;
    }

    /// <summary>
    /// Fits a parametric cubic spline through the raw points and writes samples spaced width ×
    /// m_DensityInterval apart, returning the fitted length; points closer than 0.001 to the
    /// previous kept point are dropped first so the fit never sees zero-length steps.
    /// </summary>
    void SampleCurve(List<Vector2> outPos, IList<Vector2> curve, float width, out float length)
    {
        outPos.Clear();

        if (m_DensityInterval < 0.01f)
        {
            outPos.AddRange(curve);
            length = 0;
            return;
        }

        Vector2 last = curve[0];
        int len = curve.Count;
        int actualLen = 1;
        float[] x = CubicSpline.FloatArrayCache.Acquire(len);
        float[] y = CubicSpline.FloatArrayCache.Acquire(len);
        x[0] = curve[0].x;
        y[0] = curve[0].y;
        for (int i = 1; i < len; ++i)
        {
            if ((last - curve[i]).sqrMagnitude < 0.000001f)
                continue;
            x[actualLen] = curve[i].x;
            y[actualLen] = curve[i].y;
            last = curve[i];
            ++actualLen;
        }
        len = actualLen;

        // Every point collapsed onto the first, so there is no curve to fit and the raw list is
        // used as is.
        if (len == 1)
        {
            outPos.AddRange(curve);
            length = 0;
            return;
        }

        float k_s = width * m_DensityInterval;

        float[] pX;
        float[] pY;
        int KK;
        length = CubicSpline.CubicSpline.FitParametricDt(len, x, y, k_s, out KK, out pX, out pY);
        if (m_PointCountOffset < 0)
            KK += m_PointCountOffset;

        for (int i = 0; i < KK; ++i)
            outPos.Add(new Vector2(pX[i], pY[i]));
        // Extends the tail straight along its last segment, e.g. last points (0,0) then (0.25,0)
        // with an offset of 2 append (0.5,0) and (0.75,0).
        if (m_PointCountOffset > 0)
        {
            Vector2 currentPos = outPos[outPos.Count - 1];
            Vector2 dir = currentPos - outPos[outPos.Count - 2];
            for (int i = 0; i < m_PointCountOffset; ++i)
            {
                currentPos += dir;
                outPos.Add(currentPos);
            }
        }

        CubicSpline.FloatArrayCache.Release(pX);
        CubicSpline.FloatArrayCache.Release(pY);
        CubicSpline.FloatArrayCache.Release(x);
        CubicSpline.FloatArrayCache.Release(y);
    }

    /// <summary>
    /// Grows the displayed list by repeating its last point so new samples start at the tail end,
    /// and shrinks it either at once or by sliding the tail point into its neighbour; this needs at
    /// least one displayed point.
    /// </summary>
    void UpdatePointCount()
    {
        for (; m_PosList.Count < m_TargetPosList.Count; )
            m_PosList.Add(m_PosList[m_PosList.Count - 1]);
        if (m_TailInterpolation == 0)
        {
            for (; m_PosList.Count > m_TargetPosList.Count; )
                m_PosList.RemoveAt(m_PosList.Count - 1);
        }
        else
        {
            // Tail shrink speed per frame, e.g. speed 10, m_TailInterpolation 2 and deltaTime 0.02
            // give 0.2 units; at most one point is removed per frame, once it is within about 0.03
            // of its neighbour.
            float t_Speed = Time.deltaTime * m_TailInterpolation * m_Speed.magnitude * 0.5f;
            if (m_PosList.Count > m_TargetPosList.Count)
            {
                int last = m_PosList.Count - 1;
                m_PosList[last] = Vector2.MoveTowards(m_PosList[last], m_PosList[last - 1], t_Speed);
                if ((m_PosList[last - 1] - m_PosList[last]).sqrMagnitude < 0.001f)
                    m_PosList.RemoveAt(last);
            }
        }
    }

    void LocalSimulate()
    {
        if (m_AngularInterpolationNormal > 0)
        {
            // Each frame speed first leans toward the predicted speed, then turns toward the
            // target; Slerp clamps its factor, so deltaTime 0.02 × 25 = 0.5 closes half the gap.
            float angularInterpolation = m_Accelarating ? m_AngularInterpolationFast : m_AngularInterpolationNormal;
            //添加预判
            m_Speed = Vector3.Slerp(m_Speed, m_PredictSpeed, m_PredictionFactor);
            m_Speed = Vector3.Slerp(m_Speed, m_TargetSpeed, Time.deltaTime * angularInterpolation);
        }

        if (m_LocalSimulation)
        {
            // Head travel is split into steps no longer than one sample spacing; e.g. travel 0.6
            // with spacing 0.25 gives factor 2.4, three steps with k_s 1, 1 and 0.4, and head
            // moves of 0.25, 0.25 and 0.1.
            Vector2 deltaMovement = Time.deltaTime * m_Speed;
            float interval = Width * m_DensityInterval;
            interval = Mathf.Max(interval, 0.001f);
            float totalPassedFactor = deltaMovement.magnitude / interval;
            int totalStep = Mathf.CeilToInt(totalPassedFactor);

            for (int i = 0; i < totalStep; ++i)
            {
                float k_s = Mathf.Min(totalPassedFactor - i, 1.0f);
                UpdateBodyPoints(k_s);
                m_PosList[0] += deltaMovement * k_s / totalPassedFactor;
            }
        }
    }

    /// <summary>
    /// Walks from tail to head so each point moves toward its neighbour's position from before this
    /// pass, pulling the body along a fraction k_s of each gap.
    /// </summary>
    void UpdateBodyPoints(float k_s)
    {
        for(int i = m_PosList.Count - 1; i >= 1; --i)
        {
            var current = m_PosList[i];
            var next = m_PosList[i - 1];
            var dir = next - current;
            current += dir * k_s;
            m_PosList[i] = current;
        }
    }

    void LinearInterpolation()
    {
        // With no local simulation and no easing rate, the displayed points copy the target
        // outright.
        if (!m_LocalSimulation && m_LinearInterpolationNormal == 0)
        {
            m_PosList.Clear();
            m_PosList.AddRange(m_TargetPosList);
            return;
        }

        float dt = Time.deltaTime;
        float linearInterpolation = m_Accelarating ? m_LinearInterpolationFast : m_LinearInterpolationNormal;

        for (int i = 0; i < m_TargetPosList.Count; ++i)
        {
            Vector2 current = m_PosList[i];
            Vector2 target = m_TargetPosList[i];
            Vector2 dir = target - current;
            // Each point closes a fixed fraction of its gap per frame, e.g. deltaTime 0.02 and
            // rate 1.5 move it 3% of the way; the cap of 1 stops overshoot on long frames. The
            // loop relies on UpdatePointCount having made the displayed list at least as long as
            // the target.
            float k_s = Mathf.Min(dt * linearInterpolation, 1f);
            current += dir * k_s;
            m_PosList[i] = current;
        }
    }

    public void SetSpeed(Vector2 speed)
    {
        m_TargetSpeed = speed;
        // With angular easing off, the displayed speed follows the target at once.
        if (m_AngularInterpolationNormal == 0)
            m_Speed = speed;
    }

    void UpdateTransform()
    {
        if (m_PosList.Count < 2)
            return;

        // Head faces from the second point to the first and the tail from the last point away from
        // its neighbour, so both ends point outward along the body.
        m_Head.rotation = MathUtility.GetRotation(m_PosList[0] - m_PosList[1]);
        m_Head.position = m_Transform.TransformPoint(m_PosList[0]);
        m_Head.localScale = Vector3.one * Width;
        m_Tail.rotation = MathUtility.GetRotation(m_PosList[m_PosList.Count - 2] - m_PosList[m_PosList.Count - 1]);
        m_Tail.position = m_Transform.TransformPoint(m_PosList[m_PosList.Count - 1]);
        m_Tail.localScale = Vector3.one * Width;
        if (m_TailPipe != null)
        {
            m_TailPipe.rotation = m_Tail.rotation;
            m_TailPipe.position = m_Tail.position;
            // The tail pipe uses the raw width field with its own factor, while head, tail, neck
            // and wings use Width unscaled.
            m_TailPipe.transform.localScale = Vector3.one * (m_Width * 1.34f);
        }
        if (m_Neck != null && m_NeckEffectTemp != null && m_NeckEffectBodyPoint < m_PosList.Count)
        {
            m_Neck.rotation = MathUtility.GetRotation(m_PosList[m_NeckEffectBodyPoint - 1] - m_PosList[m_NeckEffectBodyPoint]);
            m_Neck.position = m_Transform.TransformPoint(m_PosList[m_NeckEffectBodyPoint]);
            m_Neck.localScale = Vector3.one * Width;
        }
        // Wings sit at m_WingsOffset and face away from the point before it; an offset beyond the
        // displayed points is logged instead of read.
        if (m_Wings != null && m_WingsOffset != 0)
        {
            if (m_WingsOffset >= m_PosList.Count)
            {
                Debugger.LogError("Wrong WingsOffset " + m_WingsOffset + " , wingID = " + m_WingID);
            }
            else
            {
                m_Wings.rotation = MathUtility.GetRotation(m_PosList[m_WingsOffset - 1] - m_PosList[m_WingsOffset]);
                m_Wings.position = m_Transform.TransformPoint(m_PosList[m_WingsOffset]);
                m_Wings.localScale = Vector3.one * Width;
            }
        }

        if (m_HangInstance != null)
        {
            m_HangInstance.Simulation.Scale = m_Width * 2.93f;
        }
    }

    /// <summary>
    /// Builds the 2D box around the displayed points in view or the raw points out of view, padded
    /// by the width, and stores it for BodyBounds.
    /// </summary>
    void UpdateBounds(bool inView)
    {
        AABB2D aabb;
        aabb = new AABB2D();
        aabb.Clear();
        if (inView)
        {
            for (int i = 0; i < m_PosList.Count; ++i)
                aabb.Encapsulate(m_PosList[i]);
        }
        else if (m_RawBodyPoints != null)
        {
            for (int i = 0; i < m_RawBodyPoints.Count; ++i)
                aabb.Encapsulate(m_RawBodyPoints[i]);
        }
        aabb.Enlarge(Width);
        m_AABB = (Bounds)aabb;
    }

    /// <summary>
    /// Culls only under an orthographic main camera looking along +z; other cameras cull everything
    /// unless DoNotCull is set, and without a PlayerCamera every body with data counts as visible.
    /// </summary>
    bool InView()
    {
        if (m_RawBodyPoints == null || m_RawBodyPoints.Count < 2)
        {
            return false;
        }
        if (Camera.main == null)
        {
            return false;
        }

        if (DoNotCull)
            return true;

        if (!Camera.main.orthographic ||
            Camera.main.transform.forward.z < 0.999f)
            return false;

        if (PlayerCamera.Inst == null)
            return true;
        // The view box is padded by 1 plus the width so a body whose points are just outside but
        // whose thickness reaches in still counts.
        AABB aabb = PlayerCamera.Inst.ViewAABB;
        aabb.Enlarge(1f + (m_Width));
        for (int i = 0; i < m_RawBodyPoints.Count; ++i)
        {
            if (aabb.Contains(m_RawBodyPoints[i]))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Runs a full Update pass outside the normal frame loop, so it advances easing and simulation
    /// by Time.deltaTime again.
    /// </summary>
    public void ForceUpdateMesh()
    {
        Update();
    }

    /// <summary>
    /// Subclass hook that builds the body mesh from the displayed points; its result becomes
    /// Visible.
    /// </summary>
    protected virtual bool UpdateMeshes()
    {
        return false;
    }

    protected virtual void UpdateMaterials()
    {
    }

    protected virtual void UpdateSortingOrder(int sortingOrder)
    {
    }

    public HangRenderer HangInstance
    {
        get { return m_HangInstance; }
    }

    public List<Vector2> PosList
    {
        get { return m_PosList; }
    }

    public IList<Vector2> RawPoints
    {
        get { return m_RawBodyPoints; }
    }

    public Vector2 Speed
    {
        get { return m_Speed; }
        set { SetSpeed(value); }
    }

    public Vector2 PredictSpeed
    {
        get { return m_PredictSpeed; }
        set { m_PredictSpeed = value; }
    }

    public bool Accelarating
    {
        get { return m_Accelarating; }
        set { m_Accelarating = value; }
    }

    public float Width
    {
        get { return m_Width; }
    }

    public float Length
    {
        get { return m_Length; }
    }

    public bool Dead
    {
        get { return m_Dead; }
    }

    public bool Visible
    {
        get { return m_Visible; }
    }

    public int SkinID
    {
        get { return m_SkinID; }
    }

    public int HangWidgetID
    {
        get { return m_HangWidgetID; }
    }

    public int DecorationID
    {
        get { return m_DecorationID; }
    }

    /// <summary>
    /// Head and any cloth draw one layer above the body and the tail one below; subclasses and the
    /// hang widget get the base value.
    /// </summary>
    public int SortingOrder
    {
        get { return m_SortingOrder; }
        set
        {
            if (m_SortingOrder != value)
            {
                m_HeadSprite.sortingOrder = value + 1;
                m_TailSprite.sortingOrder = value - 1;
                if (m_ClothTemp != null)
                {
                    m_ClothTemp.SortingOrder = value + 1;
                }

                m_SortingOrder = value;

                UpdateSortingOrder(value);

                if (m_HangInstance != null)
                {
                    m_HangInstance.SortingOrder = value;
                }
            }
        }
    }

    public SlitherCloth SlitherCloth
    {
        get { return m_ClothTemp; }
    }

    /// <summary>
    /// Clearing this lets the next cloth applied by SetCloth play its change effect, after which it
    /// is set again.
    /// </summary>
    public bool ChangedToCloth
    {
        set { m_ChangedToCloth = value; }
        get { return m_ChangedToCloth; }
    }

    public bool DoNotCull { get; set; }

    public Bounds BodyBounds
    {
        get { return m_AABB; }
    }


    /// <summary>
    /// Places the point along the head's up axis, offset by the bean manager's factors scaled by
    /// the radius, e.g. width 2 with offset (1, 0.5) gives 1 × 1 + 0.5 = 1.5 units ahead.
    /// </summary>
    public Vector3 GetDevouredCenter()
    {
        if (BeanManager.Inst == null)
        {
            return m_Head.position;
        }
        float radius = Width * 0.5f;
        Vector2 offset = BeanManager.Inst.m_DevouredCenterOffset;
        return m_Head.position + m_Head.up * (radius * offset.x + offset.y);
    }

    /// <summary>
    /// In play mode draws a wire sphere of the body radius at each raw point when the object is
    /// selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if(Application.isPlaying)
        {
            if (m_RawBodyPoints == null)
            {
                return;
            }
            for (int i = 0; i < m_RawBodyPoints.Count; ++i)
            {
                Gizmos.DrawWireSphere(m_Transform.TransformPoint(m_RawBodyPoints[i]), Width * 0.5f);
            }
        }
    }
}
