/*
 * Serializable holders that group per-difficulty objects and sprites so the Inspector fills each
 * group as one field.
 */
using UnityEngine;

[System.Serializable]
public class SelectMap {
    public GameObject mapNormal, mapHard, mapVeryHard;
}


[System.Serializable]
public class SpriteMapFinish {
    public Sprite spr_FinishNormal, spr_FinishHard, spr_FinishVeryHard;
}

[System.Serializable]
public class MapBonus {
    public GameObject objMapBonusInNormal, objMapBonusInHard, objMapBonusInVeryHard;
    public GameObject objParentPos;
}
