/*
 * At Start, fills a TextMeshPro label with the localized string for key and turns the literal
 * sequence /n into real line breaks. An empty key leaves the text untouched.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class Localize : MonoBehaviour
{
    public string key = "";

    public TextMeshProUGUI text;

    // Start is called before the first frame update
    void Start()
    {
        if (string.IsNullOrEmpty(key)) return;

        if (text == null)
        {
            text = GetComponent<TextMeshProUGUI>();
        }

     text.SetText(LanguageData.Instance.GetText(key).Replace("/n", "\n"));


    }


}
