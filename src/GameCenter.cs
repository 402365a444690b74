/*
 * Checks the Escape key every frame and opens the exit confirmation popup when it is pressed.
 */
using UnityEngine;

public class GameCenter : MonoSingleton<GameCenter>
{
    private void Update()
    {
        ExitDetection();
    }

    public void ExitDetection()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.GetBase<TipsPopUp>().OpenExitTips();
        }
    }
}
