/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class FishCombinedItem : MonoBehaviour
    {
    }
}
