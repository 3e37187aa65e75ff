/*
 * Animates a cooldown bar. StartReloadWeapon resets it to empty and red. Update then counts the
 * remaining time down and widens the bar toward 60 units, turning it green and stopping at 100
 * percent. Color and width are written every frame, even when idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloadThrow : MonoBehaviour
{
	public bool bolReloaded;

	RectTransform m_RectTransform;
	float fltPercentLoaded;
	float fltReloadTime;
	float fltLoadingbarLength;
	float fltLoadingTimeLeft;
	Graphic m_Graphic;
	Color m_MyColor;

	// Start is called before the first frame update
	void Start()
	{
		m_RectTransform = GetComponent<RectTransform>();
		m_Graphic = GetComponent<Graphic>();
		m_MyColor = Color.green;
	}

	// Update is called once per frame
	void Update()
	{
		if (bolReloaded == false)
		{
			if (fltPercentLoaded < 100)
			{
				m_MyColor = Color.red;
				fltLoadingTimeLeft -= Time.deltaTime;
				// The percentage is the elapsed share of the reload time: with 5 seconds and 2
				// left, 100 - 20 * 2 = 60, which gives a width of 36.
				fltPercentLoaded = 100 - ((100 / fltReloadTime) * fltLoadingTimeLeft);
				fltLoadingbarLength = 0.6f * fltPercentLoaded;
			}
			else
			{
				m_MyColor = Color.green;
				fltLoadingbarLength = 60;
				bolReloaded = true;
			}
		}

		m_Graphic.color = m_MyColor;
		m_RectTransform.sizeDelta = new Vector2(fltLoadingbarLength, m_RectTransform.sizeDelta.y);
	}

	public void StartReloadWeapon(float Reloadtime)
	{
		bolReloaded = false;
		fltPercentLoaded = 0;
		fltReloadTime = Reloadtime;
		fltLoadingTimeLeft = Reloadtime;
	}
}
