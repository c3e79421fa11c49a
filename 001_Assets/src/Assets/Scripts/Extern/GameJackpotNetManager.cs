using UnityEngine;
#if UNITY_IPHONE
using System.Security;
#endif
using LightNet;

public class GameJackpotNetManager : LightNetManager<GameJackpotNetBehaviour>
{
    public static GameJackpotNetManager Inst;

    void Awake()
    {
        if (Inst != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Inst = this;
            DontDestroyOnLoad(this.gameObject);
            base.Awake();
        }
    }
}
