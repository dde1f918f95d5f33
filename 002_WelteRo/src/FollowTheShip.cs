/*
 * Two label behaviours that keep a UI Text over a fish in the 3D world and show the fish's coin
 * value each frame. Both read FireThing_BaseFish from threeDObjecttrans in Awake, so that field
 * must be assigned before the object wakes. Both also move themselves under UI panel index 1. Each
 * frame they project the fish position through Camera.main and destroy themselves once the target
 * is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using UnityEngine.SceneManagement;

using WelteRo;


public class FollowTheShip : MonoBehaviour {
    public Camera _cFollowUseCamera;                
    public Transform threeDObjecttrans;          
    private Vector3 cubeScreenPos;                
    private Text _tCanGain;

    public Transform myParents;
    FireThing_BaseFish fbf;
    RectTransform mert;
    void Awake()
    {
        fbf = threeDObjecttrans.gameObject.GetComponent<FireThing_BaseFish>();
        _tCanGain = transform.Find("Text").GetComponent<Text>();
        myParents = UGUIManager.Instance._Pannels[1];
        // Made the first sibling so that later children of the panel draw over it. The label is
        // then scaled to 0.75.
        transform.SetParent(myParents);
        transform.SetAsFirstSibling();
        mert = GetComponent<RectTransform>();
        mert.localScale = new Vector3(0.75f, 0.75f, 0.75f);
    }
    void Update()
    {
        _tCanGain.text = ((int)fbf.NCanGainCoin).ToString();

        if (threeDObjecttrans != null && gameObject.activeInHierarchy)
        {
            Vector3 temp = Camera.main.WorldToScreenPoint(threeDObjecttrans.position);
            cubeScreenPos.z = temp.z;
            // The screen position is rescaled to a 1136x640 reference and shifted by half of that,
            // so the centre becomes the origin. Example: at 2272x1280, screen point (1136,640)
            // becomes (568,320) and then (0,0).
            cubeScreenPos.x = temp.x / (Screen.width/1136.0f);
            cubeScreenPos.y = temp.y / (Screen.height/640.0f);
            cubeScreenPos =cubeScreenPos - new Vector3(568,320, 0);
            mert.localPosition = cubeScreenPos;
        }

        // The label also removes itself when the active scene is no longer the one named
        // "Fishing".
        if (threeDObjecttrans == null || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Fishing")
        {
            Destroy(gameObject);
        }
    }
}

public class TakeTextFllowMe : MonoBehaviour
{
    public Camera _cFollowUseCamera;
    public Transform threeDObjecttrans;
    private Vector3 cubeScreenPos;
    private Text _tCanGain;

    public Transform myParents;
    FireThing_BaseFish fbf;
    RectTransform mert;
    // Use this for initialization
    void Awake()
    {
        fbf = threeDObjecttrans.gameObject.GetComponent<FireThing_BaseFish>();
        _tCanGain = GetComponent<Text>();
        myParents = UGUIManager.Instance._Pannels[1];
        transform.SetParent(myParents);
        mert = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        _tCanGain.text = ((int)fbf.NCanGainCoin).ToString();
        if (threeDObjecttrans != null)
        {
            // This only offsets by half the real screen size, with no rescaling. The panel's local
            // units must therefore match screen pixels for the label to line up.
            cubeScreenPos = Camera.main.WorldToScreenPoint(threeDObjecttrans.position) - new Vector3(Screen.width / 2, Screen.height / 2, 0); ;
            mert.localPosition = cubeScreenPos;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
