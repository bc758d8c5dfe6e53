/*
 * Plain data holders that group scene object references with a few values; the first two are
 * serializable, so Unity can show and save them in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PFXRefObjs
{
    public GameObject _sliderThumb;
    public GameObject _pwSprite;
}

[System.Serializable]
public class CellInfo
{
    public GameObject Obj;
    public UISprite daubSprite;
    public UISprite powerplaySprite;
    public UILabel content;
}

public class RewardInfo
{
    public MiniGameMsgType miniGameMsgType;
    public string rewardSprite;
    public int rewardValue;
}

public class ColliderInfo
{
    public BoxCollider collider;
    public bool isEnabled = true;
    public string objName = string.Empty;
}
