/*
 * A panel wrapper that shows or hides its object and reads or writes the text of the InputField on
 * its InfoContainer child.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextInput:MonoBehaviour
{
    private GameObject m_textName;
    void Start()
    {
    }

    void Update()
    {
    }

    public void show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public String Value
    {
        get
        {
            GameObject text = gameObject.transform.FindChild("InfoContainer").gameObject;
            return text.GetComponent<InputField>().text;
        }

        set
        {
            // The setter caches the found child in m_textName, while the getter looks it up again
            // on each call.
            m_textName = gameObject.transform.FindChild("InfoContainer").gameObject;
            if (null == m_textName)
            { return; }
            m_textName.GetComponent<InputField>().text = value;
        }
    }
}
