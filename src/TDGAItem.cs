/*
 * Android-only static wrapper that forwards item purchases and uses to the static onPurchase and
 * onUse methods of the Java TDGAItem class.
 */
using UnityEngine;

public class TDGAItem {
	private static string JAVA_CLASS    = "com.tendcloud.tenddata.TDGAItem";
        
	private static AndroidJavaClass agent = new AndroidJavaClass(JAVA_CLASS);
    
    public static void OnPurchase (string item, int itemNumber, double priceInVirtualCurrency)
    {
    	agent.CallStatic("onPurchase", item, itemNumber, priceInVirtualCurrency);
    }
    
    public static void OnUse (string item, int itemNumber)
    {
    	agent.CallStatic("onUse", item, itemNumber);
    }
}
