using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Drives the membership UI through a Java bridge class. The public methods taking one string have
/// the form Unity's native messaging can call.
/// </summary>
public class MembershipBridge : MonoBehaviour
{
    AndroidJavaClass javaClass;
    AndroidJavaObject activity;

    public GameObject warningPanel;
    public GameObject dataInputPanel;
    public GameObject confirmationPanel;

    //AJO.-> AndroidJavaObject
    //AJC.-> AndroidJavaClass
    //Variable for sub-status.
    public static string customerSubStatus;

    public static bool validCustomer = false;

    [SerializeField]   
    private GameObject buttonPrefab;
    [SerializeField]
    private Transform parentObjectCountry;  
    [SerializeField]
    private Transform parentObjectCarrier;
    [SerializeField]
    private GameObject countryButton;

    [SerializeField]
    private GameObject carrierButton;

    [SerializeField]
    private GameObject startButton;

    [SerializeField]
    private InputField inputFieldNumber;
    [SerializeField]
    private InputField inputFieldPin;


    List<string> countries = new List<string>();
    List<string> countryIds = new List<string>();   
    List<string> carriers = new List<string>();
    List<string> carrierIds = new List<string>();

    bool showingCountries;
    bool showingCarriers;

    int indexCountry = 0;
    int indexCarrier = 0;

    string carrierIdSelected;

    string telNumber;
    string pin;

    // Use this for initialization
    void Awake()
    {
        // Resolved in Awake because Start and the UI handlers all use the activity. These Java
        // calls only work in an Android player.
        javaClass = new AndroidJavaClass("com.pelnelor.bridgetest.UnityBridge");
        activity = javaClass.GetStatic<AndroidJavaObject>("mContext");

        //Hide panels at the begining
        warningPanel.SetActive(false);
        dataInputPanel.SetActive(false);
        confirmationPanel.SetActive(false);
        startButton.SetActive(false);
    }

    void Start()
    {
        //Check if it's valid customer.
        validCustomer = activity.Call<bool>("ValidateCustomer");

        if (!validCustomer)
            SwitchToDataInput();
        else
        {          
            Debug.Log("Si hay datos validos.");
            //Call method to check sub-status.
            activity.Call("SubStatus");
        }
    }

    /// <summary>
    /// Only the exact string "active" unlocks the start button. Any other value, including null or
    /// different case, shows the warning panel.
    /// </summary>
    public void GetSubStatus(string subStatus)
    {      
        customerSubStatus = subStatus;

        if (customerSubStatus == "active")
        {
            //1.1.2.2 Permitir el acceso a la aplicaion
            Debug.Log("Permitir el acceso al juego.");

            startButton.SetActive(true);
        }
        else
        {
            //1.1.2.3 En cualquier otro estado el acceso al juego se bloquea
            //y se manda al consumidor a la tienda a registrarse.                             
            Debug.Log("En cualquier otro estado el acceso al juego se bloquea y se manda al consumidor a la tienda a registrarse.");
            warningPanel.SetActive(true);            
        }
    }

    //1.1.2.1 If NOT.-> Start subscription by clicking link.
    public void StartSubscription(string urlSub)
    {              
        // The URL is opened as given, without any checks.
        Application.OpenURL(urlSub);                                                                    
    }



    public void SwitchToDataInput()
    {
        //Hide and show panels.
        warningPanel.SetActive(false);
        confirmationPanel.SetActive(false);        
        dataInputPanel.SetActive(true);

        //Call Java method to get country list.
        activity.Call("GetCountryList");
    }

    //Setter for lists
    public void AddCountry(string countryName)
    {      
        countries.Add(countryName);       
    }
    public void AddCarrier(string carrierName)
    {       
        carriers.Add(carrierName);       
    }
    public void AddCountryId(string countryId)
    {      
        countryIds.Add(countryId);       
    }
    public void AddCarrierId(string carrierId)
    {       
        carrierIds.Add(carrierId);     
    }
  
