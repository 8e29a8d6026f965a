using UnityEngine;
using UnityEngine.UI;

// Serves the ball panel and the big ball panel: each item's buy button is interactable when the
// gold covers its price.
public class UIBallPanel : MonoBehaviour
{
    public Button[] m_BuyButtons;
    public float[] m_Prices;
    public int[] m_PriceIndexes;

    private void Start()
    {
        NewUpdateBallItemInfo();
    }

    public void NewUpdateBallItemInfo()
    {
        double gold = MathfExpand.Amount(UserData.instance.gold, UserData.instance.goldIndex);
        for (int i = 0; i < m_BuyButtons.Length; i++)
        {
            m_BuyButtons[i].interactable = gold >= MathfExpand.Amount(m_Prices[i], m_PriceIndexes[i]);
        }
    }

    public void NewUpdateBigBallItemInfo()
    {
        NewUpdateBallItemInfo();
    }
}
