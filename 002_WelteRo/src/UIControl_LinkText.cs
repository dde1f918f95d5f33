/*
 * Makes a Text act as a link: the button's visual transition is turned off, and the _underLine
 * Text is stretched over its parent and filled with enough underscores to match the link text's
 * preferred width.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Text))]
[RequireComponent(typeof(UnityEngine.UI.Button))]
public class UIControl_LinkText : MonoBehaviour
{
    Text linkText;
    Button btn;
    public Text _underLine;
    void Awake()
    {
        linkText = this.GetComponent<Text>();
        btn = this.GetComponent<Button>();
        btn.transition = Selectable.Transition.None;
    }
    void Start()
    {
        CreateLink(linkText);
    }
    public void CreateLink(Text text)
    {
        if (text == null)
            return;
        Text clone = _underLine;
        RectTransform rT = clone.rectTransform;
        rT.anchoredPosition3D = Vector3.zero;
        rT.offsetMax = Vector2.zero;
        rT.offsetMin = Vector2.zero;
        rT.anchorMax = Vector2.one;
        rT.anchorMin = Vector2.zero;
        clone.text = "_";
        float _singleWidth = clone.preferredWidth;
        float _targetWidth = text.preferredWidth;
        // Example: link text 100 wide and one "_" 12 wide gives round(8.33) = 8 underscores. One
        // underscore always remains even when _num is 0 or 1.
        int _num = Mathf.RoundToInt(_targetWidth / _singleWidth);
        for (int i = 1; i < _num; i++)
        {
            clone.text += "_";
        }
    }
}
