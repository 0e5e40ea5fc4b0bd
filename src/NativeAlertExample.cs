/*
 * Shows native Android yes/no alerts and starts an in-app purchase when Yes is clicked. The static
 * test field remembers which alert opened last, so the shared finish handler picks the matching
 * product index; handlers are subscribed only while the component is enabled.
 */
using UnityEngine;

public class NativeAlertExample : MonoBehaviour {

	private string log = string.Empty;
    public static int gunsshowtimes = 0;
    public static int levelshowtimes = 0;

    public static string test = string.Empty;
	private void OnEnable () {
		NativeAlertListener.onFinish += OnAlertFinish;
		NativeAlertListener.onCancel += OnAlertCancel;
	}

	/// <summary>
	/// Unsubscribing stops the listener from calling this component after it is disabled.
	/// </summary>
	private void OnDisable () {
		NativeAlertListener.onFinish -= OnAlertFinish;
		NativeAlertListener.onCancel -= OnAlertCancel;
	}

    

	private void OnAlertFinish (string clickedBtn) {
        
        // Matches the button label given to ShowAlert, so both strings must stay identical.
        if (clickedBtn == "Yes" && test == "guns")
        {
            GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[1]);
        }
        if (clickedBtn == "Yes" && test == "level")
        {
            GoogleIAB.purchaseProduct(DaldaLorInApps.Instance.allSkus[3]);
        }
        
        
	}


    private void OnAlertCancel()
    {
        log += "\n Cancelled";
    }

    public static void ShowAlert()
    {
        test = "guns";
        NativeAlert.AndroidNativeAlert.ShowAlert("", "Do you want to unlock all Goats?", "Yes", "No");
    }

    public static void ShowAlert1()
    {
        test = "level";
        NativeAlert.AndroidNativeAlert.ShowAlert("", "Do you want to unlock all levels?", "Yes", "No");
    }
}
