/*
 * Connects a store screen to an Android Java plugin for in-app purchases. Awake asks the plugin to
 * load its catalog, and Start caches the plugin class and its context object. CheckSku asks the
 * plugin whether a SKU is in the catalog, then either requests the purchase on the Android UI
 * thread or shows the info panel. Results arrive as strings through GetPurchaseStatus and
 * GetPurchaseSku, which fill static fields that PurchaseAction later reads to set the counter
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NativeBridge : MonoBehaviour
{
    AndroidJavaClass javaClass;
    AndroidJavaObject activity;

    public GameObject infoPanel;

    //Texts
    public Text counterText;

    //Store invalid sku in case is necessary.
    public static string sku;
    public static bool isInCatalog;

    static Dictionary<string, int> countPurchases1;

    public static string pStatus;
    public static string pSku;

    void Awake()
    {
        using (AndroidJavaClass ajci = new AndroidJavaClass("com.pelnelor.bridgetest.UnityBridge"))
        {
            using (AndroidJavaObject activity = ajci.GetStatic<AndroidJavaObject>("mContext"))
            {
                activity.Call("getCatalog");
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // CheckSku, RequestPurchase and RestorePurchase use these fields, so they must not run
        // before Start.
        javaClass = new AndroidJavaClass("com.pelnelor.bridgetest.UnityBridge");
        activity = javaClass.GetStatic<AndroidJavaObject>("mContext");

        infoPanel.SetActive(false);

        // pStatus is static, so a value left by an earlier instance can appear here; if it is
        // null, the text ends after the colon.
        counterText.text = "Purchase Status: " + pStatus;
    }

    //Check validity of SKU and pass a string.
    public void CheckSku(string mySku)
    {
        sku = mySku;
     
        //Pass sku to Java Plugin Method and store returned bool.
        isInCatalog = javaClass.CallStatic<bool>("getSkuStatus", sku);
        

        if (isInCatalog)
        {          
            RequestPurchase();
        }
        else
        {
            infoPanel.SetActive(true);
        }
    }

    //Pass valid sku to java method.
    public void RequestPurchase()
    {        
        // The Java call runs later on the Android UI thread and reads the static sku set by
        // CheckSku at that time, so a second CheckSku made first changes which SKU is requested.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            activity.Call("RequestPurchase", sku);
        }));
    }

    //Get result from purchase into string.
    public void GetPurchaseStatus(string status)
    {
        // Only stores the value; the label changes when PurchaseAction runs.
        pStatus = status;
    }

    //This one is to display the sku that was purchased.
    public void GetPurchaseSku(string purchasedSku)
    {
        pSku = purchasedSku;
    }

    public void RestorePurchase()
    {
       activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            activity.Call("RestorePurchasedItems");
        }));

    }

    public void GetRestoredItems(string restoredSku)
    {
        Debug.Log(restoredSku);
    }


    public void PurchaseAction()
    {
        //Display messages depending on result of purchase.
        if (pStatus == "success")
        {
            // Compares against literal SKU strings; any other value, including null, gets the
            // default message.
            switch (pSku)
            {
                case "qjs7uvawcesjma44npnutjh64":
                    counterText.text = "Small Pack bought.";
                    break;
                case "zw7atpu5f5wjjd1i14p6sh5hu":
                    counterText.text = "Medium Pack bought";
                    break;
                case "njbu7w8oz8toa1krg8p6rnu6e":
                    counterText.text = "Invincible Mode bought";
                    break;

                default:
                    counterText.text = "Something bad happened.";
                    break;
            }
        }
        else
        {
            counterText.text = "Transaction Failed!!";
        }
    }

    public void ClosePanel()
    {
        infoPanel.SetActive(false);
    }
}
