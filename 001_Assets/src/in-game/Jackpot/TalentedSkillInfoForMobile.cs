/*
 * Shows tips each frame only while the pointer presses this element.
 */
using UnityEngine;

public class TalentedSkillInfoForMobile : UIPointerBehaviour {
    public GameObject tips;

    private void Update() {
        tips.SetActive(PointerPressing);
        base.Update();
    }
}
