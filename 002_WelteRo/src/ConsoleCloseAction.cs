/*
 * Activate hides the assigned console GUI object by deactivating it.
 */
using UnityEngine;

public class ConsoleCloseAction : ConsoleAction
{
    public GameObject ConsoleGui;
    public override void Activate()
    {
        ConsoleGui.SetActive(false);
    }
}
