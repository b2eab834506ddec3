using UnityEngine;

/// <summary>
/// Tutorial popup. It shows one step container at a time and closes after the last step.
/// </summary>
public class tutorialController : MonoBehaviour
{
    public int step;

    public void startTutStep()
    {
        uiManager ui = gameController.ggc.ui;
        ui.tutPopup.SetActive(true);
        for (int i = 0; i < ui.stepContainers.Length; i++)
        {
            ui.stepContainers[i].SetActive(i == step);
        }
        ui.stepAnimator.Play("show", -1, 0f);
    }
    public void nextStep()
    {
        step++;
        if (step < gameController.ggc.ui.stepContainers.Length)
        {
            startTutStep();
        }
        else
        {
            step = 0;
            gameController.ggc.ui.tutPopup.SetActive(false);
        }
    }
}
