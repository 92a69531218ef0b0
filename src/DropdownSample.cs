/*
 * Writes the two dropdown values into a text field when a button invokes OnButtonClick.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;

    /// <summary>
    /// Reference to Dropdown List with no placeholder.
    /// </summary>
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;

    /// <summary>
    /// Reference to Dropdown List with placeholder.
    /// </summary>
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;


    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked, and a value of -1 counts as no selection,
        // which shows the error text instead.
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString() : "Error: Please make a selection";
    }
}
