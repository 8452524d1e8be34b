/*
 * At Start, sets an Image to the Chinese or English sprite according to the build's language
 * setting, optionally resizing it to the sprite's native size; ExecuteInEditMode makes this also
 * run in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class ImageType : MonoBehaviour
{
    public Image image;
    public Sprite ChineseSprite;
    public Sprite EngLishSprite;
    public bool isNativeSize = true;


    // Start is called before the first frame update
    void Start()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        image.sprite = BuildSetting.Instance.languageType == LanguageType.Chinese ? ChineseSprite : EngLishSprite;
        if (isNativeSize)
        {
            image.SetNativeSize();
        }

    }


}
