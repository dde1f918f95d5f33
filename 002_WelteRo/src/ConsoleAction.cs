/*
 * Base for console actions; each subclass implements Activate as a MonoBehaviour.
 */
using UnityEngine;

public abstract class ConsoleAction : MonoBehaviour
{
    public abstract void Activate();
}
