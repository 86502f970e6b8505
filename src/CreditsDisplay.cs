/*
 * Switches the menu between its title view and a credits view by toggling five scene objects.
 * TurnCreditsOn and TurnCreditsOff set each object to opposite states, so either call leaves a
 * consistent view.
 */
using UnityEngine;

public class CreditsDisplay : MonoBehaviour {

    [SerializeField]
    private GameObject StartButton;
    [SerializeField]
    private GameObject Credits;
    [SerializeField]
    private GameObject Title;
    [SerializeField]
    private GameObject ReturnButton;
    [SerializeField]
    private GameObject CreditsText;

    public void TurnCreditsOn()
    {
        StartButton.SetActive(false);
        Credits.SetActive(false);
        Title.SetActive(false);
        ReturnButton.SetActive(true);
        CreditsText.SetActive(true);
    }

    public void TurnCreditsOff()
    {
        StartButton.SetActive(true);
        Credits.SetActive(true);
        Title.SetActive(true);
        ReturnButton.SetActive(false);
        CreditsText.SetActive(false);
    }
}
