/*
 * Moves a UI highlight sideways to mark which of five slots is selected, driven by the number keys
 * 1 to 5. Start caches the RectTransform and its starting anchored position. Each frame, Update
 * polls the keys, records the choice in the public charWeaponSelection (initially '1') and raises
 * a change flag. It then places the element at the start x plus 70 units per slot after the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionChange : MonoBehaviour
{
    public char charWeaponSelection = '1';

    private bool bolSelectionChanged;

    RectTransform m_RectTransform;

    /// <summary>
    /// Captured once in Start; every later placement is measured from this start position, so slot
    /// 1 always returns here.
    /// </summary>
    private float m_XAxis;
    private float m_YAxis;
    private float m_ZAxis;

    /// <summary>
    /// Horizontal spacing between neighbouring slots, set to 70 in Start.
    /// </summary>
    private float fltNextAbilityOffset ;
    // Start is called before the first frame update
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        //Fetch the current X,Y,Z coordinates from the RectTransform
        m_XAxis = m_RectTransform.anchoredPosition.x;
        m_YAxis = m_RectTransform.anchoredPosition.y;
        m_ZAxis = 0;

        fltNextAbilityOffset = 70;
    }

    // Update is called once per frame
    void Update()
    {
      // Keys are checked in order and only the first held one counts, so holding 2 and 4 together
      // selects 2. GetKey stays true while a key is held, so the flag is raised again on every
      // such frame.
      if (Input.GetKey("1"))
        {
            charWeaponSelection = '1';
            bolSelectionChanged = true;
        }
      else if (Input.GetKey("2"))
        {
            charWeaponSelection = '2';
            bolSelectionChanged = true;
        }
      else if (Input.GetKey("3"))
        {
            charWeaponSelection = '3';
            bolSelectionChanged = true;
        }
      else if (Input.GetKey("4"))
        {
            charWeaponSelection = '4';
            bolSelectionChanged = true;
        }
      else if (Input.GetKey("5"))
        {
            charWeaponSelection = '5';
            bolSelectionChanged = true;
        }


        if (bolSelectionChanged)
        {
            // Each case sets x to the start x plus (slot − 1) times the offset; for slot 4 with a
            // start x of 10 that gives 10 + 3 × 70 = 220. The Vector3's z is dropped when it is
            // assigned to the 2D anchoredPosition. Clearing the flag stops repositioning until
            // another key is pressed.
            switch (charWeaponSelection)
            {
                case '1':
                    m_RectTransform.anchoredPosition = new Vector3(m_XAxis, m_YAxis, m_ZAxis);
                    bolSelectionChanged = false;
                    break;
                case '2':
                    m_RectTransform.anchoredPosition = new Vector3(m_XAxis + fltNextAbilityOffset, m_YAxis, m_ZAxis);
                    bolSelectionChanged = false;
                    break;
                case '3':
                    m_RectTransform.anchoredPosition = new Vector3(m_XAxis + 2*fltNextAbilityOffset, m_YAxis, m_ZAxis);
                    bolSelectionChanged = false;
                    break;
                case '4':
                    m_RectTransform.anchoredPosition = new Vector3(m_XAxis + 3*fltNextAbilityOffset, m_YAxis, m_ZAxis);
                    bolSelectionChanged = false;
                    break;
                case '5':
                    m_RectTransform.anchoredPosition = new Vector3(m_XAxis + 4* fltNextAbilityOffset, m_YAxis, m_ZAxis);
                    bolSelectionChanged = false;
                    break;
            }
        }
    }
}
