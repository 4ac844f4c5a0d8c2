/*
 * Forwards business, design and error analytics events to the GA API, but on builds flagged
 * isAmazonBuild every call does nothing. Other classes reach it through
 * SingeltonBase<GAManager>.Instance.
 */
using UnityEngine;
using GA;

public class GAManager : SingeltonBase<GAManager>
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The price and currency code are passed through unchanged.
    /// </summary>
    public void LogBusinessEvent(string eventName, string currency, int price)
    {
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            API.Business.NewEvent(eventName, currency, price);
        }
    }
    public void LogDesignEvent(string eventName)
    {
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            API.Design.NewEvent(eventName);
        }
    }
    public void LogErrorEvent(GA_Error.SeverityType serverityType, string error)
    {
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            API.Error.NewEvent(serverityType, error);
        }
    }
}
