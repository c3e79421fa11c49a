/*
 * Base class for components that react to game network messages. Its Awake registers the component
 * with the GameNetManager singleton. It then declares one empty virtual handler per message type
 * from GameMessages, so a subclass overrides only the handlers for messages it cares about and
 * every other message is ignored. None of the handlers can run for a component that was never
 * registered.
 */
using LightNet;
using UnityEngine;

using GameMessages;

public class GameNetBehaviour : LightNetBehaviour
{
    /// <summary>
    /// Registration happens only if the manager singleton already exists when this runs. If
    /// GameNetManager's own Awake has not yet set Inst, this component is skipped, and nothing in
    /// this class tries again later. A subclass that overrides Awake must call base.Awake(), or it
    /// is never added as a listener.
    /// </summary>
    protected virtual void Awake()
    {
        // Inst is a static field set in GameNetManager.Awake. This check keeps a scene that has no
        // manager from throwing here.
        if (GameNetManager.Inst != null) {
            GameNetManager.Inst.AddListener(this);
        }
    }

    /// <summary>
    /// Every handler in this class has an empty body, so a message whose handler is not overridden
    /// is simply dropped by that component. Each handler takes a single message object and returns
    /// nothing, and new message types follow the same shape.
    /// </summary>
    public virtual void OnDebugGizmosSphere(RpcDebugGizmosSphere msg){}
    public virtual void OnDebugGizmosRect(RpcDebugGizmosRect msg) { }

    public virtual void OnDebugStat(RpcDebugStat msg) { }
    public virtual void OnRemoteError(RpcError msg) { }
    public virtual void OnSceneInitialize(RpcSceneInitialize msg) { }
    public virtual void OnReSpawn(RpcReSpawn msg) { }
    public virtual void OnBeanSpawned(RpcBeanSpawned msg) { }
    public virtual void OnBeanDevoured(RpcBeanDevoured msg) { }
    public virtual void OnBeanFromSlitherSpawned(RpcBeanFromSlitherSpawned msg) { }
    public virtual void OnBeanRefresh(RpcBeanRefresh msg) { }
    public virtual void OnBeanFromSlitherRefresh(RpcBeanFromSlitherRefresh msg) { }
    public virtual void OnSlitherHeadSync(RpcSlitherHeadSync msg) { }
    public virtual void OnSlitherBodySync(RpcSlitherBodySync msg) { }
    public virtual void OnSlitherBodyBaseSync(RpcSlitherBodyBaseSync msg) { }
    public virtual void OnSlitherBodyFactorsSync(RpcSlitherBodyFactorsSync msg) { }
    public virtual void OnRankSync(RpcRankSync msg) { }
    public virtual void OnGameOverRanks(RpcGameOverRanks msg) { }
    public virtual void OnGameOver(RpcGameOver msg) { }
    public virtual void OnMiniMapSync(RpcMiniMapSync msg) { }
    public virtual void OnPong(RpcPong msg) { }
    public virtual void OnNameSync(RpcNameSync msg) { }
    public virtual void OnInfoSync(RpcInfoSync msg) { }
    public virtual void OnWitnessTotal(RpcWitnessTotal msg) { }
    public virtual void OnWitnessMy(RpcWitnessMy msg) { }
    public virtual void OnGameOverSelfRank(RpcGameOverSelfRank msg) { }
    public virtual void OnWitnessNewAdd(RpcWitnessNewAdd msg) { }
    public virtual void OnRpcWitnessWords(RpcWitnessWords msg) { }
    public virtual void OnRpcWitnessWordsGift(RpcWitnessWordsGift msg) { }
    public virtual void OnRpcCustomWitnessWords(RpcCustomWitnessWords msg) { }
    
