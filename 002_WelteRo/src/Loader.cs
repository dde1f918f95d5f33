/*
 * Hands out one shared ILoader, a Loader_ABS created on first access to Instance.
 */
using UnityEngine;

public class Loader
{
    private static ILoader instance;
    public static ILoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Loader_ABS();
            }
            return instance;
        }
    }
}
