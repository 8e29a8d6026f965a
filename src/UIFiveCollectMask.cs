/*
 * Writes the offered amount as text, binds the two buttons to the given callbacks and shows the
 * panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The x5 panel: collect the offered amount, or go for five times it.
public class UIFiveCollectMask : MonoBehaviour
{
    public Text m_FiveGoldText;
    public Button m_FiveCollectButton;
    public Button m_FiveButton;

    public void StartFiveCollectMask(float gold, int goldIndex, UnityAction collect, UnityAction five, int multiple, bool offline)
    {
        m_FiveGoldText.text = GameMain.instance.GetCompanyStr(gold, goldIndex);
        // Old listeners go first, so reopening the panel never also runs the previous offer's
        // callbacks.
        m_FiveCollectButton.onClick.RemoveAllListeners();
        m_FiveCollectButton.onClick.AddListener(collect);
        m_FiveButton.onClick.RemoveAllListeners();
        m_FiveButton.onClick.AddListener(five);
        gameObject.SetActive(true);
    }
}
