/*
 * Shows a percentage on a UI bar by color and width. SetHealth only stores the value and raises a
 * flag, and the next Update applies it once and clears the flag, so several calls in one frame
 * show only the last value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActualHealth : MonoBehaviour
{
	public bool bolNewValue;

	RectTransform m_RectTransform;
	float fltPercentHealth;
	float fltHealthbarLength;
	Graphic m_Graphic;
	Color m_MyColor;

	// Start is called before the first frame update
	void Start()
	{
		m_RectTransform = GetComponent<RectTransform>();
		m_Graphic = GetComponent<Graphic>();
		m_MyColor = Color.green;
		fltHealthbarLength = 60;
	}

	// Update is called once per frame
	void Update()
	{
		if (bolNewValue == true)
		{
			// The bounds are inclusive: 25 is red, 50 is yellow and 50.1 is green.
			if (fltPercentHealth <= 25)
			{
				m_MyColor = Color.red;
			}
			else if (fltPercentHealth <= 50)
			{
				m_MyColor = Color.yellow;
			}
			else if (fltPercentHealth > 50)
			{
				m_MyColor = Color.green;
			}

			// Maps 0 to 100 onto a width of 0 to 60, so 75 gives 45.
			fltHealthbarLength = 0.6f * fltPercentHealth;
			m_Graphic.color = m_MyColor;
			m_RectTransform.sizeDelta = new Vector2(fltHealthbarLength, m_RectTransform.sizeDelta.y);
			bolNewValue = false;
		}
	}

	public void SetHealth(float fltActualHealth)
	{
		bolNewValue = true;
		fltPercentHealth = fltActualHealth;
	}
}
