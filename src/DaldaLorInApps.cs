/*
 * Turns completed Google in-app purchases into game unlocks: Start subscribes a handler to
 * GoogleIAB's purchase-success event, and the handler matches the purchased product id against
 * allSkus by position, either removing ads or writing goat and theme unlock values into
 * PlayerPrefs.
 */
using UnityEngine;
public class DaldaLorInApps : MonoBehaviour
{

    public string[] allSkus; 

    public string key;

    private static DaldaLorInApps _instance;

    /// <summary>Singleton Class.</summary>
    public static DaldaLorInApps Instance
    {
        get
        {
            // Looks up the component in the scene on first access and caches it; the result stays
            // null if the scene has no such component.
            if (_instance == null){
				_instance = FindObjectOfType<DaldaLorInApps>();
			}
            return _instance;
        }
    }
	
	// Use this for initialization
	void Start () {
		GoogleIAB.purchaseSucceededEvent += purchaseSucessEvent;
	}

    public void purchaseSucessEvent(GooglePurchase purchase)
    {
        Debug.Log("Purchased successfully");

        // The comparisons read allSkus from index 0 upward and stop at the first match, so the
        // array set in the Inspector needs an entry at each index reached.
        if (purchase.productId == allSkus[0])
        {
            DaldaLorAdsManager.Instance.RemoveAds();
        }
        else if (purchase.productId == allSkus[1])
        {
            PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat, 5);
        }
        else if (purchase.productId == allSkus[2])
        {
            PlayerPrefs.SetInt(GlobalVariables.g_sEnabledGoat, 5);
            // The SKU at index 2 unlocks goats and every theme at once, combining the effects of
            // the SKUs at index 1 and index 3.
            PlayerPrefs.SetInt(GlobalVariables.g_sEnabledTheme, GlobalVariables.g_iTotalThemes);
        }
        else if (purchase.productId == allSkus[3])
        {           
            PlayerPrefs.SetInt(GlobalVariables.g_sEnabledTheme, GlobalVariables.g_iTotalThemes);
        }
        else if (purchase.productId == allSkus[4])
        {           
        }
        else if (purchase.productId == allSkus[5])
        {           
        }    
        
    }

}