    public void ShowCountries()
    {
        if (!showingCountries)
        {
            // Buttons are numbered from 1 in list order. The flag stops a second call from adding
            // duplicates while the list is shown. With an empty list nothing is created and the
            // flag stays false.
            foreach (string countryName in countries)
            {
                indexCountry++;

                GameObject g = (GameObject)Instantiate(buttonPrefab);
                g.transform.SetParent(parentObjectCountry, false);
                g.GetComponentInChildren<Text>().text = countryName;

                // Copied to a local so each listener captures its own number rather than the
                // shared counter.
                int id = indexCountry;

                g.GetComponent<Button>().onClick.AddListener(() => 
                {
                    HideCountries(id);
                });

                showingCountries = true;
            }
        }
    }

    public void ShowCarriers()
    {
        if (!showingCarriers)
        {
            foreach (string carrierName in carriers)
            {
                indexCarrier++;

                GameObject g = (GameObject)Instantiate(buttonPrefab);
                g.transform.SetParent(parentObjectCarrier, false);
                g.GetComponentInChildren<Text>().text = carrierName;

                //Pass ID of the object upon clicking.
                int id = indexCarrier;

                g.GetComponent<Button>().onClick.AddListener(() => 
                {
                    HideCarriers(id);
                });

                showingCarriers = true;
            }
        }
    }

    public void HideCountries(int idCountry)
    {

        // The id is 1-based, hence the minus one. Only the label changes and no country id is
        // kept.
        countryButton.GetComponentInChildren<Text>().text = countries[idCountry - 1];
        Debug.Log("ID Selected: " + idCountry);

        // Depends on this exact hierarchy path. Find returns null if the panel is renamed or
        // inactive.
        GameObject contentPanel = GameObject.Find("ScrollViewCountry/ContentPanel");


        Debug.Log("Number of children objects: " + contentPanel.transform.childCount);

        foreach (Transform child in contentPanel.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        // Resetting the flag and counter lets the next Show rebuild the buttons, numbered from 1
        // again.
        showingCountries = false;
        indexCountry = 0;
    }

    public void HideCarriers(int idCarrier)
    {

        carrierButton.GetComponentInChildren<Text>().text = carriers[idCarrier - 1];
        // Names and ids are matched by position, so AddCarrier and AddCarrierId must be called in
        // the same order.
        carrierIdSelected = carrierIds[idCarrier - 1];
        Debug.Log("ID Selected: " + idCarrier);

        GameObject contentPanel = GameObject.Find("ScrollViewCarrier/ContentPanel");

        Debug.Log("Number of children objects: " + contentPanel.transform.childCount);

        foreach (Transform child in contentPanel.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        showingCarriers = false;
        indexCarrier = 0;
    }

    public void SetTelNumber()
    {
        telNumber = inputFieldNumber.text;
        Debug.Log(telNumber);
    }
    public void SetPin()
    {
        pin = inputFieldPin.text;
    }
    //Stuff to do with the InputFields and RequestPin button.
    public void RequestPin()
    {
        //Set params to pass to Java method.
        object[] parameters = new object[2];
        // The Java method receives the number first, then the carrier id. Both stay null until
        // SetTelNumber and a carrier pick have run.
        parameters[0] = telNumber;
        parameters[1] = carrierIdSelected;

        ////Call method from Java and pass parameters.
        activity.Call("RequestPin", parameters);

        //Change panels.
        warningPanel.SetActive(false);
        dataInputPanel.SetActive(false);
        confirmationPanel.SetActive(true);
    }

    public void SendPin()
    {        
        //Set params to pass to Java method.
        object[] parameters = new object[1];
        parameters[0] = pin;

        //Call method from Java and pass parameters.
        activity.Call("SendPin", parameters);

        // Hidden before any result arrives. ErrorMessages reopens it if the pin is rejected.
        confirmationPanel.SetActive(false);

        //Check if customer now has a valid subscription.
        activity.Call("SubStatus");         
    }
  

    public void ErrorMessages(string message)
    {
        Debug.Log(message);

        //If pin is invalid, stay on the page so the user can enter new pin.
        if (message == "Pin is invalid.")
            confirmationPanel.SetActive(true);
    }

}
