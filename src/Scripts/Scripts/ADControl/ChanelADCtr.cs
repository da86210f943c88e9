using UnityEngine;


/// <summary>
/// Activates the two assigned OPPO objects at start when the SDK channel is "oppo"; on any other
/// channel they keep their scene state.
/// </summary>
public class ChanelADCtr : MonoBehaviour {

    public Transform m_oppoPrivate;
    public Transform m_oppoMiniGame;

    string _chanel = string.Empty;
    void Start () {
        _chanel = SDKManager.Instance.channel;
        if (_chanel == "oppo")
        {
            m_oppoPrivate.gameObject.SetActive(true);
            m_oppoMiniGame.gameObject.SetActive(true);
        }
    }
}
