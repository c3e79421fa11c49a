/*
 * Runs an off-screen demo of one snake in a chosen skin and accessories, moving it by scripted
 * rules and feeding it beans so a skill or costume can be shown. Preview stores the IDs, and
 * ShowPreview resets the body points, speed, direction and bean field for one of three modes:
 * cloth, no skill or skill. Afterwards, each Update while m_IsPreview is set runs GetSeed to
 * steer. It then runs either ClothMove, or Move followed by Devoure, and Sync pushes the points to
 * the Slither. BeanManager.Inst is shared state, and this class rewrites its bean radius per mode.
 * Awake must run before Preview, because it creates the bean manager and the snake.
 */
using DG.Tweening;
using GameMessages;
using System.Collections.Generic;
using UnityEngine;

public class SkillPreviewCamera : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the UI reaches the single preview through this.
    /// </summary>
    public static SkillPreviewCamera Inst;
    public Camera m_PreviewCamera;
    public DynamicPrefab m_BeanManager;
    public DynamicPrefab m_OtherPrefab;
    public Transform m_SlitherContainer;
    /// <summary>
    /// ClothMove reads indices 0, 1 and 2 as x thresholds that the head crosses, so at least three
    /// entries are needed.
    /// </summary>
    public float[] m_Points;
    public float m_ClothWidth;
    public int m_ClothPointCount;
    public float m_ClothBornY;
    public Vector2 m_ClothDirection;
    public float m_Speed = 4f;
    /// <summary>
    /// Devoure eats any bean whose centre lies within this distance of the head; ShowPreview sets
    /// it to 5 or 1.5 depending on the skill type.
    /// </summary>
    private float m_DevoureRadius = 1f;
    [HideInInspector]
    public Slither m_MySlither;
    [HideInInspector]
    public bool m_IsPreview;

    /// <summary>
    /// GetSeed steers again once Time.time has passed m_LastTime by more than m_LastInterval.
    /// </summary>
    private float m_LastTime;
    private float m_LastInterval;
    /// <summary>
    /// A velocity rather than a unit direction: its length is m_Speed, and the movement methods
    /// scale it by deltaTime.
    /// </summary>
    private Vector2 m_Direction;

    private int PreviewSkinID;
    private int PreviewSkillID;
    private int PreviewPendantID;
    private int PreviewDecoID;
    private int PreviewWingID;
    private int PreviewTailPipeID;

    /// <summary>
    /// Devoure grows the body when m_DevoureCount exceeds this value, so a value of 100 means one
    /// growth step per 101 beans.
    /// </summary>
    private int ChangeDevoureCount;
    private bool IsCloth;//当前的皮肤是否是衣服


    #region NewCode

    private Tween EnlargeTween;

    private float m_Width;
    private List<BeanInfo> m_BeanList;
    private int m_DevoureCount = 0;
    public enum SkillType { absorb = 1, enlarge};
    private bool m_Turning = false;
    private float m_Angle = 0;
    private float m_TimeCount = 0;
    /// <summary>
    /// Body points with the head at index 0, spawned 0.5 apart along x.
    /// </summary>
    private List<Vector2> pList;

    private void Awake()
    {
        Inst = this;
        // The bean manager prefab is cloned and parented here, so the preview gets its own
        // manager.
        var worldObj = GameObject.Instantiate(m_BeanManager.gameObject);
        worldObj.transform.SetParent(this.transform, false);
        BeanManager.Inst.m_IsSkillPreview = true;

        this.m_MySlither = GameObject.Instantiate(this.m_OtherPrefab.gameObject).GetComponent<Slither>();
        this.m_MySlither.GetComponent<SlitherNodeBody>().DoNotCull = true;
        this.m_MySlither.transform.SetParent(this.m_SlitherContainer, false);
        // The object starts hidden; SkillPreviewUI activates it before calling Play and Preview.
        gameObject.SetActive(false);
    }
    void Update()
    {
        if (this.m_IsPreview)
        {
            GetSeed();
            if (IsCloth)
                ClothMove();
            else
            {
                Move();
                Devoure();
            }
            // Sends the updated points and width to the Slither every frame, under id 0.
            this.m_MySlither.Sync((ushort)0, m_Direction, m_Width, pList);
        }
    }
    /// <summary>
    /// Plays the scripted cloth run. It drops a bean at the tail every 0.4 s, and when the head's x
    /// crosses one of the m_Points thresholds it switches animation, speed and direction.
    /// </summary>
    private void ClothMove()
    {
        m_TimeCount += Time.deltaTime;
        if (m_TimeCount > 0.4f)
        {
            m_TimeCount = 0;
            SpawnClothBean(pList[pList.Count - 1]);
        }
        //头部
        Vector2 MoveDis = m_Direction * Time.deltaTime;
        Vector2 CurHeadPos = pList[0] + MoveDis;
        // Each branch compares the old head x with the new one, so it fires only on the frame the
        // threshold is crossed. The first two branches react to leftward crossings and the last
        // two to rightward ones, and only the first match runs.
        if (pList[0].x > m_Points[0] && CurHeadPos.x <= m_Points[0])
        {
            m_MySlither.GetComponent<SlitherBody>().SlitherCloth.SetAnimation(SlitherCloth.AnimationType.Run, false);
            m_Speed = 5.5f;
            m_Direction = m_ClothDirection.normalized * m_Speed;
        }
        else if (pList[0].x > m_Points[1] && CurHeadPos.x <= m_Points[1])
        {
            // Starts a turn; the turning block below advances the angle from 3π/4.
            m_Turning = true;
            m_Angle = 2.3561945f;//Mathf.PI / 4 * 3;
        }
        else if (pList[0].x < m_Points[1] && CurHeadPos.x >= m_Points[1])
        {
            // After the turn, the head comes back rightward over m_Points[1], so the snake
            // reverses along the cloth direction.
            m_Direction = -m_ClothDirection.normalized * m_Speed;
            m_MySlither.GetComponent<SlitherBody>().SlitherCloth.SetAnimation(SlitherCloth.AnimationType.Kill, false);
        }
        else if (pList[0].x <= m_Points[2] && CurHeadPos.x > m_Points[2])
        {
            // A rightward crossing of m_Points[2] restarts the loop. The body is rebuilt from x
            // 12.5 rather than ShowPreview's 9.5, beans are cleared, and the return skips movement
            // for this frame.
            pList.Clear();
            for (int j = 0; j < this.m_ClothPointCount; j++)
                pList.Add(new Vector2(12.5f + j * 0.5f, m_ClothBornY));


            this.m_Width = m_ClothWidth;
            m_Speed = 3.5f;
            m_Direction = m_ClothDirection.normalized * m_Speed;

            BeanManager.Inst.m_BeanRadius = 0.4f;
            m_TimeCount = 0;
            m_BeanList.Clear();
            BeanManager.Inst.Clear();
            return;
        }
        if (this.m_Turning)
        {
            // The angle rises at π per second from 3π/4 to 2π + 3π/4, so the full circle takes 2
            // seconds; the direction follows (cos, sin) at the current speed.
            if (m_Angle < Mathf.PI * 2 + Mathf.PI / 4 * 3)
            {
                m_Angle += Time.deltaTime * Mathf.PI;
                float cosvalue = Mathf.Cos(m_Angle);
                float sinvalue = Mathf.Sin(m_Angle);
                m_Direction = new Vector2(cosvalue, sinvalue).normalized * m_Speed;
            }
            else
                m_Turning = false;
        }
        this.pList[0] = CurHeadPos;
        // Each point moves toward its predecessor by the fraction (distance moved / 0.5 spacing).
        // For example, speed 3.5 and deltaTime 0.02 give a move of 0.07 and a fraction of 0.14.
        // The loop runs tail to head, so every point except the one behind the head uses its
        // predecessor's position from before that predecessor moves.
        float temp = MoveDis.magnitude / 0.5f;
        for (int j = pList.Count - 1; j > 0; j--)
            this.pList[j] += (this.pList[j - 1] - this.pList[j]) * temp;
    }
    /// <summary>
    /// Straight movement that uses the same follow rule as ClothMove, without thresholds.
    /// </summary>
    private void Move()
    {
        Vector2 moveDis = this.m_Direction * Time.deltaTime;
        this.pList[0] += moveDis;
        float temp = moveDis.magnitude / 0.5f;
        for (int i = this.pList.Count - 1; i > 0; i--)
            this.pList[i] += (this.pList[i - 1] - this.pList[i]) *temp;
    }
    /// <summary>
    /// Only the head is tested. Eaten entries are set to null instead of being removed, so the
    /// indices stay stable during the loop, and nulls are skipped on later frames.
    /// </summary>
    private void Devoure()
    {
        for (int i = 0; i < m_BeanList.Count; i++)
        {
            BeanInfo beanInfo = m_BeanList[i];
            if (beanInfo == null) continue;
            var dis = (beanInfo.pos - pList[0]).magnitude;
            if (dis < m_DevoureRadius)
            {
                m_DevoureCount++;
                BeanManager.Inst.DevoureBean(beanInfo.id, this.m_MySlither.GetComponent<SlitherBody>(), false);
                m_BeanList[i] = null;
                if (m_DevoureCount > ChangeDevoureCount)
                {
                    // Each growth step widens the body by 0.03 and appends one point 0.5 to the
                    // right of the tail.
                    m_Width += 0.03f;
                    m_DevoureCount = 0;
                    var lastPos = pList[pList.Count - 1];
                    pList.Add(new Vector2(lastPos.x + 0.5f, lastPos.y));
                }
            }
        }
    }

    public void Stop()
    {
        this.m_IsPreview = false;
        // Complete jumps the bean-radius tween to its final value before the reference is dropped.
        EnlargeTween.Complete();
        EnlargeTween = null;
        this.m_Turning = false;
    }
    public void Play()
    {
        this.m_IsPreview = true;
    }
    public void Preview(int skillID, int skinID,int pendantID = 0,int decoID = 0,int wingID = 0,int tailPipeID = 0)
    {
        PreviewSkinID = skinID;
        PreviewSkillID = skillID;
        PreviewPendantID = pendantID;
        PreviewDecoID = decoID;
        PreviewWingID = wingID;
        PreviewTailPipeID = tailPipeID;
        // For cloth skins, the line below zeroes the skill, decoration, wing and tail pipe IDs, so
        // only the skin and pendant are shown.
        IsCloth = ClothManager.IsCoth(skinID);
        //暂时去除，衣服的技能预览
        if(IsCloth)
            PreviewSkillID = PreviewDecoID = PreviewWingID = PreviewTailPipeID = 0;

        ShowPreview();
    }
    /// <summary>
    /// Chooses the starting layout. Cloth uses m_ClothPointCount points from x 9.5. No skill uses
    /// 20 points from x 16.5, with width 1.5 and speed 8. A skill uses 7 points from x 8.5, with
    /// width 0.5 and speed 3.5.
    /// </summary>
    private void ShowPreview()
    {
        BeanManager.Inst.Clear();
        m_DevoureCount = 0;
        this.m_BeanList = new List<BeanInfo>();

        var skinRelation =LocalPlayerDatabase.FindSkinRelationFromSkinID(PreviewSkinID, null);
        // The skin's default pendant is used only if owned and usable, and a nonzero preview ID
        // overrides it. For example, a usable default of 5 with preview ID 0 gives 5, while
        // preview ID 7 gives 7.
        int pendantID = LocalPlayerDatabase.IsPendantOwnedAndCanUse(skinRelation.pendantID) ? skinRelation.pendantID : 0;
        pendantID = PreviewPendantID == 0 ? pendantID : PreviewPendantID;
        int deco = LocalResources.DropItemTable.Get(skinRelation.ornamentID).TypeId;
        deco = PreviewDecoID == 0 ? deco : PreviewDecoID;
        int wing =PreviewWingID == 0 ?skinRelation.wingsID : PreviewWingID;
        // The tail pipe has no skin default; it comes only from the preview argument.
        int tailPipeID = PreviewTailPipeID;
        this.pList = new List<Vector2>();
        if(IsCloth)
        {
            for (int j = 0; j < m_ClothPointCount; j++)
                pList.Add(new Vector2(9.5f + j * 0.5f,m_ClothBornY));

            this.m_Width = m_ClothWidth;
            m_Speed = 3.5f;
            m_Direction = m_ClothDirection.normalized * m_Speed;
            BeanManager.Inst.m_BeanRadius = 0.4f;
            m_Turning = false;
        }
        else if (PreviewSkillID == 0)
        {
            for (int j = 0; j < 20; j++)
                pList.Add(new Vector2(16.5f + j * 0.5f, 0));
            this.m_Width = 1.5f;
            m_Speed = 8;
            this.m_Direction = new Vector2(-1, 0.1f).normalized * m_Speed;
        }
        else
        {
            for (int j = 0; j < 7; j++)
                pList.Add(new Vector2(8.5f + j * 0.5f, 0));
            this.m_Width = 0.5f;
            m_Speed = 3.5f;
            this.m_Direction = new Vector2(-0.3f, 0.3f).normalized * m_Speed;
        }
        // The first steering change comes 0.5 s after the preview starts.
        m_LastInterval = 0.5f;
        m_LastTime = Time.time;
        
        this.m_MySlither.Sync((ushort)0, m_Direction, m_Width, pList);
        this.m_MySlither.Body.SetSkinID(PreviewSkinID);
        this.m_MySlither.Body.SetDecorationID(deco);
        this.m_MySlither.Body.SetHangWidget(pendantID);
        this.m_MySlither.Body.SetTailPipeID(tailPipeID);
        this.m_MySlither.Body.SetWingsID(wing);
        if(IsCloth)
        {
            // Cloth returns before any bean field is built; its beans come only from
            // SpawnClothBean.
            return;
        }

        var info = LocalResources.m_SkillPreviewTable.Find(PreviewSkillID);
        if (info == null)
            return;

        // Both branches spawn 1000 heart-shaped beans over x −5..0. Type 1 eats within 5 and grows
        // every 101 beans. Other types eat within 1.5, grow every 81 beans, and have the bean
        // radius tweened from 0.2 to 0.5 after 1.5 s.
        if (info.Type == 1)
        {
            ChangeDevoureCount = 100;
            m_DevoureRadius = 5;
            BeanManager.Inst.m_BeanRadius = 0.3f;
            this.InitHeartBean(1000, 0f, -5f, new Vector2(0, 1f));
        }
        else
        {
            ChangeDevoureCount = 80;
            m_DevoureRadius = 1.5f;
            BeanManager.Inst.m_BeanRadius = 0.2f;
            this.InitHeartBean(1000, 0, -5f, new Vector2(0, 1.5f));
            // The method is invoked by its name as a string, so renaming EnlargeBean would stop
            // this call from reaching it.
            Invoke("EnlargeBean", 1.5f);
        }
    }
    private void EnlargeBean()
    {
        // Checking m_IsPreview keeps a delayed call that arrives after Stop from starting a tween.
        if(m_IsPreview)
        {
            EnlargeTween = DOTween.To(() => BeanManager.Inst.m_BeanRadius,
              x => BeanManager.Inst.m_BeanRadius = x, 0.5f, 0.6f);
        }
    }
    /// <summary>
    /// With a skill, the snake heads left with a small random vertical component, re-picked every
    /// 0.2–1 s. Without one, the position rules run every 0.2 s; the x range 2–5 rule is checked
    /// last, so it overrides the first two.
    /// </summary>
    private void GetSeed()
    {
        if (Time.time - m_LastTime > m_LastInterval)
        {
            //衣服是一个死板的动画不设置方向
            if (IsCloth)
            { }
            //长度类型技能(xy轴偏移)
            else if (PreviewSkillID != 0)//长度技能（xy轴偏移）
            {
                m_Direction = new Vector2(-0.5f, Random.Range(-0.1f, 0.1f)).normalized * m_Speed;
                m_LastInterval = Random.Range(0.2f, 1f);
            }
            //普通类型技能(x轴偏移)
            else 
            {
                if(this.m_MySlither.HeadInfo.head.y> 1.5&& this.m_MySlither.HeadInfo.head.x < 0)
                {
                    m_Direction = new Vector2(-0.5f, 0).normalized * m_Speed;
                }
                else if (this.m_MySlither.HeadInfo.head.y < -2)
                {
                    m_Direction = new Vector2(-0.5f, 2f).normalized * m_Speed;
                }
                if (this.m_MySlither.HeadInfo.head.x < 5 && this.m_MySlither.HeadInfo.head.x > 2)
                { 
                    m_Direction = new Vector2(- 1, -1).normalized * m_Speed;
                }
                m_LastInterval = 0.2f;
            }
            m_LastTime = Time.time;
        }
    }

    /// <summary>
    /// The first count/10*2 beans (200 of 1000, using integer division) fill the upper-left lobe,
    /// the next 200 fill the upper-right lobe, and the rest fill the lower point. The centring
    /// formulas use x + width/4·3, x + width/4 and x + width/2, which fit the range only when maxX
    /// is 0, as in both calls.
    /// </summary>
    private void InitHeartBean(int count, float maxX, float minX, Vector2 offset)
    {
        for (int i = 0; i < count; i++)
        {
            BeanInfo food = new BeanInfo();
            food.id = (ushort)i;
            if (i < count/10*2)
            {
                food.pos.x = Random.Range(minX, minX + (maxX - minX) / 2f - 0.05f);
                // With width 5, the lobe radius is 1.25, centred at x −3.75. At x −5 the root is
                // sqrt(1.5625 − 1.5625) = 0; the 0.05 gap keeps the two lobes apart.
                float temp = Mathf.Pow(Mathf.Pow((maxX - minX) / 4, 2) - Mathf.Pow(food.pos.x + (maxX - minX) / 4 * 3, 2), 0.5f);
                food.pos.y = Random.Range(0, temp);
            }
            else if (i < count / 10 * 4)
            {
                food.pos.x = Random.Range(minX + (maxX - minX) / 2f + 0.05f, maxX);
                float temp = Mathf.Pow(Mathf.Pow((maxX - minX) / 4, 2) - Mathf.Pow(food.pos.x + (maxX - minX) / 4, 2), 0.5f);
                food.pos.y = Random.Range(0, temp);
            }
            else
            {
                food.pos.x = Random.Range(minX, maxX);
                // With width 5, the bound at x is 2.5 − |x + 2.5| + 0.83, peaking at about 3.33 at
                // x −2.5, and y is drawn below zero.
                float temp = (maxX - minX) / 2 - Mathf.Abs(food.pos.x + (maxX - minX) / 2) + (maxX-minX)/6;
                food.pos.y = Random.Range(-temp, 0);
            }
            food.pos += offset;
            food.value = Random.Range(0.1f, 0.3f);
            BeanManager.Inst.AddBean(food);
            m_BeanList.Add(food);
        }
    }
    /// <summary>
    /// Places count beans uniformly inside the rectangle, with ids 0..count−1, before offset.
    /// </summary>
    private void InitSquareBean(int count,float maxX,float minX,float maxY,float minY,Vector2 offset)
    {
        for (int i = 0; i < count; i++)
        {
            BeanInfo food = new BeanInfo();
            food.id = (ushort)i;
            food.pos.x = Random.Range(minX, maxX);
            food.pos.y = Random.Range(minY, maxY);
            food.pos += offset;
            food.value = Random.Range(0.1f, 0.3f);
            BeanManager.Inst.AddBean(food);
            m_BeanList.Add(food);
        }
    }
    private void SpawnClothBean(Vector2 pos)
    {
        BeanInfo food = new BeanInfo();
        // Ids start at the current list count plus one, so they follow on from the beans already
        // listed.
        food.id = (ushort)(m_BeanList.Count + 1);
        food.pos = pos;
        food.value = 0.3f;
        BeanManager.Inst.AddBean(food);

        BeanFromSlitherInfo beanFromSlither = new BeanFromSlitherInfo();
        beanFromSlither.beanIDs = new ushort[] { food.id};
        beanFromSlither.skinID = PreviewSkinID;
        // Passes the new bean's id together with the preview skin id to UpdateBean.
        BeanManager.Inst.UpdateBean(beanFromSlither);

        m_BeanList.Add(food);
    }
    #endregion
}
