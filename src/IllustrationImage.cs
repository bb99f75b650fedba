/*
 * A serializable pair of an image and its subtitle text ids.
 */
using UnityEngine.UI;

[System.Serializable]
public class IllustrationImage {

    public Image m_image;
    public string[] m_subtitleId;
}
