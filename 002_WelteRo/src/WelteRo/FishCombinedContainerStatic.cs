/*
 * Subclass that adds nothing, so it keeps the base's no-op methods.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class FishCombinedContainerStatic : FishCombinedContainerBase
    {
    }

}
