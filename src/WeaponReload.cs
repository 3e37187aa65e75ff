/*
 * Starts reload countdowns on the loading-bar components of five weapon slots and sets the health
 * bar, finding each UI object by its name in the scene. Start sets up every slot with a short
 * reload and sets health to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponReload : MonoBehaviour
{
    public GameObject goScript;

    // Start is called before the first frame update
    void Start()
    {

        //Starts all weapons with 0.1 sec for testing reasons
        WeaponsReload(1, 0.1f);
        WeaponsReload(2, 0.1f);
        WeaponsReload(3, 0.1f);
        WeaponsReload(4, 0.1f);
        WeaponsReload(5, 0.1f);

        SetHealthBar(100);

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Maps slot numbers 1 to 5 to a named loading-bar object and that object's reload component;
    /// any other number does nothing. The object found is stored in goScript, replacing whatever it
    /// held before.
    /// </summary>
    public void WeaponsReload(int intWeapon, float fltReloadtime)
    {
        switch(intWeapon)
        {
            case 1:
                goScript = GameObject.Find("ImgLoadingBarSucessWalkingStick");
                goScript.GetComponent<ReloadWalkingStick>().StartReloadWeapon(fltReloadtime);
                break;

            case 2:
                goScript = GameObject.Find("ImgLoadingBarSucessScream");
                goScript.GetComponent<ReloadScream>().StartReloadWeapon(fltReloadtime);
                break;

            case 3:
                goScript = GameObject.Find("ImgLoadingBarSucessThrow");
                goScript.GetComponent<ReloadThrow>().StartReloadWeapon(fltReloadtime);
                break;

            case 4:
                goScript = GameObject.Find("ImgLoadingBarSucessLawnmower");
                goScript.GetComponent<ReloadLawnmower>().StartReloadWeapon(fltReloadtime);
                break;

            case 5:
                goScript = GameObject.Find("ImgLoadingBarSucessSpeedUp");
                goScript.GetComponent<ReloadSpeedUp>().StartReloadWeapon(fltReloadtime);
                break;
        }
        
    }

    public void SetHealthBar(float fltActualHealth)
    {
       // Looks up the health-bar object by name on every call, then passes the value on to its
       // ActualHealth component.
       goScript = GameObject.Find("ImgActualHealthBar");
        goScript.GetComponent<ActualHealth>().SetHealth(fltActualHealth);
    }
}
