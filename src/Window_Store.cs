/*
 * Each time it opens, shows the saved gold and hides the appraise button once the player has
 * appraised.
 */
using UnityEngine.UI;

public class Window_Store : WindowBase {

    public Text m_GoldCount;
    public Button m_BtnAprise;

    public override void Open()
    {
        base.Open();
        m_GoldCount.text = GameDataManager.Gold.ToString();
        // The appraise reward is given once.
        m_BtnAprise.SetActive(!GameDataManager.IsAppraise);
    }
}
