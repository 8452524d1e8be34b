using TMPro;
using UnityEngine;

namespace Telretor.Entities
{
    /// <summary>
    /// A text node: its text and colour are those of the TextMeshPro label on the same object.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class Text : Node
    {
        public Color color
        {
            get { return GetComponent<TMP_Text>().color; }
            set { GetComponent<TMP_Text>().color = value; }
        }

        public void SetText(string text)
        {
            GetComponent<TMP_Text>().text = text;
        }
    }
}
