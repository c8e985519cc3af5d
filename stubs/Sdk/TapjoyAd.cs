// Stand-in for the game's Tapjoy/Limei offer-wall component (TapjoyAd): records the calls, shows no offers, grants nothing.
using System.Collections.Generic;
using UnityEngine;

public class TapjoyAd : MonoBehaviour
{
    /// <summary>
    /// Every call the game made
    /// </summary>
    public static List<string> Calls = new List<string>();

    /// <summary>
    /// Opens the offer wall
    /// </summary>
    public void mShowOffers()
    {
        Calls.Add("mShowOffers");
        Debug.Log("TapjoyAd: mShowOffers");
    }

    /// <summary>
    /// Turns offer-wall credit into coins; no offer is ever done here, so there is none
    /// </summary>
    public void ExchangeGoldFormLimei()
    {
        Calls.Add("ExchangeGoldFormLimei");
        Debug.Log("TapjoyAd: ExchangeGoldFormLimei");
    }
}
