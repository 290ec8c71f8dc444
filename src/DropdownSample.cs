/*
 * When the button is clicked, writes both dropdowns' selected indices to the label, or an error
 * message when the placeholder dropdown's value is below zero.
 */
using UnityEngine;

public class DropdownSample : MonoBehaviour {
    [SerializeField]
    private TMPro.TextMeshProUGUI text;

    [SerializeField]
    private TMPro.TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMPro.TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick() {
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" +
        dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value :
        "Error: Please make a selection";
    }
}
