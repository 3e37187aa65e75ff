using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bar for one ability: StartReloadWeapon begins a reload, then Update widens the bar from 0 to 60
/// and turns it green once fltPercentLoaded reaches 100.
/// </summary>
public class ReloadWalkingStick : MonoBehaviour
{
    private RectTransform m_RectTransform;

    public bool bolReloaded;

    private float fltPercentLoaded;


    private float fltReloadTime;
    private float fltLoadingbarLength;

    private float fltLoadingTimeLeft;

    private Color m_MyColor;

    private Graphic m_Graphic;

    // Start is called before the first frame update
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();

        m_Graphic = GetComponent<Graphic>();
        //Sets the progress bar to green
        m_MyColor = Color.green;
    }

    // Update is called once per frame
    void Update()
    {
        //Resizing the loading bar 
        if (!bolReloaded)
        {
            // fltPercentLoaded can pass 100 on the last frame, e.g. reload 2 s, 0.05 s left, frame
            // 0.1 s gives 102.5 and a width of 61.5 before the next frame sets 60.
            if (fltPercentLoaded < 100)
            {
                //Sets the progress bar to red
                m_MyColor = Color.red;

                //Time that is left until the weapon is reloaded
                fltLoadingTimeLeft = fltLoadingTimeLeft - Time.deltaTime;

                //Calculates the reload % based on the Reloadtime of the weapon and the length of the loading bar
                fltPercentLoaded = 100 - (100 / fltReloadTime) * fltLoadingTimeLeft;

                // 0.6 maps 0–100 % onto a width of 0–60, e.g. 50 % gives 30.
                fltLoadingbarLength = 0.6f * fltPercentLoaded;
            }
            else
            {
                //Sets the progress bar to green
                m_MyColor = Color.green;

                // Resizes the loadingbar of the weapons
                fltLoadingbarLength = 60;

                bolReloaded = true;
            }

        }

        m_Graphic.color = m_MyColor;
        //Length between 0 - 60
        m_RectTransform.sizeDelta = new Vector2(fltLoadingbarLength, m_RectTransform.sizeDelta.y);
    }


    /// <summary>
    /// Sets the time left to the full reload time, so the bar restarts from width 0 even if a
    /// reload was still running.
    /// </summary>
    public void StartReloadWeapon(float Reloadtime)
    {

        bolReloaded = false;

        fltPercentLoaded = 0;

        fltReloadTime = Reloadtime;

        fltLoadingTimeLeft = Reloadtime;

    }  
}
