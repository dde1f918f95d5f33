/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace WelteRo
{
    public class FishCombineRunTime : MonoBehaviour
    {
    }
}