    public virtual void OnRpcVoiceData(RpcVoiceData msg) { }
    public virtual void OnRpcSysInfoWords(RpcSysInfoWords msg) { }
    public virtual void OnRpcWantVoiceChat(RpcWantVoiceChat msg) { }
    public virtual void OnRpcVoiceChatStatus(RpcVoiceChatStatus msg) { }
    public virtual void OnLoginUdpConfirmed(RpcLoginUdpConfirmed msg) { }
    public virtual void OnRpcKiller(RpcKiller msg) { }
    public virtual void OnTeamGameOverRank(RpcTeamGameOverRank msg) { }
    public virtual void OnTeamGameOverSummary(RpcTeamGameOverSummary msg) { }
    public virtual void OnMatchGameOverSummary(RpcMatchGameOverSummary msg) { }
    public virtual void OnMedalInfo(RpcMedalInfo msg) { }
    public virtual void OnTeamCaptainDeath(RpcTeamCaptainDeathSync msg) { }
    public virtual void OnTeamCommandSync(RpcTeamCommandSync msg) { }

    public virtual void OnFlyBeansSync(RpcFlyBeansSync msg) { }
    public virtual void OnFlyBeanDevoured(RpcFlyBeanDevoured msg) { }
    public virtual void OnPlayerInfoSync(RpcPlayerInfoSync msg) { }
    public virtual void OnJackpotGameOverSummary(RpcJackpotGameOverSummary msg) { }
    public virtual void OnTalentedSkillSync(RpcTalentedSkillSync msg) { }
    public virtual void OnTalentedSkillSetOff(RpcTalentedSkillSetOff msg) { }
    public virtual void OnTalentedSkillInit(RpcTalentedSkillInit msg) { }
    public virtual void OnJackpotRankInit(RpcJackpotRankInit msg) { }

    /// <summary>
    /// The handlers ending in _2 take message types of their own, for example RpcBeanSpawnedByWidth
    /// rather than RpcBeanSpawned. Overriding OnBeanSpawned therefore does not cover messages
    /// passed to OnBeanSpawned_2, and a subclass that wants both must override both.
    /// </summary>
    public virtual void OnBeanSpawned_2(RpcBeanSpawnedByWidth msg) { }
    public virtual void OnBeanDevoured_2(RpcBeanDevoured_2 msg) { }
    public virtual void OnBeanRefresh_2(RpcBeanRefreshByWidth msg) { }

    /// <summary>
    /// As with the bean handlers above, OnSlitherBodyFactorsSync_2 and OnSlitherBodyBaseSync_2 take
    /// different parameter types from their unsuffixed counterparts and are overridden separately.
    /// </summary>
    public virtual void OnSlitherBirthDeathSync(RpcSlitherBirthDeathSync msg) { }
    public virtual void OnSlitherBodyFactorsSync_2(RpcSlitherBodyFactorsSync_2 msg) { }
    public virtual void OnSlitherBodyBaseSync_2(RpcSlitherBodyBaseSync_2 msg) { }
    public virtual void OnSlitherInViewSync(RpcSlitherInViewSync msg) { }

    public virtual void OnTransfersSync(RpcTransfers msg) { }

    public virtual void OnRpcKilled(RpcKilled msg) { }

    public virtual void OnActiveSkillsSync(RpcActiveSkillsSync msg) { }
    public virtual void OnFlyBeansExtraSync(RpcFlyBeansExtraSync msg) { }

    public virtual void OnRpcProtectedAreaSync(RpcProtectedAreaSync msg) { }
    public virtual void OnRpcSurvivalSync(RpcSurvivalSync msg) { }

    public virtual void OnBattleRoyaleOver(RpcBattleRoyaleOver msg) { }
    public virtual void OnBattleRoyaleLength(RpcBattleRoyaleLength msg) { }

    public virtual void OnRpcAirDropArea(RpcAirDropArea msg) { }
    public virtual void OnRpcAirDrop(RpcAirDrop msg) { }

    /// <summary>
    /// This parameter type has no Rpc prefix, unlike nearly every other handler here. When
    /// overriding, match the exact type.
    /// </summary>
    public virtual void OnUnionMatchInitUnionName(UnionMatchInitUnionName msg) { }

    public virtual void OnSingleArenaInfo(RpcSingleArenaPlayerInfo msg) { }

    public virtual void OnRpcCustomInfo(RpcCustomInfo msg) { }
}
